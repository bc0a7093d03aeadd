using System;

/// <summary>
/// Daily sign-in: the day of the last sign-in is saved, and a day can be signed once.
/// </summary>
public class DailySignInSystem
{
    public static readonly DailySignInSystem Instance = new DailySignInSystem();
    private string lastSignDay;

    public void CheckSign()
    {
        lastSignDay = PlayerData.GetString("LastSignDay", string.Empty);
    }

    /// <summary>
    /// True when today has not been signed yet.
    /// </summary>
    public bool CanSign()
    {
        return lastSignDay != DateTime.Now.ToString("yyyy-MM-dd");
    }
}
