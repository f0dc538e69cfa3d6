/*
 * Each test builds a control with Make and sets its properties. It then decodes BMPPicture, or
 * what Decode.OnAForm shows, with ZXing and expects the text after the DEMO prefix. Sizes and
 * pixels are measured against the margin and row height constants, and Dark judges a pixel by its
 * red channel alone.
 */
using System.Drawing;
using MidaDex.CF.PDF417Barcode;
using Xunit;
using ZXing;

namespace Barcode.Tests
{
	public class PDF417Tests
	{
		// At the default resolution a module is 1 pixel wide, a row 2 pixels high, a margin 3.
		private const int Margin = 3, RowHeight = 2;

		private static PDF417Barcode Make(string data, PDF417Barcode.PDF417Modes mode = PDF417Barcode.PDF417Modes.Text)
		{
			return new PDF417Barcode { DataToEncode = data, PDFMode = mode };
		}

		private static string Read(PDF417Barcode barcode) => Decode.Read(barcode.BMPPicture, BarcodeFormat.PDF_417);

		[Theory]
		[InlineData(PDF417Barcode.PDF417Modes.Text, "All sub-modes: !\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~\t\r\n end")]
		[InlineData(PDF417Barcode.PDF417Modes.Binary, "Bytes above 127: ÀÉÎõüÿ, in groups of six and the rest")]
		public void BMPPictureDecodesInEachMode(PDF417Barcode.PDF417Modes mode, string data)
		{
			using (var barcode = Make(data, mode))
			{
				// With ApplyTilde on, the tilde in the Text string would be read as an escape, as
				// TildeGivesTheCharacterOfThreeDigits shows, and would not come back literally.
				barcode.ApplyTilde = false;
				Assert.Equal("DEMO\n\r" + data, Read(barcode));
			}
		}

		[Fact]
		public void ExplicitGeometryIsDrawn()
		{
			using (var barcode = Make("Hello World 123"))
			{
				barcode.PDFColumns = 5;
				barcode.PDFErrorCorrectionLevel = 4;
				barcode.PDFRows = 20;
				Assert.Equal("DEMO\n\rHello World 123", Read(barcode));
				Bitmap picture = barcode.BMPPicture;
				// A data column is 17 one-pixel modules, and the start pattern, stop pattern and
				// both row indicators add 69: 5 columns give 85 + 69 + 6 = 160 pixels, and 20 rows
				// of 2 pixels give 46.
				Assert.Equal(17 * 5 + 69 + 2 * Margin, picture.Width);
				Assert.Equal(20 * RowHeight + 2 * Margin, picture.Height);
			}
		}

		[Fact]
		public void RowPaddingFillsALargeSymbol()
		{
			using (var barcode = Make("Short"))
			{
				// Five letters fill a small part of a 20 by 30 symbol, so padding codewords must
				// make up the rest.
				barcode.PDFColumns = 20;
				barcode.PDFRows = 30;
				Assert.Equal("DEMO\n\rShort", Read(barcode));
			}
		}

		[Fact]
		public void TruncatedSymbolDecodes()
		{
			using (var barcode = Make("Hello World 123"))
			{
				// The reader must still decode the symbol without its right row indicator and full
				// stop pattern.
				barcode.Truncated = true;
				Assert.Equal("DEMO\n\rHello World 123", Read(barcode));
			}
		}

		[Fact]
		public void TildeGivesTheCharacterOfThreeDigits()
		{
			using (var barcode = Make("~065BC"))
				Assert.Equal("DEMO\n\rABC", Read(barcode));
		}

