using UnityEngine;

/// <summary>
/// A window that UIWindowMount shows and hides.
/// </summary>
public interface IUIWindow
{
    void Show();
    void Hide();
    GameObject GetGameObject { get; }
}
