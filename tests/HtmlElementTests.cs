/*
 * Tests for how a single HtmlElement reads, looks up, changes and writes back a tag and its
 * attributes. The Tag helper sets AllowScript before Create, so script attributes are kept or
 * dropped at parse time.
 */
using Xunit;

namespace QuaviLor.Html.Core.Tests
{
	public class HtmlElementTests
	{
		private static HtmlElement Tag(string html, bool allowScript)
		{
			HtmlElement e = new HtmlElement();
			e.AllowScript = allowScript;
			e.Create(html);
			return e;
		}	// Tag

		[Fact]
		public void AttributesAreFoundReadAndSet()
		{
			HtmlElement e = Tag("<img SRC=\"a.gif\" alt=\"A Cat\">", false);

			Assert.True(e.ContainsAttribute("src"));
			// Attribute names match without regard to case, and so do values in ContainsAttribute:
			// "a cat" matches "A Cat".
			Assert.True(e.ContainsAttribute("ALT", "a cat"));
			Assert.False(e.ContainsAttribute("alt", "a dog"));
			Assert.False(e.ContainsAttribute("width"));
			Assert.Equal("a.gif", e.GetAttribute("Src"));
			// A missing attribute reads as an empty string, not null.
			Assert.Equal("", e.GetAttribute("width"));

			e.SetAttribute("src", "b.gif");
			Assert.Equal("b.gif", e.GetAttribute("src"));
		}	// AttributesAreFoundReadAndSet

		[Fact]
		public void ToStringDropsScriptAttributesUnlessAllowScript()
		{
			string html = "<a href=\"javascript:steal()\" onclick=\"steal()\" title=\"x\">";

			// When AllowScript is off, both the javascript: href and the onclick handler are
			// dropped, and the other attributes are kept.
			Assert.Equal("<a title=\"x\">", Tag(html, false).ToString());
			Assert.Equal(html, Tag(html, true).ToString());
		}	// ToStringDropsScriptAttributesUnlessAllowScript

		[Fact]
		public void SingleQuotedValuesLoseTheirQuotesAndApostrophesInsideStay()
		{
			Assert.Equal("peas.html", new HtmlAnchor(Tag("<a href='peas.html'>", false)).Href);
			// Single-quoted values are written back in double quotes. An apostrophe inside a
			// double-quoted value stays part of that value.
			Assert.Equal("<a title=\"Bob's page\">", Tag("<a href='javascript:steal()' title=\"Bob's page\">", false).ToString());
		}	// SingleQuotedValuesLoseTheirQuotesAndApostrophesInsideStay

		[Fact]
		public void UnquotedValuesValuesWithEqualsSignsAndBareNamesAreReadWhole()
		{
			HtmlElement unquoted = Tag("<a href=peas.html title=\"Peas\">", false);
			HtmlAttribute bare = new HtmlAttribute();
			bare.Create("checked");

			Assert.Equal("peas.html", unquoted.GetAttribute("href"));
			Assert.Equal("Peas", unquoted.GetAttribute("title"));
			// An "=" or "&" inside a quoted value does not split it.
			Assert.Equal("<a href=\"list.php?x=1&y=2\" title=\"List\">", Tag("<a href=\"list.php?x=1&y=2\" title=\"List\">", false).ToString());
			// A bare attribute name gets an empty value and is written back with empty quotes.
			Assert.Equal("checked=\"\"", bare.ToString());
		}	// UnquotedValuesValuesWithEqualsSignsAndBareNamesAreReadWhole

		[Fact]
		public void UnknownTagsBecomeEscapedTextAndKnownTagsStay()
		{
			// An unknown tag is written back as escaped text, with its attributes kept.
			Assert.Equal("&lt;foo onclick=\"steal()\"&gt;", Tag("<foo onclick=\"steal()\">", false).ToString());
			Assert.Equal("&lt;blink&gt;", Tag("<blink>", false).ToString());
			Assert.Equal(HtmlElementType.Close, Tag("</P>", false).ElementType);
			// A newline between the tag name and an attribute still ends the name.
			Assert.Equal("img", Tag("<img\n src=\"x.png\">", false).Name);
		}	// UnknownTagsBecomeEscapedTextAndKnownTagsStay
	}	// class HtmlElementTests
}
