/*
 * Signature for the event raised when a URL or file can't be loaded.
 */
namespace QuaviLor.Html.Core
{
	public delegate void DownloadErrorHandler(object sender, string objectUrl);
}
