using System;
using System.Drawing;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Class that represents a browser link/client region.
	/// </summary>
	public struct LinkRegion
	{
		private Rectangle _rect;
		private string _url;

		#region public members
		/// <summary>
		/// Gets or sets the address (URL) of this link region.
		/// </summary>
		public string Url
		{
			get{return _url;}
			set{_url = value;}
		}	// public string Url
		#endregion public members
	
		/// <summary>
		/// Constructor. Pass in a rectangle of the link region and the URL it represents.
		/// </summary>
		/// <param name="r">The bounding rectangle of the link region. Be sure the X and Y coordinates are NOT the viewable area.</param>
		/// <param name="u">The URL that this link region represents.</param>
		public LinkRegion(Rectangle r, string u)
		{
			// The rectangle is stored as given, so the points passed to Contains must use the same
			// coordinates. A default LinkRegion has an empty rectangle and a null Url.
			_rect = r;
			_url = u;
		}	// public LinkRegion(Rectangle r, string u)

		/// <summary>
		/// Use it to determine if X, Y are inside the link region.
		/// </summary>
		/// <param name="X">The X coordinate to check.</param>
		/// <param name="Y">The Y coordinate to check.</param>
		/// <returns>True if specified point is in this link region.</returns>
		public bool Contains(int X, int Y)
		{
			// Rectangle.Contains includes the left and top edges but not the right and bottom
			// ones. For example, with X=0 and Width=10, the point X=10 is outside.
			return _rect.Contains(X, Y);
		}	// public bool Contains(int X, int Y)

		/// <summary>
		/// Gets a rectangle structure that represents this link region.
		/// </summary>
		public Rectangle ToRectangle()
		{
			return _rect;
		}	// public Rectangle ToRectangle()
	}	// public struct LinkRegion
}
