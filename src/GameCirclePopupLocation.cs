/// <summary>
/// Six popup locations valued 0 to 5, with the bottom row before the top row.
/// </summary>
public enum GameCirclePopupLocation {
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT,
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT
}
