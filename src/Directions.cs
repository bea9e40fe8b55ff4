/// <summary>
/// A heading on the grid. The value is the yaw in degrees that a snake bit rotates to; Null is no heading.
/// </summary>
public enum Directions
{
	Null = 0,
	Right = 90,
	Down = 180,
	Left = 270,
	Up = 360
}
