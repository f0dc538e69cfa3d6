namespace MidaDex.CF.DataMatrixBarcode
{
	/// <summary>
	/// Reed-Solomon check codewords of ECC 200 (ISO/IEC 16022): arithmetic in GF(256) with the
	/// field polynomial 301 (x^8 + x^5 + x^3 + x^2 + 1) and a generator polynomial whose roots are
	/// 2^1 .. 2^n for n check codewords.
	/// </summary>
	internal class reed
	{
		/// <summary>
		/// Data codewords per block of the symbol being made, set by DoDataMatrixStuff.
		/// </summary>
		public static int K;
		//Powers of 2 and their logarithms in the field
		private static int[] alog = new int[255];
		private static int[] log = new int[256];

		static reed()
		{
			int p = 1;
			for (int i = 0; i < 255; i++)
			{
				alog[i] = p;
				log[p] = i;
				p <<= 1;
				if (p > 255)
					p ^= 301;
			}
		}

		private static int mul(int a, int b)
		{
			if (a == 0 || b == 0)
				return 0;
			return alog[(log[a] + log[b]) % 255];
		}

		/// <summary>
		/// Computes errorCount check codewords over block[0 .. dataLength-1] and writes them in
		/// order right after the data, at block[dataLength .. dataLength+errorCount-1].
		/// </summary>
		public void calcRS(int[] block, int dataLength, int errorCount)
		{
			// gen[j] is the coefficient of x^j of (x + 2^1)(x + 2^2)...(x + 2^errorCount).
			int[] gen = new int[errorCount + 1];
			gen[0] = 1;
			for (int i = 1; i <= errorCount; i++)
			{
				gen[i] = gen[i - 1];
				for (int j = i - 1; j >= 1; j--)
					gen[j] = gen[j - 1] ^ mul(gen[j], alog[i]);
				gen[0] = mul(gen[0], alog[i]);
			}
			// Polynomial division of the data by the generator; rest[0] is the highest term.
			int[] rest = new int[errorCount + 1];
			for (int i = 0; i < dataLength; i++)
			{
				int k = rest[0] ^ block[i];
				for (int j = 0; j < errorCount; j++)
					rest[j] = rest[j + 1] ^ mul(k, gen[errorCount - j - 1]);
			}
			for (int j = 0; j < errorCount; j++)
				block[dataLength + j] = rest[j];
		}
	}
}
