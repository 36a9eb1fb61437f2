/*
 * Signature for the event raised after the content is read, before parsing.
 */
namespace QuaviLor.Html.Core
{
	public delegate void DownloadPageCompleteHandler(object sender, string url);
}
