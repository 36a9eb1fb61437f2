using System;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// represents an attribute within an HTML element, like class="column" or src="column.gif".
	/// </summary>
	public class HtmlAttribute
	{
		#region private members

		// e.g. class="column"
		private string _content = "";

		private bool _allowScript = false;

		// the attribute name, e.g. class
		private string _name = "";

		// the attribute value, e.g. column
		private string _value = "";
		#endregion private members

		#region public members
		/// <summary>
		/// Determines if javascript attributes can be included.
		/// </summary>
		public bool AllowScript
		{
			get{return _allowScript;}
			set{_allowScript = value;}
		}	// public bool AllowScript

		/// <summary>
		/// Stores the attribute name, e.g. class in class="column"
		/// </summary>
		public string Name
		{
			get{return _name;}
			set{_name = value;}
		}	// public string Name

		/// <summary>
		/// Stores the attribute value, e.g. column in class="column"
		/// </summary>
		public string Value
		{
			get{return _value;}
			set{_value = value;}
		}	// public string Value
		#endregion public members

		public HtmlAttribute()
		{
		}	// public HtmlAttribute()

		/// <summary>
		/// Parses the attribute name and value from the HTML block into the Name and Value properties.
		/// </summary>
		/// <param name="content">the attribute found within the beginning and ending tags, e.g class="column"</param>
		public void Create(string content)
		{
			// Splits at the first '='. With no '=', the whole content becomes the name and Value
			// keeps whatever it held before.
			_content = content;
			int x = content.IndexOf("=");
			if (x == -1) x = content.Length;
			_name = content.Substring(0, x).Replace(" ", "");
			// Single quotes are trimmed from both ends and every double quote is removed, e.g. 'a
			// "b"' gives a b.
			if (x < content.Length) _value = content.Substring(x+1).Trim('\'').Replace("\"", "");
		}	// public void Create(string content)

		/// <summary>
		/// reassembles the attribute name and value into an attribute, e.g. class="column"
		/// </summary>
		public override string ToString()
		{
			// The value is always double-quoted with embedded quotes escaped. A fresh attribute
			// parsed without '=' comes out as name="".
			return _name + "=\"" + _value.Replace("\"", "&quot;") + "\"";
		}	// public override string ToString()
	}	// class HtmlAttribute
}
