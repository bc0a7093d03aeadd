using UnityEngine;
using LitJson;

/// <summary>
/// The scene's UI manager: the start page, the kind of scene, the training pause, and the config
/// tables read from JSON under Resources.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public GameObject startPage;
    public SceneIDType sceneType;
    public bool IsTrainStop;
    public ConfList confList;

    void Awake()
    {
        Instance = this;
        confList = new ConfList();
        confList.roledata = JsonMapper.ToObject<ConfTable<UserInfoItem>>(Resources.Load<TextAsset>("roledata").text);
        confList.weaponintro = JsonMapper.ToObject<ConfTable<WeaponIntroduceItem>>(Resources.Load<TextAsset>("weaponintro").text);
    }
}
