using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The award popup: a row for each item given, with the role's icon and name and the count.
/// </summary>
public class UIAwardListMgr : MonoBehaviour
{
    public static UIAwardListMgr Instance;
    public GameObject popup;
    public UIGrid grid;
    // The row template: an icon sprite, then the name and count labels.
    public GameObject item;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the popup; items given while it is open are added to it.
    /// </summary>
    public void OnShow(List<BaseItem> items)
    {
        popup.SetActive(true);
        foreach (BaseItem baseItem in items)
        {
            UserInfoItem role = UIManager.Instance.confList.roledata.list.Find(r => r.id == baseItem.id);
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.SetActive(true);
            row.GetComponentInChildren<UISprite>().spriteName = role.icon;
            UILabel[] labels = row.GetComponentsInChildren<UILabel>();
            labels[0].text = role.name;
            labels[1].text = "x" + baseItem.num;
        }
        grid.repositionNow = true;
    }

    public void OnCloseBtnClick()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
        popup.SetActive(false);
    }
}
