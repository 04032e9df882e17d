/// <summary>
/// Time scopes with Today to AllTime set to 1 to 3 and Unknown set to -1.
/// </summary>
public enum GPGLeaderboardTimeScope
{
    Unknown = -1,
    Today = 1,
    ThisWeek = 2,
    AllTime = 3
}
