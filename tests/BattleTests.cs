/*
 * Drives the battle's end-of-round pages as a player would. Each test starts from Game.Battle,
 * which wipes saved data and enters offline practice, then sets state with typed commands, opens a
 * page, and compares the shown tree text with the static coin, jewel and win counters. A "wait 0"
 * after a leaving click lets the requested scene load before the start page is checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void Round_ranking_numbers_its_rows_and_returns_to_start()
    {
        Game.Battle();
        string page = Game.Run("click UIRewardPage SetActive true", "show UIRewardPage");
        // Only the first rank gets the gold colour code, while rows 2 and 5 use white.
        Assert.Contains("  rankInfos\n    rankLabel \"[FFD700]1[-]\"\n  rankInfos\n    rankLabel \"[FFFFFF]2[-]\"\n", page);
        Assert.Contains("rankLabel \"[FFFFFF]5[-]\"", page);
        // The tween starts below half scale on opening, reaches full scale within one second, and
        // restarts when the page is disabled and enabled again.
        Transform tween = Game.Find<UIRewardPage>("UIRewardPage").tweens.transform;
        Assert.True(tween.localScale.x < 0.5f);
        Game.Run("wait 1");
        Assert.Equal(1f, tween.localScale.x);
        Game.Run("click UIRewardPage SetActive false", "click UIRewardPage SetActive true");
        Assert.True(tween.localScale.x < 0.5f);

        // A pooled list is planted here so the restart can be seen to empty the bullet pool.
        BulletPool.dict["zidan"] = new List<GameObject>();
        Game.Run("click UIRewardPage OnRestart", "wait 0");
        Assert.Empty(BulletPool.dict);
        Assert.Contains("UIStartPage", Game.Run("show"));
    }

    [Theory]
    [InlineData(OneVOneType.PrimaryGold, 75, 0, "jinbi1")]
    [InlineData(OneVOneType.AdvanceGold, 300, 0, "jinbi1")]
    [InlineData(OneVOneType.PrimaryJewel, 0, 15, "zuanshi1")]
    [InlineData(OneVOneType.AdvanceJewel, 0, 75, "zuanshi1")]
    public void Onevone_win_pays_the_stake_and_shows_the_detail_after_3_real_seconds(OneVOneType type, int coins, int jewels, string icon)
    {
        Game.Battle("call UserInfo.SetCurRoleId 4");
        // Three AI deaths against one player death make every case a win. Time.timeScale is 0, so
        // the later switch to the detail view runs on real time.
        Game.Run("set MapMgr.onevonetype " + type, "set MapMgr.OneAIDieNum 3", "set MapMgr.OnePlayerDieNum 1", "set Player.Score 900",
            "set MapMgr.OneAiScore 1200", "set MapMgr.OneAIName 电脑", "set MapMgr.oneaiicon 6", "set MapMgr.oneaimodel 2",
            "set MapMgr.oneAIGun jiqiang", "set MapMgr.guntype buqiang", "set Time.timeScale 0");
        string guodu = Game.Run("click UIRewardPageOnevone SetActive true", "show guodu");
        Assert.Equal("guodu\n  guoduTex <mainTexture>\n  guoduTex <mainTexture>\n  icon [" + UserInfo.AvatarHead + "]\n  zuanshi [" + icon
            + "]\n  name \"" + UserInfo.AvatarName + "\"\n  wansheng \"\"\n  num \"" + (coins + jewels) + "\"\n", guodu);
        Assert.Equal(coins, GoldMgr.Instance.coin);
        Assert.Equal(jewels, JewelMgr.Instance.jewel);
        Assert.Equal(new[] { coins > 0 ? 1 : 0, jewels > 0 ? 1 : 0, type == OneVOneType.AdvanceGold || type == OneVOneType.AdvanceJewel ? 1 : 0 },
            new[] { UserInfo.GoldWinNum, UserInfo.JewelWinNum, UserInfo.AdvancedWinNum });

        // The transition panel still shows at 2.8 seconds and is gone at 3.1.
        Assert.Contains("  guodu\n", Game.Run("wait 2.8", "show UIRewardPageOnevone"));
        string detail = Game.Run("wait 0.3", "show UIRewardPageOnevone");
        Assert.DoesNotContain("guodu", detail);
        Assert.Contains("      vic\n      killnum \"3\"\n      score \"900\"\n      icon []\n      name \"" + UserInfo.AvatarName + "\"\n", detail);
        Assert.Contains("      fail\n      killnum \"1\"\n      score \"1200\"\n      icon [RoleIcon_6]\n      name \"电脑\"\n", detail);
        Assert.Contains("    playerpos\n      model_bianfuxia(Clone)\n        buqiang\n    aipos\n      model_lanxiaomei(Clone)\n        jiqiang\n", detail);
        Assert.Contains("    resultIcon [" + icon + "]\n    resultReward \"" + (coins + jewels) + "\"\n", detail);

        // Closing the page restores Time.timeScale to 1.
        Game.Run("click UIRewardPageOnevone SetActive false");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("click UIRewardPageOnevone OnRestart", "wait 0");
        Assert.Contains("UIStartPage", Game.Run("show"));
    }

    // A win: the AI died more often, or as often with a lower score. A loss shows the failure textures.
    [Theory]
    [InlineData(2, 2, 901, OneVOneType.PrimaryGold, true)]
    [InlineData(2, 2, 900, OneVOneType.AdvanceGold, false)]
    [InlineData(1, 2, 5000, OneVOneType.AdvanceJewel, false)]
    public void Onevone_win_rule(int aiDied, int playerDied, int score, OneVOneType type, bool win)
    {
        Game.Battle();
        // Against an AI score of 900, equal deaths with 901 points win. Equal deaths with 900
        // points lose, so a score tie goes against the player, and fewer AI deaths lose even at
        // 5000.
        string guodu = Game.Run("set MapMgr.onevonetype " + type, "set MapMgr.OneAIDieNum " + aiDied, "set MapMgr.OnePlayerDieNum " + playerDied,
            "set Player.Score " + score, "set MapMgr.OneAiScore 900", "click UIRewardPageOnevone SetActive true", "show guodu");
        bool gold = type != OneVOneType.AdvanceJewel;
        Assert.Equal(win ? 1 : 0, gold ? UserInfo.GoldWinNum : UserInfo.JewelWinNum);
        Assert.Equal(win ? 0 : 1, gold ? UserInfo.GoldLoseNum : UserInfo.JewelLoseNum);
        // AdvanceGold tallies as gold and AdvanceJewel as jewel, and the advanced loss tally rises
        // for both advanced types but not for primary gold.
        Assert.Equal(!win && type != OneVOneType.PrimaryGold ? 1 : 0, UserInfo.AdvancedLoseNum);
        Assert.Equal(win, guodu.Contains("num \"75\""));
        // A loss puts the failure texture in both texture slots and pays nothing, while the one
        // winning case pays 75 coins.
        Assert.Equal(win ? 0 : 2, guodu.Split("<shibai>").Length - 1);
        Assert.Equal(win ? 75 : 0, GoldMgr.Instance.coin + JewelMgr.Instance.jewel);
        string detail = Game.Run("wait 3.1", "show center");
        Assert.StartsWith(win ? "center\n  reslts\n    vic\n" : "center\n  reslts\n    fail\n", detail);
    }

    [Fact]
    public void Saveme_revives_during_a_round_and_leaves_after_it()
    {
        Game.Battle();
        Game.Run("set Player.killNum 4", "set Player.bekillNum 2", "set Player.Score 1500", "set Player.rankNum 3", "click playermove SetActive false");
        string page = Game.Run("click UISavemePage SetActive true", "show UISavemePage");
        // Mid-round, a score of 1500 pays 5 coins.
        Assert.Contains("label_top \"复活再战，决战到天亮！\"\n  label_mid0 \"目前战绩：击败：4     被击败：2\"\n  label_mid1 \"目前得分：[FF1493]1500[-]    第3名\"\n  label_mid2 \"+5\"\n", page);
        Assert.Contains("btnLabel \"复活\"", page);
        Assert.Equal(5, GoldMgr.Instance.coin);
        // Reviving closes the page and brings back the move control hidden above.
        Assert.Equal("", Game.Run("click UISavemePage SaveMe", "show UISavemePage"));
        Assert.Equal("Player\n  playermove\n", Game.Run("show Player"));

        // After the round is over, the same score pays 8, making 13 with the earlier 5, and the
        // button label changes.
        page = Game.Run("set Player.isOnlineFinish true", "click UISavemePage SetActive true", "show UISavemePage");
        Assert.Contains("label_top \"本局结束\"\n  label_mid0 \"最终战绩：击败：4     被击败：2\"\n  label_mid1 \"最终得分：[FF33CC]1500[-]    第3名\"\n  label_mid2 \"+8\"\n", page);
        Assert.Contains("btnLabel \"确定\"", page);
        Assert.Equal(13, GoldMgr.Instance.coin);
        foreach (string button in new[] { "SaveMe", "Exit", "OnlineFinishSureClick" })
        {
            // Each button gets a fresh battle, and after the round each of the three buttons
            // clears the planted bullet pool and returns to the start page.
            Game.Battle();
            BulletPool.dict["zidan"] = new List<GameObject>();
            Game.Run("set Player.isOnlineFinish true", "click UISavemePage SetActive true", "click UISavemePage " + button, "wait 0");
            Assert.Empty(BulletPool.dict);
            Assert.Contains("UIStartPage", Game.Run("show"));
        }
    }

    [Theory]
    [InlineData(false, 999, 3)]
    [InlineData(false, 1000, 5)]
    [InlineData(false, 2000, 7)]
    [InlineData(true, 999, 5)]
    [InlineData(true, 1999, 8)]
    [InlineData(true, 2000, 10)]
    public void Saveme_pays_by_score_band(bool finished, int score, int coins)
    {
        // Band edges: during a round 999 pays 3, 1000 pays 5 and 2000 pays 7, and after it 999
        // pays 5, 1999 pays 8 and 2000 pays 10.
        Game.Battle();
        Assert.Contains("label_mid2 \"+" + coins + "\"", Game.Run("set Player.isOnlineFinish " + finished, "set Player.Score " + score,
            "click UISavemePage SetActive true", "show UISavemePage"));
        Assert.Equal(coins, GoldMgr.Instance.coin);
    }
}
