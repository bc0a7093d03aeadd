using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A role model that carries every gun and shows one.
/// </summary>
public class UIModel : MonoBehaviour
{
    public List<GameObject> guns;

    public void OnChangeGun(KPIFGun gun)
    {
        for (int i = 0; i < guns.Count; i++)
        {
            guns[i].SetActive(i == (int)gun);
        }
    }
}
