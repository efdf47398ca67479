/*
 * A thin input adapter that reports mouse button 0 as the single touch and collects two-finger
 * pinch data from EasyTouch events. Subscribe must be called to receive pinch and two-finger
 * state, and Unsubscribe removes the same handlers. Update should run each frame to refresh the
 * touch position.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class RENVEVIATouchHandler
{
	private float scale;
	private Vector2 touchPosition;
	private Vector2 gesturePosition;
	private bool scaling;

	public bool TouchBegan
	{
		get { return Input.GetMouseButtonDown (0); }
	}

	public bool IsTouching
	{
		get { return Input.GetMouseButton (0); }
	}

	public bool TouchActive (int index)
	{
		return Input.GetMouseButton (index);
	}

	public bool TouchEnded
	{
		get { return Input.GetMouseButtonUp (0); }
	}

	public Vector2 Position
	{
		get
		{
			return touchPosition;
		}
	}

	public float Scale
	{
		get
		{
			// The pinch amount is returned once and then reset, so repeated reads in one frame see
			// 0, and only the latest pinch event before a read is kept.
			if (scale.IsNeutral ())
				return 0.0f;

			float returnValue = scale;
			scale = 0.0f;

			return returnValue;
		}
	}

	public Vector2 TouchPosition
	{
		get { return touchPosition; }
	}

	public Vector2 GesturePosition
	{
		get { return gesturePosition; }
	}

	public bool Scaling
	{
		get { return scaling; }
	}

	public void Subscribe ()
	{
		EasyTouch.On_TouchStart2Fingers += OnTouchStartTwoFingers;
		EasyTouch.On_TouchUp2Fingers += OnTouchEndTwoFingers;
		EasyTouch.On_PinchIn += OnPinchIn;
		EasyTouch.On_PinchOut += OnPinchOut;
	}

	public void Unsubscribe ()
	{
		EasyTouch.On_TouchStart2Fingers -= OnTouchStartTwoFingers;
		EasyTouch.On_TouchUp2Fingers -= OnTouchEndTwoFingers;
		EasyTouch.On_PinchIn -= OnPinchIn;
		EasyTouch.On_PinchOut -= OnPinchOut;
	}

	private void OnTouchStartTwoFingers (Gesture gesture)
	{
		scaling = true;
	}

	private void OnTouchEndTwoFingers (Gesture gesture)
	{
		scaling = false;
	}

	private void OnPinchIn (Gesture gesture)
	{
		// Pinching in yields deltaTime * deltaPinch and pinching out yields its negation, so the
		// sign tells the direction.
		scale = Time.deltaTime * gesture.deltaPinch;
		gesturePosition = gesture.position;
	}

	private void OnPinchOut (Gesture gesture)
	{
		scale = Time.deltaTime * -gesture.deltaPinch;
		gesturePosition = gesture.position;
	}

	public void Update ()
	{
		// The position only updates while exactly one touch with finger id 0 is down, and it is
		// taken from Input.mousePosition.
		if (Input.touchCount.Equals (1))
			if (Input.GetTouch (0).fingerId.Equals (0))
				touchPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
	}

	public Touch GetTouch (int index)
	{
		// Out-of-range indices return a default Touch instead of throwing.
		return Input.touches.Length > index ? Input.GetTouch (index) : new Touch ();
	}
}
