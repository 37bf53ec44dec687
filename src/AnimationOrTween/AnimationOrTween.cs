namespace AnimationOrTween
{
	/// <summary>
	/// Direction that a tween is currently playing in.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

	/// <summary>
	/// Whether an object should become enabled or disabled after a tween finishes.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// Negative values line up with Direction.Reverse, positive ones with Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// When to perform an event. Events handling animations will show up as drop-down
	/// options when hooking up some of the standard events.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values follow declaration order; serialized choices in scenes depend on it, so add new
		/// entries only at the end.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
