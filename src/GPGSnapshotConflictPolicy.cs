/// <summary>
/// Values start at 2, so the default of 0 names no member.
/// </summary>
public enum GPGSnapshotConflictPolicy
{
    /// Resolve conflicts by accepting the last version of the snapshot that
    /// the client knows about (even if that version is older than other
    /// conflicts).
    LastKnownGood = 2,

    /// Resolve conflicts by accepting the snapshot with the most recent
    /// modification time.
    MostRecentlyModified = 3,
}
