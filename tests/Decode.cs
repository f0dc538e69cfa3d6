using System.Drawing;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace Barcode.Tests
{
	/// <summary>
	/// What a control draws on a form, and the symbol read back from a picture.
	/// </summary>
	internal static class Decode
	{
		/// <summary>
		/// Shows the control on a form, as a program would, and gives what it draws there.
		/// </summary>
		public static Bitmap OnAForm(Control control)
		{
			using (var form = new Form())
			{
				form.Controls.Add(control);
				form.Show();
				Application.DoEvents();
				var drawn = new Bitmap(control.Width, control.Height);
				control.DrawToBitmap(drawn, new Rectangle(0, 0, control.Width, control.Height));
				form.Controls.Remove(control);
				return drawn;
			}
		}

		/// <summary>
		/// Reads the symbol, enlarged and with a white quiet zone added around it.
		/// </summary>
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
