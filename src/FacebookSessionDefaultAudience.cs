/// <summary>
/// Audience choices valued 0 to 3: None, OnlyMe, Friends and Everyone.
/// </summary>
public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone
}
