namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Enums all valid mouse buttons supported in control
	/// </summary>
	public enum MouseButton
	{
		/// <summary>
		/// The user pressed the left mouse button
		/// </summary>
		Left,

		/// <summary>
		/// The userpressed the right mouse button
		/// </summary>
		Right,

		/// <summary>
		/// No mouse button was pressed.
		/// </summary>
		None
	}	// public enum MouseButton
}
