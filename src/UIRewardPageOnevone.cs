/*
 * Shows the outcome of a one-versus-one match in two stages. On enable, initResult decides win or
 * loss from MapMgr's death counts and scores, advances the win or lose counters in UserInfo, pays
 * coins or jewels on a win and fills the first panel through InitGuodu. Update waits three
 * real-time seconds from that enable, hides guodu and calls InitJiemian once. InitJiemian shows
 * the detailed panel with both sides' stats and freshly spawned character models. The outcome
 * reaches InitJiemian only through the res field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class UIRewardPageOnevone : MonoBehaviour
{
    public TweenScale tweens;

    public List<Texture> shibai;
    [SerializeField]
    List<UITexture> guoduTex;
    [SerializeField]
    UISprite icon;
    [SerializeField]
    UISprite zuanshi;
    [SerializeField]
    UILabel name;
    [SerializeField]
    UILabel wansheng;
    [SerializeField]
    UILabel num;
    public GameObject guodu;
    public GameObject center;
    [SerializeField]
    public result[] reslts;
    public Transform playerpos;
    public Transform aipos;
    /// <summary>
    /// These hold the models spawned by InitJiemian so the previous ones can be destroyed before
    /// new ones are created.
    /// </summary>
    GameObject playermodel;
    GameObject aimodel;

    [SerializeField]
    UISprite resultIcon;
    [SerializeField]
    UILabel resultReward;


    /// <summary>
    /// This is the real time of the last enable, and Update measures its three-second delay from
    /// it.
    /// </summary>
    float TimePoint;
    /// <summary>
    /// This is the outcome set by initResult (true means the player won), and InitJiemian reads it
    /// when it runs.
    /// </summary>
    bool res;
    /// <summary>
    /// This is set once InitJiemian has run for the current enable so Update does not run it again;
    /// OnEnable clears it.
    /// </summary>
    bool IsenterUpdate;

    [System.Serializable]
    public class result
    {
        public GameObject vic;
        public GameObject fail;
        public UILabel killnum;
        public UILabel score;

        public UISprite icon;
        public UILabel name;
    }
    
    public void OnRestart()
    {
        BulletPool.dict.Clear();
        SceneManager.LoadScene("startScene");
    }

    void Update()
    {
        // realtimeSinceStartup is not scaled by Time.timeScale, so the delay elapses even with
        // time stopped; for example, if the page is enabled at 100.0 s, the switch happens on the
        // first frame after 103.0 s.
        if (!IsenterUpdate && Time.realtimeSinceStartup > TimePoint + 3)
        {
            guodu.gameObject.SetActive(false);
            InitJiemian(res);
            IsenterUpdate = true;
        }
    }
    void OnEnable()
    {
        // The timer and flag are reset on each enable so the delayed switch in Update starts over
        // every time the page opens.
        TimePoint = Time.realtimeSinceStartup;
        IsenterUpdate = false;
        Debug.Log("OnEnable");

        tweens.ResetToBeginning();
        tweens.PlayForward();
        // initResult advances the counters and pays the reward each time it runs, and it runs on
        // every enable.
        initResult();
        icon.spriteName = UserInfo.AvatarHead;
    }

    public void initResult()
    {
        bool re = false;
        int Inum = 0;
        string Sicon = "zuanshi1"; 
        // && binds tighter than ||, so the player wins if the AI died more often, or if deaths are
        // equal and the player's score is strictly higher; for example, 3 deaths each with scores
        // of 500 each is a loss.
        if (MapMgr.Instance.OneAIDieNum > MapMgr.Instance.OnePlayerDieNum || MapMgr.Instance.OneAIDieNum == MapMgr.Instance.OnePlayerDieNum && Player.Instance.Score > MapMgr.Instance.OneAiScore)
        {
            re = true;
            // Gold modes pay coins: 75, or 300 in AdvanceGold. Every other mode, None included,
            // takes the jewel branch and pays 15, or 75 in AdvanceJewel. The advanced modes also
            // advance the advanced win counter.
            if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceGold
     || MapMgr.Instance.onevonetype == OneVOneType.PrimaryGold)
            {
                UserInfo.SetGoldWinNum(UserInfo.GoldWinNum + 1);
                Inum = 75;
                Sicon = "jinbi1";
                if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceGold)
                {
                    Inum = 300;
                    UserInfo.SetAdvancedWinNum(UserInfo.AdvancedWinNum + 1);

                }
                GoldMgr.Instance.AddCoins(Inum);
            }
            else
            {
                UserInfo.SetJewelWinNum(UserInfo.JewelWinNum + 1);
                Inum = 15;
                Sicon = "zuanshi1";
                if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceJewel)
                {

                    Inum = 75;
                    UserInfo.SetAdvancedWinNum(UserInfo.AdvancedWinNum + 1);
                }
                JewelMgr.Instance.AddJewel(Inum);
            }
        }
        else
        {
            // A loss pays nothing, so Inum stays 0 and Sicon keeps its initial value; only the
            // mode's lose counters advance.
            re = false;
            if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceGold
               || MapMgr.Instance.onevonetype == OneVOneType.PrimaryGold)
            {
                UserInfo.SetGoldLoseNum(UserInfo.GoldLoseNum + 1);
                if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceGold)
                {
                    UserInfo.SetAdvancedLoseNum(UserInfo.AdvancedLoseNum + 1);

                }
            }
            else
            {
                UserInfo.SetJewelLoseNum(UserInfo.JewelLoseNum + 1);
                if (MapMgr.Instance.onevonetype == OneVOneType.AdvanceJewel)
                {
                    UserInfo.SetAdvancedLoseNum(UserInfo.AdvancedLoseNum + 1);
                }
            }
        }
        res = re;
        // InitGuodu fills the first panel immediately, while the second panel waits for Update.
        InitGuodu(re, Inum, Sicon);
    }
    /// <summary>
    /// On a win this shows the reward icon and amount. On a loss it hides the reward widgets and
    /// replaces each guoduTex texture with the shibai texture at the same index, so shibai needs at
    /// least as many entries as guoduTex.
    /// </summary>
    void InitGuodu(bool re, int Inum, string Sicon)
    {
        if (re)
        {
            zuanshi.spriteName = Sicon;
            name.text = Player.Instance.Name;
            num.text = Inum.ToString();
        }
        else
        {
            name.text = Player.Instance.Name;
            zuanshi.gameObject.SetActive(false);
            wansheng.gameObject.SetActive(false);
            num.gameObject.SetActive(false);
            for (int i = 0; i < guoduTex.Count; i++)
            {
                guoduTex[i].mainTexture = shibai[i];
            }
        }

    }
    void InitJiemian(bool re)
    {
        // The detailed panel shows the reward for the current mode, each side's badge and stats,
        // and a model for each side.
        center.gameObject.SetActive(true);
        // These figures are fixed display text per mode and are not taken from Inum; they match
        // what initResult pays.
        switch (MapMgr.Instance.onevonetype)
        {
            // None and unrecognised modes leave resultIcon and resultReward as they were.
            case OneVOneType.None:
                break;
            case OneVOneType.PrimaryGold:
                resultIcon.spriteName = "jinbi1";
                resultReward.text = "75";
                break;
            case OneVOneType.AdvanceGold:
                resultIcon.spriteName = "jinbi1";
                resultReward.text = "300";
                break;
            case OneVOneType.PrimaryJewel:
                resultIcon.spriteName = "zuanshi1";
                resultReward.text = "15";
                break;
            case OneVOneType.AdvanceJewel:
                resultIcon.spriteName = "zuanshi1";
                resultReward.text = "75";
                break;
            default:
                break;
        }
        // The two sides always get opposite badges; on a win, index 0 shows vic and index 1 shows
        // fail.
        reslts[0].vic.gameObject.SetActive(re);
        reslts[0].fail.gameObject.SetActive(!re);
        reslts[1].vic.gameObject.SetActive(!re);
        reslts[1].fail.gameObject.SetActive(re);
        // Each side's kill count is the other side's death count, so the player's kills are shown
        // as OneAIDieNum.
        reslts[0].killnum.text = MapMgr.Instance.OneAIDieNum.ToString();
        reslts[0].score.text = Player.Instance.Score.ToString();
        reslts[0].name.text = Player.Instance.Name.ToString();
        reslts[1].killnum.text = MapMgr.Instance.OnePlayerDieNum.ToString();
        reslts[1].score.text = MapMgr.Instance.OneAiScore.ToString();
        reslts[1].name.text = MapMgr.Instance.OneAIName.ToString();
        // The AI portrait sprite name is the prefix plus oneaiicon; for example, 3 gives
        // RoleIcon_3.
        reslts[1].icon.spriteName = "RoleIcon_" + MapMgr.Instance.oneaiicon;
        // The model from an earlier display is destroyed first, so repeated enables do not stack
        // models under aipos.
        if (aimodel)
        {
            Destroy(aimodel);
        }
        aimodel = Instantiate(UIModelMgr.Instance.UiModelList[MapMgr.Instance.oneaimodel]);
        aimodel.GetComponent<UIModel>().OnChangeGun(MapMgr.Instance.oneAIGun);
        // After reparenting, the local position, rotation and scale are reset so the model sits
        // exactly on its anchor.
        aimodel.transform.parent = aipos;
        aimodel.transform.localPosition = Vector3.zero;
        aimodel.transform.localEulerAngles = Vector3.zero;
        aimodel.transform.localScale = Vector3.one;

        if (playermodel)
        {
            Destroy(playermodel);
        }
        // MatchModel converts the player's current role id into an index into UiModelList.
        playermodel = Instantiate(UIModelMgr.Instance.UiModelList[MatchModel(UserInfo.GetCurRoleId())]);
        playermodel.GetComponent<UIModel>().OnChangeGun(MapMgr.Instance.guntype);
        playermodel.transform.parent = playerpos;
        playermodel.transform.localPosition = Vector3.zero;
        playermodel.transform.localEulerAngles = Vector3.zero;
        playermodel.transform.localScale = Vector3.one;




    }
    void OnDisable()
    {
        // The time scale is set back to 1 whenever the page is closed.
        Time.timeScale = 1;
    }
    /// <summary>
    /// Maps role ids 1 to 11 to UiModelList indices through a fixed table; for example, id 4 gives
    /// 1 and id 11 gives 0. Any other id falls back to 8, the same as id 1.
    /// </summary>
    private int MatchModel(int id)
    {
        int roleId = 0;
        switch (id)
        {
            case 1:
                roleId = 8;
                break;
            case 2:
                roleId = 5;
                break;
            case 3:
                roleId = 7;
                break;
            case 4:
                roleId = 1;
                break;
            case 5:
                roleId = 6;
                break;
            case 6:
                roleId = 9;
                break;
            case 7:
                roleId = 4;
                break;
            case 8:
                roleId = 10;
                break;
            case 9:
                roleId = 2;
                break;
            case 10:
                roleId = 3;
                break;
            case 11: roleId = 0;
                break;
            default:
                roleId = 8;
                break;
        }
        return roleId;
    }
}
