// Small working replacement for the EasyTouch plug-in: the touch events the scripts listen to, raised by the host's
// touch screen through Swipe and Tap.
public class Gesture
{
	internal float angle;

	/// <summary>The swipe's screen angle in degrees: 0 right, 90 up, -90 down, 180 left.</summary>
	public float GetSwipeOrDragAngle ()
	{
		return angle;
	}
}

public static class EasyTouch
{
	public delegate void TouchHandler (Gesture gesture);

	public static event TouchHandler On_TouchStart, On_SwipeStart, On_Swipe, On_SwipeEnd, On_TouchUp;

	static void Raise (TouchHandler handler, Gesture gesture)
	{
		if (handler != null) {
			handler (gesture);
		}
	}

	public static void Swipe (float angle)
	{
		var gesture = new Gesture { angle = angle };
		Raise (On_TouchStart, gesture);
		Raise (On_SwipeStart, gesture);
		Raise (On_Swipe, gesture);
		Raise (On_SwipeEnd, gesture);
		Raise (On_TouchUp, gesture);
	}

	public static void Tap ()
	{
		var gesture = new Gesture ();
		Raise (On_TouchStart, gesture);
		Raise (On_TouchUp, gesture);
	}
}
