namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Fires in addition to .NET mouse event.
	/// </summary>
	public class MouseEventArgs
	{
		#region private members
		/// <summary>
		/// -1 marks a coordinate that was never set. The parameterless constructor leaves both at
		/// -1 and the button at None.
		/// </summary>
		private int _x = -1;
		private int _y = -1;
		private MouseButton _button = MouseButton.None;
		#endregion private members

		#region public members
		/// <summary>
		/// Gets the X co-ordinate of the mouse as it relates to Rendering.
		/// </summary>
		public int X
		{
			get{return _x;}
			set{_x=value;}
		}	// public int X

		/// <summary>
		/// Gets the Y co-ordinate of the mouse as it relates to Rendering
		/// </summary>
		public int Y
		{
			get{return _y;}
			set{_y = value;}
		}	// public int Y

		/// <summary>
		/// Gets which mouse button was pressed. None if no button pressed, just mouse over.
		/// </summary>
		public MouseButton Button
		{
			get{return _button;}
			set{_button = value;}
		}	// public MouseButton Button
		#endregion public members

		#region constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public MouseEventArgs()
		{}	// public MouseEventArgs()

		/// <summary>
		/// Constructor. Pass in required members.
		/// </summary>
		/// <param name="X">Gets the X co-ordinate of the mouse as it relates to Rendering.</param>
		/// <param name="Y">Gets the Y co-ordinate of the mouse as it relates to Rendering.</param>
		/// <param name="Button">Gets which mouse button was pressed. None if no button pressed, just mouse over.</param>
		public MouseEventArgs(int X, int Y, MouseButton Button)
		{
			// The values are stored as given, with no range check, so negative coordinates pass
			// through.
			_x = X;
			_y = Y;
			_button = Button;
		}	// public MouseEventArgs(int X, int Y, MouseButton Button)
		#endregion constructors
	}	// public class MouseEventArgs
}
