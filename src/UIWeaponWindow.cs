/*
 * Builds the weapon introduction list once in Start, creating one cell from the hidden prefab for
 * each configured weapon entry. If the config list is null, nothing is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWeaponWindow : MonoBehaviour
{
    public UIScrollView scrollview;
    public UIWeaponItem prefab;  

    // Use this for initialization
    void Start()
    {
        InitWeaponIntroduceWindow();
    }

    private void InitWeaponIntroduceWindow()
    {
        prefab.gameObject.SetActive(false);
        List<WeaponIntroduceItem> list = UIManager.Instance.confList.weaponintro.list;
        if (list == null)
        {
            return;
        }
        int page = 1;
        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = GameObject.Instantiate(prefab.gameObject);
            go.transform.parent = scrollview.transform;
            go.GetComponent<UIDragScrollView>().scrollView = scrollview;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<UIWeaponItem>().SetParam(list[i].iconString, list[i].weaponName, list[i].weaponIntroduce);
            // Cells are placed two per row at x = -240 + 480·column and y = 150 - 150·(row - 1).
            // For example, index 3 moves to row 2 at index 2 and sits in column 1, at (240, 0).
            if (index > page * 2 - 1)
            {
                page++;
            }
            go.transform.localPosition = new Vector3(-240 + 480 * (index - 2 * (page - 1)), 150 - 150 * (page - 1));
            go.gameObject.SetActive(true);

            index += 1;
        }
    }


}