		[Fact]
		public void FontEncoderDigitsRebuildTheRows()
		{
			using (var barcode = Make("Hello World 123"))
			{
				string text = barcode.FontEncoder("Hello World 123", 0, 0, 0, false, PDF417Barcode.PDF417Modes.Text, true);
				Bitmap picture = barcode.BMPPicture;
				int rows = (picture.Height - 2 * Margin) / RowHeight, width = picture.Width - 2 * Margin;
				Assert.EndsWith("\0", text);
				// After the closing NUL is dropped, the text splits on space, CR, LF. Each line
				// has one digit per pixel column for a band of three rows, so 20 rows would give
				// (20 + 2) / 3 = 7 lines.
				string[] lines = text.TrimEnd('\0').Split(new[] { " \r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal((rows + 2) / 3, lines.Length);
				for (int row = 0; row < rows; row++)
				{
					string line = lines[row / 3];
					Assert.Equal(width, line.Length);
					// For example, a digit '5' (binary 101) is dark in a band's first and third
					// rows and light in its second.
					for (int x = 0; x < width; x++)
					{
						// Rows 0, 1 and 2 of a group add 4, 2 and 1 to a column's digit.
						Assert.Equal(Dark(picture, Margin + x, Margin + row * RowHeight), ((line[x] - '0') & (4 >> (row % 3))) != 0);
					}
				}
			}
		}

		[Fact]
		public void TheControlOnAFormDrawsTheSymbolWithItsCaptions()
		{
			using (var barcode = Make("Hello World 123"))
			{
				barcode.CaptionAbove = "Above";
				barcode.CaptionBelow = "Below";
				Bitmap drawn = Decode.OnAForm(barcode);
				Assert.Equal("DEMO\n\rHello World 123", Decode.Read(drawn, BarcodeFormat.PDF_417));
				// The rows begin with the start pattern, a bar of 8 modules and a space; the
				// captions lie above and below them.
				int top = 0, bottom = drawn.Height - 1;
				while (!StartsARow(drawn, top)) top++;
				while (!StartsARow(drawn, bottom)) bottom--;
				// No pixel row above top or below bottom starts a symbol row, so dark pixels there
				// are taken as caption text.
				Assert.True(AnyDark(drawn, 0, top), "caption above");
				Assert.True(AnyDark(drawn, bottom + 1, drawn.Height), "caption below");
				// A 10 pt caption at the screen's 96 DPI is about 20 pixels high, not 2.54 times that.
				Assert.InRange(top - 2 * Margin, 10, 30);
			}
		}

		[Fact]
		public void OverNinetyRowsDrawsTheErrorMessageInstead()
		{
			// Sixty characters in one column, plus 128 check codewords at level 6, need more than
			// 90 rows.
			using (var barcode = Make(new string('x', 60)))
			{
				barcode.PDFColumns = 1;
				barcode.PDFErrorCorrectionLevel = 6;
				Bitmap drawn = Decode.OnAForm(barcode);
				Assert.Null(Decode.Read(drawn, BarcodeFormat.PDF_417));
				Assert.True(AnyDark(drawn, 0, drawn.Height), "error message");
				// BMPPicture is sized to the message, as the control is.
				Bitmap picture = barcode.BMPPicture;
				Assert.True(AnyDark(picture, 0, picture.Height), "error message in BMPPicture");
			}
		}

		[Fact]
		public void OutOfRangeValuesKeepThePreviousValue()
		{
			using (var barcode = Make("x"))
			{
				barcode.PDFRows = 10;
				barcode.PDFColumns = 4;
				barcode.PDFErrorCorrectionLevel = 3;
				// Each value lies just past the PDF417 limits of 90 rows, 30 columns and level 8,
				// so the setters keep 10, 4 and 3.
				barcode.PDFRows = 91;
				barcode.PDFColumns = 31;
				barcode.PDFErrorCorrectionLevel = 9;
				Assert.Equal(new[] { 10, 4, 3 }, new[] { barcode.PDFRows, barcode.PDFColumns, barcode.PDFErrorCorrectionLevel });
				barcode.PDFRows = -1;
				barcode.PDFColumns = -1;
				barcode.PDFErrorCorrectionLevel = -1;
				Assert.Equal(new[] { 10, 4, 3 }, new[] { barcode.PDFRows, barcode.PDFColumns, barcode.PDFErrorCorrectionLevel });
			}
		}

		private static bool Dark(Bitmap picture, int x, int y) => picture.GetPixel(x, y).R < 128;

		/// <summary>
		/// Checks the start pattern's opening at one pixel per module: pixels Margin to Margin + 7
		/// dark and Margin + 8 light.
		/// </summary>
		private static bool StartsARow(Bitmap picture, int y)
		{
			for (int x = Margin; x < Margin + 8; x++)
				if (!Dark(picture, x, y))
					return false;
			return !Dark(picture, Margin + 8, y);
		}

		/// <summary>
		/// The row range is half-open and covers the full width, so an empty range gives false.
		/// </summary>
		private static bool AnyDark(Bitmap picture, int fromRow, int toRow)
		{
			for (int y = fromRow; y < toRow; y++)
				for (int x = 0; x < picture.Width; x++)
					if (Dark(picture, x, y))
						return true;
			return false;
		}
	}
}
