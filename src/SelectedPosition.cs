/// <summary>
/// The screen spot that FixedPosition5 moves a control to.
/// </summary>
public enum SelectedPosition
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
	InTheMiddle,
	BottomMiddle,
	TopMiddle,
	LeftMiddle,
	RightMiddle
}
