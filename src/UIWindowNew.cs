/// <summary>
/// A window of the start scene: its id and the parameter it was opened with.
/// </summary>
public class UIWindowNew : AbstractUIWindow
{
    public WindowID windowID;
    public Params.Param mParam;
}
