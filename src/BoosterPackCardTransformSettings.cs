using UnityEngine;
using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class BoosterPackCardTransformSettings : RENVEVIAClass
{
	[HideInInspector]
	[SerializeField]
	private float zAngle = 0.0f;

	#region Variables
	[HideInInspector]
	[SerializeField]
	private Vector2 position = Vector2.zero;
	#endregion

	#region Methods
	public void SetTransform(Transform transform, bool setDepth = false, float depth = 0)
	{
		transform.localPosition = new Vector3(position.x, position.y, setDepth ? depth : transform.localPosition.z);
		transform.localEulerAngles = new Vector3(0.0f, 0.0f, zAngle);
	}
	#endregion
}
