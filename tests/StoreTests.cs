/*
 * Checks the store window's tabs, the skin shop and the weapon guide by clicking through them from
 * a fresh start page. Ids reads the role ids of a list's store items, inactive ones included, so
 * the owned and not-owned lists can be compared as numbers. OpenSkinShop opens the store and
 * switches to its skin tab.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static int[] Ids(string list)
    {
        return Host.Find(list).GetComponentsInChildren<UIStoreItem>(true).Select(c => c.id).ToArray();
    }

    static void OpenSkinShop(params string[] setup)
    {
        Game.Begin(null, setup);
        Game.Run("click UIStartPage OnStoreBtnClick", "click UIStoreTagWindow handleOnBtn btn_pifu", "wait 0.1");
    }

    [Fact]
    public void Tabs_switch_and_the_window_reopens_on_another_tab()
    {
        Game.Begin(null);
        string store = Game.Run("click UIStartPage OnStoreBtnClick", "wait 0", "show UIStoreTagWindow");
        Assert.Equal("UIStoreTagWindow\n  shangdian\n  btn_pifu [anniu_pifu1]\n  btn_shangdian [anniu_shangdian2]\n  btn_beibao [anniu_beibao1]\n  btn_daoju [anniu_daoju1]\n", store);
        // The chosen tab's button is disabled, scaled to 1.1, and has a sprite ending in 2. The
        // others stay enabled at scale 1 with sprites ending in 1.
        UIButton chosen = Game.Find<UIButton>("btn_shangdian"), other = Game.Find<UIButton>("btn_pifu");
        Assert.False(chosen.isEnabled);
        Assert.Equal(1.1f, chosen.transform.localScale.x);
        Assert.True(other.isEnabled);
        Assert.Equal(1f, other.transform.localScale.x);

        string bag = Game.Run("click UIStoreTagWindow handleOnBtn btn_beibao", "show UIStoreTagWindow");
        Assert.StartsWith("UIStoreTagWindow\n  UIWeaponWindow\n", bag);
        Assert.Contains("btn_shangdian [anniu_shangdian1]\n  btn_beibao [anniu_beibao2]", bag);

        Assert.Equal("", Game.Run("click UIStoreTagWindow OnCloseBtnClick", "show UIStoreTagWindow"));
        // The skin button opens the skin tab on the owned list, while selecting the skin tab from
        // another tab shows the not-owned list.
        string skins = Game.Run("click UIStartPage OnSkinBtnClick", "wait 0.1", "show UIStoreTagWindow");
        Assert.StartsWith("UIStoreTagWindow\n  UIStoreWindow\n    scrollViewHave\n", skins);
        Assert.DoesNotContain("scrollViewNotHave", skins);
        Assert.Contains("btn_pifu [anniu_pifu2]", skins);
        skins = Game.Run("click UIStoreTagWindow handleOnBtn btn_daoju", "click UIStoreTagWindow handleOnBtn btn_pifu", "wait 0.1", "show UIStoreWindow");
        Assert.StartsWith("UIStoreWindow\n  scrollViewNotHave\n", skins);
        Assert.DoesNotContain("scrollViewHave", skins);
    }

    [Fact]
    public void Skin_shop_buys_equips_and_shows_unlock_progress()
    {
        OpenSkinShop("call JewelMgr.AddJewel 250", "call UserInfo.SetGoldWinNum 2", "call PlayerPrefs.SetInt OfflineLv 7");
        // With role 1 owned from the start, ids 2 to 11 are for sale.
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, Ids("scrollViewNotHave"));
        UIStoreItem eighth = Host.Find("scrollViewNotHave").GetComponentsInChildren<UIStoreItem>()[7];
        Assert.Equal(new Vector3(0, -180).ToString(), eighth.transform.localPosition.ToString());
        string shop = Game.Run("show scrollViewNotHave");
        Assert.Contains("Rolename \"孙悟空\"\n    modelPos\n      model_sunwukong(Clone)\n", shop);
        Assert.Contains("icon [juese_shandianxia]\n    cost \"200\"\n    btnSp [anniu_huang]\n    jewelSp [zuanshi1]\n    btn\n", shop);
        // A role still locked by a condition shows unlockBtn where a purchasable one shows btn.
        Assert.Contains("icon [juese_sunwukong]\n    cost \"100\"\n    btnSp [anniu_huang]\n    jewelSp [zuanshi1]\n    unlockBtn\n", shop);
        // The unlock tips show progress against the thresholds: two gold wins of ten, and offline
        // level 7 of 20.
        Assert.Contains("2/10", Game.Run("click UIStoreWindow OnShowUnlocktip 2", "show UIStoreWindow"));
        Assert.Contains("（7/20）", Game.Run("click UIStoreWindow OnShowUnlocktip 3", "show UIStoreWindow"));

        // Paying 200 of 250 jewels leaves 50, shows the bought role in a popup, and moves id 7
        // from the not-owned list to the owned one.
        Game.Run("click UIStoreItem(Clone)#6 OnBuyBtnClick");
        Assert.Equal(50, JewelMgr.Instance.jewel);
        Assert.Contains("name \"闪电侠\"", Game.Run("show popup"));
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 8, 9, 10, 11 }, Ids("scrollViewNotHave"));
        Assert.Equal(new[] { 1, 7 }, Ids("scrollViewHave"));
        Assert.Contains("HaveSkinLabel \"已拥有2   收集中9\"", Game.Run("click UIStoreWindow OnSelectBtnClick", "show UIStoreWindow"));

        // Choosing the owned role 7 makes it current and shows the set-skin tip. Afterwards, only
        // the non-current owned role keeps an active setskinBtn.
        string owned = Game.Run("click UIStoreItem(Clone)#11 OnBuyBtnClick", "show UIStoreWindow");
        Assert.Equal(7, UserInfo.CurRoleId);
        Assert.Contains("  SetSkinTip\n", owned);
        Assert.Contains("Rolename \"炸弹小子\"", owned);
        Assert.Equal(new[] { true, false }, Host.Find("scrollViewHave").GetComponentsInChildren<UIStoreItem>()
            .Select(c => Engine.Tree(c.gameObject).Any(g => g.name == "setskinBtn" && g.activeInHierarchy)));
    }

    // A price above the jewels greys the button and buys nothing; a price equal to them buys.
    [Fact]
    public void Price_against_jewels()
    {
        OpenSkinShop("call JewelMgr.AddJewel 250");
        string shop = Game.Run("show scrollViewNotHave");
        Assert.Contains("icon [juese_Aduizhang]\n    cost \"300\"\n    btnSp [anniu_hui]\n    jewelSp [zuanshi2]\n", shop);
        // The click below calls the buy handler directly, past the disabled button, and still
        // nothing is bought.
        Assert.False(Game.Find<UIButton>("btn#10").enabled);
        Game.Run("click UIStoreItem(Clone)#9 OnBuyBtnClick");
        Assert.Equal(250, JewelMgr.Instance.jewel);
        Assert.DoesNotContain(10, UserInfo.HasBuyList);
        Game.Run("click UIStoreItem(Clone)#7 OnBuyBtnClick");
        Assert.Equal(0, JewelMgr.Instance.jewel);
        Assert.Contains(8, UserInfo.HasBuyList);
    }

    [Fact]
    public void Weapon_guide_lists_the_config_two_a_row()
    {
        Game.Begin(null);
        string guide = Game.Run("click UIStartPage OnWeaponBtnClick", "wait 0", "show scrollview");
        UIWeaponItem[] cells = Host.Find("scrollview").GetComponentsInChildren<UIWeaponItem>();
        // All 11 weapons from the config get a cell. Cells fill two per row at x = -240 and 240,
        // with rows stepping down by 150.
        Assert.Equal(11, cells.Length);
        Assert.StartsWith("scrollview\n  UIWeaponItem(Clone)\n    icon [wuqi_shouqiang]\n    name \"手枪\"\n    intro \"射速平稳，新手必备。\"\n", guide);
        Assert.Equal(new[] { "(-240, 150, 0)", "(240, 150, 0)", "(-240, 0, 0)", "(240, 0, 0)" }, cells.Take(4).Select(c => c.transform.localPosition.ToString()));
    }
}
