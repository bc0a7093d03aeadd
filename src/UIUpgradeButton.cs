/*
 * Builds and shows a scrolling upgrade choice. OnShowUpgradeButton clears the three grids, slides
 * the panel in and fills each grid with nine random filler entries followed by one chosen entry,
 * then restarts the auto-scroll views. Chosen upgrades come from JudgeRecycle, which redraws
 * indices whose Player flag is set. Counters kept across calls make the chosen upgrades of one
 * show differ from one another. In one-versus-one scenes all three grids hold upgrades; otherwise
 * the middle grid offers a weapon other than the current gun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIUpgradeButton : MonoBehaviour
{
    public UIGrid grid1,grid2,grid3;
    public List<GameObject> ChangeWeapon;
    public List<GameObject> Upgrade;
    public TweenPosition tweenPos;
    public List<ScrollViewAutoRun> autorun;
    /// <summary>
    /// propCount counts calls to CreatItem or CreatItem3 and resets when a cycle completes;
    /// firstProp and secondProp hold final indices chosen earlier in that cycle.
    /// </summary>
    int propCount;
    int firstProp;
    int secondProp;

    // Use this for initialization
    void Start()
    {

    }
    private void Update()
    {
    }


    public void OnShowUpgradeButton()
    {
        // Clearing first stops the grids from accumulating entries across repeated shows.
        OnHideUpgradeButton();
        tweenPos.PlayForward();
        OnInitUpgradeButton();
        // Timers are zeroed, the scroll view returns to its starting position and speed is set to
        // 2 so each view scrolls the new entries afresh.
        foreach (var item in autorun)
        {
            item.timer = 0;
            item.timer_all = 0;
            item.CanScrollView = true;
            if (item.uiscrollview)
            {
                item.uiscrollview.SetDragAmount(0,0,false);
                
            }
            item.speed = 2;
        }
    }

    public void OnHideUpgradeButton()
    {
        // Destroy takes effect at the end of the frame, so childCount and child indices stay fixed
        // during the loop and every child is removed.
        for (int i = 0; i < grid1.transform.childCount; i++)
        {
            GameObject go = grid1.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        for (int i = 0; i < grid2.transform.childCount; i++)
        {
            GameObject go = grid2.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        for (int i = 0; i < grid3.transform.childCount; i++)
        {
            GameObject go = grid3.transform.GetChild(i).gameObject;
            Destroy(go);
        }

        tweenPos.PlayReverse();
    }

    public void OnInitUpgradeButton()
    {
        // Only outside one-versus-one scenes does the middle grid get a weapon choice.
        if (UIManager.Instance.sceneType == SceneIDType.OneVOne)
        {
            CreatItem3(grid1);
            CreatItem3(grid2);
            CreatItem3(grid3);
        }
        else
        {
            CreatItem(grid1);
            CreatItem2(grid2);
            CreatItem(grid3);
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so this wait stretches when Time.timeScale is
    /// lowered.
    /// </summary>
    IEnumerator HideOnDelay()
    {
        yield return new WaitForSeconds(5);
        OnHideUpgradeButton();
    }

    bool IsShouldRecycle;

    /// <summary>
    /// Prefabs are loaded from Resources by the name of the list entry; the final pick is added as
    /// the last child.
    /// </summary>
    void CreatItem(UIGrid parent)
    {
        for (int i = 0; i < 9; i++)
        {
            int index = UnityEngine.Random.Range(0, Upgrade.Count);
            NGUITools.AddChild(parent.gameObject, Resources.Load("Prefabs/UI/Upgrade/"+ Upgrade[index].name) as GameObject);
            parent.repositionNow = true;
        }

        int finalIndex = JudgeRecycle();

        // propCount counts calls, so on every second call the final upgrade must differ from the
        // one picked on the previous call.
        propCount += 1;
        // Outside one-versus-one scenes, each show calls this for grid1 and then grid3, so
        // propCount goes to 1 and then 2; if grid1 ended with upgrade 6, grid3 is redrawn until it
        // is not 6.
        if (propCount >= 2)
        {
            propCount = 0;
            while (finalIndex == firstProp)
            {
                finalIndex = JudgeRecycle();
            } 
        }
        // firstProp stores the drawn index before the override below, so a forced 12 is not what
        // the next call compares against.
        firstProp = finalIndex;
        // When MapMgr's index is 4, the final entry is Upgrade[12], bypassing the JudgeRecycle
        // check; Upgrade needs at least 13 entries for this.
        if (MapMgr.Instance.index == 4)
        {
            finalIndex = 12;
        }
        NGUITools.AddChild(parent.gameObject, Resources.Load("Prefabs/UI/Upgrade/"+ Upgrade[finalIndex].name) as GameObject);
        parent.repositionNow = true;
    }
    /// <summary>
    /// The final weapon is redrawn until its Gun component's gunType differs from the player's
    /// current Gun, so every ChangeWeapon prefab needs a Gun component.
    /// </summary>
    void CreatItem2(UIGrid parent)
    {

        for (int i = 0; i < 9; i++)
        {
            int index = UnityEngine.Random.Range(0, ChangeWeapon.Count);
            NGUITools.AddChild(parent.gameObject, Resources.Load("Prefabs/UI/ChangeWeapon/" + ChangeWeapon[index].name) as GameObject);
            parent.repositionNow = true;
        }
        GameObject weapon;

        do
        {
            int index = UnityEngine.Random.Range(0, ChangeWeapon.Count);
            weapon = Resources.Load("Prefabs/UI/ChangeWeapon/" + ChangeWeapon[index].name) as GameObject;
        } while (weapon.GetComponent<Gun>().gunType == Player.Instance.Gun);

        NGUITools.AddChild(parent.gameObject, weapon);
        parent.repositionNow = true;
    }

    /// <summary>
    /// Called once per grid in one-versus-one scenes, so propCount runs 1, 2, 3. The second pick
    /// must differ from the first and the third from both; for example, picks of 3 and 3 force the
    /// second to be redrawn, say to 7, and the third then excludes both 3 and 7.
    /// </summary>
    void CreatItem3(UIGrid parent)
    {
        for (int i = 0; i < 9; i++)
        {
            int index = UnityEngine.Random.Range(0, Upgrade.Count);
            NGUITools.AddChild(parent.gameObject, Resources.Load("Prefabs/UI/Upgrade/" + Upgrade[index].name) as GameObject);
            parent.repositionNow = true;
        }

        int finalIndex = JudgeRecycle();

        propCount += 1;
        if (propCount == 1)
        {
            firstProp = finalIndex;
        }
        if (propCount == 2)
        {
            while (finalIndex == firstProp)
            {
                finalIndex = JudgeRecycle();
            }
            secondProp = finalIndex;
        }
        if (propCount == 3)
        {
            propCount = 0;
            while (finalIndex == firstProp || finalIndex == secondProp)
            {
                finalIndex = JudgeRecycle();
            }
        }
        NGUITools.AddChild(parent.gameObject, Resources.Load("Prefabs/UI/Upgrade/" + Upgrade[finalIndex].name) as GameObject);
        parent.repositionNow = true;
    }

    /// <summary>
    /// 首先进行可用判断
    /// </summary>
    int JudgeRecycle()
    {
        int index = 0;
        // The int overload of Random.Range excludes its upper bound, so the draw lies in [0,
        // Upgrade.Count). Indices 2, 4, 5 and 9 to 15 are redrawn while their Player flag is true;
        // for example, drawing 4 while IsShield is true forces another draw.
        do
        {
            index = UnityEngine.Random.Range(0, Upgrade.Count);
            switch (index)
            {
                case 2:
                    if (Player.Instance.Xuanzhuandunpai)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 4:
                    if (Player.Instance.IsShield)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 10:
                    if (Player.Instance.Biandabocai)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 11:
                    if (Player.Instance.Chuangqiangshu)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 12:
                    if (Player.Instance.Citie)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 13:
                    if (Player.Instance.Xiaogenban)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 14:
                    if (Player.Instance.Xixuedafa)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 5:
                    if (Player.Instance.Xuanzhuanfibiao)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 9:
                    if (Player.Instance.Jifenzengjia)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                case 15:
                    if (Player.Instance.IsThroughWall)
                    {
                        IsShouldRecycle = true;
                    }
                    else
                    {
                        IsShouldRecycle = false;
                    }
                    break;
                // Indices without a flag, such as 0, 1, 3, 6, 7 and 8, are accepted on the first
                // draw.
                default:
                    IsShouldRecycle = false;
                    break;
            }
        } while (IsShouldRecycle);

        return index;
    }
}
