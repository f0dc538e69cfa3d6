namespace MidaDex.CF.DataMatrixBarcode
{
	/// <summary>
	/// ECC 200 module placement (ISO/IEC 16022): fills array, nrow rows of ncol with stride ncol,
	/// with 10 x codeword number (1-based) + bit number (1 = most significant .. 8) for each
	/// placed module, 1 for the fixed dark modules and 0 for all else.
	/// </summary>
	internal class charPlacer
	{
		public int ncol;
		public int nrow;
		public int[] array;

		/// <summary>
		/// The placement depends only on ncol and nrow; the control that asks for it is not read.
		/// </summary>
		public charPlacer(DataMatrixBarcode owner)
		{
		}

		public void make()
		{
			int chr = 1;
			int row = 4;
			int col = 0;
			do
			{
				// The four corner shapes, each at most once, where the sweep meets a corner.
				if (row == nrow && col == 0)
					corner(chr++, new int[] { nrow - 1, 0, nrow - 1, 1, nrow - 1, 2, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1, 2, ncol - 1, 3, ncol - 1 });
				if (row == nrow - 2 && col == 0 && ncol % 4 != 0)
					corner(chr++, new int[] { nrow - 3, 0, nrow - 2, 0, nrow - 1, 0, 0, ncol - 4, 0, ncol - 3, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1 });
				if (row == nrow - 2 && col == 0 && ncol % 8 == 4)
					corner(chr++, new int[] { nrow - 3, 0, nrow - 2, 0, nrow - 1, 0, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1, 2, ncol - 1, 3, ncol - 1 });
				if (row == nrow + 4 && col == 2 && ncol % 8 == 0)
					corner(chr++, new int[] { nrow - 1, 0, nrow - 1, ncol - 1, 0, ncol - 3, 0, ncol - 2, 0, ncol - 1, 1, ncol - 3, 1, ncol - 2, 1, ncol - 1 });
				// Sweep up and to the right
				do
				{
					if (row < nrow && col >= 0 && array[row * ncol + col] == 0)
						utah(row, col, chr++);
					row -= 2;
					col += 2;
				} while (row >= 0 && col < ncol);
				row += 1;
				col += 3;
				// Sweep down and to the left
				do
				{
					if (row >= 0 && col < ncol && array[row * ncol + col] == 0)
						utah(row, col, chr++);
					row += 2;
					col -= 2;
				} while (row < nrow && col >= 0);
				row += 3;
				col += 1;
			} while (row < nrow || col < ncol);
			// A lower right corner left untouched gets the fixed pattern.
			if (array[nrow * ncol - 1] == 0)
			{
				array[nrow * ncol - 1] = 1;
				array[nrow * ncol - ncol - 2] = 1;
			}
		}

		/// <summary>
		/// Places one bit, wrapping positions outside the matrix as the standard prescribes.
		/// </summary>
		private void module(int row, int col, int chr, int bit)
		{
			if (row < 0)
			{
				row += nrow;
				col += 4 - ((nrow + 4) % 8);
			}
			if (col < 0)
			{
				col += ncol;
				row += 4 - ((ncol + 4) % 8);
			}
			array[row * ncol + col] = 10 * chr + bit;
		}

		/// <summary>
		/// The 8-module "utah" shape whose last bit sits at row, col.
		/// </summary>
		private void utah(int row, int col, int chr)
		{
			module(row - 2, col - 2, chr, 1);
			module(row - 2, col - 1, chr, 2);
			module(row - 1, col - 2, chr, 3);
			module(row - 1, col - 1, chr, 4);
			module(row - 1, col, chr, 5);
			module(row, col - 2, chr, 6);
			module(row, col - 1, chr, 7);
			module(row, col, chr, 8);
		}

		/// <summary>
		/// A corner shape given as eight row, column pairs for the bits 1 .. 8.
		/// </summary>
		private void corner(int chr, int[] places)
		{
			for (int bit = 1; bit <= 8; bit++)
				module(places[2 * bit - 2], places[2 * bit - 1], chr, bit);
		}
	}
}
