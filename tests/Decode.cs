using System.Drawing;
using ZXing;
using ZXing.Common;

namespace Barcode.Tests
{
	/// <summary>
	/// Reads a symbol back from a control's bitmap, with a white quiet zone added around it.
	/// </summary>
	internal static class Decode
	{
		public static string Read(Bitmap picture, BarcodeFormat format)
		{
			const int scale = 3, quiet = 40;
			using (var framed = new Bitmap(picture.Width * scale + 2 * quiet, picture.Height * scale + 2 * quiet))
			{
				using (var g = Graphics.FromImage(framed))
				{
					g.Clear(Color.White);
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
					g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
					g.DrawImage(picture, quiet, quiet, picture.Width * scale, picture.Height * scale);
				}
				var reader = new BarcodeReader
				{
					AutoRotate = false,
					Options = new DecodingOptions
					{
						PossibleFormats = new[] { format },
						CharacterSet = "ISO-8859-1",
						TryHarder = true
					}
				};
				return reader.Decode(framed)?.Text;
			}
		}
	}
}
