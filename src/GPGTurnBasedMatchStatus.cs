/// <summary>
/// Match statuses valued 0 to 5, from AutoMatching through Deleted.
/// </summary>
public enum GPGTurnBasedMatchStatus
{
    AutoMatching,
    Active,
    Complete,
    Canceled,
    Expired,
    Deleted
}
