/*
 * Tests for parsing, loading and rendering HTML. Most tests build a document from a string with
 * Parse, then check its element list, its derived properties (Title, BackgroundColor, Anchors,
 * RssLinks, Links, Text) and the output of ToString at each SecurityLevel. The two loading tests
 * share AssertLoads, which runs the same two loads through a caller-supplied loader. One test
 * gives it file paths and the other gives it URLs served by a local HttpListener.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace QuaviLor.Html.Core.Tests
{
	public class HtmlDocumentTests
	{
		/// <summary>
		/// Parses with the default settings, so AllowScript and AllowStyle stay off.
		/// </summary>
		private static HtmlDocument Parse(string html)
		{
			HtmlDocument doc = new HtmlDocument();
			doc.Create(html);
			return doc;
		}	// Parse

		// loads ROOT/a.html, whose body is bgcolor="Green", then ROOT/missing.html, checking the events in the order they fire and the uris
		private static void AssertLoads(Action<HtmlDocument, string> load, string root)
		{
			// The same document and handlers are reused for both loads, so the list is cleared in
			// between and each load's events are checked alone.
			HtmlDocument doc = new HtmlDocument();
			ArrayList events = new ArrayList();
			doc.BeginNavigate += delegate(object s, string url) { events.Add("begin " + url); };
			doc.DownloadPageComplete += delegate(object s, string url) { events.Add("downloaded " + url); };
			doc.NavigateComplete += delegate(object s, string url) { events.Add("complete " + url); };
			doc.DownloadError += delegate(object s, string url) { events.Add("error " + url); };

			load(doc, root + "a.html");
			Assert.Equal(new object[] { "begin " + root + "a.html", "downloaded " + root + "a.html", "complete " + root + "a.html" }, events.ToArray());
			Assert.Equal(root + "a.html", doc.FullUri);
			// BaseUri is the root with its trailing slash, that is, the full URI minus the page
			// name.
			Assert.Equal(root, doc.BaseUri);
			Assert.Equal(Color.Green, doc.BackgroundColor);

			events.Clear();
			load(doc, root + "missing.html");
			// A failed load fires begin and then error only, with no downloaded or complete event.
			Assert.Equal(new object[] { "begin " + root + "missing.html", "error " + root + "missing.html" }, events.ToArray());
		}	// AssertLoads

		[Fact]
		public void CreateParsesTagsTextCommentsAndUnknownTags()
		{
			HtmlDocument doc = Parse("<p class=\"intro\">Hi</p><!-- note --><blink speed=\"2\">");

			// The input starts with a tag, yet index 0 is already a text element. So the six
			// entries are text, p, "Hi", /p, the comment, and the unknown tag.
			Assert.Equal(6, doc.Count);
			Assert.Equal(HtmlElementType.Text, doc[0].ElementType);
			Assert.Equal("p", doc[1].Name);
			Assert.Equal(HtmlElementType.Open, doc[1].ElementType);
			Assert.Equal("class", doc[1][0].Name);
			Assert.Equal("intro", doc[1][0].Value);
			Assert.Equal(HtmlElementType.Text, doc[2].ElementType);
			Assert.Equal("Hi", doc[2].ToString());
			// A close tag keeps its slash in Name, as "/p".
			Assert.Equal("/p", doc[3].Name);
			Assert.Equal(HtmlElementType.Close, doc[3].ElementType);
			Assert.Equal(HtmlElementType.Comment, doc[4].ElementType);
			// The unknown blink tag is stored as a Text element, not as an Open tag.
			Assert.Equal(HtmlElementType.Text, doc[5].ElementType);
		}	// CreateParsesTagsTextCommentsAndUnknownTags

		[Fact]
		public void CreateFromFileFiresEventsAndSetsUris()
		{
			// A unique temp folder keeps parallel runs apart. The trailing "/" lets root +
			// "a.html" form the path and match the expected BaseUri.
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
			Directory.CreateDirectory(dir);
			// missing.html is never written, so the second load in AssertLoads takes the error
			// path.
			File.WriteAllText(dir + "a.html", "<body bgcolor=\"Green\">");

			AssertLoads(delegate(HtmlDocument doc, string path) { doc.CreateFromFile(path); }, dir);
			Directory.Delete(dir, true);
		}	// CreateFromFileFiresEventsAndSetsUris

		[Fact]
		public void CreateFromUrlFiresEventsAndSetsUris()
		{
			// Binding port 0 lets the OS pick a free port. The probe is stopped at once so the
			// HttpListener can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			Task.Run(delegate()
			{
				while (server.IsListening)
				{
					HttpListenerContext context;
					// GetContext throws one of these two exceptions once the server is closed,
					// which ends the background loop.
					try { context = server.GetContext(); }
					catch (HttpListenerException) { return; }
					catch (ObjectDisposedException) { return; }
					// Only this path is served. Any other path, such as missing.html, gets 404,
					// which should raise DownloadError.
					if (context.Request.Url.AbsolutePath == "/pages/a.html")
					{
						byte[] page = Encoding.UTF8.GetBytes("<body bgcolor=\"Green\">");
						context.Response.OutputStream.Write(page, 0, page.Length);
					}
					else
						context.Response.StatusCode = 404;
					context.Response.Close();
				}	// while
			});

			try
			{
				AssertLoads(delegate(HtmlDocument doc, string url) { doc.CreateFromUrl(url); }, "http://127.0.0.1:" + port + "/pages/");
			}	// try
			finally
			{
				// Closing in finally stops the listener loop even when an assertion fails.
				server.Close();
			}	// finally
		}	// CreateFromUrlFiresEventsAndSetsUris

		[Fact]
		public void GetElementsByTagNameIgnoresCaseAndLinksAreLinkTags()
		{
			HtmlDocument doc = Parse("<DIV id=\"a\"></div><div id=\"b\"><link rel=\"stylesheet\" href=\"s.css\">");

			HtmlElement[] divs = doc.GetElementsByTagName("Div");
			// "DIV" and "div" both match "Div". The "</div>" close tag is named "/div", so it does
			// not count, which leaves 2.
			Assert.Equal(2, divs.Length);
			Assert.Equal("b", divs[1].GetAttribute("id"));
			// Links returns every link tag, whatever its rel.
			Assert.Single(doc.Links);
			Assert.Equal("s.css", doc.Links[0].GetAttribute("href"));
		}	// GetElementsByTagNameIgnoresCaseAndLinksAreLinkTags

		[Fact]
		public void BackgroundColorIsTheBodyBgcolorOrWhite()
		{
			Assert.Equal(Color.Khaki, Parse("<body bgcolor=\"khaki\" text=\"black\">").BackgroundColor);
			Assert.Equal(Color.White, Parse("<body><p>plain</p></body>").BackgroundColor);
			// Comparing ToArgb lets a hex colour match the named Red. System.Drawing's Color
			// equality also compares whether a colour is named, not just its ARGB value.
			Assert.Equal(Color.Red.ToArgb(), Parse("<body bgcolor=\"#ff0000\">").BackgroundColor.ToArgb());
		}	// BackgroundColorIsTheBodyBgcolorOrWhite

		[Fact]
		public void RssLinksAreAlternateRssLinksOnly()
		{
			HtmlRssLink[] links = Parse(
				"<link rel=\"alternate\" type=\"application/rss+xml\" title=\"News\" href=\"news.xml\">" +
				"<link rel=\"alternate\" type=\"application/atom+xml\" title=\"Atom\" href=\"atom.xml\">" +
				"<link rel=\"stylesheet\" type=\"application/rss+xml\" href=\"odd.xml\">").RssLinks;

			// A link needs both rel="alternate" and the RSS type. The Atom link and the stylesheet
			// link are each missing one of these.
			Assert.Single(links);
			Assert.Equal("News", links[0].Title);
			Assert.Equal("news.xml", links[0].Href);
		}	// RssLinksAreAlternateRssLinksOnly

		[Fact]
		public void AnchorsGiveEachHrefAndText()
		{
			HtmlAnchor[] anchors = Parse("<a href=\"beans.html\">Beans</a> and <a name=\"top\" href=\"#top\">Top</a>").Anchors;

			Assert.Equal(2, anchors.Length);
			Assert.Equal("beans.html", anchors[0].Href);
			Assert.Equal("#top", anchors[1].Href);
			// An anchor's Text is the text that follows its opening tag.
			Assert.Equal("Beans", anchors[0].Text);
			Assert.Equal("Top", anchors[1].Text);
		}	// AnchorsGiveEachHrefAndText

		[Fact]
		public void TitleIsTheTextAfterTheTitleTag()
		{
			Assert.Equal("Garden Notes", Parse("<html><head><title>Garden Notes</title></head>").Title);
		}	// TitleIsTheTextAfterTheTitleTag

		[Fact]
		public void TextHoldsTheWordsWithoutTagsOrScriptAndIsReplacedByCreate()
		{
			HtmlDocument doc = Parse("Notes: <title>Garden</title><p>Tomatoes need sun</p><script>steal();</script>");

			Assert.Contains("Notes:", doc.Text);
			Assert.Contains("Garden", doc.Text);
			Assert.Contains("Tomatoes need sun", doc.Text);
			// Text keeps the text inside the title element but not the tag names. Script content
			// is left out.
			Assert.DoesNotContain("title", doc.Text);
			Assert.DoesNotContain("steal", doc.Text);

			// A second Create replaces the earlier content rather than appending to it.
			doc.Create("<p>Beans</p>");
			Assert.DoesNotContain("Tomatoes", doc.Text);
			Assert.Contains("Beans", doc.Text);
		}	// TextHoldsTheWordsWithoutTagsOrScriptAndIsReplacedByCreate

		[Fact]
		public void ScriptAndStyleCodeAreKeptOnlyWhenAllowed()
		{
			string html = "<p>a</p><script type=\"text/javascript\">steal();</script><style>p { color: red }</style>";
			HtmlDocument allowed = new HtmlDocument();
			// These flags are set before Create, so they apply while the HTML is parsed.
			allowed.AllowScript = true;
			allowed.AllowStyle = true;
			allowed.Create(html);
			HtmlDocument plain = Parse(html);

			Assert.Contains("steal();", allowed.ToString(SecurityLevel.StripNothing));
			Assert.Contains("color: red", allowed.ToString(SecurityLevel.StripNothing));
			// Without the flags, script and style code is gone even at StripNothing, because it
			// was dropped during parsing.
			Assert.DoesNotContain("steal();", plain.ToString(SecurityLevel.StripNothing));
			Assert.DoesNotContain("color: red", plain.ToString(SecurityLevel.StripNothing));
			Assert.DoesNotContain("color: red", plain.Text);
		}	// ScriptAndStyleCodeAreKeptOnlyWhenAllowed

		[Fact]
		public void CommentComesBackAsItCameIn()
		{
			Assert.Equal("<p>a</p><!-- note --><p>b</p>", Parse("<p>a</p><!-- note --><p>b</p>").ToString(SecurityLevel.StripNothing));
		}	// CommentComesBackAsItCameIn

		[Fact]
		public void StrippedBlocksGoWholeAndTheElementsAfterThemStay()
		{
			HtmlDocument script = Parse("<p>One</p><script src=\"x.js\"></script><p>Two</p>");
			HtmlDocument objectBlock = Parse("<object data=\"clip.swf\"><param name=\"a\"><param name=\"b\"></object><div>Last</div>");

			Assert.Equal("<p>One</p><p>Two</p>", script.ToString(SecurityLevel.StripScriptAndObjects));
			// In StripAllHtml, each <p> becomes "<br><br>" and each </p> becomes nothing.
			Assert.Equal("<br><br>One<br><br>Two", script.ToString(SecurityLevel.StripAllHtml));
			Assert.Equal("<div>Last</div>", objectBlock.ToString(SecurityLevel.StripScriptAndObjects));
			// The whole object block, params and close tag included, is removed, while the div
			// that follows is kept.
			Assert.Equal("<div>Last</div>", objectBlock.ToString(SecurityLevel.StripScriptStyleAndObjects));
		}	// StrippedBlocksGoWholeAndTheElementsAfterThemStay

		[Fact]
		public void ClearEmptiesTheDocument()
		{
			HtmlDocument doc = Parse("<p class=\"a\">text</p>");
			doc.Clear();

			Assert.Equal(0, doc.Count);
			Assert.Equal("", doc.ToString(SecurityLevel.StripNothing));
		}	// ClearEmptiesTheDocument
	}	// class HtmlDocumentTests
}
