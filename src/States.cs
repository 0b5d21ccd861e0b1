namespace tordeLio.Theme
{
	/// <summary>
	/// The button states that pick the frame, body and caption a theme paints.
	/// </summary>
	public enum States
	{
		Normal,
		MouseOver,
		Focused,
		MouseDown,
		Disabled
	}
}
