/// <summary>
/// Three toast placements valued 0 to 2: Top, Bottom and Center.
/// </summary>
public enum GPGToastPlacement
{
	Top,
	Bottom,
	Center
}
