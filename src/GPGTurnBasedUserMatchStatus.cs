/// <summary>
/// User match statuses with explicit values 0 to 3, from Invited through MatchCompleted.
/// </summary>
public enum GPGTurnBasedUserMatchStatus
{
    Invited = 0,
    AwaitingTurn = 1,
    YourTurn = 2,
    MatchCompleted = 3
}
