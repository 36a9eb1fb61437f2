using System;
using System.Collections;
using System.Text;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Represents an element within an Html (2.0,3.2,4.0,4.01, XHTML 1.0, DHTML) document. An element is a component of the HTML with a tag such as TITLE, or H1 etc.
	/// In other situations, an element is html tag. Like <![CDATA[<div class="column">]]>... </div>, Or its text following .
	/// </summary>
	public class HtmlElement
	{
		#region private members
		protected string _content = "";
		private bool _ignoreNewlines = false;
		private bool _allowScript = false;
		protected HtmlElementType _elementType = HtmlElementType.None;
		protected string _textFollowing = "";
		protected string _name = "";
		protected ArrayList _attributes = new ArrayList();
		#endregion private members

		#region public members
		/// <summary>
		/// Gets whether the html class should remove newline charecters
		/// when outputing it.
		/// </summary>
		public bool IgnoreNewlines
		{
			get{return _ignoreNewlines;}
			set{_ignoreNewlines = value;}
		}	// public bool IgnoreNewlines

		/// <summary>
		/// Determines if this element can be outputed if its of type script
		/// If true, includes the scripts.
		/// </summary>
		public bool AllowScript
		{
			get{return _allowScript;}
			set{_allowScript = value;}
		}	// public bool AllowScript

		/// <summary>
		/// Gets the type of element component this class represents. Open tag, close tag, or text following.
		/// </summary>
		public HtmlElementType ElementType
		{
			get{return _elementType;}
			set{_elementType = value;}
		}	// public HtmlElementType ElementType

		/// <summary>
		/// Gets or sets the text following this tag until the next tag.
		/// </summary>
		public string TextFollowing
		{
			get{return _textFollowing;}
			set{_textFollowing = value;}
		}	// public string TextFollowing

		/// <summary>
		/// Gets the name of the tag block, e. g. "title" from <![CDATA[<title>]]>, or "html" from "<!html>"
		/// </summary>
		public string Name
		{
			// Always lowercased when read. The stored name keeps its case, and that is what
			// ToString writes.
			get{return _name.ToLower();}
			set{_name = value;}
		}	// public string Name

		/// <summary>
		/// Gets the number of attributes within this tag.
		/// </summary>
		public int Count
		{
			get{return this._attributes.Count;}
		}	// public int Count

		/// <summary>
		/// Gets the attribute at the specified index
		/// </summary>
		public HtmlAttribute this[int Index]
		{
			get { return (HtmlAttribute)this._attributes[Index]; }
		}	// public HtmlAttribute this[int Index]
		#endregion public members

		public HtmlElement()
		{
		}	// public HtmlElement()

		/// <summary>
		/// Create the html element.
		/// based on its content, determines if its text or inside &lt; &gt; tags, ("a" as opposed to "&lt;body&gt;") then sets the element components accordingly.
		/// </summary>
		/// <param name="content">The html element to parse.</param>
		public void Create(string content)
		{
			// if its text, the element is the text.
			if (_elementType == HtmlElementType.Text)
				this._content = KillSpaces(content);

			else
			{
				// Content shorter than two characters leaves the type as it was, normally None,
				// until EvaluateElement runs.
				if (content.Length >= 2)
				{
					if (content[1] == '/')
						this._elementType = HtmlElementType.Close;
					else if (content[1]=='!')
						this._elementType = HtmlElementType.Comment;
					else
						this._elementType = HtmlElementType.Open;
				}	// if (content.Length >= 2)

				_content = KillSpaces(content);
				// Brackets are removed everywhere in the tag, and CR, LF and tab become spaces, so
				// a single space separates the name from the attributes.
				string p1 = content.Replace("<","").Replace(">","").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');

				// now we need to find the elements attributes, by finding the name="value" couples
				int ii = p1.IndexOf(' ');

				// no attributes? just save the name
				if (ii == -1)
				{
					this._name = p1;
				}

				// found attributes, retrieve them
				else
				{
					// save the name
					this._name = p1.Substring(0, ii);

					// cut it off
					string strAttributes = p1.Substring(ii, p1.Length-ii);

					// get an attribute
					ii = strAttributes.IndexOf('=');
					while (ii!=-1)
					{
						// get the space prior to this
						int xb = strAttributes.LastIndexOf(' ', ii);

						// get 2 double quotes
						int pc = strAttributes.IndexOf('\"', ii);
						int pd = strAttributes.IndexOf('\"', pc+1);

						// get 2 single quotes
						int pe = strAttributes.IndexOf('\'', ii);
						int pf = strAttributes.IndexOf('\'', pe+1);

						// an unquoted value ends at the next space
						int pg = strAttributes.IndexOf(' ', ii);
						if (pg == -1) pg = strAttributes.Length;

						string strAttribute;
						try
						{
							// pull out the attribute
							if (strAttributes.Substring(ii+1).TrimStart().IndexOfAny(new char[] {'\"', '\''}) != 0)
								strAttribute = strAttributes.Substring(xb, pg-xb);
							else if (pc==-1)
								strAttribute = strAttributes.Substring(xb, pf-xb+1);
							else
							{
								// depending on whether double or single quotes appear.
								if (pe < pc & pe!=-1) 
									strAttribute = strAttributes.Substring(xb, pf-xb+1);
								else
									strAttribute = strAttributes.Substring(xb, pd-xb+1);
							}	// else
						}	// try

						// catch because a quote is never closed
						catch (ArgumentOutOfRangeException)
						{
							// The unclosed attribute and every attribute after it are dropped.
							break;
						}	// catch (ArgumentOutOfRangeException)

						// add that attribute to the collection
						HtmlAttribute newAttribute = new HtmlAttribute();
						newAttribute.Create(strAttribute);
						newAttribute.AllowScript = this._allowScript;
						// dont include javascript attributes which are onclick etc, or javascript: urls
						if ((newAttribute.Name.Length>2 && newAttribute.Name.ToLower()[0] == 'o' & newAttribute.Name.ToLower()[1] == 'n') || IsScriptUrl(newAttribute.Value))
						{
							if (_allowScript) 
								this._attributes.Add(newAttribute);
						}	// if javascript
						else
							this._attributes.Add(newAttribute);

						// Searching past the whole attribute means an '=' inside its value, as in
						// href="a?b=c", is not read as a new attribute. Math.Max guarantees the
						// search moves forward.
						ii = strAttributes.IndexOf('=', Math.Max(ii+1, xb+strAttribute.Length));
					}	// while (ii!=-1)
				}	// else found attributes

				// Runs last, so it can override the type chosen from the second character.
				this.EvaluateElement();
			}	// else if its not text
		}	// public void Create(string content)

		/// <summary>
		/// Determines special situations and handles them based on the tags:
		/// e.g. &lt; and &gt; in text content, comments and unknown tags.
		/// </summary>
		private void EvaluateElement()
		{
			if (this._name.IndexOf("!")==0)
				this._elementType = HtmlElementType.Comment;
			else if (HtmlElementsReference.Elements.IndexOf(this._name.ToLower().Trim('/')) == -1)
				this._elementType = HtmlElementType.Text;
			if (this._elementType == HtmlElementType.Text)
				_content = _content.Replace("<", "&lt;").Replace(">", "&gt;");
		}	// private void EvaluateElement()

		/// <summary>
		/// Determines of this element contains an attribute of the specified name
		/// </summary>
		/// <param name="Name">the name, e.g. "src"</param>
		/// <returns>true if it contains the name, but not neccesairly the value</returns>
		public bool ContainsAttribute(string Name)
		{
			for (int x=0; x<this.Count; x++)
				if (this[x].Name.ToLower() == Name.ToLower())
					return true;
			return false;
		}	// public bool ContainsAttribute(string Name)

		/// <summary>
		/// Determines of this element contains an attribute of the specified name and value.
		/// </summary>
		/// <param name="Name">the name, e.g. "src"</param>
		/// <param name="Value">the value, e.g. "column.aspx</param>
		/// <returns>true if it contains the namestring and valuestring. false if it doesn't.</returns>
		public bool ContainsAttribute(string Name, string Value)
		{
			for (int x=0; x<this.Count; x++)
				if (this[x].Name.ToLower() == Name.ToLower() && this[x].Value.ToLower()==Value.ToLower())
					return true;
			return false;
		}	// public bool ContainsAttribute(string Name, string Value)

		/// <summary>
		/// Gets the value of the attribute with the specified name, or an empty string if there is none.
		/// </summary>
		public string GetAttribute(string AttributeName)
		{
			for (int x=0; x<this.Count; x++)
				if (this[x].Name.ToLower()==AttributeName.ToLower())
					return this[x].Value;
			return "";
		}	// public string GetAttribute(string AttributeName)

		/// <summary>
		/// Changes the attribute specified to the content specified
		/// </summary>
		public void SetAttribute(string AttributeName, string Content)
		{
			for (int x=0; x<this.Count; x++)
				if (this[x].Name.ToLower()==AttributeName.ToLower())
				{
					this[x].Value = Content;
					break;
				}
		}	// public void SetAttribute(string attributename, string content)


		/// <summary>
		/// Retrieves the html element back in its string form.
		/// </summary>
		/// <returns>e.g. <![CDATA[<title title="asp.net">]]> or asp.net</returns>
		public override string ToString()
		{
			// its a comment, return it as it came in, brackets and all
			if (_elementType == HtmlElementType.Comment)
				return _content;
			// its just text, return it back
			else if (_elementType == HtmlElementType.Text)
			{
				// Only Environment.NewLine becomes <br>. With IgnoreNewlines, a lone \n is removed
				// as well.
				if (!_ignoreNewlines)
					return _content.Replace(Environment.NewLine, "<br>");
				else return _content.Replace(Environment.NewLine, "").Replace("\n", "");
			}	// else if text

			// its a tag, rebuild it with its attributes
			else
			{
				// Tags are rebuilt from the name and attributes in parse order; the original
				// content is not reused.
				string strTag = "<" + _name;
				if (_attributes.Count!=0)
				{
					for (int ii=0; ii<_attributes.Count; ii++)
					{
						// javascript
						if (((((HtmlAttribute)_attributes[ii]).Name.Length > 1 && ((HtmlAttribute)_attributes[ii]).Name.ToLower()[0] == 'o' & ((HtmlAttribute)_attributes[ii]).Name.ToLower()[1] == 'n') || IsScriptUrl(((HtmlAttribute)_attributes[ii]).Value)) && !this._allowScript)
						{
							continue;
						}

						strTag += " " + ((HtmlAttribute)_attributes[ii]).ToString();
					}	// for(int ii=0; ii<_attributes.Count; ii++)
				}	// if(_attributes.Count!=0)
				strTag += ">";
			
				return strTag;
			}	// else not text
		}	// public override string ToString()

		/// <summary>
		/// Determines if an attribute value is a script url, e.g. javascript:..., ignoring whitespace, control characters and case.
		/// </summary>
		private static bool IsScriptUrl(string value)
		{
			if (value == null) return false;
			StringBuilder sb = new StringBuilder();
			// Whitespace and control characters are dropped before matching, e.g. "
			// Java\tScript:x" counts as a script URL.
			foreach (char c in value)
				if (!char.IsWhiteSpace(c) && !char.IsControl(c))
					sb.Append(char.ToLower(c));
			string url = sb.ToString();
			return url.StartsWith("javascript:") || url.StartsWith("vbscript:");
		}	// private static bool IsScriptUrl(string value)

		/// <summary>
		/// Cleans up the spaces in a string. E.g. it replaces the multiple spaces with 1. e.g. "all:_____good" to "all:_good"
		/// </summary>
		/// <param name="content">the string to work with</param>
		/// <returns>the resultant string</returns>
		private string KillSpaces(string content)
		{
			StringBuilder sb = new StringBuilder(content);
			while (sb.ToString().IndexOf("  ") != -1) sb.Replace("  ", " ");
			return sb.ToString();
		}	// string KillSpaces(string content)
	}	// class HtmlElement
}
