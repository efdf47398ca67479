using UnityEngine;

/// <summary>
/// Custom component for transitions between the game views
/// </summary>
public class Transition : UIObject
{
	#region Properties
	public override UIObject.ObjectTypes ObjectType
	{
		get
		{
			return UIObject.ObjectTypes.Transition;
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Initialize this instance
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		Disable();
	}
	#endregion
}
