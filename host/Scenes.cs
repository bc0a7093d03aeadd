// host/: builds the two scenes from code, as the Unity editor's scenes would hold them. Every serialized field
// that the scripts read is wired to a new child named after the field; art is blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each scene method builds its objects with New, Add and Child. Fill and Make then create a child
/// for every empty serialized field, recursing into components and records. Get, Move and Hide
/// reshape the generated tree into the nesting and visibility that the scripts walk.
/// </summary>
public static class Scenes
{
    // The lengths the scripts index; other lists get one.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "ranklistLeft", 4 }, { "rankList", 4 }, { "rankInfos", 5 }, { "sprites", 0 }, { "guoduTex", 2 },
        { "shibai", 2 }, { "reslts", 2 }, { "autorun", 3 }, { "guns", 11 },
    };

    public static void StartScene()
    {
        // The manager is kept so that its startPage can be pointed at the start page once that
        // page is built.
        UIManager manager = New<UIManager>(null);
        // The RANK_SERVER environment variable wins over the fixed default; LoginGlobe appends
        // "score" or "rank" directly, so the value needs a trailing slash.
        New<LoginGlobe>(null).url = Environment.GetEnvironmentVariable("RANK_SERVER") ?? "http://127.0.0.1:8090/";
        Models();
        UIAwardListMgr award = Add<UIAwardListMgr>(null);
        // grid and item were filled as children of the award object; both now sit under popup, so
        // hiding popup hides them too.
        Move(award.gameObject, "popup", "grid", "item");
        // The template gets a sprite child, then two label children, in the order OnShow reads
        // them: labels[0] is the name and labels[1] the count.
        New<UISprite>(award.item, "icon");
        New<UILabel>(award.item, "name");
        New<UILabel>(award.item, "num");
        // The template and popup start hidden; OnShow activates each copied row and the popup
        // itself.
        award.item.SetActive(false);
        award.popup.SetActive(false);
        UIStartPage page = Add<UIStartPage>(null);
        Move(page.gameObject, "UnlockTip", "unlockTipLable");
        manager.startPage = page.gameObject;

        GameObject mount = New<UIWindowMount>(null).gameObject;
        // The loading window is opened with a build index as its parameter, which LoadingWindow
        // reads through UIWindowNew.
        Window(New<LoadingWindow>(mount).gameObject, WindowID.LoadingWindow);
        // These windows are bare children named after their id, for example "SettingWindow", with
        // only UIWindowNew on them.
        foreach (WindowID id in new[] { WindowID.SettingWindow, WindowID.DailyMission, WindowID.DailyLogin, WindowID.Gamerule, WindowID.OneVOneSelectType })
            Window(Child(mount, id.ToString()), id);
        UIRankWindow rank = Add<UIRankWindow>(mount);
        // rankList has length 4 in lengths, so four rankList children are moved under pageGo
        // together with the player fields.
        Move(rank.gameObject, "pageGo", "rankList", "name", "playerHead", "playerLVIcon", "playerLVDesc", "playerRankIndex");
        Window(rank.gameObject, WindowID.Rank);
        Window(Store(mount), WindowID.Store);
    }

    /// <summary>
    /// Registered second by Host, so it is build index 1.
    /// </summary>
    public static void BattleScene()
    {
        New<UIManager>(null);
        Models();
        UISavemePage saveme = Add<UISavemePage>(null);
        saveme.gameObject.SetActive(false);
        Player player = New<Player>(null);
        player.savemePage = saveme.gameObject;
        // savemePage is set before Fill, and Fill only wires null fields, so the revive page is
        // kept and playermove becomes a new child.
        Fill(player, player.gameObject);
        player.playermove.AddComponent<PlayerMove>();

        UIRewardPage reward = Add<UIRewardPage>(null);
        // rankInfos has length 5 in lengths; each row gets a RankInfo whose rankLabel Fill creates
        // as a child of that row.
        foreach (GameObject row in reward.rankInfos) Fill(row.AddComponent<RankInfo>(), row);
        reward.gameObject.SetActive(false);
        UIRewardPageOnevone onevone = Add<UIRewardPageOnevone>(null);
        Move(onevone.gameObject, "guodu", "guoduTex", "icon", "zuanshi", "name", "wansheng", "num");
        Move(onevone.gameObject, "center", "reslts", "playerpos", "aipos", "resultIcon", "resultReward");
        // center is hidden before the page itself, so it stays hidden when the page is shown.
        onevone.center.SetActive(false);
        onevone.gameObject.SetActive(false);

        // The training overlay hides itself in Start; its guides start hidden. The guides of the steps
        // in OnShowGuide's switch have a close button that holds its step.
        UITrainWindow train = Add<UITrainWindow>(null);
        foreach (Transform guide in train.transform.children) guide.gameObject.SetActive(false);
        string[] guides = { "bloodGuide", "acceleGuide", "leaveAwayGuide", "energyGuide", "LvUpGuide", "awardGuide", "finishGuide" };
        TrainType[] steps = { TrainType.Blood, TrainType.Accelerate, TrainType.LeaveAway, TrainType.Energy, TrainType.Lvup, TrainType.Award, TrainType.Finish };
        // guides and steps pair by index; Get throws if a guide name is not among the filled
        // children of the training window.
        for (int i = 0; i < guides.Length; i++) New<UITrainTypeID>(Get(train.gameObject, guides[i]), "closeBtn").type = steps[i];

        UIUpgradeButton upgrade = New<UIUpgradeButton>(null);
        // The lists are set before Fill so it leaves them alone; the prefabs are loadable as
        // Prefabs/UI/Upgrade/Upgrade0 to Upgrade15.
        upgrade.Upgrade = new List<GameObject>();
        for (int i = 0; i < 16; i++) upgrade.Upgrade.Add(Prefab("Prefabs/UI/Upgrade/", "Upgrade" + i));
        upgrade.ChangeWeapon = new List<GameObject>();
        for (int i = 0; i < 11; i++)
        {
            GameObject weapon = Prefab("Prefabs/UI/ChangeWeapon/", "ChangeWeapon" + i);
            // i runs 0 to 10, one weapon for each of the eleven KPIFGun members.
            weapon.AddComponent<Gun>().gunType = (KPIFGun)i;
            upgrade.ChangeWeapon.Add(weapon);
        }
        Fill(upgrade, upgrade.gameObject);
        UIGrid[] grids = { upgrade.grid1, upgrade.grid2, upgrade.grid3 };
        // autorun has length 3 in lengths, so grids[i] goes under the scroll view that Fill
        // created for reel i.
        for (int i = 0; i < grids.Length; i++) grids[i].transform.parent = upgrade.autorun[i].uiscrollview.transform;
    }

    // The store window: the skin tab first, as UIStoreTagWindow.OnShow looks for UIStoreWindow on tags[0].
    static GameObject Store(GameObject mount)
    {
        UIStoreTagWindow window = New<UIStoreTagWindow>(mount);
        GameObject go = window.gameObject;
        UIStoreWindow skins = Add<UIStoreWindow>(go);
        skins.prefab.gameObject.name = "UIStoreItem";
        skins.prefab.gameObject.AddComponent<UIDragScrollView>();
        // The template's two buttons start hidden.
        Hide(skins.prefab.gameObject, "unlockBtn", "setskinBtn");
        Move(skins.gameObject, "UnlockTip", "unlocktipIcon", "unlocktipDesc");
        Move(skins.gameObject, "HaveBtn", "HaveSkinLabel");
        // SetSkinTip gets its tween before it is hidden.
        Get(skins.gameObject, "SetSkinTip").AddComponent<TweenScale>();
        Hide(skins.gameObject, "SetSkinTip");
        UIWeaponWindow weapons = Add<UIWeaponWindow>(go);
        weapons.prefab.gameObject.name = "UIWeaponItem";
        weapons.prefab.gameObject.AddComponent<UIDragScrollView>();

        StoreTag[] order = { StoreTag.pifu, StoreTag.shangdian, StoreTag.beibao, StoreTag.daoju };
        GameObject[] pages = { skins.gameObject, Child(go, "shangdian"), weapons.gameObject, Child(go, "daoju") };
        UIStoreTagWindow.TagStore[] tags = new UIStoreTagWindow.TagStore[order.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            // The button is named after the tag, for example "btn_pifu" for the first one.
            UIButton btn = New<UIButton>(go, "btn_" + order[i]);
            btn.gameObject.AddComponent<UISprite>();
            tags[i] = new UIStoreTagWindow.TagStore { storetag = order[i], go = pages[i], btn = btn };
        }
        // tags is a non-public instance field; if it is renamed, GetField returns null and
        // SetValue throws.
        typeof(UIStoreTagWindow).GetField("tags", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, tags);
        return go;
    }

    // The role models, kept under a hidden shelf, in the order of the MatchModel tables.
    static void Models()
    {
        UIModelMgr models = New<UIModelMgr>(null);
        // The shelf is hidden, so no model shows until a script takes one from UiModelList.
        GameObject shelf = Child(models.gameObject, "models");
        shelf.SetActive(false);
        models.UiModelList = new List<GameObject>();
        foreach (string role in new[] { "huangduizhang", "bianfuxia", "lanxiaomei", "Aduizhang", "shandianxia", "sunwukong", "nezha", "renzhe", "zhadanxiaozi", "zhizhuxia", "xiaohuangtu" })
        {
            UIModel model = Add<UIModel>(shelf, "model_" + role);
            // guns has length 11 in lengths, so gun i is renamed after KPIFGun i, for example gun
            // 0 becomes "shouqiang".
            for (int i = 0; i < model.guns.Count; i++) model.guns[i].name = ((KPIFGun)i).ToString();
            models.UiModelList.Add(model.gameObject);
        }
    }

    static void Window(GameObject go, WindowID id)
    {
        // The id is set before the object is deactivated, so the window starts closed.
        go.AddComponent<UIWindowNew>().windowID = id;
        go.SetActive(false);
    }

    static GameObject Prefab(string folder, string name)
    {
        GameObject go = new GameObject(name);
        // The object stays at the root and is loadable under folder plus name.
        Resources.Register(folder + name, go);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // With a null parent the object becomes a scene root.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T New<T>(GameObject parent, string name = null) where T : Component
    {
        // The name defaults to the component's type name, for example "UIManager".
        return Child(parent, name ?? typeof(T).Name).AddComponent<T>();
    }

    static T Add<T>(GameObject parent, string name = null) where T : Component
    {
        T c = New<T>(parent, name);
        Fill(c, c.gameObject);
        return c;
    }

    static GameObject Get(GameObject root, string name)
    {
        // Searches in Engine.Tree order and returns the first match; throws
        // InvalidOperationException when no descendant has that name.
        return Engine.Tree(root).First(g => g.name == name);
    }

    static void Hide(GameObject root, params string[] names)
    {
        foreach (string name in names) Get(root, name).SetActive(false);
    }

    // Puts the named children of root under its descendant parentName.
    static void Move(GameObject root, string parentName, params string[] names)
    {
        Transform parent = Get(root, parentName).transform;
        // The children are copied first because reparenting changes the collection being walked;
        // only direct children of root move, and names not found are skipped.
        foreach (Transform child in root.transform.children.ToArray())
            if (names.Contains(child.gameObject.name)) child.parent = parent;
    }

    // Wires each serialized field that is still empty: public or [SerializeField], as Unity serializes.
    static void Fill(object target, GameObject owner)
    {
        // Walks up the base types to MonoBehaviour with DeclaredOnly, so private fields of base
        // scripts are filled too, each field once.
        for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && f.GetValue(target) == null)
                    f.SetValue(target, Make(f.FieldType, f.Name, owner));
    }

    static object Make(Type type, string name, GameObject owner)
    {
        if (type == typeof(GameObject)) return Child(owner, name);
        if (type == typeof(Transform)) return Child(owner, name).transform;
        if (type == typeof(Texture)) return new Texture { name = name };
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component c = Child(owner, name).AddComponent(type);
            Fill(c, c.gameObject);
            return c;
        }
        // The element type comes from an array or from the first generic argument, as in List<T>.
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
        if (element != null && (typeof(UnityEngine.Object).IsAssignableFrom(element) || IsRecord(element)))
        {
            int n;
            // Unlisted names get one element; "sprites" gets zero, so an empty list.
            if (!lengths.TryGetValue(name, out n)) n = 1;
            IList list = type.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < n; i++)
            {
                // Each element is a separate child that carries the field's name.
                if (type.IsArray) list[i] = Make(element, name, owner);
                else list.Add(Make(element, name, owner));
            }
            return list;
        }
        // Strings, numbers and other plain types stay at their default.
        if (!IsRecord(type)) return null;
        object record = Activator.CreateInstance(type);
        // The record's own fields become children of a new child named after the field.
        Fill(record, Child(owner, name));
        return record;
    }

    // A [Serializable] class of the scripts, such as UIRankWindow.rankItem.
    static bool IsRecord(Type type)
    {
        // Arrays and generic types are excluded, so Make treats them as lists instead.
        return type.IsClass && !type.IsArray && !type.IsGenericType && type != typeof(string) && (type.Attributes & TypeAttributes.Serializable) != 0;
    }
}
