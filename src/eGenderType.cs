/// <summary>
/// Gender types with explicit values: None is 0, Male is 1 and Female is 2.
/// </summary>
public enum eGenderType
{
	None = 0,
	Male = 1,
	Female = 2,
}
