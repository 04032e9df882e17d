/// <summary>
/// Two push modes, dev as 0 and prod as 1, with qty equal to 2.
/// </summary>
public enum ePushNotificationMode
{
	dev,
	prod,
	qty
}
