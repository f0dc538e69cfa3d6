using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MidaDex.CF.DataMatrixBarcode;
using MidaDex.CF.PDF417Barcode;

namespace Example
{
	/// <summary>
	/// Shows a Data Matrix and a PDF417 symbol of the text given as the first argument. Given an
	/// output folder as the second, it also writes both pictures there as PNG files, prints the
	/// barcode font strings and closes.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			string text = args.Length > 0 ? args[0] : "Hello World 123";
			var dataMatrix = new DataMatrixBarcode { DataToEncode = text };
			var pdf417 = new PDF417Barcode { DataToEncode = text };
			var form = new Form { Text = "Barcodes", Width = 600, Height = 300 };
			var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
			panel.Controls.Add(dataMatrix);
			panel.Controls.Add(pdf417);
			form.Controls.Add(panel);
			if (args.Length > 1)
			{
				dataMatrix.BMPPicture.Save(Path.Combine(args[1], "datamatrix.png"), ImageFormat.Png);
				pdf417.BMPPicture.Save(Path.Combine(args[1], "pdf417.png"), ImageFormat.Png);
				Console.WriteLine(dataMatrix.FontEncode(text, true, DataMatrixBarcode.EncodingModes.Base256, DataMatrixBarcode.PreferredFormats.Auto));
				Console.WriteLine(pdf417.FontEncoder(text, 0, 0, 0, false, PDF417Barcode.PDF417Modes.Text, true));
				form.Shown += (sender, e) => { form.Refresh(); form.Close(); };
			}
			Application.Run(form);
		}
	}
}
