/*
 * Shows a leaderboard that waits for rank data pushed through LoginGlobe.OnGetRankEvent. OnEnable
 * resets it to the waiting view and subscribes InitRank, and OnDisable unsubscribes, so only an
 * enabled window reacts to the event. InitRank fills up to four ranking rows and the local
 * player's row from the parsed JSON. It uses SetLvIcon and SetLvIconDesc to turn each score code
 * into a tier sprite and a label, and copies the first four head sprites onto the start page.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class UIRankWindow : MonoBehaviour {
    public UILabel name;
    public UISprite playerHead;
    public UISprite playerLVIcon;
    public UILabel playerLVDesc;
    public UILabel playerRankIndex;
    public GameObject waitGO;
    public GameObject pageGo;
    public GameObject timeoutGo;

    [System.Serializable]
    public class rankItem
    {
        public UISprite head;
        public UILabel name;
        public UISprite lvSprite;
        public UILabel lvDesc;
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps one handler per open window, so
    /// repeated opens don't make InitRank run several times for one event.
    /// </summary>
    private void OnEnable()
    {
        if (name)
        {
            name.text = UserInfo.AvatarName;
        }
        LoginGlobe.OnGetRankEvent += InitRank;
        waitGO.gameObject.SetActive(true);
        pageGo.gameObject.SetActive(false);
        timeoutGo.gameObject.SetActive(false);
    }
    /// <summary>
    /// Needs at least four entries whenever a payload has four or more ranks, since InitRank writes
    /// rows 0 to 3 by index.
    /// </summary>
    public List<rankItem> rankList;
    private void OnDisable()
    {
        LoginGlobe.OnGetRankEvent -= InitRank;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnExitBtnClick()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty payload shows only the timeout object. Anything else is parsed as JSON after the
    /// Substring call drops its first character.
    /// </summary>
    private void InitRank(string data)
    {
        if(data == string.Empty)
        {
            waitGO.gameObject.SetActive(false);
            timeoutGo.gameObject.SetActive(true);
            pageGo.gameObject.SetActive(false);
            return;
        }
        pageGo.gameObject.SetActive(true);
        timeoutGo.gameObject.SetActive(false);
        waitGO.gameObject.SetActive(false);
        string getdata = data.Substring(1, data.Length - 1);

        rankReceive receiveJsData = JsonMapper.ToObject<rankReceive>(getdata);
        // Only indices 0 to 3 fill visible rows. Later ranks are skipped here but are still
        // searched below for the local player.
        for (int i = 0; i < receiveJsData.Ranks.Length; ++i)
        {
            if (i < 4)
            {
                // Icons containing "avatar" are replaced by a random head from UserInfo, and that
                // chosen name is what the start page mirrors.
                if (receiveJsData.Ranks[i].icon.Contains("avatar"))
                {
                    rankList[i].head.spriteName = UserInfo.RandomAvatarHead();
                }
                else
                {
                    rankList[i].head.spriteName = receiveJsData.Ranks[i].icon;
                }
                rankList[i].name.text = receiveJsData.Ranks[i].name;
                rankList[i].lvSprite.spriteName = SetLvIcon(receiveJsData.Ranks[i].score);
                rankList[i].lvDesc.text = SetLvIconDesc(receiveJsData.Ranks[i].score);
                UIManager.Instance.startPage.GetComponent<UIStartPage>().ranklistLeft[i].spriteName = rankList[i].head.spriteName;
            }
            
        }
        // Matches the entry whose did equals UserID. With no match the player row keeps its old
        // values, and with several matches the last one wins. The head sprite comes from UserInfo,
        // not from the payload.
        foreach (rankPack par in receiveJsData.Ranks)
        {
            if (par.did == UserInfo.UserID)
            {
                playerRankIndex.text = par.rank;
                playerHead.spriteName = UserInfo.AvatarHead;
                playerLVIcon.spriteName = SetLvIcon(par.score);
                playerLVDesc.text = SetLvIconDesc(par.score);

            }
        }



    }

    /// <summary>
    /// Uses the first digit of the code as the tier, so "32" gives "duanwei_3". Any string other
    /// than the fifteen listed codes falls back to "duanwei_1".
    /// </summary>
    private string SetLvIcon(string score)
    {
        string str = "duanwei_1";
        switch (score)
        {
            case "11":
                str = "duanwei_1";
                break;
            case "12":
                str = "duanwei_1";
                break;
            case "13":
                str = "duanwei_1";
                break;
            case "21":
                str = "duanwei_2";
                break;
            case "22":
                str = "duanwei_2";
                break;
            case "23":
                str = "duanwei_2";
                break;
            case "31":
                str = "duanwei_3";
                break;
            case "32":
                str = "duanwei_3";
                break;
            case "33":
                str = "duanwei_3";
                break;
            case "41":
                str = "duanwei_4";
                break;
            case "42":
                str = "duanwei_4";
                break;
            case "43":
                str = "duanwei_4";
                break;
            case "51":
                str = "duanwei_5";
                break;
            case "52":
                str = "duanwei_5";
                break;
            case "53":
                str = "duanwei_5";
                break;
            default:
                str = "duanwei_1";
                break;
        }
        return str;

    }

    /// <summary>
    /// Reads the same codes as SetLvIcon but keeps the second digit as a sub-level, so "32" gives
    /// the third tier's name followed by 2. Unknown codes get the first tier's level-1 label.
    /// </summary>
    private string SetLvIconDesc(string score)
    {
        string str = "青铜1";
        switch (score)
        {
            case "11":
                str = "青铜1";
                break;
            case "12":
                str = "青铜2";
                break;
            case "13":
                str = "青铜3";
                break;
            case "21":
                str = "白银1";
                break;
            case "22":
                str = "白银2";
                break;
            case "23":
                str = "白银3";
                break;
            case "31":
                str = "黄金1";
                break;
            case "32":
                str = "黄金2";
                break;
            case "33":
                str = "黄金3";
                break;
            case "41":
                str = "铂金1";
                break;
            case "42":
                str = "铂金2";
                break;
            case "43":
                str = "铂金3";
                break;
            case "51":
                str = "钻石1";
                break;
            case "52":
                str = "钻石2";
                break;
            case "53":
                str = "钻石3";
                break;
            default:
                str = "青铜1";
                break;
        }
        return str;

    }
}
