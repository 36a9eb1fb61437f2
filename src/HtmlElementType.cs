/*
 * Kind of parsed piece: open tag, close tag, text or comment; None until classified.
 */
namespace QuaviLor.Html.Core
{
	public enum HtmlElementType
	{
		Open,
		Close,
		Text,
		Comment,
		None
	}	// enum HtmlElementType
}
