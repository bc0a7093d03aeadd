/// <summary>
/// Holds the start scene's windows, its children, and shows one at a time.
/// </summary>
public class UIWindowMount : AbstractUIMount
{
    private static UIWindowMount Instance;
    private UIWindowNew[] windows;
    private IUIWindow current;

    void Awake()
    {
        Instance = this;
        windows = GetComponentsInChildren<UIWindowNew>(true);
    }

    /// <summary>
    /// Hands the window its parameter and shows it, hiding the window shown before.
    /// </summary>
    public static void ChangeWindow(WindowID id, Params.Param param)
    {
        foreach (UIWindowNew window in Instance.windows)
        {
            if (window.windowID != id)
            {
                continue;
            }
            IUIWindow next = window;
            if (Instance.current != null && Instance.current != next)
            {
                Instance.current.Hide();
            }
            window.mParam = param;
            next.Show();
            Instance.current = next;
        }
    }
}
