using System;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Summary description for HtmlAnchor.
	/// </summary>
	public class HtmlAnchor:HtmlElement
	{

		/// <summary>
		/// Returns the first href attribute, matched case-insensitively, or an empty string if
		/// there is none.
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

		public string Text
		{
			get{return this.TextFollowing;}
		}	// public string Text

		public HtmlAnchor()
		{
		}

		/// <summary>
		/// The attribute objects are shared with baseElement rather than rebuilt, and ElementType
		/// is not copied, so it stays None.
		/// </summary>
		public HtmlAnchor(HtmlElement baseElement)
		{
			this._content = baseElement.ToString();
			this._name = baseElement.Name;
			this._textFollowing = baseElement.TextFollowing;
			for (int ctr=0; ctr<baseElement.Count; ctr++)
				this._attributes.Add(baseElement[ctr]);
		}	// public HtmlAnchor(HtmlElement baseElement)
	}	// class HtmlAnchor
}
