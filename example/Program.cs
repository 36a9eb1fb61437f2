using System;
using QuaviLor.Html.Core;

namespace QuaviLor.Html.Core.Example
{
	/// <summary>
	/// Loads a page from a file or a URL and prints what the library reads from it.
	/// Usage: dotnet run --project example -- PAGE [LEVEL]
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("usage: dotnet run --project example -- PAGE [LEVEL]");
				return;
			}	// if (args.Length < 1)

			SecurityLevel level = SecurityLevel.StripAllHtml;
			if (args.Length > 1)
				level = (SecurityLevel)Enum.Parse(typeof(SecurityLevel), args[1], true);

			HtmlDocument doc = new HtmlDocument();
			doc.DownloadError += delegate(object sender, string url) { Console.WriteLine("Download error: " + url); };
			if (args[0].StartsWith("http://") || args[0].StartsWith("https://"))
				doc.CreateFromUrl(args[0]);
			else
				doc.CreateFromFile(args[0]);

			Console.WriteLine("Title: " + doc.Title);
			Console.WriteLine("BackgroundColor: " + doc.BackgroundColor.Name);
			foreach (HtmlAnchor anchor in doc.Anchors)
				Console.WriteLine("Anchor: " + anchor.Href + " " + anchor.Text);
			foreach (HtmlRssLink link in doc.RssLinks)
				Console.WriteLine("RSS: " + link.Title + " " + link.Href);
			Console.WriteLine("Text: " + doc.Text);
			Console.WriteLine(level + ": " + doc.ToString(level));
		}	// public static void Main(string[] args)
	}	// class Program
}
