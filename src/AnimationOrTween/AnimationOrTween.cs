namespace AnimationOrTween
{
	/// <summary>
	/// The different states an animation can be in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and 1, so negating one gives the other.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the animation completes playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values share signs with Direction: DisableAfterReverse is -1, DisableAfterForward is 1.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the animation is disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
