/*
 * Implements IUIWindow by switching its own GameObject active or inactive and exposing that
 * GameObject through a read-only property.
 */
using UnityEngine;

public class AbstractUIWindow : MonoBehaviour, IUIWindow
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public GameObject GetGameObject {
        
        get
        {
            return gameObject;
        }
    }
}
