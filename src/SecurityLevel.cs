namespace QuaviLor.Html.Core
{
	/// <summary>
	/// Represents the security level to use when generating an HTML string from an HTML document.
	/// </summary>
	public enum SecurityLevel
	{
		/// <summary>
		/// This option strips out all dynamic content from the HTML string. This includes 
		/// client side scripts and style tags. Use this option for the best sanitization of 
		/// the HTML content.
		/// </summary>
		StripAllHtml,

		/// <summary>
		/// This option strips out script, object and applet blocks from the HTML string.
		/// </summary>
		StripScriptAndObjects,

		/// <summary>
		/// This option strips out all script and style tags and blocks to prevent dynamic sites from 
		/// issuing potentially dangerous scripts and style elements.
		/// </summary>
		StripScriptStyleAndObjects,

		/// <summary>
		/// This option is recommended only for sites that are trusted. Using this option will return 
		/// a string that was passed into the HTML document already.
		/// </summary>
		StripNothing
	}
}
