/// <summary>
/// Login behaviors valued 0 to 2; SSO_ONLY is set to 0 and the rest follow by one.
/// </summary>
public enum FacebookSessionLoginBehavior
{
	SSO_ONLY = 0,
	SSO_WITH_FALLBACK,
	SUPPRESS_SSO
}
