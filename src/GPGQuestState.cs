/// <summary>
/// Quest states valued 0 to 5, from Upcoming through Failed in listed order.
/// </summary>
public enum GPGQuestState
{
    Upcoming,
    Open,
    Accepted,
    Completed,
    Expired,
    Failed
}
