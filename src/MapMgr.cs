/// <summary>
/// Kept across scenes: the chosen map, the one-on-one stake and the figures of the last one-on-one
/// match, and the PlayerPrefs keys of the saved match records.
/// </summary>
public class MapMgr
{
    public const string Key_OfflineKillnum = "OfflineKillnum";
    public const string Key_OnlineKillnum = "OnlineKillnum";
    public const string Key_OfflineLv = "OfflineLv";

    public static readonly MapMgr Instance = new MapMgr();

    /// <summary>
    /// 1 the online brawl, 2 offline practice, 4 training.
    /// </summary>
    public int index;
    public OneVOneType onevonetype;
    public int OneAIDieNum;
    public int OnePlayerDieNum;
    public int OneAiScore;
    public string OneAIName = string.Empty;
    public int oneaiicon;
    public int oneaimodel;
    public KPIFGun oneAIGun;
    public KPIFGun guntype;
}
