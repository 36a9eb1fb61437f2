using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// represents an html document.
	/// </summary>
	public class HtmlDocument
	{
		#region private members
		// the HTML document, with the &lt;, &gt; entities turned into < and > symbols
		private string _content = "";

		// the base uri all relative links to objects can be found in
		// e.g. http://www.microsoft.com/intl/en/
		private string _baseUri = "";

		// the full uri this document is at, e.g. http://www.microsoft.com/intl/en/default.aspx
		private string _fullUri = "";
	
		// determines if scripts such as javascripts can be included
		private bool _allowScript = false;

		// determines if the css styles tag can be included
		private bool _allowStyle = false;
		private bool _ignoreNewlines = false;

		// the text contained in the HTML block. No tags or
		// anything more than 1 space in succession is included.
		private string _text = "";

		// a collection of all elements
		ArrayList _elements = new ArrayList();
		#endregion private members

		#region public members
		/// <summary>
		/// Gets the base uri all links will be relative to, e.g. http://www.microsoft.com/intl/en/
		/// </summary>
		public string BaseUri
		{
			get{return _baseUri;}
		}	// public string BaseUri

		/// <summary>
		/// Gets the full address of this document, e.g. http://www.microsoft.com/intl/en/default.aspx
		/// </summary>
		public string FullUri
		{
			get{return _fullUri;}
		}	// public string FullUri

		/// <summary>
		/// If set to true, inline scripts will not be removed.
		/// </summary>
		public bool AllowScript
		{
			get{return _allowScript;}
			set{_allowScript = value;}
		}	// public bool AllowScript

		/// <summary>
		/// If set to true, inline styles will not be removed.
		/// </summary>
		public bool AllowStyle
		{
			get{return _allowStyle;}
			set{_allowStyle = value;}
		}	// public bool AllowStyle

		/// <summary>
		/// Gets whether the html class should remove newline charecters
		/// when outputing it.
		/// </summary>
		public bool IgnoreNewlines
		{
			// Copied onto every element that Create builds, so it must be set before Create to
			// take effect.
			get{return _ignoreNewlines;}
			set{_ignoreNewlines = value;}
		}	// public bool IgnoreNewlines

		/// <summary>
		/// Gets the plain text without any tags.
		/// use it to do quick text searches
		/// </summary>
		public string Text
		{
			get{return _text;}
		}	// public string Text

		/// <summary>
		/// Gets the number of elements contained in this HTML document.
		/// </summary>
		public int Count
		{
			get{return _elements.Count;}
		}	// public int Count

		/// <summary>
		/// Allows access to the element at the specified index.
		/// </summary>
		public HtmlElement this[int Index]
		{
			get { return (HtmlElement)_elements[Index]; }
		}	// public HtmlElement this[int Index]

		/// <summary>
		/// Fires when the document has been retrieved.
		/// </summary>
		public event DownloadPageCompleteHandler DownloadPageComplete;

		/// <summary>
		/// Fires before the document is retrieved.
		/// </summary>
		public event BeginNavigateHandler BeginNavigate;

		/// <summary>
		/// Fires when the document has been parsed.
		/// </summary>
		public event NavigateCompleteHandler NavigateComplete;

		/// <summary>
		/// Fires when an object could not be downloaded
		/// </summary>
		public event DownloadErrorHandler DownloadError;

		/// <summary>
		/// Gets an array of the HtmlElements with the tagname "link". Useful for finding alternate rss feeds
		/// </summary>
		public HtmlElement[] Links
		{
			get{return GetElementsByTagName("link");}
		}	// public HtmlElement[] Links

		/// <summary>
		/// Retrieves all link tags which are type rss.
		/// </summary>
		public HtmlRssLink[] RssLinks
		{
			get
			{
				ArrayList Items = new ArrayList();
				HtmlElement[] e = GetElementsByTagName("link");
				if (e != null && e.Length > 0)
				{
					for (int x=0; x<e.Length; x++)
						if (e[x].ContainsAttribute("rel", "alternate") & e[x].ContainsAttribute("type", "application/rss+xml"))
							Items.Add(e[x]);
				}
				
				HtmlRssLink[] RssLinks = new HtmlRssLink[Items.Count];
				for (int x=0; x<Items.Count; x++)
					RssLinks[x] = new HtmlRssLink((HtmlElement)Items[x]);

				return RssLinks;
			}	// get
		}	// public HtmlRssLink[] RssLinks

		/// <summary>
		/// Gets an array of the HtmlElements with the tagname "a". Useful for retrieving the hyperlinks.
		/// </summary>
		public HtmlAnchor[] Anchors
		{
			get
			{
				// Closing tags are named "/a", so only opening anchors are returned.
				HtmlElement[] e = this.GetElementsByTagName("a");

				HtmlAnchor[] Anchors = new HtmlAnchor[e.Length];
				for (int i=0; i<e.Length; i++)
					Anchors[i] = new HtmlAnchor(e[i]);

				return Anchors;
			}	// get
		}	// public HtmlAnchor[] Anchors

		/// <summary>
		/// Gets the document title.
		/// </summary>
		public string Title
		{
			get
			{
				HtmlElement[] e = this.GetElementsByTagName("title");
				if (e!=null && e.Length>0)
					return e[0].TextFollowing;
				return "";
			}	// get
		}	// public string Title

		/// <summary>
		/// Gets the color of the HTML document's Background.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				string col = "White";
				HtmlElement[] e = this.GetElementsByTagName("body");
				if (e!=null && e.Length>0)
					col = e[0].GetAttribute("bgcolor");
				// White is used when there is no body element or no bgcolor attribute.
				if (col=="") col = "White";
				// the usual hexadecimal form, e.g. #ffffff; one that can't be read is taken as a color name
				if (col.StartsWith("#"))
					try { return ColorTranslator.FromHtml(col); } catch (Exception) {}
				return Color.FromName(col);
			}	// get
		}	// public Color BackgroundColor
		#endregion	public members

		public HtmlDocument()
		{}

		/// <summary>
		/// resets all variables to NULL
		/// </summary>
		public void Clear()
		{
			// AllowStyle, IgnoreNewlines and the event handlers are left as they are.
			this._allowScript = false;
			this._baseUri = "";
			this._content = "";
			this._elements.Clear();
			this._fullUri = "";
			this._text = "";
		}	// public void Clear()

		/// <summary>
		/// Retrieves and creates an HTML document from the specified internet resource.
		/// </summary>
		/// <param name="Url">the document address to retrieve, e.g. http://www.microsoft.com/intl/en/default.aspx</param>
		public void CreateFromUrl(string Url)
		{
			// Fires before FullUri changes, so handlers still see the previous address.
			if (BeginNavigate!=null) BeginNavigate(this, Url);
			this._fullUri = Url;

			string strContent = "";
			using WebClient Client = new WebClient();
			byte[] Data;
			try
			{
				// The bytes are always decoded as UTF-8, whatever charset the server declares.
				Data = Client.DownloadData(Url);
				strContent = Encoding.UTF8.GetString(Data);
			}	// try
			catch (WebException)
			{
				// Create is never reached here, so the previous elements and text remain, while
				// FullUri already holds the new URL.
				if (DownloadError!=null) DownloadError(this, Url);
				return;
			}	// catch (WebException)

			if (this.DownloadPageComplete!=null) DownloadPageComplete(this, Url);

			int x = Url.LastIndexOf("/");
			if (x!=-1 & x>8)
				this._baseUri = Url.Substring(0, x) + "/";
			// An empty body skips Create, so the old elements stay and NavigateComplete does not
			// fire.
			if (strContent!="") this.Create(strContent);
		}	// public void CreateFromUrl(string Url)

		/// <summary>
		/// Retrieves and creates an HTML document from a local file.
		/// </summary>
		/// <param name="Filename">the filename to retrieve, e.g. C:\Documents\microsoftsucks.html</param>
		public void CreateFromFile(string Filename)
		{
			if (BeginNavigate!=null) BeginNavigate(this, Filename);
			this._fullUri = Filename;
			string fname = Path.GetFileName(Filename);
			// For example, C:\docs\page.html gives C:\docs\.
			this._baseUri = Filename.Replace(fname, "");
			// With no DownloadError handler attached, a missing file falls through to the read
			// below.
			if (!File.Exists(Filename) && this.DownloadError!=null)
				DownloadError(this, Filename);
			else
			{
				if (this.DownloadPageComplete!=null) DownloadPageComplete(this, Filename);

				// read in the file and call create html (Content)
				StreamReader sr = new StreamReader(Filename);
				string strTxt = sr.ReadToEnd();
				sr.Close();
				this.Create(strTxt);
			}	// else
		}	// public void CreateFromFile(string Filename)

		/// <summary>
		/// Creates a document from an html string.
		/// </summary>
		/// <param name="content">The html content to parse</param>
		public void Create(string content)
		{
			// clear the elements in case the user called this function twice
			_elements.Clear(); 

			// replace the &lt;, &gt; entities with the < and > symbols
			this._content = content;
			// Decoding happens before parsing, so escaped markup in the source is parsed as real
			// tags.
			this._content = this._content.Replace("&lt;", "<").Replace("&gt;", ">");

			// when true, skips the javascript in <script>..</script> blocks
			bool bSkipScript = false;

			// when true, skips the styles in <style>..</style> blocks
			bool bSkipStyle = false;

			/*
			 * (1.) Parse out the html tags and keep everything in between.
			 * 1a. strip out any text that appears before <
			 */
			// 1a. search for the first <. this will be the first element
			int x = this._content.IndexOf("<");
			string strTxt = "";
			
			// create the element temporarily so we can grab just dangling text
			if (x!=0)
			{
			  if (x==-1)
				  strTxt = _content;
			  else
				  strTxt = _content.Substring(0, x);
			}	// if (x!=0)

			// create an element with just dangling text and add to the elements list
			HtmlElement TextElement = new HtmlElement();
			TextElement.IgnoreNewlines = _ignoreNewlines;
			TextElement.Create(strTxt);
			// The type is set only after Create, so this text goes through tag parsing first.
			TextElement.ElementType = HtmlElementType.Text;
			this._elements.Add(TextElement);
			this._text = strTxt;

			// now we have a bare string containing the tags and the strings in between. remove one at a time
			while (x!=-1)
			{
				// search for the closing > tag
				int y = this._content.IndexOf(">", x);

				// malformed html?
				if (y == -1)
				{
					// ok characters were not inside < > symbols at all, or < was not closed.
					// assume the rest of the document is just text, create an element
					// and skip the rest of the loop.
					string strTxt2 = this._content.Substring(x, _content.Length-x);
					HtmlElement e2 = new HtmlElement();
					e2.IgnoreNewlines = _ignoreNewlines;
					e2.Create(strTxt2);
					e2.ElementType = HtmlElementType.Text;
					this._elements.Add(e2);
					this._text += " " + strTxt2;
				}	// if (y == -1)

				else
				{
					// pull out the tag and create it into an element and add to list
					string strTag = _content.Substring(x, y-x+1);
					HtmlElement e = new HtmlElement();
					e.AllowScript = _allowScript;
					e.IgnoreNewlines = _ignoreNewlines;
					e.Create(strTag);

					// certain elements will have script tags which can be embedded in the html
					// we need to include the elements, but remove javascript from block of code
					if (e.Name.ToLower() == "script" & e.ElementType == HtmlElementType.Open & _allowScript == false)
						bSkipScript = true;

					// certain elements will have style tags which can be embedded in the html
					// we need to include the elements, but remove the styles from block of code
					if (e.Name.ToLower() == "style" & e.ElementType == HtmlElementType.Open & _allowStyle == false)
						bSkipStyle = true;
				
					// add it if we're not skipping script
					// or, if allow inline script is yes
					if (bSkipScript == false | _allowScript)
						this._elements.Add(e);

					// add it if were not skipping style
					// or, if allow inline style is true
					if ((bSkipStyle == false | _allowStyle) & this._elements[this._elements.Count-1] != e) 
						this._elements.Add(e);

					// add the closing script and style
					if (e.Name.ToLower() == "/script" & e.ElementType == HtmlElementType.Close)
						bSkipScript = false;

					// add the closing style
					if (e.Name.ToLower() == "/style" & e.ElementType == HtmlElementType.Close)
						bSkipStyle = false;
					
					// our next string is text between tag >line1blah <
					// pull that from the string and add it into its own element.
					string strTxt2 = "";
					// The following text runs to the next '<' or to the end. It is stored on the
					// tag even when the tag itself was not added.
					int ii = this._content.IndexOf("<", y+1);
					if (ii == -1) strTxt2 = _content.Substring(y+1);
					else strTxt2 = _content.Substring(y+1, ii-y-1);
					e.TextFollowing = strTxt2;

					// keep the text unless it's inside a script or style block that is being skipped
					bool bKeepText = (bSkipScript == false | _allowScript) & (bSkipStyle == false | _allowStyle);
					if (bKeepText) this._text += " " + strTxt2;
					// Text made only of spaces and newlines gets no element of its own, but it has
					// already been appended to Text.
					if (strTxt2.Replace(" ", "").Replace(Environment.NewLine, "") != "")
					{
						// create an element with just dangling text and add to the elements list
						HtmlElement e2 = new HtmlElement();
						// The type is set before Create here, so the text only has its spaces
						// collapsed and is not parsed as a tag.
						e2.ElementType = HtmlElementType.Text;
						e2.IgnoreNewlines = _ignoreNewlines;
						e2.Create(strTxt2);
						if (bKeepText)
							this._elements.Add(e2);
					}	// if strTxt2 != ""
				}	// else

				// if y == -1, this means were at the end of the document.
				if (y == -1) break;

				// search for the next < to start next loop again
				if (y < this._content.Length-2)
					x = this._content.IndexOf("<", y);
				else
					break;
			}	// while

			// now that we've created all the elements and left out the <'s and >'s, we now strip the 
			// content of "html" tags but we'll leave out text that could be collected between
			// words
			this._text = this._text.Replace("<","").Replace(">","").Replace("  ", " ");

			// fire off the content has been set method
			if (this.NavigateComplete!=null) NavigateComplete(this, this._fullUri);
		}	// public void Create(string content)

		/// <summary>
		/// returns a collection of html elements with the specified tagname.
		/// </summary>
		/// <param name="Name">The tag name to search for. e.g. "title"</param>
		/// <returns>An array of html elements that matched the specified tag. Empty if nothing was found.</returns>
		public HtmlElement[] GetElementsByTagName(string Name)
		{
			ArrayList Collection = new ArrayList();
			for (int x=0; x<this._elements.Count; x++)
				if (((HtmlElement)this._elements[x]).Name.ToLower() == Name.ToLower()) 
					Collection.Add(this._elements[x]);
			// Returns an empty array, never null, when nothing matches.
			HtmlElement[] Returns = new HtmlElement[Collection.Count];
			for (int x=0; x<Collection.Count; x++)
				Returns[x] = (HtmlElement)Collection[x];
			return Returns;
		}	// public HtmlElement[] GetElementsByTagName(string Name)

		/// <summary>
		/// Reassembles the html document from the elements in the collection.
		/// </summary>
		public override string ToString()
		{
			// Only text, anchors, br, p and /div produce output. Other tags, comments and closing
			// tags such as /p are dropped.
			string strhtml = "";
			for (int ii=0; ii<_elements.Count; ii++)
			{
				// its dangling text, append without any changes
				if (((HtmlElement)this._elements[ii]).ElementType == HtmlElementType.Text)
					strhtml += ((HtmlElement)this._elements[ii]).ToString();

				// its a hyperlink, expand the module to handle "click here
				// to go to <url>" all links
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "a")
				{
					// Writes the opening tag, the href as visible text and then </a>. It then
					// skips exactly one following element, whatever it is.
					strhtml += ((HtmlElement)this._elements[ii]).ToString();
					strhtml += ((HtmlElement)this._elements[ii]).GetAttribute("href");
					strhtml += "</a>";
					ii++;
				}	// a href's

				// its a line break, output it plain
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "br")
					strhtml += "<br>";

				// its a paragraph, don't include the close element
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "p") 
				{
					if (((HtmlElement)this._elements[ii]).ElementType == HtmlElementType.Open)
						strhtml += "<br><br>";
				}	// else if (((HtmlElement)this._elements[ii]).Name == "p")

				// its a script element, remove the <script>, </script> elements and skip any javascript
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "script")
					ii = EndOfBlock(ii);

				// its a style element, remove the <style>, </style> elements and skip anything in style tag
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "style")
					ii = EndOfBlock(ii);

				// don't add the opening div element
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "div")
					continue;

				// its a div end tag, we only need one <br> every break so we add one
				// when /div occurs
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/div")
					strhtml += "<br>";
			}	// for (int ii=0; ii<_elements.Count; ii++)

			return strhtml;
		}	// public override string ToString()

		/// <summary>
		/// Reassembles the html document from the elements in the collection, using the specified security level.
		/// </summary>
		public string ToString(SecurityLevel securityLevel)
		{
			// StripAllHtml, and any value not listed, both give the reduced rendering of
			// ToString().
			if (securityLevel == SecurityLevel.StripAllHtml)
				return ToString(); 
			if (securityLevel == SecurityLevel.StripScriptAndObjects)
				return ToStringStripScriptAndObjects();
			if (securityLevel == SecurityLevel.StripScriptStyleAndObjects)
				return ToStringStripScriptStyleAndObjects();
			if (securityLevel == SecurityLevel.StripNothing)
				return ToStringStripNothing();
			return ToString();
		}	// public string ToString(SecurityLevel securityLevel)

		/// <summary>
		/// Generates the string removing script, object and applet blocks but doesn't perform the cleaning of &lt; &gt; and replacing content of elements like a hrefs, p, and br
		/// </summary>
		private string ToStringStripScriptAndObjects()
		{
			string strhtml = "";
			for (int ii=0; ii<_elements.Count; ii++)
			{	
				// its a script element, remove the <script>, </script> elements and skip any javascript
				if (((HtmlElement)this._elements[ii]).Name.ToLower() == "script")
					ii = EndOfBlock(ii);

				// its a closing script element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/script")
					continue;

				// its an object element, remove the <object>, </object> elements and skip its content
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "object")
					ii = EndOfBlock(ii);

				// its a closing object element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/object")
					continue;

				// its an applet element, remove the <applet>, </applet> elements and skip its content
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "applet")
					ii = EndOfBlock(ii);

				// its a closing applet element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/applet")
					continue;

				// anything else? lets add it
				else
				{
					// Style blocks, comments and all other tags are kept as elements rebuild them.
					strhtml += ((HtmlElement)this._elements[ii]).ToString();
				}
			}	// for (int ii=0; ii<_elements.Count; ii++)

			return strhtml;
		}	// private string ToStringStripScriptAndObjects()

		/// <summary>
		/// Generates the string removing style, script, object and applet blocks but doesn't perform the cleaning of &lt; &gt; and replacing content of elements like a hrefs, p, and br
		/// </summary>
		private string ToStringStripScriptStyleAndObjects()
		{
			string strhtml = "";
			for (int ii=0; ii<_elements.Count; ii++)
			{	
				// its a script element, remove the <script>, </script> elements and skip any javascript
				if (((HtmlElement)this._elements[ii]).Name.ToLower() == "script")
					ii = EndOfBlock(ii);

				// its a style element, remove the <style>, </style> elements and skip any style
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "style")
					ii = EndOfBlock(ii);

				// its a closing script element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/script")
					continue;

				// its a closing style element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/style")
					continue;

				// its an object element, remove the <object>, </object> elements and skip its content
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "object")
					ii = EndOfBlock(ii);

				// its a closing object element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/object")
					continue;

				// its an applet element, remove the <applet>, </applet> elements and skip its content
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "applet")
					ii = EndOfBlock(ii);

				// its a closing applet element, skip it
				else if (((HtmlElement)this._elements[ii]).Name.ToLower() == "/applet")
					continue;

				// anything else? lets add it
				else
				{
					strhtml += ((HtmlElement)this._elements[ii]).ToString();
				}
			}	// for (int ii=0; ii<_elements.Count; ii++)

			return strhtml;
		}	// private string ToStringStripScriptStyleAndObjects()

		/// <summary>
		/// Returns the index of the element that closes the block opened at the specified index, e.g. the "/script" of a "script", or the last index if the block is never closed.
		/// </summary>
		private int EndOfBlock(int ii)
		{
			// Starts at the opening element, whose own name never equals strClose. It stops at the
			// first matching close, so nested blocks of the same name end early, and an unclosed
			// block runs to the last index.
			string strClose = "/" + ((HtmlElement)this._elements[ii]).Name.ToLower();
			while (ii < _elements.Count-1 && ((HtmlElement)this._elements[ii]).Name.ToLower() != strClose)
				ii++;
			return ii;
		}	// private int EndOfBlock(int ii)

		/// <summary>
		/// Generates the string directly from the document, including all tags and attributes, including newlines.
		/// </summary>
		private string ToStringStripNothing()
		{
			string strhtml = "";
			// Newlines in text still become <br> unless IgnoreNewlines was set. Script attributes
			// were already dropped at parse time unless AllowScript was on.
			for (int ii=0; ii<_elements.Count; ii++)
				strhtml += ((HtmlElement)this._elements[ii]).ToString();
			return strhtml;
		}	// private string ToStringStripNothing()
	}	// class HtmlDocument
}
