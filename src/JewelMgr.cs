/// <summary>
/// The player's jewels, saved.
/// </summary>
public class JewelMgr
{
    public static readonly JewelMgr Instance = new JewelMgr();

    public int jewel
    {
        get { return PlayerData.GetInt("jewel", 0); }
    }

    public void AddJewel(int num)
    {
        // Reads the saved count, adds num, and writes the sum back through PlayerData, which saves
        // at once.
        PlayerData.SetInt("jewel", jewel + num);
    }

    public void SpendJewel(int num)
    {
        PlayerData.SetInt("jewel", jewel - num);
    }
}
