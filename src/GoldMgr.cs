/// <summary>
/// The player's coins, saved.
/// </summary>
public class GoldMgr
{
    public static readonly GoldMgr Instance = new GoldMgr();

    public int coin
    {
        get { return PlayerData.GetInt("coin", 0); }
    }

    public void AddCoins(int num)
    {
        PlayerData.SetInt("coin", coin + num);
    }
}
