/// <summary>
/// Milestone states valued 0 to 2, from NotCompleted through Claimed.
/// </summary>
public enum GPGQuestMilestoneState
{
    NotCompleted,
    CompletedNotClaimed,
    Claimed
}
