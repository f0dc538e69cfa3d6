/*
 * Runs the example program with a text and a temporary folder, then decodes the two PNG files it
 * writes there.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;
using ZXing;

namespace Barcode.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void TheExampleWritesBothSymbolsAndCloses()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			// With a folder as the second argument, Main saves both pictures and closes its form
			// once shown, so this call returns.
			Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new[] { "Example 42", folder } });
			using (var dataMatrix = new Bitmap(Path.Combine(folder, "datamatrix.png")))
				Assert.Equal("DEMO\n\rExample 42", Decode.Read(dataMatrix, BarcodeFormat.DATA_MATRIX));
			using (var pdf417 = new Bitmap(Path.Combine(folder, "pdf417.png")))
				Assert.Equal("DEMO\n\rExample 42", Decode.Read(pdf417, BarcodeFormat.PDF_417));
			Directory.Delete(folder, true);
		}
	}
}
