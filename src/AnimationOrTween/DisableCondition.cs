namespace AnimationOrTween
{
	/// <summary>
	/// Disable condition determines what happens when the animation finishes playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction, so -1 disables after reverse and 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable		=  0,
		DisableAfterForward =  1,
	}
}
