/*
 * Tests the toolkit helpers: XAML parsing from a file and from text, deep cloning of parsed
 * elements, hex colour parsing and brightness, path splitting, and size, rectangle and clamp
 * arithmetic. Each test builds its own input, partly from TestData, and checks the results with
 * xUnit asserts.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using NetToolKit;
using Xunit;

namespace SymbolFactory.Tests
{
	public class ToolkitTests
	{
		[Fact]
		public void ParsesXamlFromFileAndText()
		{
			// The folder name holds a fresh GUID, so this file never collides with one from
			// another test or run.
			string file = Path.Combine(TestData.NewFolder(), "drawing.xaml");
			File.WriteAllText(file, "<Page><Canvas Width=\"80\" Height=\"60\">" +
				"<Polygon Points=\"0,0 10,0 10,10\" Fill=\"#FF00FF00\" Stroke=\"#FF000000\" />" +
				"<Polyline Points=\"1,2 3,4\" Stroke=\"#FFFF0000\" />" +
				"<Ellipse Fill=\"#FF0000FF\" Canvas.Left=\"5\" Canvas.Top=\"6\" Width=\"7\" Height=\"8\" />" +
				"<Ellipse Fill=\"#FF0000FF\" Canvas.Left=\"1\" Canvas.Top=\"2\" />" +
				"<Polygon Points=\"0,0 1,1\" />" +
				"</Canvas></Page>");
			// The file parser gets its document and element list assigned by hand before
			// ReadXamlFile; the string constructor below needs no such setup.
			NetXamlParser fromFile = new NetXamlParser();
			fromFile.xmlDocument = new XmlDocument();
			fromFile.ElementList = new ArrayList();
			fromFile.ReadXamlFile(file);
			// The file is closed once read.
			File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

			NetXamlParser fromText = new NetXamlParser(File.ReadAllText(file));

			// Both parsers must give identical results.
			foreach (NetXamlParser parser in new[] { fromFile, fromText })
			{
				Assert.Equal(new Size(80, 60), parser.canvasSize);
				// Types 1, 2 and 3 are the polygon, polyline and first ellipse, in document order.
				Assert.Equal(new[] { 1, 2, 3 }, new[] { ((Element)parser.ElementList[0]).type, ((Element)parser.ElementList[1]).type, ((Element)parser.ElementList[2]).type });
				Assert.Equal(Color.FromArgb(255, 0, 255, 0), ((Element)parser.ElementList[0]).fillColor);
				// An ellipse keeps Canvas.Left/Top in points[0] and Width/Height in points[1],
				// here 5,6 and 7,8.
				Assert.Equal(new Point(5, 6), ((Element)parser.ElementList[2]).points[0]);
				Assert.Equal(new Point(7, 8), ((Element)parser.ElementList[2]).points[1]);
				// All five shapes are kept, including the sizeless ellipse and the polygon with no
				// colours.
				Assert.Equal(5, parser.ElementList.Count);
				Assert.Equal(new Point(1, 2), ((Element)parser.ElementList[3]).points[0]);
			}
		}

		[Fact]
		public void CloneCopiesElementsDeeply()
		{
			NetXamlParser parser = new NetXamlParser(TestData.TwoColorXaml);
			NetXamlParser clone = parser.GetClone();
			Assert.Equal(2, clone.ElementList.Count);
			((Element)clone.ElementList[0]).points[0] = new Point(9, 9);
			// Changing the clone's point leaves the original at 0,0, so the points are copied and
			// not shared.
			Assert.Equal(new Point(0, 0), ((Element)parser.ElementList[0]).points[0]);
		}

		[Fact]
		public void ColourTextRules()
		{
			Assert.Equal(Color.FromArgb(0x80, 0x10, 0x20, 0x30), NetColor.HexToColor("#80102030"));
			Assert.Equal(Color.FromArgb(255, 0x10, 0x20, 0x30), NetColor.HexToColor("#102030"));
			// Colour names and null both give Transparent: only hex text is parsed.
			Assert.Equal(Color.Transparent, NetColor.HexToColor("Red"));
			Assert.Equal(Color.Transparent, NetColor.HexToColor(null));
			Assert.Equal(Color.FromArgb(255, 100, 100, 100), NetColor.GetAdjustColorBrightness(Color.FromArgb(200, 200, 200), -50));
		}

		[Fact]
		public void PathRules()
		{
			Assert.Equal("dir/", NetString.AppendBackslash("dir/"));
			Assert.Equal("dir" + Path.DirectorySeparatorChar, NetString.AppendBackslash("dir"));
			string device = null, dir = null, name = null, ext = null;
			NetFile.SplitPath(@"C:\symbols\1PMP.cat2", ref device, ref dir, ref name, ref ext);
			Assert.Equal(new[] { "C:", @"\symbols\", "1PMP", ".cat2" }, new[] { device, dir, name, ext });
		}

		[Fact]
		public void SizeFittingNeverGivesZero()
		{
			// 40x20 fitted into 100x100 keeps its 2:1 ratio, giving 100x50.
			Assert.Equal(new Size(100, 50), NetRectangle.GetAspectSize(new Size(40, 20), new Size(100, 100)));
			// An empty target leaves the 64x64 size as it is instead of scaling it to zero.
			Assert.Equal(new Size(64, 64), NetRectangle.NetScaleToSize(new Size(64, 64), Size.Empty));
			Assert.Equal(new Rectangle(5, 5, 10, 10), NetRectangle.CenterRect(new Rectangle(0, 0, 10, 10), new Point(10, 10), true, true));
			Assert.Equal((short)5, NetMisc.NetClamp((short)9, (short)0, (short)5));
		}
	}
}
