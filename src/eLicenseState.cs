/// <summary>
/// License states valued 0 to 3, with UNDEFINE and NOT_CHECKED kept as separate values.
/// </summary>
public enum eLicenseState
{
	LICENSED,
	NOT_LICENSED,
	UNDEFINE,
	NOT_CHECKED
}
