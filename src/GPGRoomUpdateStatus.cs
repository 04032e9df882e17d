/// <summary>
/// Status codes with explicit, non-contiguous values such as 0, 2, 6003 and 7000, not positions.
/// </summary>
public enum GPGRoomUpdateStatus
{
    STATUS_OK = 0,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_REAL_TIME_CONNECTION_FAILED = 7000,
    STATUS_MULTIPLAYER_DISABLED = 6003,
    // internal
    STATUS_INTERNAL_ERROR = 1,
    // ios
    STATUS_IOS_DOESNT_HAVE_THIS = 666
}
