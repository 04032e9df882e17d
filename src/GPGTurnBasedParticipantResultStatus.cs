/// <summary>
/// Participant results valued 0 to 5, where None is 3, not 0.
/// </summary>
public enum GPGTurnBasedParticipantResultStatus
{
    Win,
    Loss,
    Tie,
    None,
    Disconnect,
    Disagreed
}
