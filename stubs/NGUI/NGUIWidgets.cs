// Stand-in for NGUI (an Asset Store package, not its code): the widgets that the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;

    // Resizing to the atlas is drawing; nothing is drawn here.
    public void MakePixelPerfect() { }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    private string mNormalSprite;

    // The sprite of the button's own object shows its normal sprite.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite) sprite.spriteName = value;
        }
    }
}

// Lays its children out in a column on the Update after repositionNow is set.
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(0, -cellHeight * i);
    }
}

public class UIScrollView : MonoBehaviour
{
    // Where the content stands, 0 to 1 on each axis.
    public Vector3 dragAmount;

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector3(x, y);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public static class NGUITools
{
    // Instantiates the prefab under the parent, at its origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
        return go;
    }
}

public static class RealTime
{
    // Unscaled: it runs on while Time.timeScale is 0.
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
