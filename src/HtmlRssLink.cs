using System;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Summary description for HtmlRssLink.
	/// </summary>
	public class HtmlRssLink : HtmlElement
	{
		#region public members
		/// <summary>
		/// Retrieves the title of this RSS link.
		/// </summary>
		public string Title
		{
			get
			{
				// Returns the first title attribute, matched case-insensitively, or an empty
				// string if the link has none.
				for(int ctr=0;ctr<this.Count;ctr++)
				{
					if (this[ctr].Name.ToLower() == "title") 
						return this[ctr].Value;
				}
				return "";
			}	// get
		}	// public string Title

		/// <summary>
		/// Gets the href of this RSS link
		/// </summary>
		public string Href
		{
			get
			{
				for(int ctr=0;ctr<this.Count;ctr++)
				{
					if (this[ctr].Name.ToLower() == "href") 
						return this[ctr].Value;
				}
				return "";
			}	// get
		}	// public string Href
		#endregion public members

		/// <summary>
		/// Constructor.
		/// </summary>
		public HtmlRssLink()
		{}	// public HtmlRssLink()

		/// <summary>
		/// Constructor. Pass in an HTML element to create the HTML Rss Link
		/// </summary>
		/// <param name="baseElement">The source of the HTML Rss Link.</param>
		public HtmlRssLink(HtmlElement baseElement)
		{
			// The attributes are shared with baseElement rather than rebuilt, and ElementType is
			// not copied, so it stays None.
			this._content = baseElement.ToString();
			this._name = baseElement.Name;
			this._textFollowing = baseElement.TextFollowing;
			for (int ctr=0; ctr<baseElement.Count; ctr++)
				this._attributes.Add(baseElement[ctr]);
		}	// public HtmlRssLink(HtmlElement baseElement)
	}	// public class HtmlRssLink
}
