extern alias dm001;
extern alias dm003;
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZXing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Barcode.Tests
{
	/// <summary>
	/// The Data Matrix tests, written once and run against both editions, which share one public
	/// surface under one full class name.
	/// </summary>
	public abstract class DataMatrixTests<T> where T : Control, new()
	{
		// At the default (screen) resolution a module of BMPPicture is 2 pixels and the margin 3.
		private const int Module = 2, Margin = 3;

		private static dynamic Value(string type, string name) => Enum.Parse(typeof(T).GetNestedType(type), name);

		private static dynamic Make(string data, string mode = "Base256", string format = "Auto")
		{
			dynamic barcode = new T();
			barcode.DataToEncode = data;
			barcode.EncodingMode = Value("EncodingModes", mode);
			barcode.PreferredFormat = Value("PreferredFormats", format);
			return barcode;
		}

		private static string Read(dynamic barcode) => Decode.Read(barcode.BMPPicture, BarcodeFormat.DATA_MATRIX);

		[Theory]
		[InlineData("Ascii")]
		[InlineData("Auto")]
		[InlineData("C40")]
		[InlineData("Text")]
		[InlineData("Base256")]
		public void BMPPictureDecodesInEachEncodingMode(string mode)
		{
			using (var barcode = Make("Hello World 12345", mode))
				Assert.Equal("DEMO\n\rHello World 12345", Read(barcode));
		}

		[Theory]
		[InlineData("C16X48", 48, 16)]   // two regions side by side
		[InlineData("C52X52", 52, 52)]   // two Reed-Solomon blocks
		[InlineData("C144X144", 144, 144)] // ten blocks, the last two one data codeword shorter
		[InlineData("C8X18", 22, 22)]    // too small: the first format that holds the data
		public void BMPPictureDecodesInTheFormatThatHoldsTheData(string format, int columns, int rows)
		{
			using (var barcode = Make("Hello World 12345", "Base256", format))
			{
				Assert.Equal("DEMO\n\rHello World 12345", Read(barcode));
				Bitmap picture = barcode.BMPPicture;
				Assert.Equal(columns * Module + 2 * Margin, picture.Width);
				Assert.Equal(rows * Module + 2 * Margin, picture.Height);
			}
		}

		[Fact]
		public void FontEncodeLettersMatchTheModules()
		{
			using (var barcode = Make("Font 2024"))
			{
				string text = barcode.FontEncode("Font 2024", true, Value("EncodingModes", "Base256"), Value("PreferredFormats", "Auto"));
				Bitmap picture = barcode.BMPPicture;
				int columns = (picture.Width - 2 * Margin) / Module, rows = (picture.Height - 2 * Margin) / Module;
				string[] lines = text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal((rows + 3) / 4, lines.Length);
				for (int line = 0; line < lines.Length; line++)
				{
					Assert.Equal(" ", lines[line].Substring(0, 1));
					Assert.Equal(columns + 2, lines[line].Length);
					for (int col = 0; col < columns; col++)
					{
						// A letter is A + 15 - the four module rows read as bits, top row highest.
						int bits = 0;
						for (int r = 4 * line; r < 4 * line + 4; r++)
							bits = 2 * bits + (r < rows && picture.GetPixel(Margin + col * Module + Module / 2, Margin + r * Module + Module / 2).R < 128 ? 1 : 0);
						Assert.Equal((char)('A' + 15 - bits), lines[line][col + 1]);
					}
				}
			}
		}

		[Fact]
		public void TheControlOnAFormDrawsTheSymbolAndFitsItsSize()
		{
			using (Control barcode = Make("Hello World 12345"))
			{
				Assert.Equal("DEMO\n\rHello World 12345", Decode.Read(Decode.OnAForm(barcode), BarcodeFormat.DATA_MATRIX));
				// On screen a module is 2 pixels and the margin 3: the 22x22 symbol and both margins.
				Assert.Equal(new Size(22 * 2 + 2 * 3, 22 * 2 + 2 * 3), barcode.ClientSize);
			}
		}

		[Theory]
		[InlineData("Auto", "Größe: 42 cm")]    // Base256, then ASCII: no unlatch after Base256
		[InlineData("Auto", "PART NUMBER ABCDEFGH 12345678 lower case words here ÄÖÜßÄÖÜßÄÖÜß")] // C40, ASCII, Text, Base256: an unlatch when leaving C40 or Text
		[InlineData("C40", ",°")]               // one C40 value left: the last character in ASCII, upper shifted
		[InlineData("Text", "crème brûlée x")]  // Text swaps the case above 127 too
		public void EncodationsReadBackTheirText(string mode, string data)
		{
			using (var barcode = Make(data, mode))
				Assert.Equal("DEMO\n\r" + data, Read(barcode));
		}

		[Fact]
		public void ABase256RunOf250BytesOrMoreTakesItsOwnLength()
		{
			string data = "Text prefix " + new string('é', 281) + " and tail 12345";
			using (var barcode = Make(data, "Auto"))
				Assert.Equal("DEMO\n\r" + data, Read(barcode));
		}

		[Theory]
		[InlineData("C40")]
		[InlineData("Ascii")] // two codewords a character above 127
		[InlineData("Text")]
		public void InputThatDoesNotFitIsShortenedToTheLargestSymbol(string mode)
		{
			using (var barcode = Make("€" + new string('é', 2400), mode))
			{
				// The euro sign goes out as its Windows-1252 byte 128.
				Assert.StartsWith("DEMO\n\r\u0080ééé", Read(barcode));
				Assert.Equal(144 * Module + 2 * Margin, ((Bitmap)barcode.BMPPicture).Width);
			}
		}

		[Theory]
		[InlineData("Text")]
		[InlineData("Auto")]
		public void TextCaseSwapKeepsToLatinLettersInAnyCulture(string mode)
		{
			InCulture("tr-TR", () =>
			{
				using (var barcode = Make("this is it: IN TIME", mode))
					Assert.Equal("DEMO\n\rthis is it: IN TIME", Read(barcode));
			});
		}

		[Fact]
		public void StructuredAppendWritesItsThreeParameters()
		{
			// The decoder skips the structured append codeword and reads its parameter codewords
			// '1', '2', '3' (49..51) as ASCII: '0', '1', '2'.
			using (var barcode = Make("~2123DATA", "Auto"))
				Assert.Equal("DEMO\n\r012DATA", Read(barcode));
		}

		[Fact]
		public void CustomResolutionDrawsAtItsPixelsPerCentimetre()
		{
			using (var barcode = Make("Hello World 12345"))
			{
				barcode.Resolution = Value("Resolutions", "Custom");
				barcode.ResolutionCustomDPI = 300;
				Bitmap picture = barcode.BMPPicture;
				// 300 DPI is 118 pixels per cm: modules of 7 pixels, margins of 11.
				Assert.Equal(22 * 7 + 2 * 11, picture.Width);
			}
		}

		[Fact]
		public void XDimensionBelowTheMinimumKeepsTheWidthInAnyCulture()
		{
			InCulture("de-DE", () =>
			{
				using (var barcode = Make("x"))
				{
					barcode.XDimensionCM = "0";
					Assert.Equal("0.060", barcode.XDimensionCM);
				}
			});
		}

		private static void InCulture(string name, Action test)
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
			try
			{
				test();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}

	public class DataMatrix001Tests : DataMatrixTests<dm001::MidaDex.CF.DataMatrixBarcode.DataMatrixBarcode> { }

	public class DataMatrix003Tests : DataMatrixTests<dm003::MidaDex.CF.DataMatrixBarcode.DataMatrixBarcode> { }
}
