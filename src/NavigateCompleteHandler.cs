/*
 * Signature for the event raised once parsing into elements has finished.
 */
namespace QuaviLor.Html.Core
{
	public delegate void NavigateCompleteHandler(object sender, string url);
}
