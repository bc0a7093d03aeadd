/*
 * Fills one weapon-list cell with an icon, a name and a description; MakePixelPerfect sizes the
 * icon to its sprite's native dimensions.
 */
using UnityEngine;

public class UIWeaponItem : MonoBehaviour
{
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel name;
    [SerializeField]
    private UILabel intro;
    public void SetParam(string iconstring, string namestring, string introstring)
    {
        icon.spriteName = iconstring;
        icon.MakePixelPerfect();
        name.text = namestring;
        intro.text = introstring;
    }
}
