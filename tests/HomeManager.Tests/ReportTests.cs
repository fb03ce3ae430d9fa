/*
 * Runs the report in a separate process through TaskRunner.Run, passing "report", the data file,
 * the filter mode, the filter text, the grouping, and an optional fifth argument that turns
 * pictures on. The HTML is then read from report.htm in the data file's folder. Line breaks are
 * removed so that each regex can span several lines.
 */
using System;
using System.IO;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	public class ReportTests
	{
		private static string report(string pictureSql, params string[] args)
		{
			string file = TestData.NewDataFile(TestData.Seed + pictureSql);
			// The argument order is fixed: task name, data file, then the caller's filter mode,
			// filter text, grouping and optional pictures flag.
			string[] all = new string[args.Length + 2];
			all[0] = "report";
			all[1] = file;
			args.CopyTo(all, 2);
			string output = TaskRunner.Run(all);
			string htm = Path.Combine(Path.GetDirectoryName(file), "report.htm");
			// The output must be exit code 0 followed by the line printed by the iexplore program
			// on PATH, naming the report it was asked to show.
			Assert.Equal("0iexplore: showing " + htm, output.Trim());
			return File.ReadAllText(htm).Replace("\n", string.Empty).Replace("\r", string.Empty);
		}

		[Fact]
		public void ReportByCategoryListsEachAssetUnderItsCategory()
		{
			string html = report(string.Empty, "All", "", "Category");
			// Furniture lists Chair, Table and Lamp in that order. Without the pictures argument,
			// no img tag is written.
			Assert.Matches("<h2>Furniture</h2>\\s*<ul>\\s*<li>Chair</li>\\s*<li>Table</li>\\s*<li>Lamp</li>\\s*</ul>", html);
			Assert.Matches("<h2>Tools</h2>\\s*<ul>\\s*<li>Hammer</li>\\s*</ul>", html);
			Assert.DoesNotContain("<img", html);
		}

		[Fact]
		public void ReportByLocationWithPicturesShowsTheirImages()
		{
			string html = report("INSERT INTO tblAssetPictures (Asset_ID, PicturePath) VALUES (3, '/pics\\hammer.jpg');", "All", "", "Location", "pictures");
			Assert.Matches("<h2>Garage</h2>\\s*<ul>\\s*<li>Hammer<br>\\s*<img src=\"file:///pics/hammer.jpg\" height=\"120\">\\s*</li>\\s*</ul>", html);
			Assert.Matches("<h2>Kitchen</h2>\\s*<ul>\\s*<li>Chair</li>\\s*<li>Table</li>\\s*</ul>", html);
			// Lamp has no location, so it is grouped under "Not Assigned".
			Assert.Matches("<h2>Not Assigned</h2>\\s*<ul>\\s*<li>Lamp</li>", html);
		}

		[Fact]
		public void FilteredReportHoldsOnlyTheFilteredAssets()
		{
			string html = report(string.Empty, "ByLocation", "Kitchen", "Category");
			// Only the Furniture group appears, holding Chair and Table, and it is followed
			// directly by </body>, so the filter left no other group.
			Assert.Matches("<h2>Furniture</h2>\\s*<ul>\\s*<li>Chair</li>\\s*<li>Table</li>\\s*</ul>\\s*</body>", html);
		}
	}
}
