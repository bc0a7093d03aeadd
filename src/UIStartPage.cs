/*
 * Drives the start screen. On Start it fills in the player's name and head, derives an avatar
 * level from the stored kill counts, and picks the rank icon for that level. It also sets the mode
 * locks and grants any role whose condition is met. Update keeps the gold and jewel labels current
 * every frame. Button handlers switch windows through UIWindowMount.ChangeWindow, sometimes after
 * setting MapMgr.Instance.index, and the locked-mode handlers show a tip that the
 * unlocktipSetfalse coroutine hides three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

//开始界面
public class UIStartPage : MonoBehaviour
{
    [SerializeField] private UILabel gold;
    [SerializeField] private UILabel jewel;
    [SerializeField] private UILabel rolename;
    [SerializeField] private UISprite rolehead;
    [SerializeField] private UISprite rolelvIcon;
    [SerializeField] public List<UISprite> ranklistLeft; //排行榜头像
    
    
	
	
	/// <summary>
	/// Start shows each lock while its mode's kill requirement is unmet, matching the checks in
	/// OnClickZaixian and OnClick1V1.
	/// </summary>
	[SerializeField] private UISprite onlineLock;
    [SerializeField] private UISprite onevoneLock;
	[SerializeField] public GameObject UnlockTip;//解锁提示窗口
	[SerializeField] public UILabel unlockTipLable;


   
    private static Dictionary<string, int> er;
   
	// Use this for initialization
	void Start ()
	{
	    rolename.text = UserInfo.AvatarName;
        rolehead.spriteName = UserInfo.AvatarHead;

	    // The checks run in order and each met threshold overwrites the previous level, so the
	    // last satisfied check wins and any online threshold overrides the offline ones. Example:
	    // 4 offline and 0 online kills give 22, while 5 offline and 7 online give 42. With both
	    // counts at 0 no call is made and the level stays as stored.
	    if (PlayerData.GetInt(MapMgr.Key_OfflineKillnum,0) >= 1)
	    {
	        UserInfo.SetAvatarLV(21);
	    }
	    if (PlayerData.GetInt(MapMgr.Key_OfflineKillnum, 0) >= 3)
	    {
	        UserInfo.SetAvatarLV(22);
	    }
	    if (PlayerData.GetInt(MapMgr.Key_OfflineKillnum,0) >= 5)
	    {
	        UserInfo.SetAvatarLV(23);
	    }

	    if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 1)
	    {
	        UserInfo.SetAvatarLV(31);
	    }
	    if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 3)
	    {
	        UserInfo.SetAvatarLV(32);
	    }
	    if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 5)
	    {
	        UserInfo.SetAvatarLV(33);
	    }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 6)
        {
            UserInfo.SetAvatarLV(41);
        }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 7)
        {
            UserInfo.SetAvatarLV(42);
        }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 9)
        {
            UserInfo.SetAvatarLV(43);
        }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 10)
        {
            UserInfo.SetAvatarLV(51);
        }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 20)
        {
            UserInfo.SetAvatarLV(52);
        }
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 30)
        {
            UserInfo.SetAvatarLV(53);
        }

        // This runs after all the level calls, so the icon reflects the level just set; the level
        // is passed as a string for SetLvIcon to match.
        rolelvIcon.spriteName = SetLvIcon(UserInfo.AvatarLV.ToString());

        // The coroutine is started on the LoginGlobe instance, so it belongs to that object rather
        // than to this page.
        LoginGlobe.Instance.StartCoroutine(LoginGlobe.Instance.scoreProcess());

		// These thresholds (3 offline kills, 5 online kills) must stay equal to those in
		// OnClickZaixian and OnClick1V1, or the lock icon and the button behaviour disagree.
		onlineLock.gameObject.SetActive(PlayerData.GetInt(MapMgr.Key_OfflineKillnum,0) < 3);
        onevoneLock.gameObject.SetActive(PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) < 5);
		UnlockTip.gameObject.SetActive (false);
		//解禁活动
		if(PlayerData.GetInt(MapMgr.Key_OfflineLv,0) >= 20 && !UserInfo.HasBuyDict.ContainsKey(3))
		{
			List<BaseItem> items = new List<BaseItem>();
			BaseItem item = new BaseItem{type=ItemType.Role,num=1,id=3};
			items.Add(item);
			UIAwardListMgr.Instance.OnShow(items);
			UserInfo.OnBuyRole (3);
		}
		//胜负总场数10场蓝伯解禁
		if((UserInfo.GoldWinNum + UserInfo.JewelWinNum)>=10 && !UserInfo.HasBuyDict.ContainsKey(2))
		{
			List<BaseItem> items = new List<BaseItem>();
			BaseItem item = new BaseItem{type=ItemType.Role,num=1,id=2};
			items.Add(item);
			UIAwardListMgr.Instance.OnShow(items);
			UserInfo.OnBuyRole(2);
		}
		// Role 4 needs 50 offline kills, role 5 needs 15 combined gold and jewel wins, and role 6
		// needs 30 online kills.
		if(PlayerData.GetInt(MapMgr.Key_OfflineKillnum,0) >= 50 && !UserInfo.HasBuyDict.ContainsKey(4))
		{
			List<BaseItem> items = new List<BaseItem>();
			BaseItem item = new BaseItem{type=ItemType.Role,num=1,id=4};
			items.Add(item);
			UIAwardListMgr.Instance.OnShow(items);
			UserInfo.OnBuyRole(4);
		}
		if((UserInfo.GoldWinNum + UserInfo.JewelWinNum)>=15 && !UserInfo.HasBuyDict.ContainsKey(5))
		{
			List<BaseItem> items = new List<BaseItem>();
			BaseItem item = new BaseItem{type=ItemType.Role,num=1,id=5};
			items.Add(item);
			UIAwardListMgr.Instance.OnShow(items);
			UserInfo.OnBuyRole(5);
		}
		if(PlayerData.GetInt(MapMgr.Key_OnlineKillnum,0) >= 30 && !UserInfo.HasBuyDict.ContainsKey(6))
		{
			List<BaseItem> items = new List<BaseItem>();
			BaseItem item = new BaseItem{type=ItemType.Role,num=1,id=6};
			items.Add(item);
			UIAwardListMgr.Instance.OnShow(items);
			UserInfo.OnBuyRole(6);
		}
	}

    void Update()
    {
        // The labels are refreshed every frame, so they follow changes made elsewhere to the coin
        // and jewel counts.
        gold.text = GoldMgr.Instance.coin.ToString();
        jewel.text = JewelMgr.Instance.jewel.ToString();
    }

    //跳转到下个场景
    void OnClickNextScene(int scene)
    {
        // A scene of 0 is treated as 1, and the number is passed on as a string, so 1 becomes "1".
        if (scene == 0)
        {
            scene = 1;
        }
        UIWindowMount.ChangeWindow(WindowID.LoadingWindow, Params.Factory.Create(scene + string.Empty));
    }

    //选项按钮
    public void OnClickOption()
    {
        UIWindowMount.ChangeWindow(WindowID.SettingWindow, null);
    }

    //每日任务按钮
    public void OnDailyMissonBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.DailyMission, null);
    }


    //每日登录
    public void OnDailyLoginBtnClick()
    {
        DailySignInSystem.Instance.CheckSign();
        // CheckSign runs first, and the CanSign result is then handed to the window as its
        // parameter.
        UIWindowMount.ChangeWindow(WindowID.DailyLogin, Params.Factory.Create(DailySignInSystem.Instance.CanSign()));
    }

    //规则按钮
    public void OnGameruleBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.Gamerule, null);
    }

    public void OnSettingBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.SettingWindow, null);
    }

    //排行榜
    public void OnRankBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.Rank, null);
        // Stops a running rank request before starting another; started by name so it can be
        // stopped by name.
        LoginGlobe.Instance.StopCoroutine("rankProcess");
        LoginGlobe.Instance.StartCoroutine("rankProcess");
    }

    public void OnStoreBtnClick()
    {
        // The store window receives a number; the skin and weapon buttons open the same window
        // with 4 and 2.
        UIWindowMount.ChangeWindow(WindowID.Store, Params.Factory.Create(1));
    }

    //皮肤
    public void OnSkinBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.Store, Params.Factory.Create(4));
    }

    //茅坑训练按钮
    public void OnTrainBtnClick()
    {
        // The map index is set before the loading window opens. Training uses 4 and passes "1"
        // directly instead of going through OnClickNextScene.
        MapMgr.Instance.index = 4;
        UIWindowMount.ChangeWindow(WindowID.LoadingWindow, Params.Factory.Create(1 + string.Empty));
    }

    //背包
    public void OnWeaponBtnClick()
    {
        UIWindowMount.ChangeWindow(WindowID.Store, Params.Factory.Create(2));
    }
	public void OnClick5V5()
	{
		UnlockTip.gameObject.SetActive(true);
		unlockTipLable.text = "暂未开启，敬请期待！";
		// Started by name so it can be stopped by name; a newer tip stops the earlier timer.
		StopCoroutine ("unlocktipSetfalse");
		StartCoroutine ("unlocktipSetfalse");
	}
	public void OnClickZaixian()
	{
		// Online mode opens only after 3 offline kills and with a reachable network. Otherwise the
		// tip is shown with a message and its hide timer is restarted.
		if (PlayerData.GetInt(MapMgr.Key_OfflineKillnum, 0) >= 3) 
		{
			// internetReachability only reports whether a network route is available, not that a
			// server answers.
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
                UnlockTip.gameObject.SetActive(true);
		        unlockTipLable.text = "无法连接，请检查网络！";
		        StopCoroutine("unlocktipSetfalse");
		        StartCoroutine("unlocktipSetfalse");
			}
			else
			{
			    // This mode uses map index 1; the offline button uses 2.
			    MapMgr.Instance.index = 1;
			    OnClickNextScene(1);
			}
		}
		else
		{
			UnlockTip.gameObject.SetActive(true);
			// This shows progress toward the unlock; for example, 2 offline kills displays
			// "解锁条件:离线练习打败2/3个".
			unlockTipLable.text = "解锁条件:离线练习打败" + PlayerData.GetInt(MapMgr.Key_OfflineKillnum, 0) + "/3个";
			StopCoroutine ("unlocktipSetfalse");
			StartCoroutine ("unlocktipSetfalse");
		}
	}
    public void OnClick1V1()
    {
        // 1v1 needs 5 online kills and a reachable network. Unlike online mode, it opens a
        // type-selection window instead of loading a scene.
        if (PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) >= 5)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UnlockTip.gameObject.SetActive(true);
                unlockTipLable.text = "无法连接，请检查网络！";
                StopCoroutine("unlocktipSetfalse");
                StartCoroutine("unlocktipSetfalse");
            }
            else
            {
               UIWindowMount.ChangeWindow(WindowID.OneVOneSelectType, null);
            }
        }
        else
        {
            UnlockTip.gameObject.SetActive(true);
            // The same progress format is used with 5 as the target, so 4 online kills shows 4/5.
            unlockTipLable.text = "解锁条件:在线大乱斗打败" + PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) + "/5个";
            StopCoroutine("unlocktipSetfalse");
            StartCoroutine("unlocktipSetfalse");
        }
    }
    public void OnClickLixian()
    {
        MapMgr.Instance.index = 2;
        OnClickNextScene(1);
    }
    /// <summary>
    /// The handlers stop any running copy by name before starting this one, so the tip stays up
    /// three seconds after the latest click. Renaming the method breaks those string-based calls.
    /// </summary>
    public IEnumerator unlocktipSetfalse()
    {
        yield return new WaitForSeconds(3);

        UnlockTip.gameObject.SetActive(false);
    }
   

    /// <summary>
    /// Each listed level maps to the sprite of its tens digit: 11 to 13 give duanwei_1, and so on
    /// up to 51 to 53 giving duanwei_5. Any other string falls to duanwei_1. For example, "42"
    /// returns "duanwei_4" and "60" returns "duanwei_1".
    /// </summary>
    private string SetLvIcon(string score)
    {
        string icon = "duanwei_1";
        switch (score)
        {
            case "11":
                icon = "duanwei_1";
                break;
                case "12":
                icon = "duanwei_1";
                break;
                case "13":
                icon = "duanwei_1";
                break;
                case "21":
                icon = "duanwei_2";
                break;
                case "22":
                icon = "duanwei_2";
                break;
                case "23":
                icon = "duanwei_2";
                break;
                case "31":
                icon = "duanwei_3";
                break;
                case "32":
                icon = "duanwei_3";
                break;
                case "33":
                icon = "duanwei_3";
                break;
                case "41":
                icon = "duanwei_4";
                break;
                case "42":
                icon = "duanwei_4";
                break;
                case "43":
                icon = "duanwei_4";
                break;
                case "51":
                icon = "duanwei_5";
                break;
                case "52":
                icon = "duanwei_5";
                break;
                case "53":
                icon = "duanwei_5";
                break;
            default:
                icon = "duanwei_1";
                break;
        }
        return icon;
    }

}
