/*
 * Checks the start page, first through a separate host process fed typed commands on standard
 * input, then in the test process via Game.Begin, which wipes saved data and loads the start
 * scene. The separate runs show that saved data goes to the file named by PLAYERPREFS and survives
 * a restart.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartPageTests
{
    static string RunHost(string prefs, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // Saved data goes to the given file, and the rank server points where nothing listens.
        info.Environment["PLAYERPREFS"] = prefs;
        info.Environment["RANK_SERVER"] = Game.Nowhere;
        using (Process host = Process.Start(info))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            // Closing input ends the command stream so the host can finish. Output is read to the
            // end before waiting, since a host blocked on a full output pipe would never exit.
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void Host_reads_typed_commands_and_keeps_saved_data_between_runs()
    {
        string prefs = Path.GetTempFileName();
        string first = RunHost(prefs, "call JewelMgr.AddJewel 50", "call PlayerPrefs.SetInt OfflineKillnum 3",
            "call SceneManager.LoadScene startScene", "wait 0.1", "show UIStartPage");
        Assert.Contains("  rolelvIcon [duanwei_2]\n", first);
        Assert.Matches("rolename \"玩家\\d{4}\"\n  rolehead \\[touxiang_\\d\\]", first);
        // The second run reads the same file, so 50 jewels show without being added again and gold
        // stays 0.
        string second = RunHost(prefs, "show UIStartPage", "click UIStartPage OnClickLixian", "wait 1", "show", "click Nobody Show");
        Assert.Contains("  gold \"0\"\n  jewel \"50\"\n", second);
        Assert.Contains("Player\n  playermove\n", second);
        // A click on an unknown object is printed in the output as an ArgumentException.
        Assert.Contains("ArgumentException: no object Nobody", second);
    }

    [Fact]
    public void Profile_shows_the_rank_and_follows_gold_and_jewel()
    {
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineKillnum 3");
        string page = Game.Run("show UIStartPage");
        Assert.Contains("rolename \"" + UserInfo.AvatarName + "\"\n  rolehead [" + UserInfo.AvatarHead + "]\n  rolelvIcon [duanwei_2]", page);
        // Three offline kills give level 22 and badge duanwei_2.
        Assert.Equal(22, UserInfo.AvatarLV);
        Assert.Contains("  gold \"7\"\n  jewel \"50\"\n", Game.Run("call JewelMgr.AddJewel 50", "call GoldMgr.AddCoins 7", "show UIStartPage"));
    }

    // The last threshold met sets the rank, online kills after offline ones.
    [Theory]
    [InlineData(1, 0, 21, "duanwei_2")]
    [InlineData(5, 1, 31, "duanwei_3")]
    [InlineData(0, 6, 41, "duanwei_4")]
    [InlineData(9, 30, 53, "duanwei_5")]
    public void Rank_is_the_last_threshold_met(int offline, int online, int lv, string badge)
    {
        // Worked cases: with no offline kills, six online kills still reach level 41, and one
        // online kill lifts five offline kills to 31.
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineKillnum " + offline, "call PlayerPrefs.SetInt OnlineKillnum " + online);
        Assert.Equal(lv, UserInfo.AvatarLV);
        Assert.Contains("rolelvIcon [" + badge + "]", Game.Run("show UIStartPage"));
    }

    [Fact]
    public void Roles_unlock_on_entering_and_only_once()
    {
        // Every counter is one short of its unlock value, so no popup appears and only role 1 is
        // owned.
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineLv 19", "call UserInfo.SetGoldWinNum 9", "call PlayerPrefs.SetInt OfflineKillnum 49",
            "call PlayerPrefs.SetInt OnlineKillnum 29");
        Assert.Equal("", Game.Run("show popup"));
        Assert.Equal(new[] { 1 }, UserInfo.HasBuyList);

        // At the unlock values, all five roles come in one popup and join the owned list as 3, 2,
        // 4, 5, 6 after role 1.
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineLv 20", "call UserInfo.SetGoldWinNum 10", "call UserInfo.SetJewelWinNum 5",
            "call PlayerPrefs.SetInt OfflineKillnum 50", "call PlayerPrefs.SetInt OnlineKillnum 30");
        string popup = Game.Run("show popup");
        foreach (string role in new[] { "忍者", "孙悟空", "蝙蝠侠", "哪吒", "蜘蛛侠" })
            Assert.Contains("name \"" + role + "\"", popup);
        Assert.Contains("icon [juese_renzhe]\n      name \"忍者\"\n      num \"x1\"", popup);
        Assert.Equal(new[] { 1, 3, 2, 4, 5, 6 }, UserInfo.HasBuyList);

        // Entering the start scene again grants nothing twice and shows no popup.
        Game.Run("click UIAwardListMgr OnCloseBtnClick", "call SceneManager.LoadScene startScene", "wait 0");
        Assert.Equal("", Game.Run("show popup"));
        Assert.Equal(6, UserInfo.HasBuyList.Count);
    }

    [Fact]
    public void Entering_uploads_id_name_head_and_rank()
    {
        using (Server server = new Server())
        {
            // Entering the start scene uploads the player's rank once, and three online kills
            // upload as score 32. Waiting two seconds lets the request finish.
            Game.Begin(server.url, "call PlayerPrefs.SetInt OnlineKillnum 3");
            Game.Run("wait 2");
            rankPack mine = server.Ranks().Ranks.Single();
            Assert.Equal(new[] { UserInfo.UserID, UserInfo.AvatarName, UserInfo.AvatarHead, "32" }, new[] { mine.did, mine.name, mine.icon, mine.score });
        }
    }

    [Fact]
    public void Mode_buttons_follow_kills_and_network()
    {
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineKillnum 2", "call PlayerPrefs.SetInt OnlineKillnum 4");
        Assert.Contains("  onlineLock []\n  onevoneLock []\n", Game.Run("show UIStartPage"));
        // The tip shows progress, here 2 of the 3 offline kills needed, and closes between 2.8 and
        // 3.1 seconds after it appears.
        Assert.Contains("解锁条件:离线练习打败2/3个", Game.Run("click UIStartPage OnClickZaixian", "show UnlockTip"));
        Assert.Contains("UnlockTip", Game.Run("wait 2.8", "show UIStartPage"));
        Assert.DoesNotContain("UnlockTip", Game.Run("wait 0.3", "show UIStartPage"));
        Assert.Contains("解锁条件:在线大乱斗打败4/5个", Game.Run("click UIStartPage OnClick1V1", "show UnlockTip"));
        Assert.Contains("暂未开启，敬请期待！", Game.Run("click UIStartPage OnClick5V5", "show UnlockTip"));
        Game.Run("click UIStartPage OnClickLixian", "wait 0");
        // Offline practice loads map index 2, while online below loads 1 and training loads 4.
        Assert.Equal(2, MapMgr.Instance.index);
        Assert.Contains("Player", Game.Run("show"));

        // Meeting both kill counts removes every lock, yet online and 1v1 still refuse while the
        // network is unreachable.
        Game.Begin(null, "call PlayerPrefs.SetInt OfflineKillnum 3", "call PlayerPrefs.SetInt OnlineKillnum 5", "set Application.internetReachability NotReachable");
        Assert.DoesNotContain("Lock", Game.Run("show UIStartPage"));
        Assert.Contains("无法连接，请检查网络！", Game.Run("click UIStartPage OnClickZaixian", "show UnlockTip"));
        Assert.Contains("无法连接，请检查网络！", Game.Run("click UIStartPage OnClick1V1", "show UnlockTip"));
        Game.Run("set Application.internetReachability ReachableViaLocalAreaNetwork");
        // With the network back, 1v1 opens its type selection window rather than a battle.
        Assert.Contains("  OneVOneSelectType\n", Game.Run("click UIStartPage OnClick1V1", "show UIWindowMount"));
        Game.Run("click UIStartPage OnClickZaixian", "wait 0");
        Assert.Equal(1, MapMgr.Instance.index);
        Assert.Contains("Player", Game.Run("show"));

        Game.Begin(null);
        Game.Run("click UIStartPage OnTrainBtnClick", "wait 0");
        Assert.Equal(4, MapMgr.Instance.index);
        Assert.Contains("Player", Game.Run("show"));
    }

    [Fact]
    public void Window_buttons_open_one_window_at_a_time()
    {
        Game.Begin(null);
        string[,] buttons =
        {
            { "OnClickOption", "SettingWindow" }, { "OnDailyMissonBtnClick", "DailyMission" }, { "OnStoreBtnClick", "UIStoreTagWindow" },
            { "OnGameruleBtnClick", "Gamerule" }, { "OnSkinBtnClick", "UIStoreTagWindow" }, { "OnSettingBtnClick", "SettingWindow" },
            { "OnWeaponBtnClick", "UIStoreTagWindow" }, { "OnDailyLoginBtnClick", "DailyLogin" },
        };
        string[] tabs = { "shangdian", "UIStoreWindow", "UIWeaponWindow" };
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            string mount = Game.Run("click UIStartPage " + buttons[i, 0], "wait 0.1", "show UIWindowMount");
            // Lines indented by exactly two spaces are the mount's direct children, so each button
            // must leave exactly one window open.
            string[] windows = mount.Split('\n').Where(l => l.StartsWith("  ") && l[2] != ' ').ToArray();
            Assert.Equal(new[] { "  " + buttons[i, 1] }, windows);
            // The store-tag buttons sit at i = 2, 4 and 6, so i / 2 - 1 picks tabs 0, 1 and 2.
            if (buttons[i, 1] == "UIStoreTagWindow") Assert.Contains("    " + tabs[i / 2 - 1] + "\n", mount);
        }
        // The daily login window gets 1 while today is unsigned, and 0 once LastSignDay holds
        // today's date.
        Assert.Equal(1, Game.Find<UIWindowNew>("DailyLogin").mParam.GetInt());
        Game.Run("call PlayerPrefs.SetString LastSignDay " + System.DateTime.Now.ToString("yyyy-MM-dd"), "click UIStartPage OnDailyLoginBtnClick");
        Assert.Equal(0, Game.Find<UIWindowNew>("DailyLogin").mParam.GetInt());
    }
}
