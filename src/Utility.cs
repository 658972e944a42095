using System;

/// <summary>
/// Time conversions for the server clock and order numbers.
/// </summary>
public class Utility : Singleton<Utility>
{
    /// <summary>
    /// The server sends its time as seconds since 1970-01-01 UTC.
    /// </summary>
    public DateTime ServerTimeToLocalTime(uint serverTime)
    {
        return DateTimeOffset.FromUnixTimeSeconds(serverTime).LocalDateTime;
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC, as text.
    /// </summary>
    public string GetTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
    }
}
