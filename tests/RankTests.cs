/*
 * Checks the rank window against the test rank server. Other devices' scores are uploaded first,
 * and the start scene then uploads the player's own rank. The window shows a waiting node until a
 * reply arrives and a timeout node if none does.
 */
using System;
using System.Reflection;
using Xunit;

public class RankTests
{
    [Fact]
    public void Rank_window_shows_the_ranks_the_server_sends()
    {
        using (Server server = new Server())
        {
            server.Upload("d1", "小红", "avatar_3", "53");
            server.Upload("d2", "小刚", "touxiang_5", "32");
            server.Upload("d3", "小李", "touxiang_2", "21");
            Game.Begin(server.url, "call PlayerPrefs.SetInt OnlineKillnum 3");
            // Two seconds let the loopback uploads finish before the window is opened.
            Game.Run("wait 2");
            string waiting = Game.Run("click UIStartPage OnRankBtnClick", "show UIRankWindow");
            Assert.Equal("UIRankWindow\n  waitGO\n", waiting);

            string shown = Game.Run("wait 2", "show UIRankWindow");
            // With three online kills the player ranks third of four, since their 32 ties an
            // earlier upload and is placed after it.
            Assert.StartsWith("UIRankWindow\n  pageGo\n    name \"" + UserInfo.AvatarName + "\"\n    playerHead [" + UserInfo.AvatarHead
                + "]\n    playerLVIcon [duanwei_3]\n    playerLVDesc \"黄金2\"\n    playerRankIndex \"3\"\n", shown);
            UIRankWindow window = Game.Find<UIRankWindow>("UIRankWindow");
            string[] names = { "小红", "小刚", UserInfo.AvatarName, "小李" };
            string[] badges = { "duanwei_5", "duanwei_3", "duanwei_3", "duanwei_2" };
            string[] tiers = { "钻石3", "黄金2", "黄金2", "白银1" };
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(names[i], window.rankList[i].name.text);
                Assert.Equal(badges[i], window.rankList[i].lvSprite.spriteName);
                Assert.Equal(tiers[i], window.rankList[i].lvDesc.text);
                Assert.Equal(window.rankList[i].head.spriteName, Game.Find<UIStartPage>("UIStartPage").ranklistLeft[i].spriteName);
            }
            // An uploaded head outside the touxiang set is shown as some touxiang head, while a
            // touxiang head is kept as sent.
            Assert.Matches("^touxiang_\\d$", window.rankList[0].head.spriteName);
            Assert.Equal("touxiang_5", window.rankList[1].head.spriteName);

            Assert.Equal("", Game.Run("click UIRankWindow OnExitBtnClick", "show UIRankWindow"));
            Assert.Equal("UIRankWindow\n  waitGO\n", Game.Run("click UIStartPage OnRankBtnClick", "show UIRankWindow"));
            // Reopening the window must leave one rank handler subscribed, not one per opening.
            Delegate handlers = (Delegate)typeof(LoginGlobe).GetField("OnGetRankEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Single(handlers.GetInvocationList());
            Assert.Contains("  pageGo\n", Game.Run("wait 2", "show UIRankWindow"));
        }
    }

    [Fact]
    public void Rank_window_times_out_without_the_server()
    {
        Game.Begin(null);
        // With nothing listening, the window gives up within six seconds.
        Assert.Equal("UIRankWindow\n  timeoutGo\n", Game.Run("click UIStartPage OnRankBtnClick", "wait 6", "show UIRankWindow"));
    }
}
