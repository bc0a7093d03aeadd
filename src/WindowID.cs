/// <summary>
/// The windows that UIWindowMount holds.
/// </summary>
public enum WindowID
{
    LoadingWindow,
    SettingWindow,
    DailyMission,
    DailyLogin,
    Gamerule,
    Rank,
    Store,
    OneVOneSelectType,
}
