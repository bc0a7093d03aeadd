/*
 * One cell of the role store, filled either as a purchasable role by SetParam or as an owned role
 * by SetHaveParam. Both spawn a preview model chosen by MatchModel from the icon name, give it a
 * random gun, and parent it under modelPos. A purchasable cell greys out and disables its buy
 * button when the shown price exceeds the jewel balance. A click that can pay calls
 * UserInfo.OnBuyRole, spends the jewels, shows the award list, and sets UIStoreWindow.refresh so
 * the window rebuilds both lists. Owned cells re-check every frame whether to show the set-skin
 * button.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStoreItem : MonoBehaviour
{
    public int id;
    [SerializeField]
    private UILabel Rolename;
    [SerializeField]
    private Transform modelPos;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel cost;
    [SerializeField]
    private UISprite btnSp;
    [SerializeField]
    private UISprite jewelSp;
    [SerializeField]
    private UIButton btn;
    [SerializeField]
    private UIButton unlockBtn;
    [SerializeField]
    private GameObject setskinBtn;

    private void Update()
    {
        RefreshHaveShow();
    }

    /// <summary>
    /// cost.text is set before RefreshShow, which parses it as an int, so rolecost must be a
    /// whole-number string.
    /// </summary>
    public void SetParam(int roleid, string rolename, string iconstring, string rolecost)
    {
        id = roleid;
        Rolename.text = rolename;
        icon.spriteName = iconstring;
        GameObject cha = GameObject.Instantiate(UIModelMgr.Instance.UiModelList[MatchModel(iconstring)]);
        // Random.Range with int arguments excludes the upper bound, so the gun index runs from 0
        // to 10.
        cha.GetComponent<UIModel>().OnChangeGun((KPIFGun)Random.Range(0, 11));
        cha.transform.parent = modelPos;
        cha.transform.localPosition = Vector3.zero;
        cha.transform.localEulerAngles = Vector3.zero;
        cha.transform.localScale = Vector3.one;
        cost.text = rolecost;
        // Roles 2 to 6 swap the buy button for the unlock button.
        if (roleid == 2 || roleid == 3 || roleid == 4 || roleid == 5 || roleid == 6)
        {
            btn.gameObject.SetActive(false);
            unlockBtn.gameObject.SetActive(true);
        }
        RefreshShow();
    }
    /// <summary>
    /// cost.text is cleared here. This is only safe because OnBuyBtnClick returns for owned ids
    /// before it parses the cost.
    /// </summary>
    public void SetHaveParam(int roleid, string rolename, string iconstring)
    {
        id = roleid;
        Rolename.text = rolename;
        icon.spriteName = iconstring;
        GameObject cha = GameObject.Instantiate(UIModelMgr.Instance.UiModelList[MatchModel(iconstring)]);
        cha.GetComponent<UIModel>().OnChangeGun((KPIFGun)Random.Range(0, 11));
        cha.transform.parent = modelPos;
        cha.transform.localPosition = Vector3.zero;
        cha.transform.localScale = Vector3.one;
        cha.transform.localEulerAngles = Vector3.zero;
        cost.text = string.Empty;
        btnSp.spriteName = string.Empty;
        jewelSp.spriteName = string.Empty;
        if (UserInfo.CurRoleId != id)
        {
            setskinBtn.gameObject.SetActive(true);
        }
        else
        {
            setskinBtn.gameObject.SetActive(false);
        }
        RefreshHaveShow();
    }

    private void RefreshShow()
    {

        if (int.Parse(cost.text) > JewelMgr.Instance.jewel)
        {
            btnSp.spriteName = "anniu_hui";
            jewelSp.spriteName = "zuanshi2";
            btn.enabled = false;
        }
        else
        {
            btnSp.spriteName = "anniu_huang";
            jewelSp.spriteName = "zuanshi1";
            btn.enabled = true;
        }

    }

    /// <summary>
    /// Runs every frame from Update. For ids not in HasBuyDict it changes nothing, so purchasable
    /// cells are unaffected.
    /// </summary>
    public void RefreshHaveShow()
    {
        if (UserInfo.HasBuyDict.ContainsKey(id))
        {
            if (UserInfo.CurRoleId == id)
            {
                setskinBtn.gameObject.SetActive(false);
            }
            else
            {
                setskinBtn.gameObject.SetActive(true);
            }
        }
    }

    public void OnBuyBtnClick()
    {
        if (UserInfo.HasBuyDict.ContainsKey(id))
        {
            UserInfo.SetCurRoleId(id);
            // Cells sit under a scroll view whose parent carries UIStoreWindow. The check skips
            // the tip when the cell is placed anywhere else.
            if (this.transform.parent.parent.GetComponent<UIStoreWindow>())
            {
                this.transform.parent.parent.GetComponent<UIStoreWindow>().OnShowSetSkinTip();
            }
            RefreshHaveShow();
            return;
        }
        if (int.Parse(cost.text) > JewelMgr.Instance.jewel)
        {
            return;
        }


        //买角色页面
        if (id > 0 && id <= UIManager.Instance.confList.roledata.list.Count)
        {
            UIStoreWindow.refresh = UserInfo.OnBuyRole(id);
            if (UIStoreWindow.refresh)
            {
                JewelMgr.Instance.SpendJewel(int.Parse(cost.text));
                List<BaseItem> itemList = new List<BaseItem>();
                BaseItem item = new BaseItem();
                item.type = ItemType.Role;
                item.id = id;
                item.num = 1;
                itemList.Add(item);
                UIAwardListMgr.Instance.OnShow(itemList);
            }
        }

    }

    /// <summary>
    /// Unknown names return 0, the same index as "juese_huangduizhang".
    /// </summary>
    private int MatchModel(string name)
    {
        int i = 0;
        switch (name)
        {
            case "juese_zhadanxiaozi":
                i = 8;
                break;
            case "juese_sunwukong":
                i = 5;
                break;
            case "juese_renzhe":
                i = 7;
                break;
            case "juese_bianfuxia":
                i = 1;
                break;
            case "juese_nezha":
                i = 6;
                break;
            case "juese_zhizhuxia":
                i = 9;
                break;
            case "juese_shandianxia":
                i = 4;
                break;
            case "juese_xiaohuangtu":
                i = 10;
                break;
            case "juese_lanxiaomei":
                i = 2;
                break;
            case "juese_Aduizhang":
                i = 3;
                break;
            case "juese_huangduizhang":
                i = 0;
                break;
            default:
                break;
        }
        return i;
    }
}
