namespace AnimationOrTween
{
	/// <summary>
	/// Trigger condition -- when a DisableAction event gets executed to perform the 'forward' or the 'reverse' operations.
	/// </summary>
	public enum Trigger
	{
		OnClick,			// onClick event
		OnHover,			// OnHover(true/false)
		OnPress,			// OnPress(true/false)
		OnHoverTrue,		// OnHover(true)
		OnHoverFalse,		// OnHover(false)
		OnPressTrue,		// OnPress(true)
		OnPressFalse,		// OnPress(false)
		OnActivate,			// onChange substitute
		OnActivateTrue,		// onChange substitute
		OnActivateFalse,	// onChange substitute
		OnDoubleClick,		// OnDoubleClick event (note that the use of OnDoubleClick event will slow UI responsiveness while Unity figures out whether it was a single click or a double click instead)
		OnSelect,			// onSelect event
		OnSelectTrue,		// onSelect event
		OnSelectFalse,		// onSelect event
	}

	/// <summary>
	/// Direction that the tween should play, relative to current state.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The numeric values act as a sign: -1 plays backward, 1 forward, 0 flips from the current
		/// state.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Condition that must be met for the animation/tween/particle effect to play.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Decides what happens when the target is inactive at trigger time.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Condition that must be met in order for the animation/tween/particle effect to disable the targeted game object after it finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction, so a finished tween disables the target when its direction
		/// matches this sign; 0 never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
