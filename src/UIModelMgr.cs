using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The role models that the pages copy, in the order of the MatchModel tables.
/// </summary>
public class UIModelMgr : MonoBehaviour
{
    public static UIModelMgr Instance;
    public List<GameObject> UiModelList;

    void Awake()
    {
        Instance = this;
    }
}
