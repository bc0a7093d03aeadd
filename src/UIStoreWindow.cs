/*
 * Role store page with two scroll lists: roles not yet owned and roles owned, both built from the
 * configured role data and UserInfo.HasBuyDict. Both lists are rebuilt in Start, and again
 * whenever a store item's purchase raises the static refresh flag. The parity of counter i decides
 * which list is visible. OnSelectBtnClick shows the not-owned list when i is even and then
 * increments i, so successive clicks alternate. The page also shows unlock hints for roles 2 to 6
 * and plays the set-skin tip animation.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIStoreWindow : MonoBehaviour
{
    /// <summary>
    /// Static so any store item can request a rebuild. Update clears it after rebuilding.
    /// </summary>
    public static bool refresh = false;
    public UIScrollView scrollViewNotHave;
    public UIScrollView scrollViewHave;
    public UIStoreItem prefab;
    [SerializeField]
    private GameObject NotHaveBtn;
    [SerializeField]
    private GameObject HaveBtn;
    [SerializeField]
    private GameObject UnlockTip;
    [SerializeField]
    private UISprite unlocktipIcon;
    [SerializeField]
    private UILabel unlocktipDesc;
    [SerializeField]
    private GameObject SetSkinTip;
    [SerializeField]
    private UILabel HaveSkinLabel;
    /// <summary>
    /// An even value means the next OnSelectBtnClick shows the not-owned list; an odd value shows
    /// the owned list.
    /// </summary>
    public int i = 1;
    public bool IsSkinClick;
    void Start()
    {
        InitStoreNotHave();
        InitStoreHave();
        scrollViewNotHave.gameObject.SetActive(true);
        scrollViewHave.gameObject.SetActive(false);
        NotHaveBtn.gameObject.SetActive(true);
        HaveBtn.gameObject.SetActive(false);
        UnlockTip.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // A purchase's rebuild happens here, on the next Update after the flag is set.
        if (refresh)
        {
            InitStoreNotHave();
            InitStoreHave();
            refresh = false;
        }

        if (IsSkinClick)
        {
            // An odd counter before the call shows the owned list; the call then makes it even.
            i = 1;
            OnSelectBtnClick();
            IsSkinClick = false;
        }
    }

    private void InitStoreNotHave()
    {
        // Old cells are destroyed before rebuilding; Destroy takes effect at end of frame. Inactive
        // ones are included, as the list may be hidden; the template lies outside the scroll views.
        UIStoreItem[] items = scrollViewNotHave.gameObject.GetComponentsInChildren<UIStoreItem>(true);
        if (items.Length > 0)
        {
            for (int j = 0; j < items.Length; j++)
            {
                Destroy(items[j].gameObject);
            }
        }

        prefab.gameObject.SetActive(false);
        List<UserInfoItem> list = UIManager.Instance.confList.roledata.list;
        if (list == null)
        {
            return;
        }
        // Cells are laid out five per row, and page counts rows starting from 1.
        int page = 1;
        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (UserInfo.HasBuyDict.ContainsKey(list[i].id))
            {
                continue;
            }
            GameObject go = GameObject.Instantiate(prefab.gameObject);
            go.transform.parent = scrollViewNotHave.transform;
            go.GetComponent<UIDragScrollView>().scrollView = scrollViewNotHave;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<UIStoreItem>().SetParam(list[i].id, list[i].name, list[i].icon, list[i].cost.ToString());
            // page goes up once index reaches 5, 10 and so on. For example, index 7 lands in row
            // 2, column 2, at x = -374 + 187·2 = 0 and y = 65 - 245 = -180.
            if (index > page * 5 - 1)
            {
                page++;
            }
            go.transform.localPosition = new Vector3(-374 + 187 * (index - 5 * (page - 1)), 65 - 245 * (page - 1));
            go.gameObject.SetActive(true);

            index += 1;
        }
    }

    private void InitStoreHave()
    {
        UIStoreItem[] items = scrollViewHave.gameObject.GetComponentsInChildren<UIStoreItem>(true);
        if (items.Length > 0)
        {
            for (int j = 0; j < items.Length; j++)
            {
                Destroy(items[j].gameObject);
            }
        }

        // Uses the same layout as the not-owned list, but only for roles in HasBuyDict, filled
        // through SetHaveParam.
        prefab.gameObject.SetActive(false);
        List<UserInfoItem> list = UIManager.Instance.confList.roledata.list;
        if (list == null)
        {
            return;
        }
        int page = 1;
        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (UserInfo.HasBuyDict.ContainsKey(list[i].id))
            {
                GameObject go = GameObject.Instantiate(prefab.gameObject);
                go.transform.parent = scrollViewHave.transform;
                go.GetComponent<UIDragScrollView>().scrollView = scrollViewHave;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.GetComponent<UIStoreItem>().SetHaveParam(list[i].id, list[i].name, list[i].icon);
                if (index > page * 5 - 1)
                {
                    page++;
                }
                go.transform.localPosition = new Vector3(-374 + 187 * (index - 5 * (page - 1)), 65 - 245 * (page - 1));
                go.gameObject.SetActive(true);

                index += 1;
            }

        }
    }
    /// <summary>
    /// Each enable sets i to 0, so reopening always starts on the not-owned list and leaves i at 1.
    /// </summary>
    void OnEnable()
    {
        i = 0;
        OnSelectBtnClick();
    }
    public void OnSelectBtnClick()
    {
        bool select = false;
        if (i % 2 == 0)
        {
            select = true;
        }
        else
        {
            select = false;
        }
        scrollViewNotHave.gameObject.SetActive(select);
        NotHaveBtn.gameObject.SetActive(select);
        scrollViewHave.gameObject.SetActive(!select);
        HaveBtn.gameObject.SetActive(!select);
        // Shows the owned count and 11 minus it, so 4 owned gives 4 and 7. The label's parent is
        // only visible while the owned list is shown.
        HaveSkinLabel.text = "已拥有" + UserInfo.HasBuyList.Count + "   收集中" + (11 - UserInfo.HasBuyList.Count);
        HaveSkinLabel.transform.parent.gameObject.SetActive(!select);
        i++;
    }

    public void OnShowUnlocktip(int id)
    {
        UnlockTip.gameObject.SetActive(true);

        // Ids other than 2 to 6 open the panel with whatever icon and text it last held.
        switch (id)
        {
            case 2:
                unlocktipIcon.spriteName = "juese_sunwukong";
                unlocktipDesc.text = "在1V1模式中总共胜利 \n[00FFFF] " + (UserInfo.GoldWinNum + UserInfo.JewelWinNum) + "/10[-]局可获得";
                break;
            case 3:
                unlocktipIcon.spriteName = "juese_renzhe";
                unlocktipDesc.text = "在离线练习模式中任意角色升级到20级可获得\n[00FFFF]（"
                                     + PlayerData.GetInt(MapMgr.Key_OfflineLv, 0) + "/20）[-]";
                break;
            case 4:
                unlocktipIcon.spriteName = "juese_bianfuxia";
                unlocktipDesc.text = "在离线练习模式中总共击杀\n[00FFFF] " + PlayerData.GetInt(MapMgr.Key_OfflineKillnum, 0) + "/50[-]个角色可获得";
                break;
            case 5:
                unlocktipIcon.spriteName = "juese_nezha";
                unlocktipDesc.text = "在1V1模式中总共胜利 \n[00FFFF] " + (UserInfo.GoldWinNum + UserInfo.JewelWinNum) + "/15[-]局可获得";
                break;
            case 6:
                unlocktipIcon.spriteName = "juese_zhizhuxia";
                unlocktipDesc.text = "在在线大乱斗模型中总共击毙\n[00FFFF] " + PlayerData.GetInt(MapMgr.Key_OnlineKillnum, 0) + "/30[-]个角色可获得";
                break;
            default:
                break;
        }

    }

    public void OnHideUnlocktip()
    {
        UnlockTip.gameObject.SetActive(false);
    }

    public void OnShowSetSkinTip()
    {
        SetSkinTip.gameObject.SetActive(true);
        TweenScale Tweenscale = SetSkinTip.GetComponent<TweenScale>();
        Tweenscale.enabled = true;
        // Resetting before PlayForward replays the scale tween from its start on every call.
        Tweenscale.ResetToBeginning();
        Tweenscale.PlayForward();

    }
}
