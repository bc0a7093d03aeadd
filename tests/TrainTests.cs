/*
 * Drives the game through text commands passed to Game.Run (click a method, set a field, wait
 * seconds, show a window tree) and asserts on the indented child listings that "show" returns,
 * plus Time.timeScale, player acceleration and BulletPool. The first test walks the training
 * window's guides in order and checks which pause the game and for how long. It also checks that
 * accelerating lasts about five seconds, and that finishing or exiting empties the bullet pool and
 * returns to the start page. The other two tests fill the upgrade picker's three reels and check
 * their sizes, stopping and which final picks may appear.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainTests
{
    /// <summary>
    /// Clicks the given UITrainWindow method with its arguments, then returns the listing of
    /// UITrainWindow, where each child is two spaces deeper than its parent.
    /// </summary>
    static string Train(string line)
    {
        return Game.Run("click UITrainWindow " + line, "show UITrainWindow");
    }

    // The step that a guide's close button passes.
    static string Step(string guide)
    {
        // The true argument includes inactive children; indexing [0] throws if the guide has no
        // UITrainTypeID.
        return Host.Find(guide).GetComponentsInChildren<UITrainTypeID>(true)[0].type.ToString();
    }

    [Fact]
    public void Training_guides_pause_lead_accelerate_and_finish()
    {
        Game.Begin(null);
        Game.Run("click UIStartPage OnTrainBtnClick", "wait 0");
        // An empty listing shows the window is not active until the next line sets it active.
        Assert.Equal("", Game.Run("show UITrainWindow"));
        Game.Run("click UITrainWindow SetActive true");
        Assert.Equal("UITrainWindow\n  HandGuide\n", Train("OnShowHandGuide"));
        Assert.Equal("UITrainWindow\n  MoveGuide\n", Train("OnHideHandGuide"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("wait 0.3");
        // The pause outlasts a 0.3 second wait but is over by 0.4 seconds in total.
        Assert.Equal(0f, Time.timeScale);
        Game.Run("wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("click UITrainWindow OnHideMoveGuide");
        Assert.Equal("UITrainWindow\n  ShootGuide\n", Train("OnShowShootGuide"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("click UITrainWindow OnHideShootGuide");
        Assert.Equal("UITrainWindow\n  BulletUIGuide\n", Train("OnShowBulletGuide"));
        Assert.Equal("UITrainWindow\n", Train("OnHideBulletGuide"));

        Assert.Equal("UITrainWindow\n  bloodGuide\n    closeBtn\n", Train("OnShowGuide Blood"));
        // Passing the close button's own step to OnHideGuide removes the guide, leaving only the
        // window.
        Assert.Equal("UITrainWindow\n", Train("OnHideGuide " + Step("bloodGuide")));
        Assert.Equal("UITrainWindow\n  acceleGuide\n    closeBtn\n", Train("OnShowGuide Accelerate"));
        Assert.Equal("UITrainWindow\n", Train("OnHideGuide " + Step("acceleGuide")));
        PlayerMove move = Game.Find<PlayerMove>("playermove");
        Assert.True(move.isAccelerate);
        // Acceleration starts near 5 and counts down: still on after 4.8 seconds, off with 0 left
        // after 5.0.
        Assert.InRange(Player.Instance.AccelNum_Cur, 4.9f, 5f);
        Game.Run("wait 4.8");
        Assert.True(move.isAccelerate);
        Game.Run("wait 0.2");
        Assert.False(move.isAccelerate);
        Assert.Equal(0f, Player.Instance.AccelNum_Cur);

        Assert.Equal("UITrainWindow\n  leaveAwayGuide\n    closeBtn\n", Train("OnShowGuide LeaveAway"));
        // No hide comes between these shows, yet each listing holds only the newest guide.
        Assert.Equal("UITrainWindow\n  energyGuide\n    closeBtn\n", Train("OnShowGuide Energy"));
        Assert.Equal("UITrainWindow\n  LvUpGuide\n    closeBtn\n", Train("OnShowGuide Lvup"));
        Assert.Equal("UITrainWindow\n  awardGuide\n    closeBtn\n", Train("OnShowGuide Award"));
        Assert.Equal("UITrainWindow\n  finishGuide\n    closeBtn\n", Train("OnShowGuide Finish"));
        // Seeding a key means the empty check below proves the pool was cleared.
        BulletPool.dict["zidan"] = new List<GameObject>();
        Game.Run("click UITrainWindow OnHideGuide " + Step("finishGuide"), "wait 0");
        Assert.Empty(BulletPool.dict);
        Assert.Contains("UIStartPage", Game.Run("show"));

        // Repeats the cleanup check through the exit button instead of the finish guide.
        Game.Run("click UIStartPage OnTrainBtnClick", "wait 0");
        BulletPool.dict["zidan"] = new List<GameObject>();
        Game.Run("click UITrainWindow OnExitBtnClick", "wait 0");
        Assert.Empty(BulletPool.dict);
        Assert.Contains("UIStartPage", Game.Run("show"));
    }

    static string[] Finals(UIUpgradeButton picker)
    {
        // Takes the last child of each grid, which is the reel's final pick; this throws on an
        // empty grid.
        return new[] { picker.grid1, picker.grid2, picker.grid3 }.Select(g => g.transform.GetChild(g.transform.childCount - 1).gameObject.name).ToArray();
    }

    [Fact]
    public void Upgrade_picker_fills_three_reels_that_stop_by_themselves()
    {
        Game.Battle();
        UIUpgradeButton picker = Game.Find<UIUpgradeButton>("UIUpgradeButton");
        for (int round = 0; round < 5; round++)
        {
            // Rounds 0 to 4 are cast to KPIFGun, so each round sets a different gun.
            Game.Run("set Player.Gun " + (KPIFGun)round, "click UIUpgradeButton OnShowUpgradeButton");
            Assert.Equal(new[] { 10, 10, 10 }, new[] { picker.grid1, picker.grid2, picker.grid3 }.Select(g => g.transform.childCount));
            // Child 9 is grid2's last child, so the middle final is never the gun already held.
            Assert.NotEqual((KPIFGun)round, picker.grid2.transform.GetChild(9).GetComponent<Gun>().gunType);
            // Right after filling, every reel is scrolling with its timer under 0.1.
            Assert.All(picker.autorun, reel => Assert.True(reel.CanScrollView && reel.timer_all < 0.1f));
            Assert.NotEqual(Finals(picker)[0], Finals(picker)[2]);
        }
        Assert.StartsWith("grid1\n  Upgrade", Game.Run("show grid1"));
        Game.Run("wait 2");
        // After 2 seconds every reel has stopped at the end, with a vertical drag amount of 1.
        Assert.All(picker.autorun, reel => Assert.False(reel.CanScrollView));
        Assert.All(picker.autorun, reel => Assert.Equal(1f, reel.uiscrollview.dragAmount.y));

        // With map index 4, the first and third finals are both Upgrade12.
        Game.Run("set MapMgr.index 4", "click UIUpgradeButton OnShowUpgradeButton");
        Assert.Equal("Upgrade12(Clone)", Finals(picker)[0]);
        Assert.Equal("Upgrade12(Clone)", Finals(picker)[2]);
        Game.Run("click UIUpgradeButton OnHideUpgradeButton");
        // Hiding leaves no children in any grid.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { picker.grid1, picker.grid2, picker.grid3 }.Select(g => g.transform.childCount));
    }

    // Taken upgrades are never a final pick; in 1v1 the three finals differ.
    [Fact]
    public void Final_picks_skip_taken_upgrades_and_differ_in_1v1()
    {
        Game.Battle();
        foreach (string flag in new[] { "Xuanzhuandunpai", "IsShield", "Xuanzhuanfibiao", "Jifenzengjia", "Biandabocai", "Chuangqiangshu", "Citie", "Xiaogenban", "Xixuedafa" })
            Game.Run("set Player." + flag + " true");
        Game.Run("set UIManager.sceneType OneVOne");
        UIUpgradeButton picker = Game.Find<UIUpgradeButton>("UIUpgradeButton");
        HashSet<string> seen = new HashSet<string>();
        for (int round = 0; round < 20; round++)
        {
            Game.Run("click UIUpgradeButton OnShowUpgradeButton");
            string[] finals = Finals(picker);
            Assert.Equal(3, finals.Distinct().Count());
            Assert.All(finals, f => Assert.Contains(f, new[] { "Upgrade0(Clone)", "Upgrade1(Clone)", "Upgrade3(Clone)", "Upgrade6(Clone)", "Upgrade7(Clone)", "Upgrade8(Clone)", "Upgrade15(Clone)" }));
            seen.UnionWith(finals);
        }
        // Over 20 rounds every one of the seven allowed upgrades shows up as a final.
        Assert.Equal(7, seen.Count);
    }
}
