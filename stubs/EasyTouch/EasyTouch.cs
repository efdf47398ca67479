// Stand-in for EasyTouch's EasyTouch (HedgehogTeam), written from the game's callers: the two-finger
// events the game listens to, raised by the host's pinch command through Pinch.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	/// <summary>
	/// Raises the touch gestures: here only a two-finger pinch, on request.
	/// </summary>
	public class EasyTouch : MonoBehaviour
	{
		#region Fields
		/// <summary>
		/// Raised when two fingers touch the screen.
		/// </summary>
		public static event TouchStart2FingersHandler On_TouchStart2Fingers;

		/// <summary>
		/// Raised when two fingers leave the screen.
		/// </summary>
		public static event TouchUp2FingersHandler On_TouchUp2Fingers;

		/// <summary>
		/// Raised when two fingers move towards each other.
		/// </summary>
		public static event PinchInHandler On_PinchIn;

		/// <summary>
		/// Raised when two fingers move apart.
		/// </summary>
		public static event PinchOutHandler On_PinchOut;
		#endregion

		#region Methods
		/// <summary>
		/// Pinches at the centre of the screen: two fingers touch, move by the amount (a positive amount
		/// pinches in, a negative one pinches out, each with deltaPinch the size of the amount), and leave.
		/// </summary>
		public static void Pinch(float amount)
		{
			Gesture gesture = new Gesture();
			gesture.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			gesture.deltaPinch = Mathf.Abs(amount);
			if (EasyTouch.On_TouchStart2Fingers != null)
			{
				EasyTouch.On_TouchStart2Fingers(gesture);
			}
			if (amount > 0f && EasyTouch.On_PinchIn != null)
			{
				EasyTouch.On_PinchIn(gesture);
			}
			else if (amount < 0f && EasyTouch.On_PinchOut != null)
			{
				EasyTouch.On_PinchOut(gesture);
			}
			if (EasyTouch.On_TouchUp2Fingers != null)
			{
				EasyTouch.On_TouchUp2Fingers(gesture);
			}
		}
		#endregion

		#region Nested Classes and Enums
		/// <summary>
		/// Handles two fingers touching the screen.
		/// </summary>
		public delegate void TouchStart2FingersHandler(Gesture gesture);

		/// <summary>
		/// Handles two fingers leaving the screen.
		/// </summary>
		public delegate void TouchUp2FingersHandler(Gesture gesture);

		/// <summary>
		/// Handles a pinch in.
		/// </summary>
		public delegate void PinchInHandler(Gesture gesture);

		/// <summary>
		/// Handles a pinch out.
		/// </summary>
		public delegate void PinchOutHandler(Gesture gesture);
		#endregion
	}
}
