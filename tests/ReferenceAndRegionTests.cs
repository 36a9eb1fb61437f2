/*
 * Tests for the known element names list and for hit-testing a link rectangle.
 */
using System.Drawing;
using Xunit;

namespace QuaviLor.Html.Core.Tests
{
	public class HtmlElementsReferenceTests
	{
		[Fact]
		public void ElementsHoldTheResourceNames()
		{
			// 91 names are expected. The empty string is not one of them.
			Assert.Equal(91, HtmlElementsReference.Elements.Count);
			Assert.True(HtmlElementsReference.Elements.Contains("a"));
			Assert.True(HtmlElementsReference.Elements.Contains("var"));
			Assert.False(HtmlElementsReference.Elements.Contains(""));
		}	// ElementsHoldTheResourceNames
	}	// class HtmlElementsReferenceTests

	public class LinkRegionTests
	{
		[Fact]
		public void ContainsIsTrueOnlyInsideTheRectangle()
		{
			// The rectangle spans x 10 to 40 and y 20 to 60. So x = 45 falls outside to the right,
			// and y = 65 falls outside below.
			LinkRegion region = new LinkRegion(new Rectangle(10, 20, 30, 40), "a.html");

			Assert.True(region.Contains(15, 25));
			Assert.False(region.Contains(45, 25));
			Assert.False(region.Contains(15, 65));
		}	// ContainsIsTrueOnlyInsideTheRectangle
	}	// class LinkRegionTests
}
