using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;

namespace QuaviLor.Html.Core
{
	/// <summary>
	/// A helper class that loads the list of valid HTML elements from the text file
	/// </summary>
	public class HtmlElementsReference
	{
		private static bool _isLoaded = false;
		private static StringCollection _elements = new StringCollection();

		/// <summary>
		/// Gets a collection of the valid element names in html4
		/// </summary>
		public static StringCollection Elements
		{
			get
			{
				if (!_isLoaded) LoadElements();
				return _elements;
			}	// get
		}	// public static StringCollection Elements

		/// <summary>
		/// Loads the html elements
		/// </summary>
		private static void LoadElements()
		{
			// Set before reading, so a load that throws is never retried and the list stays as
			// filled so far.
			_isLoaded = true;
			// If no resource is embedded under this name, the stream is null and the reader
			// throws.
			StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Html.Core.html4elements.txt"));
			string content=sr.ReadToEnd();
			sr.Close();

			// Splitting on CR and LF separately leaves empty entries between them, which are
			// removed below.
			string[] lines = content.Split(Environment.NewLine.ToCharArray());
			if (lines!=null)
			{
				_elements.AddRange(lines); //import into our _elements
				for (int ii=0; ii<_elements.Count; ii++)
					if (_elements[ii]=="")
					{
						_elements.RemoveAt(ii);
						// Stepping back after a removal keeps the next entry from being skipped.
						ii--;
					}
			}	// if (lines!=null)
		}	// private static void LoadElements()
	}	// public class HtmlElementsReference
}
