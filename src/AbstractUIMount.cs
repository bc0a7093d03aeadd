/*
 * Shows or hides a UI element by switching its GameObject active, and exposes that GameObject.
 */
using UnityEngine;

public class AbstractUIMount : MonoBehaviour, IUIMount
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public GameObject GetGameObject
    {
        get { return gameObject; }
    }
}
