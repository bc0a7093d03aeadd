using UnityEngine;

/// <summary>
/// The player of the battle scene: name, match figures, gun, accelerate, and the upgrades taken.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player Instance;
    public string Name;
    public int Score;
    public int killNum;
    public int bekillNum;
    public int rankNum;
    public bool isOnlineFinish;
    public KPIFGun Gun;
    public GameObject playermove;
    public float AccelNum_Cur;
    // The upgrades taken; the upgrade picker does not offer them again as a final pick.
    public bool Xuanzhuandunpai;
    public bool IsShield;
    public bool Xuanzhuanfibiao;
    public bool Jifenzengjia;
    public bool Biandabocai;
    public bool Chuangqiangshu;
    public bool Citie;
    public bool Xiaogenban;
    public bool Xixuedafa;
    public bool IsThroughWall;
    public GameObject savemePage;

    void Awake()
    {
        Instance = this;
        Name = UserInfo.AvatarName;
    }

    /// <summary>
    /// Revives the player: the revive page closes and the player's body is back in play.
    /// </summary>
    public void OnRestart()
    {
        savemePage.SetActive(false);
        playermove.SetActive(true);
    }
}
