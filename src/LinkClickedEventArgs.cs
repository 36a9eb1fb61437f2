namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Fires when user clicks in control.
	/// </summary>
	public class LinkClickedEventArgs
	{
		private string _url = "";
		/// <summary>
		/// Handled is false unless a subscriber or the constructor sets it. This class does not
		/// derive from EventArgs.
		/// </summary>
		private bool _handled = false;

		#region public members
		/// <summary>
		/// Gets the URL of what was clicked.
		/// </summary>
		public string Url
		{
			get{return _url;}
			set{_url = value;}
		}	// public string Url

		/// <summary>
		/// Determines if we can handle this navigation click
		/// </summary>
		public bool Handled
		{
			get{return _handled;}
			set{_handled=value;}
		}	// public bool Handled
		#endregion public members

		/// <summary>
		/// Default Constructor
		/// </summary>
		public LinkClickedEventArgs()
		{}

		/// <summary>
		/// Constructor that fires when user clicks a link.
		/// </summary>
		/// <param name="Url">The URL that was clicked</param>
		public LinkClickedEventArgs(string Url, bool bHandled)
		{
			// Both values are stored exactly as passed, with no check for a null or empty URL.
			_url = Url;
			_handled = bHandled;
		}	// public LinkClickedEventArgs(string Url, bool bHandled)
	}	// public class LinkClickedEventArgs
}
