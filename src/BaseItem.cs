/// <summary>
/// An item given to the player: its kind, how many, and its id (a role's id for a role).
/// </summary>
public class BaseItem
{
    public ItemType type;
    public int num;
    public int id;
}
