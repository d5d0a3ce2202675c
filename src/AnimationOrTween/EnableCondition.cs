namespace AnimationOrTween
{
	/// <summary>
	/// Enable condition determines what happens when enabling the animation and it's already enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Behaviour when enabling an animation that is already enabled.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
