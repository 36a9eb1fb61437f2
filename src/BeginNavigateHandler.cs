/*
 * Signature for the event raised before a URL or file is loaded.
 */
namespace QuaviLor.Html.Core
{
	public delegate void BeginNavigateHandler(object sender, string url);
}
