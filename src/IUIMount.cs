using UnityEngine;

/// <summary>
/// The object that holds a scene's windows.
/// </summary>
public interface IUIMount
{
    void Show();
    void Hide();
    GameObject GetGameObject { get; }
}
