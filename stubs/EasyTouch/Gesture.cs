// Stand-in for EasyTouch's Gesture (HedgehogTeam), written from the game's callers: where a gesture is and
// how far a pinch moved.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	/// <summary>
	/// A touch gesture as the EasyTouch events report it.
	/// </summary>
	public class Gesture
	{
		#region Fields
		/// <summary>
		/// The screen position of the gesture.
		/// </summary>
		public Vector2 position;

		/// <summary>
		/// How far the two fingers of a pinch moved, in pixels (never negative).
		/// </summary>
		public float deltaPinch;
		#endregion
	}
}
