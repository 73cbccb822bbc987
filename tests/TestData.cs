using System;
using System.Drawing;
using System.IO;
using NetToolKit;
using SymbolFactoryNetEngine;

// The engine keeps static state (the category list, the shared blink timer), and Windows Forms wants one
// thread: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SymbolFactory.Tests
{
	/// <summary>
	/// XAML drawings and category files made by the tests themselves.
	/// </summary>
	internal static class TestData
	{
		/// <summary>
		/// A 100 x 50 canvas: left half red, right half blue.
		/// </summary>
		public const string TwoColorXaml =
			"<Canvas Width=\"100\" Height=\"50\">" +
			"<Polygon Points=\"0,0 50,0 50,50 0,50\" Fill=\"#FFFF0000\" />" +
			"<Polygon Points=\"50,0 100,0 100,50 50,50\" Fill=\"#0000FF\" />" +
			"</Canvas>";

		public static string SquareXaml(string color)
		{
			return "<Canvas Width=\"40\" Height=\"40\"><Polygon Points=\"0,0 40,0 40,40 0,40\" Fill=\"" + color + "\" /></Canvas>";
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "sf-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Makes fileName in folder through the Category API, one symbol a drawing, with handles
		/// firstHandle, firstHandle + 1, ... and descriptions "symbol 0", "symbol 1", ...
		/// </summary>
		public static void MakeCategory(string folder, string fileName, string description, long firstHandle, params string[] drawings)
		{
			using (Category category = new Category())
			{
				category.Path = folder;
				category.FileName = fileName;
				category.Description = description;
				if (category.CreateEmptyCategoryFile() != 1)
					throw new InvalidOperationException("category file not created");
				for (int i = 0; i < drawings.Length; i++)
				{
					category.AppendSymbol(NewSymbol(firstHandle + i, i, drawings[i]));
				}
			}
		}

		/// <summary>
		/// A category record for the drawing xaml, described as "symbol " + index.
		/// </summary>
		public static CategorySymbol NewSymbol(long handle, int index, string xaml)
		{
			CategorySymbol symbol = new CategorySymbol();
			symbol.SymbolType = (byte)SymbolTypeOptions.Xaml;
			symbol.SymbolHandle = handle;
			symbol.SymbolIndex = index;
			symbol.Description = "symbol " + index;
			symbol.Data = Category.EncryptData(NetString.StringToByteArray(xaml));
			symbol.DataSize = xaml.Length;
			return symbol;
		}

		/// <summary>
		/// MakeCategory for a file that several tests share: made once, with "Test" as description.
		/// </summary>
		public static void MakeCategoryOnce(string folder, string fileName, long firstHandle, params string[] drawings)
		{
			if (!File.Exists(Path.Combine(folder, fileName)))
				MakeCategory(folder, fileName, "Test", firstHandle, drawings);
		}

		public static Bitmap Render(Symbol symbol, int width, int height)
		{
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				symbol.Draw(g, new Rectangle(0, 0, width, height), false);
			}
			return bitmap;
		}

		/// <summary>
		/// How many callbacks a shared timer calls on each tick.
		/// </summary>
		public static int Handlers(NetTimerDelegate timer)
		{
			return timer.callbackNotifyTimer == null ? 0 : timer.callbackNotifyTimer.GetInvocationList().Length;
		}

		public static int Rgb(Color color)
		{
			return color.ToArgb() & 0xFFFFFF;
		}
	}
}
