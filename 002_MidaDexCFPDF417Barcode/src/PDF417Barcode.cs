/*
 * Encodes a string as a PDF417 symbol in a Windows Forms control and renders it on screen, into a
 * bitmap, or as a digit string for a bar code font. Property setters store and check settings and,
 * while doPaint is true, mark the cached images invalid so the visible control repaints. Each
 * rendering pass starts in PaintEntryPoint or FontEncoder, which fill UserDataEncoded with an
 * optional demo prefix and the tilde-expanded data; CalculateSizes then converts centimetres to
 * pixels. PaintPDF417 picks the error correction level and column count, compacts the data in text
 * or byte mode, lets genEC append Reed-Solomon codewords, and walks the rows emitting start
 * pattern, row indicators, data, right indicator and stop pattern. The privDoPaint flag switches
 * it between filling rectangles and building the font string, and CurrentX, CurrentY and
 * BarcodeHeightWidth are shared results that the caption, sizing and bitmap methods read after it
 * runs.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
namespace MidaDex.CF.PDF417Barcode
{
	/// <summary>
	/// Settings live in private fields behind string, numeric and enum properties; each setter
	/// checks its input and, while doPaint is true, sets imagesValid to false so the control
	/// repaints and BMPPicture is rebuilt on its next read. Encoding is never cached: every
	/// OnPaint, bitmap rebuild and FontEncoder call encodes UserData again from the start.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(MidaDex.CF.PDF417Barcode.PDF417Barcode))]
	public class PDF417Barcode : System.Windows.Forms.Control
	{
		//instance variables
		/// <summary>The text compaction table: each row holds a character and its sub-mode code.</summary>
		protected internal string[][] textCodes;
		/// <summary>The error correction coefficients for each error correction level.</summary>
		protected internal int[][] coef;
		/// <summary>
		/// The 17 module bar pattern of each codeword, per cluster.
		/// </summary>
		protected internal int[][] PDF417_BITS;
		/// <summary>
		/// Created by InitializeComponent and disposed in Dispose; nothing shown adds components to
		/// it.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Pixel width of one module, set by CalculateSizes. A run digit d in a pattern is drawn d
		/// times this wide, so every module in the symbol has this same width.
		/// </summary>
		private float narrowBarPixels;
		/// <summary>
		/// Width used only for 'w' runs in paintCharWithHeight; CalculateSizes gives it the narrow
		/// width and then raises it to 2 when it is 1 or less.
		/// </summary>
		private float wideBarPixels;
		/// <summary>
		/// Drawing cursor shared by the painting methods: addBarWithHeight moves CurrentX right by
		/// every run, PaintPDF417 resets it to the left margin at each row and moves CurrentY down
		/// one bar height per row, and SizeControlArea and DrawBottomCaption read where they end
		/// up.
		/// </summary>
		private float CurrentX, CurrentY;
		/// <summary>
		/// Whole-pixel row height and margins from CalculateSizes; PaintPDF417 adds each margin on
		/// both sides when it works out the image size.
		/// </summary>
		private float barHeightPixels, topMarginPixels, leftMarginPixels;

		/// <summary>
		/// Number of rows actually drawn, set by the compaction methods to the larger of the
		/// computed row count and PDFRows.
		/// </summary>
		private int runtimeRows;
		/// <summary>
		/// True to draw rectangles, false to have PaintPDF417 build the font string without
		/// drawing; CreateBitmap and FontEncoder set it to false for one pass and back to true
		/// afterward.
		/// </summary>
		private bool privDoPaint;
		/// <summary>
		/// Set to true in InitBlock; addBarWithHeight fills a bar only when this and privDoPaint
		/// are both true.
		/// </summary>
		private bool DrawMetafile;
		/// <summary>
		/// The text actually encoded: demo prefix plus the user data with tildes expanded. It is
		/// rebuilt at the start of each pass and set to null at the end.
		/// </summary>
		private StringBuilder UserDataEncoded;
		/// <summary>
		/// While true, invalidating the images never calls Refresh; it starts false and nothing
		/// shown sets it.
		/// </summary>
		private bool invisibleInstance = false;
		/// <summary>
		/// The 17-module start pattern; toXSecuence turns it into the runs "81111113", the same
		/// runs the font branch of PaintPDF417 writes out directly.
		/// </summary>
		internal const int PDF417_START = 130728;
		internal const int PDF417_STOP = 130324;
		/// <summary>
		/// Fixed en-US culture for parsing and formatting the string properties, so '.' is the
		/// decimal separator whatever the thread culture is.
		/// </summary>
		private System.Globalization.CultureInfo us;

		/// <summary>
		/// Empty means the last encode succeeded; the compaction methods set it only when more than
		/// 90 rows would be needed, and the retry loops in PaintPDF417 stop shortening data once it
		/// is set.
		/// </summary>
		private string errorDescription;
		/// <summary>
		/// The resolution OnPaint always draws at, and the value the Resolution setter restores in
		/// both modes.
		/// </summary>
		private const float SCREEN_DPI = 96.0F;
		/// <summary>
		/// Copied into isDemo by InitBlock; while it is true, every encode puts "DEMO" and a line
		/// feed and carriage return before the data, and these use symbol capacity.
		/// </summary>
		private const bool DEMO_VERSION = true;

		/// <summary>
		/// Creates the control with its default settings and the tables of the encoder.
		/// </summary>
		public PDF417Barcode()
		{
			// InitializeComponent runs first so the components container exists before InitBlock
			// sets defaults and builds the tables.
			InitializeComponent();
			InitBlock();
		}

		/// <summary>
		/// Defaults are written to the backing fields rather than through the properties, so no
		/// encoder setter sets imagesValid to false or calls Refresh while the control is being
		/// built.
		/// </summary>
		private void InitBlock()
		{
			BackColor = System.Drawing.Color.White;
			ForeColor = System.Drawing.Color.Black;
			isDemo = PDF417Barcode.DEMO_VERSION;
			us = new System.Globalization.CultureInfo("en-US");
			// Default data, so a new control shows a symbol before DataToEncode is set.
			UserData = new StringBuilder("MidaDex.com, Inc.");
			processTilde = true;
			autoSize = true;
			doPaint = true;
			privDoPaint = true;
			DrawMetafile = true;
			// Margins of 0.1 cm come to (int)(0.1 * 96 / 2.54) = 3 pixels at screen resolution.
			leftMarginCM = 0.1F;
			topMarginCM = 0.1F;
			UserResolution = Resolutions.Screen;
			resolution = PDF417Barcode.SCREEN_DPI;
			// 0.03 cm is about 11.81 mils, since one mil is 0.00254 cm; the two fields are kept in
			// step by both dimension setters.
			xDimensionCM = 0.03F;
			X_Dimension_Mils = xDimensionCM / 0.00254F;
			// Row height is twice the module width by default, e.g. 1-pixel modules give 2-pixel
			// rows.
			xToyRatio = 2.0D;
			// PDFRows, PDFColumns and PDFErrorCorrectionLevel start at 0, chosen from the data.
			PDF417Mode = PDF417Modes.Text;
			captionAbove = "";
			captionBelow = "";
			captionFontAbove = new System.Drawing.Font("Times New Roman", 10F, FontStyle.Regular);
			captionFontBelow = new System.Drawing.Font("Times New Roman", 10F, FontStyle.Regular);
			captionTopSpace = 0.1F;
			captionBottomSpace = 0.1F;
			captionTopColor = System.Drawing.Color.Black;
			captionBottomColor = System.Drawing.Color.Black;
			captionTopAlignment = StringAlignment.Center;
			captionBottomAlignment = StringAlignment.Center;

			// Text compaction sub-modes in the order findChar searches them: A alpha, B lower,
			// C mixed, D punctuation; the position in each string is the value. \0 marks a
			// punctuation value whose character the mixed sub-mode already holds.
			string[] subModes = { "ABCDEFGHIJKLMNOPQRSTUVWXYZ ", "abcdefghijklmnopqrstuvwxyz", "0123456789&\r\t,:#-.$/+%*=^", ";<>@[\\]_`~!\0\0\0\0\n\0\0\0\0\"|\0()?{}'" };
			// Rows are collected in sub-mode order A, B, C, D, so findChar, which returns the
			// first match, finds a character in the earliest sub-mode that holds it.
			System.Collections.ArrayList rows = new System.Collections.ArrayList();
			for (int mode = 0; mode < subModes.Length; mode++)
			{
				for (int value = 0; value < subModes[mode].Length; value++)
				{
					// Placeholder positions are skipped, so punctuation values 11 to 14, 16 to 19
					// and 22 get no row of their own.
					if (subModes[mode][value] != '\0')
					{
						// Each row is {character, sub-mode letter followed by value}; for example
						// 'a' gives {"a", "B0"}, '\r' gives {"\r", "C11"} and ';' gives {";",
						// "D0"}. PDF417_compact_text splits the second string back into letter and
						// number.
						rows.Add(new string[] { "" + subModes[mode][value], "" + (char) ('A' + mode) + value });
					}
				}
			}
			textCodes = (string[][]) rows.ToArray(typeof(string[]));

			// Row L holds the 2^(L+1) coefficients below the leading 1 of the generator
			// polynomial (x - 3)(x - 3^2)...(x - 3^k) mod 929, entry j for x^j.
			coef = new int[9][];
			for (int level = 0; level < 9; level++)
			{
				// Level L uses k = 2^(L+1) error correction codewords: 2 at level 0, 16 at level
				// 3, 512 at level 8.
				int k = (int) System.Math.Pow(2, level + 1);
				int[] poly = new int[k + 1];
				poly[0] = 1;
				int root = 1;
				// Each pass multiplies the polynomial by (x - 3^i); root carries 3^i mod 929 from
				// one pass to the next.
				for (int i = 1; i <= k; i++)
				{
					root = root * 3 % 929;
					for (int j = i; j >= 1; j--)
					{
						// Going from the top down lets poly[j - 1] still hold its old value when
						// poly[j] is updated; adding 929 before the final % keeps the result in
						// 0..928.
						poly[j] = (poly[j - 1] + 929 - poly[j] * root % 929) % 929;
					}
					// Worked through for level 0: the roots 3 and 9 give (x - 3)(x - 9) = x^2 -
					// 12x + 27, so the row becomes {27, 917}, as -12 mod 929 is 917.
					poly[0] = (929 - poly[0] * root % 929) % 929;
				}
				coef[level] = new int[k];
				// Copying only k entries drops poly[k], which is always 1 and is never read by
				// genEC.
				System.Array.Copy(poly, coef[level], k);
			}

			// The 17-module bar pattern of each codeword 0..928 in clusters 0, 3 and 6, the
			// cluster of row r being r % 3 (ISO/IEC 15438, Annex A).
			PDF417_BITS = new int[][] {
				new int[] {
					120256, 125680, 128380, 120032, 125560, 128318, 108736, 119920, 108640, 86080, 108592, 86048, 110016, 120560, 125820, 109792,
					120440, 125758, 88256, 109680, 88160, 89536, 110320, 120700, 89312, 110200, 120638, 89200, 110140, 89840, 110460, 89720,
					110398, 89980, 128506, 119520, 125304, 128190, 107712, 119408, 125244, 107616, 119352, 84032, 107568, 119324, 84000, 107544,
					83984, 108256, 119672, 125374, 85184, 108144, 119612, 85088, 108088, 119582, 85040, 108060, 85728, 108408, 119742, 85616,
					108348, 85560, 108318, 85880, 108478, 85820, 85790, 107200, 119152, 125116, 107104, 119096, 125086, 83008, 107056, 119068,
					82976, 107032, 82960, 82952, 83648, 107376, 119228, 83552, 107320, 119198, 83504, 107292, 83480, 83468, 83824, 107452,
					83768, 107422, 83740, 83900, 106848, 118968, 125022, 82496, 106800, 118940, 82464, 106776, 118926, 82448, 106764, 82440,
					106758, 82784, 106936, 119006, 82736, 106908, 82712, 106894, 82700, 82694, 106974, 82830, 82240, 106672, 118876, 82208,
					106648, 118862, 82192, 106636, 82184, 106630, 82180, 82352, 82328, 82316, 82080, 118830, 106572, 106566, 82050, 117472,
					124280, 127678, 103616, 117360, 124220, 103520, 117304, 124190, 75840, 103472, 75808, 104160, 117624, 124350, 76992, 104048,
					117564, 76896, 103992, 76848, 76824, 77536, 104312, 117694, 77424, 104252, 77368, 77340, 77688, 104382, 77628, 77758,
					121536, 126320, 128700, 121440, 126264, 128670, 111680, 121392, 126236, 111648, 121368, 126222, 111632, 121356, 103104, 117104,
					124092, 112320, 103008, 117048, 124062, 112224, 121656, 126366, 93248, 74784, 102936, 117006, 93216, 112152, 93200, 75456,
					103280, 117180, 93888, 75360, 103224, 117150, 93792, 112440, 121758, 93744, 75288, 93720, 75632, 103356, 94064, 75576,
					103326, 94008, 112542, 93980, 75708, 94140, 75678, 94110, 121184, 126136, 128606, 111168, 121136, 126108, 111136, 121112,
					126094, 111120, 121100, 111112, 111108, 102752, 116920, 123998, 111456, 102704, 116892, 91712, 74272, 121244, 116878, 91680,
					74256, 102668, 91664, 111372, 102662, 74244, 74592, 102840, 116958, 92000, 74544, 102812, 91952, 111516, 102798, 91928,
					74508, 74502, 74680, 102878, 92088, 74652, 92060, 74638, 92046, 92126, 110912, 121008, 126044, 110880, 120984, 126030,
					110864, 120972, 110856, 120966, 110852, 110850, 74048, 102576, 116828, 90944, 74016, 102552, 116814, 90912, 111000, 121038,
					90896, 73992, 102534, 90888, 110982, 90884, 74160, 102620, 91056, 74136, 102606, 91032, 111054, 91020, 74118, 91014,
					91100, 91086, 110752, 120920, 125998, 110736, 120908, 110728, 120902, 110724, 110722, 73888, 102488, 116782, 90528, 73872,
					102476, 90512, 110796, 102470, 90504, 73860, 90500, 73858, 73944, 90584, 90572, 90566, 120876, 120870, 110658, 102444,
					73800, 90312, 90308, 90306, 101056, 116080, 123580, 100960, 116024, 70720, 100912, 115996, 70688, 100888, 70672, 70664,
					71360, 101232, 116156, 71264, 101176, 116126, 71216, 101148, 71192, 71180, 71536, 101308, 71480, 101278, 71452, 71612,
					71582, 118112, 124600, 127838, 105024, 118064, 124572, 104992, 118040, 124558, 104976, 118028, 104968, 118022, 100704, 115896,
					123486, 105312, 100656, 115868, 79424, 70176, 118172, 115854, 79392, 105240, 100620, 79376, 70152, 79368, 70496, 100792,
					115934, 79712, 70448, 118238, 79664, 105372, 100750, 79640, 70412, 79628, 70584, 100830, 79800, 70556, 79772, 70542,
					70622, 79838, 122176, 126640, 128860, 122144, 126616, 128846, 122128, 126604, 122120, 126598, 122116, 104768, 117936, 124508,
					113472, 104736, 126684, 124494, 113440, 122264, 126670, 113424, 104712, 117894, 113416, 122246, 104706, 69952, 100528, 115804,
					78656, 69920, 100504, 115790, 96064, 78624, 104856, 117966, 96032, 113560, 122318, 100486, 96016, 78600, 104838, 96008,
					69890, 70064, 100572, 78768, 70040, 100558, 96176, 78744, 104910, 96152, 113614, 70022, 78726, 70108, 78812, 70094,
					96220, 78798, 122016, 126552, 128814, 122000, 126540, 121992, 126534, 121988, 121986, 104608, 117848, 124462, 113056, 104592,
					126574, 113040, 122060, 117830, 113032, 104580, 113028, 104578, 113026, 69792, 100440, 115758, 78240, 69776, 100428, 95136,
					78224, 104652, 100422, 95120, 113100, 69764, 95112, 78212, 69762, 78210, 69848, 100462, 78296, 69836, 95192, 78284,
					69830, 95180, 78278, 69870, 95214, 121936, 126508, 121928, 126502, 121924, 121922, 104528, 117804, 112848, 104520, 117798,
					112840, 121958, 112836, 104514, 112834, 69712, 100396, 78032, 69704, 100390, 94672, 78024, 104550, 94664, 112870, 69698,
					94660, 78018, 94658, 78060, 94700, 94694, 126486, 121890, 117782, 104484, 104482, 69672, 77928, 94440, 69666, 77922,
					99680, 68160, 99632, 68128, 99608, 115342, 68112, 99596, 68104, 99590, 68448, 99768, 115422, 68400, 99740, 68376,
					99726, 68364, 68358, 68536, 99806, 68508, 68494, 68574, 101696, 116400, 123740, 101664, 116376, 101648, 116364, 101640,
					116358, 101636, 67904, 99504, 115292, 72512, 67872, 116444, 115278, 72480, 101784, 116430, 72464, 67848, 99462, 72456,
					101766, 67842, 68016, 99548, 72624, 67992, 99534, 72600, 101838, 72588, 67974, 68060, 72668, 68046, 72654, 118432,
					124760, 127918, 118416, 124748, 118408, 124742, 118404, 118402, 101536, 116312, 105888, 101520, 116300, 105872, 118476, 116294,
					105864, 101508, 105860, 101506, 105858, 67744, 99416, 72096, 67728, 116334, 80800, 72080, 101580, 99398, 80784, 105932,
					67716, 80776, 72068, 67714, 72066, 67800, 99438, 72152, 67788, 80856, 72140, 67782, 80844, 72134, 67822, 72174,
					80878, 126800, 128940, 126792, 128934, 126788, 126786, 118352, 124716, 122576, 126828, 124710, 122568, 126822, 122564, 118338,
					122562, 101456, 116268, 105680, 101448, 116262, 114128, 105672, 118374, 114120, 122598, 101442, 114116, 105666, 114114, 67664,
					99372, 71888, 67656, 99366, 80336, 71880, 101478, 97232, 80328, 105702, 67650, 97224, 114150, 71874, 97220, 67692,
					71916, 67686, 80364, 71910, 97260, 80358, 97254, 126760, 128918, 126756, 126754, 118312, 124694, 122472, 126774, 122468,
					118306, 122466, 101416, 116246, 105576, 101412, 113896, 105572, 101410, 113892, 105570, 113890, 67624, 99350, 71784, 101430,
					80104, 71780, 67618, 96744, 80100, 71778, 96740, 80098, 96738, 71798, 96758, 126738, 122420, 122418, 105524, 113780,
					113778, 71732, 79988, 96500, 96498, 66880, 66848, 98968, 66832, 66824, 66820, 66992, 66968, 66956, 66950, 67036,
					67022, 100000, 99984, 115532, 99976, 115526, 99972, 99970, 66720, 98904, 69024, 100056, 98892, 69008, 100044, 69000,
					100038, 68996, 66690, 68994, 66776, 98926, 69080, 100078, 69068, 66758, 69062, 66798, 69102, 116560, 116552, 116548,
					116546, 99920, 102096, 116588, 115494, 102088, 116582, 102084, 99906, 102082, 66640, 68816, 66632, 98854, 73168, 68808,
					66628, 73160, 68804, 66626, 73156, 68802, 66668, 68844, 66662, 73196, 68838, 73190, 124840, 124836, 124834, 116520,
					118632, 124854, 118628, 116514, 118626, 99880, 115478, 101992, 116534, 106216, 101988, 99874, 106212, 101986, 106210, 66600,
					98838, 68712, 99894, 72936, 68708, 66594, 81384, 72932, 68706, 81380, 72930, 66614, 68726, 72950, 81398, 128980,
					128978, 124820, 126900, 124818, 126898, 116500, 118580, 116498, 122740, 118578, 122738, 99860, 101940, 99858, 106100, 101938,
					114420
				},
				new int[] {
					128352, 129720, 125504, 128304, 129692, 125472, 128280, 129678, 125456, 128268, 125448, 128262, 125444, 125792, 128440, 129758,
					120384, 125744, 128412, 120352, 125720, 128398, 120336, 125708, 120328, 125702, 120324, 120672, 125880, 128478, 110144, 120624,
					125852, 110112, 120600, 125838, 110096, 120588, 110088, 120582, 110084, 110432, 120760, 125918, 89664, 110384, 120732, 89632,
					110360, 120718, 89616, 110348, 89608, 110342, 89952, 110520, 120798, 89904, 110492, 89880, 110478, 89868, 90040, 110558,
					90012, 89998, 125248, 128176, 129628, 125216, 128152, 129614, 125200, 128140, 125192, 128134, 125188, 125186, 119616, 125360,
					128220, 119584, 125336, 128206, 119568, 125324, 119560, 125318, 119556, 119554, 108352, 119728, 125404, 108320, 119704, 125390,
					108304, 119692, 108296, 119686, 108292, 108290, 85824, 108464, 119772, 85792, 108440, 119758, 85776, 108428, 85768, 108422,
					85764, 85936, 108508, 85912, 108494, 85900, 85894, 85980, 85966, 125088, 128088, 129582, 125072, 128076, 125064, 128070,
					125060, 125058, 119200, 125144, 128110, 119184, 125132, 119176, 125126, 119172, 119170, 107424, 119256, 125166, 107408, 119244,
					107400, 119238, 107396, 107394, 83872, 107480, 119278, 83856, 107468, 83848, 107462, 83844, 83842, 83928, 107502, 83916,
					83910, 83950, 125008, 128044, 125000, 128038, 124996, 124994, 118992, 125036, 118984, 125030, 118980, 118978, 106960, 119020,
					106952, 119014, 106948, 106946, 82896, 106988, 82888, 106982, 82884, 82882, 82924, 82918, 124968, 128022, 124964, 124962,
					118888, 124982, 118884, 118882, 106728, 118902, 106724, 106722, 82408, 106742, 82404, 82402, 124948, 124946, 118836, 118834,
					106612, 106610, 124224, 127664, 129372, 124192, 127640, 129358, 124176, 127628, 124168, 127622, 124164, 124162, 117568, 124336,
					127708, 117536, 124312, 127694, 117520, 124300, 117512, 124294, 117508, 117506, 104256, 117680, 124380, 104224, 117656, 124366,
					104208, 117644, 104200, 117638, 104196, 104194, 77632, 104368, 117724, 77600, 104344, 117710, 77584, 104332, 77576, 104326,
					77572, 77744, 104412, 77720, 104398, 77708, 77702, 77788, 77774, 128672, 129880, 93168, 128656, 129868, 92664, 128648,
					129862, 92412, 128644, 128642, 124064, 127576, 129326, 126368, 124048, 129902, 126352, 128716, 127558, 126344, 124036, 126340,
					124034, 126338, 117152, 124120, 127598, 121760, 117136, 124108, 121744, 126412, 124102, 121736, 117124, 121732, 117122, 121730,
					103328, 117208, 124142, 112544, 103312, 117196, 112528, 121804, 117190, 112520, 103300, 112516, 103298, 112514, 75680, 103384,
					117230, 94112, 75664, 103372, 94096, 112588, 103366, 94088, 75652, 94084, 75650, 75736, 103406, 94168, 75724, 94156,
					75718, 94150, 75758, 128592, 129836, 91640, 128584, 129830, 91388, 128580, 91262, 128578, 123984, 127532, 126160, 123976,
					127526, 126152, 128614, 126148, 123970, 126146, 116944, 124012, 121296, 116936, 124006, 121288, 126182, 121284, 116930, 121282,
					102864, 116972, 111568, 102856, 116966, 111560, 121318, 111556, 102850, 111554, 74704, 102892, 92112, 74696, 102886, 92104,
					111590, 92100, 74690, 92098, 74732, 92140, 74726, 92134, 128552, 129814, 90876, 128548, 90750, 128546, 123944, 127510,
					126056, 128566, 126052, 123938, 126050, 116840, 123958, 121064, 116836, 121060, 116834, 121058, 102632, 116854, 111080, 121078,
					111076, 102626, 111074, 74216, 102646, 91112, 74212, 91108, 74210, 91106, 74230, 91126, 128532, 90494, 128530, 123924,
					126004, 123922, 126002, 116788, 120948, 116786, 120946, 102516, 110836, 102514, 110834, 73972, 90612, 73970, 90610, 128522,
					123914, 125978, 116762, 120890, 102458, 110714, 123552, 127320, 129198, 123536, 127308, 123528, 127302, 123524, 123522, 116128,
					123608, 127342, 116112, 123596, 116104, 123590, 116100, 116098, 101280, 116184, 123630, 101264, 116172, 101256, 116166, 101252,
					101250, 71584, 101336, 116206, 71568, 101324, 71560, 101318, 71556, 71554, 71640, 101358, 71628, 71622, 71662, 127824,
					129452, 79352, 127816, 129446, 79100, 127812, 78974, 127810, 123472, 127276, 124624, 123464, 127270, 124616, 127846, 124612,
					123458, 124610, 115920, 123500, 118224, 115912, 123494, 118216, 124646, 118212, 115906, 118210, 100816, 115948, 105424, 100808,
					115942, 105416, 118246, 105412, 100802, 105410, 70608, 100844, 79824, 70600, 100838, 79816, 105446, 79812, 70594, 79810,
					70636, 79852, 70630, 79846, 129960, 95728, 113404, 129956, 95480, 113278, 129954, 95356, 95294, 127784, 129430, 78588,
					128872, 129974, 95996, 78462, 128868, 127778, 95870, 128866, 123432, 127254, 124520, 123428, 126696, 128886, 123426, 126692,
					124514, 126690, 115816, 123446, 117992, 115812, 122344, 117988, 115810, 122340, 117986, 122338, 100584, 115830, 104936, 100580,
					113640, 104932, 100578, 113636, 104930, 113634, 70120, 100598, 78824, 70116, 96232, 78820, 70114, 96228, 78818, 96226,
					70134, 78838, 129940, 94968, 113022, 129938, 94844, 94782, 127764, 78206, 128820, 127762, 95102, 128818, 123412, 124468,
					123410, 126580, 124466, 126578, 115764, 117876, 115762, 122100, 117874, 122098, 100468, 104692, 100466, 113140, 104690, 113138,
					69876, 78324, 69874, 95220, 78322, 95218, 129930, 94588, 94526, 127754, 128794, 123402, 124442, 126522, 115738, 117818,
					121978, 100410, 104570, 112890, 69754, 78074, 94714, 94398, 123216, 127148, 123208, 127142, 123204, 123202, 115408, 123244,
					115400, 123238, 115396, 115394, 99792, 115436, 99784, 115430, 99780, 99778, 68560, 99820, 68552, 99814, 68548, 68546,
					68588, 68582, 127400, 129238, 72444, 127396, 72318, 127394, 123176, 127126, 123752, 123172, 123748, 123170, 123746, 115304,
					123190, 116456, 115300, 116452, 115298, 116450, 99560, 115318, 101864, 99556, 101860, 99554, 101858, 68072, 99574, 72680,
					68068, 72676, 68066, 72674, 68086, 72694, 129492, 80632, 105854, 129490, 80508, 80446, 127380, 72062, 127924, 127378,
					80766, 127922, 123156, 123700, 123154, 124788, 123698, 124786, 115252, 116340, 115250, 118516, 116338, 118514, 99444, 101620,
					99442, 105972, 101618, 105970, 67828, 72180, 67826, 80884, 72178, 80882, 97008, 114044, 96888, 113982, 96828, 96798,
					129482, 80252, 130010, 97148, 80190, 97086, 127370, 127898, 128954, 123146, 123674, 124730, 126842, 115226, 116282, 118394,
					122618, 99386, 101498, 105722, 114170, 67706, 71930, 80378, 96632, 113854, 96572, 96542, 80062, 96702, 96444, 96414,
					96350, 123048, 123044, 123042, 115048, 123062, 115044, 115042, 99048, 115062, 99044, 99042, 67048, 99062, 67044, 67042,
					67062, 127188, 68990, 127186, 123028, 123316, 123026, 123314, 114996, 115572, 114994, 115570, 98932, 100084, 98930, 100082,
					66804, 69108, 66802, 69106, 129258, 73084, 73022, 127178, 127450, 123018, 123290, 123834, 114970, 115514, 116602, 98874,
					99962, 102138, 66682, 68858, 73210, 81272, 106174, 81212, 81182, 72894, 81342, 97648, 114364, 97592, 114334, 97564,
					97550, 81084, 97724, 81054, 97694, 97464, 114270, 97436, 97422, 80990, 97502, 97372, 97358, 97326, 114868, 114866,
					98676, 98674, 66292, 66290, 123098, 114842, 115130, 98618, 99194, 66170, 67322, 69310, 73404, 73374, 81592, 106334,
					81564, 81550, 73310, 81630, 97968, 114524, 97944, 114510, 97932, 97926, 81500, 98012, 81486, 97998, 97880, 114478,
					97868, 97862, 81454, 97902, 97836, 97830, 69470, 73564, 73550, 81752, 106414, 81740, 81734, 73518, 81774, 81708,
					81702
				},
				new int[] {
					109536, 120312, 86976, 109040, 120060, 86496, 108792, 119934, 86256, 108668, 86136, 129744, 89056, 110072, 129736, 88560,
					109820, 129732, 88312, 109694, 129730, 88188, 128464, 129772, 89592, 128456, 129766, 89340, 128452, 89214, 128450, 125904,
					128492, 125896, 128486, 125892, 125890, 120784, 125932, 120776, 125926, 120772, 120770, 110544, 120812, 110536, 120806, 110532,
					84928, 108016, 119548, 84448, 107768, 119422, 84208, 107644, 84088, 107582, 84028, 129640, 85488, 108284, 129636, 85240,
					108158, 129634, 85116, 85054, 128232, 129654, 85756, 128228, 85630, 128226, 125416, 128246, 125412, 125410, 119784, 125430,
					119780, 119778, 108520, 119798, 108516, 108514, 83424, 107256, 119166, 83184, 107132, 83064, 107070, 83004, 82974, 129588,
					83704, 107390, 129586, 83580, 83518, 128116, 83838, 128114, 125172, 125170, 119284, 119282, 107508, 107506, 82672, 106876,
					82552, 106814, 82492, 82462, 129562, 82812, 82750, 128058, 125050, 119034, 82296, 106686, 82236, 82206, 82366, 82108,
					82078, 76736, 103920, 117500, 76256, 103672, 117374, 76016, 103548, 75896, 103486, 75836, 129384, 77296, 104188, 129380,
					77048, 104062, 129378, 76924, 76862, 127720, 129398, 77564, 127716, 77438, 127714, 124392, 127734, 124388, 124386, 117736,
					124406, 117732, 117730, 104424, 117750, 104420, 104418, 112096, 121592, 126334, 92608, 111856, 121468, 92384, 111736, 121406,
					92272, 111676, 92216, 111646, 92188, 75232, 103160, 117118, 93664, 74992, 103036, 93424, 112252, 102974, 93304, 74812,
					93244, 74782, 93214, 129332, 75512, 103294, 129908, 129330, 93944, 75388, 129906, 93820, 75326, 93758, 127604, 75646,
					128756, 127602, 94078, 128754, 124148, 126452, 124146, 126450, 117236, 121844, 117234, 121842, 103412, 103410, 91584, 111344,
					121212, 91360, 111224, 121150, 91248, 111164, 91192, 111134, 91164, 91150, 74480, 102780, 91888, 74360, 102718, 91768,
					111422, 91708, 74270, 91678, 129306, 74620, 129850, 92028, 74558, 91966, 127546, 128634, 124026, 126202, 116986, 121338,
					102906, 90848, 110968, 121022, 90736, 110908, 90680, 110878, 90652, 90638, 74104, 102590, 91000, 74044, 90940, 74014,
					90910, 74174, 91070, 90480, 110780, 90424, 110750, 90396, 90382, 73916, 90556, 73886, 90526, 90296, 110686, 90268,
					90254, 73822, 90334, 90204, 90190, 71136, 101112, 116094, 70896, 100988, 70776, 100926, 70716, 70686, 129204, 71416,
					101246, 129202, 71292, 71230, 127348, 71550, 127346, 123636, 123634, 116212, 116210, 101364, 101362, 79296, 105200, 118140,
					79072, 105080, 118078, 78960, 105020, 78904, 104990, 78876, 78862, 70384, 100732, 79600, 70264, 100670, 79480, 105278,
					79420, 70174, 79390, 129178, 70524, 129466, 79740, 70462, 79678, 127290, 127866, 123514, 124666, 115962, 118266, 100858,
					113376, 122232, 126654, 95424, 113264, 122172, 95328, 113208, 122142, 95280, 113180, 95256, 113166, 95244, 78560, 104824,
					117950, 95968, 78448, 104764, 95856, 113468, 104734, 95800, 78364, 95772, 78350, 95758, 70008, 100542, 78712, 69948,
					96120, 78652, 69918, 96060, 78622, 96030, 70078, 78782, 96190, 94912, 113008, 122044, 94816, 112952, 122014, 94768,
					112924, 94744, 112910, 94732, 94726, 78192, 104636, 95088, 78136, 104606, 95032, 113054, 95004, 78094, 94990, 69820,
					78268, 69790, 95164, 78238, 95134, 94560, 112824, 121950, 94512, 112796, 94488, 112782, 94476, 94470, 78008, 104542,
					94648, 77980, 94620, 77966, 94606, 69726, 78046, 94686, 94384, 112732, 94360, 112718, 94348, 94342, 77916, 94428,
					77902, 94414, 94296, 112686, 94284, 94278, 77870, 94318, 94252, 94246, 68336, 99708, 68216, 99646, 68156, 68126,
					68476, 68414, 127162, 123258, 115450, 99834, 72416, 101752, 116414, 72304, 101692, 72248, 101662, 72220, 72206, 67960,
					99518, 72568, 67900, 72508, 67870, 72478, 68030, 72638, 80576, 105840, 118460, 80480, 105784, 118430, 80432, 105756,
					80408, 105742, 80396, 80390, 72048, 101564, 80752, 71992, 101534, 80696, 71964, 80668, 71950, 80654, 67772, 72124,
					67742, 80828, 72094, 80798, 114016, 122552, 126814, 96832, 113968, 122524, 96800, 113944, 122510, 96784, 113932, 96776,
					113926, 96772, 80224, 105656, 118366, 97120, 80176, 105628, 97072, 114076, 105614, 97048, 80140, 97036, 80134, 97030,
					71864, 101470, 80312, 71836, 97208, 80284, 71822, 97180, 80270, 97166, 67678, 71902, 80350, 97246, 96576, 113840,
					122460, 96544, 113816, 122446, 96528, 113804, 96520, 113798, 96516, 96514, 80048, 105564, 96688, 80024, 105550, 96664,
					113870, 96652, 80006, 96646, 71772, 80092, 71758, 96732, 80078, 96718, 96416, 113752, 122414, 96400, 113740, 96392,
					113734, 96388, 96386, 79960, 105518, 96472, 79948, 96460, 79942, 96454, 71726, 79982, 96494, 96336, 113708, 96328,
					113702, 96324, 96322, 79916, 96364, 79910, 96358, 96296, 113686, 96292, 96290, 79894, 96310, 66936, 99006, 66876,
					66846, 67006, 68976, 100028, 68920, 99998, 68892, 68878, 66748, 69052, 66718, 69022, 73056, 102072, 116574, 73008,
					102044, 72984, 102030, 72972, 72966, 68792, 99934, 73144, 68764, 73116, 68750, 73102, 66654, 68830, 73182, 81216,
					106160, 118620, 81184, 106136, 118606, 81168, 106124, 81160, 106118, 81156, 81154, 72880, 101980, 81328, 72856, 101966,
					81304, 106190, 81292, 72838, 81286, 68700, 72924, 68686, 81372, 72910, 81358, 114336, 122712, 126894, 114320, 122700,
					114312, 122694, 114308, 114306, 81056, 106072, 118574, 97696, 81040, 106060, 97680, 114380, 106054, 97672, 81028, 97668,
					81026, 97666, 72792, 101934, 81112, 72780, 97752, 81100, 72774, 97740, 81094, 97734, 68654, 72814, 81134, 97774,
					114256, 122668, 114248, 122662, 114244, 114242, 80976, 106028, 97488, 80968, 106022, 97480, 114278, 97476, 80962, 97474,
					72748, 81004, 72742, 97516, 80998, 97510, 114216, 122646, 114212, 114210, 80936, 106006, 97384, 80932, 97380, 80930,
					97378, 72726, 80950, 97398, 114196, 114194, 80916, 97332, 80914, 97330, 66236, 66206, 67256, 99166, 67228, 67214,
					66142, 67294, 69296, 100188, 69272, 100174, 69260, 69254, 67164, 69340, 67150, 69326, 73376, 102232, 116654, 73360,
					102220, 73352, 102214, 73348, 73346, 69208, 100142, 73432, 102254, 73420, 69190, 73414, 67118, 69230, 73454, 106320,
					118700, 106312, 118694, 106308, 106306, 73296, 102188, 81616, 106348, 102182, 81608, 73284, 81604, 73282, 81602, 69164,
					73324, 69158, 81644, 73318, 81638, 122792, 126934, 122788, 122786, 106280, 118678, 114536, 106276, 114532, 106274, 114530,
					73256, 102166, 81512, 73252, 98024, 81508, 73250, 98020, 81506, 98018, 69142, 73270, 81526, 98038, 122772, 122770,
					106260, 114484, 106258, 114482, 73236, 81460, 73234, 97908, 81458, 97906, 122762, 106250, 114458, 73226, 81434, 97850,
					66396, 66382, 67416, 99246, 67404, 67398, 66350, 67438, 69456, 100268, 69448, 100262, 69444, 69442, 67372, 69484,
					67366, 69478, 102312, 116694, 102308, 102306, 69416, 100246, 73576, 102326, 73572, 69410, 73570, 67350, 69430, 73590,
					118740, 118738, 102292, 106420, 102290, 106418, 69396, 73524, 69394, 81780, 73522, 81778, 118730, 102282, 106394, 69386,
					73498, 81722, 66476, 66470, 67496, 99286, 67492, 67490, 66454, 67510, 100308, 100306, 67476, 69556, 67474, 69554,
					116714
				}
			};
		}

		/// <summary>
		/// Disposes the container, the cached bitmap and the scaled caption fonts the control
		/// created; the fonts passed in through CaptionFontAbove and CaptionFontBelow are not
		/// disposed here, and any exception while disposing is ignored.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				try
				{
					if (bmpPicture != null)
					{
						bmpPicture.Dispose();
					}
					if (actualCaptionFontAbove != null)
					{
						actualCaptionFontAbove.Dispose();
					}
					if (actualCaptionFontBelow != null)
					{
						actualCaptionFontBelow.Dispose();
					}
				}
				catch
				{
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only creates the container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Specifies whether or not the current images are valid or not (used internally to invalidate all Images)
		/// </summary>
		[System.ComponentModel.Description("Specifies whether or not the current images are valid or not (used internally to invalidate all Images)")]
		private bool imagesValid
		{
			get
			{
				// True only when all three cache flags are set; a false from any of them means
				// some image has to be rebuilt.
				return bPictureValid && bIndependentEMFValid && bBMPPictureValid;
			}
			set
			{
				// Setting writes the same value to all three flags, so one property change
				// invalidates every cached form at once.
				bPictureValid = value;
				bIndependentEMFValid = value;
				bBMPPictureValid = value;
				// Only invalidation repaints, and only while the control is visible and not marked
				// invisible; marking the images valid never calls Refresh.
				if (value == false && Visible && !(invisibleInstance))
				{
					Refresh();
				}
			}
		}
		/// <summary>
		/// Only BMPPicture reads bBMPPictureValid on its own; the other two flags are read only
		/// through imagesValid.
		/// </summary>
		private bool bIndependentEMFValid;
		private bool bPictureValid;
		private bool bBMPPictureValid;
		/// <summary>
		/// Scaled copies of the caption fonts built by SetCaptionFont for the current resolution;
		/// the control owns them and disposes them when they are rebuilt and in Dispose.
		/// </summary>
		private System.Drawing.Font actualCaptionFontAbove;
		private System.Drawing.Font actualCaptionFontBelow;

		/// <summary>
		/// Measured caption heights in pixels, 0 when a caption is empty; PaintPDF417 adds them to
		/// the symbol height, and the caption drawing methods use them as rectangle heights.
		/// </summary>
		private float CaptionTextFontHeightAbove;
		private float CaptionTextFontHeightBelow; //used to keep track of space for a text caption, if any
		/// <summary>
		/// Caption gaps in whole pixels, never below 1.
		/// </summary>
		private float captionTopSpacePixels;
		private float captionBottomSpacePixels;

		/// <summary>
		/// Set by PaintPDF417 from modules, rows, margins and captions, or by DrawErrorText to the
		/// message area; caption alignment and CreateBitmap read it afterward.
		/// </summary>
		private System.Drawing.SizeF BarcodeHeightWidth; //this is the height/width of the bar code, including the caption and addins

		/// <summary>
		/// Raw user data; applyTilde reads it and writes the expanded result to UserDataEncoded,
		/// leaving it unchanged.
		/// </summary>
		private System.Text.StringBuilder UserData; //user defined data to encode in the barcode
		private bool processTilde;
		private bool autoSize;
		private System.Drawing.Bitmap bmpPicture;

		/// <summary>
		/// Data to be encoded in the PDF417 barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Data to be encoded in the PDF417 barcode.")]
		[System.ComponentModel.BindableAttribute(true)]
		public virtual string DataToEncode
		{
			get
			{
				return UserData.ToString();
			}
			// A null value throws from value.ToString() before anything is changed.
			set
			{
				UserData = null;
				int iCount = value.ToString().Length;
				UserData = new StringBuilder(iCount);
				UserData.Append(value.ToString());
				// While doPaint is false the new data is only stored; no repaint or bitmap rebuild
				// is requested.
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Determines if data after the tilde character should be interpreted as an ASCII code.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Determines if data after the tilde character should be interpreted as an ASCII code.")]
		public virtual bool ApplyTilde
		{
			get
			{
				return processTilde;
			}
			set
			{
				processTilde = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// "Determines if the control is auto-sized to fit the bar code image exactly (no margin)."
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Fit painting area with equal margin on all sides of the bar code.")]
		public bool FitControlToBarcode
		{
			// Read by OnPaint: when true, each paint ends with SizeControlArea, which sets
			// ClientSize to the symbol plus margins and captions.
			get
			{
				return autoSize;
			}
			set
			{
				autoSize = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private bool isDemo = false; //only set this value inside the class

		/// <summary>
		/// Determines if the control is a demo or licensed version (Read-Only)
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Determines if the control is a demo or licensed version (Read-Only)")]
		public bool IsDemo
		{
			get
			{
				return isDemo;
			}
		}

		/// <summary>
		/// Control generated Windows Bitmap type image representing the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Control generated Windows Bitmap type image representing the barcode.")]
		public System.Drawing.Bitmap BMPPicture
		{
			// Rebuilds only when the cached bitmap is marked invalid or missing, disposing the
			// previous one first. The returned bitmap stays owned by the control, so a caller that
			// keeps it past a property change or past Dispose holds a disposed image.
			get
			{
				if ((!bBMPPictureValid || bmpPicture == null))
				{
					if (bmpPicture != null)
					{
						((System.Drawing.Image) bmpPicture).Dispose();
					}
					bmpPicture = null;
					CreateBitmap();
					bBMPPictureValid = true;
				}
				return bmpPicture;
			}
		}

		private float leftMarginCM;

		/// <summary>
		/// The margin between the left of the drawing area and the begining of the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The margin between the left of the drawing area and the begining of the barcode.")]
		public virtual string LeftMarginCM
		{
			get
			{
				return this.leftMarginCM.ToString("0.000", (IFormatProvider) us);
			}
			set
			{
				// Parsing uses the en-US culture; text that fails to parse sets 0.1 cm rather than
				// keeping the previous margin, and negative numbers are accepted as given.
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					this.leftMarginCM = Convert.ToSingle(fltVal);
				}
				catch (Exception)
				{
					this.leftMarginCM = 0.1F;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private float topMarginCM;

		/// <summary>
		/// The margin between the top of the painting area and the top of the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The margin between the top of the painting area and the top of the barcode.")]
		public virtual string TopMarginCM
		{
			get
			{
				return this.topMarginCM.ToString("0.000", (IFormatProvider) us);
			}
			set
			{
				// Same parsing rules as LeftMarginCM: unparsable text gives 0.1 cm.
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					this.topMarginCM = Convert.ToSingle(fltVal);
				}
				catch (Exception)
				{
					this.topMarginCM = 0.1F;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Resolution in DPI for CalculateSizes and SetCaptionFont. OnPaint replaces it with
		/// SCREEN_DPI while it draws, so a custom value only changes the scale of BMPPicture.
		/// </summary>
		private float resolution;

		/// <summary>
		/// Determines the specific resolution, in DPI, to use when displaying the the bar code.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Determines the specific resolution, in DPI, to use when displaying the the bar code.")]
		public int ResolutionCustomDPI
		{
			get
			{
				return (int) this.resolution;
			}
			// In Screen mode the new value is ignored and the current resolution is only truncated
			// to a whole number; only Custom mode stores it. Because the Resolution setter resets
			// the DPI to 96, set Resolution to Custom first and this value second.
			set
			{
				float thisResolution = this.resolution;
				if ((int) this.UserResolution == (int) Resolutions.Screen)
				{
					this.resolution = (int) thisResolution;
				}
				else if (this.UserResolution == Resolutions.Custom)
				{
					this.resolution = value;
				}
				if (doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private PDF417Barcode.Resolutions UserResolution;

		/// <summary>
		/// Determines what value to use for resolution.  Display = Display Resolution, Custom = Setting in CustomResolutionDPI property
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Determines what value to use for resolution.  Display = Display Resolution, Custom = Setting in CustomResolutionDPI property")]
		public PDF417Barcode.Resolutions Resolution
		{
			get
			{
				return this.UserResolution;
			}
			// Both modes reset the DPI to SCREEN_DPI, so switching to Custom discards any custom
			// DPI set before.
			set
			{
				this.UserResolution = value;
				if ((int) this.UserResolution == (int) Resolutions.Screen)
				{
					this.resolution = PDF417Barcode.SCREEN_DPI;
				}
				else if (this.UserResolution == Resolutions.Custom)
				{
					this.resolution = PDF417Barcode.SCREEN_DPI;
				}
				if (doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private float xDimensionCM;

		/// <summary>
		/// The width of the bars in the bar code.  This is commonly called the X dimension.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The width of the bars in the bar code.  This is commonly called the X dimension.")]
		public string XDimensionCM
		{
			get
			{
				string SaveValue = xDimensionCM.ToString("0.0000", (IFormatProvider) us);
				return SaveValue;
			}
			set
			{
				// The old value is kept as a four-decimal string so bad input can be rolled back
				// to it.
				string SaveValue = xDimensionCM.ToString("0.0000", (IFormatProvider) us);
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					// "0.05" is accepted and gives 0.05 cm and about 19.685 mils; "0", negative
					// numbers or text that fails to parse restore the previous width.
					if (fltVal >= 0.0001)
					{
						this.xDimensionCM = Convert.ToSingle(fltVal);
						this.X_Dimension_Mils = Convert.ToSingle(fltVal) / 0.00254F;
					}
					else
					{
						this.xDimensionCM = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
						this.X_Dimension_Mils = this.xDimensionCM / 0.00254F;
					}
				}
				catch (Exception)
				{
					this.xDimensionCM = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
					this.X_Dimension_Mils = this.xDimensionCM / 0.00254F;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private float X_Dimension_Mils;

		/// <summary>
		/// The mils measured equivalent of XDimensionCM.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The mils measured equivalent of XDimensionCM.")]
		public string XDimensionMILS
		{
			get
			{
				string SaveValue = X_Dimension_Mils.ToString("0.0000", (IFormatProvider) us);
				return SaveValue;
			}
			set
			{
				// No catch surrounds this parse, so unparsable text throws to the caller instead
				// of being rolled back as in XDimensionCM.
				double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
				//simulate dimension mils rounding to 1 decimal so this value is consistent with that proerty
				string SaveValue = X_Dimension_Mils.ToString("0.0", (IFormatProvider) us);
				// "10" gives 10 mils and 0.0254 cm; a value below 1 restores the previous width
				// rounded to one decimal, so 11.811 mils becomes 11.8.
				if (fltVal >= 1)
				{
					this.X_Dimension_Mils = Convert.ToSingle(fltVal);
					this.xDimensionCM = Convert.ToSingle(fltVal) * 0.00254F;
				}
				else
				{
					this.X_Dimension_Mils = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
					this.xDimensionCM = this.X_Dimension_Mils * 0.00254F;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private double xToyRatio;

		/// <summary>
		/// The multiple of the XDimensionCM to produce the height of the cells that make up the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The multiple of the XDimensionCM to produce the height of the cells that make up the barcode.")]
		public virtual double XtoYRatio
		{
			get
			{
				return this.xToyRatio;
			}
			set
			{
				try
				{
					// Values are clamped to 0.2..10, e.g. 0.1 becomes 0.2 and 15 becomes 10;
					// CalculateSizes multiplies the module width by this to get the row height.
					if (value < 0.2)
					{
						value = 0.2D;
					}
					if (value > 10.0D)
					{
						value = 10.0D;
					}
					this.xToyRatio = value;
				}
				catch
				{
					this.xToyRatio = 2.0D;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private bool truncated; //wether the pdf417 is truncated or not

		/// <summary>
		/// A truncated PDF417 symbol is more area efficient than normal PDF417. By selecting this option, the right hand side of the PDF417 is removed or truncated. This option should only be used in clean environments because zit is less immune to damage. 
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("A truncated PDF417 symbol is more area efficient than normal PDF417. By selecting this option, the right hand side of the PDF417 is removed or truncated. This option should only be used in clean environments because zit is less immune to damage. ")]
		public virtual bool Truncated
		{
			get
			{
				return truncated;
			}
			// When true, PaintPDF417 ends every row with a single one-module bar and space instead
			// of the right row indicator and the stop pattern.
			set
			{
				truncated = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// 0 lets the row count follow the data; any other value is a minimum, because the
		/// compaction methods use the larger of it and the rows they compute.
		/// </summary>
		private int numberPDF417Rows; //this is the number of rows to generate, must be between 3 and 90 inclusive

		/// <summary>
		/// The number of rows in the PDF417 barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The number of rows in the PDF417 barcode.")]
		public virtual int PDFRows
		{
			get
			{
				return this.numberPDF417Rows;
			}
			set
			{
				int SaveValue = 0;
				try
				{
					SaveValue = this.numberPDF417Rows;
					// Values outside 0..90 are ignored and the old count kept. Since computed rows
					// are never fewer than 3 and the larger count wins, 1 and 2 behave like 0.
					if (value > 90 || value < 0)
					{
						this.numberPDF417Rows = SaveValue;
					}
					else
					{
						this.numberPDF417Rows = value;
					}
				}
				catch (Exception)
				{
					this.numberPDF417Rows = SaveValue;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// 0 means CalculateNumberOfColumns picks the count from the data length on each encode.
		/// </summary>
		private int numberPDF417Columns; //this is the number of columns to generate, must be between 1 and 30 inclusive

		/// <summary>
		/// The number of columns in the PDF417 barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The number of columns in the PDF417 barcode.")]
		public virtual int PDFColumns
		{
			get
			{
				return this.numberPDF417Columns;
			}
			set
			{
				int SaveValue = 0;
				try
				{
					SaveValue = this.numberPDF417Columns;
					// Values outside 0..30 are ignored and the old count kept.
					if (value > 30 || value < 0)
					{
						this.numberPDF417Columns = SaveValue;
					}
					else
					{
						this.numberPDF417Columns = value;
					}
				}
				catch (Exception)
				{
					this.numberPDF417Columns = SaveValue;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// 0 means CalculateECLevelAuto picks a level of 2 to 5 from the data length; the codeword
		/// count for level L is 2^(L+1).
		/// </summary>
		private int PDF_ECLevel; //instance variable to keep track of the error correction level to use

		//rc_level is a value between 0 and 8 that determins how much Error Correction is built into the PDF417 symbol
		/// <summary>
		/// The level of error correction used to create the barcode.  This may be between 0 and 8
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The level of error correction used to create the barcode.  This may be between 0 and 8")]
		public virtual int PDFErrorCorrectionLevel
		{
			get
			{
				return this.PDF_ECLevel;
			}
			set
			{
				try
				{
					int SaveValue = this.PDF_ECLevel;
					// Values outside 0..8 are ignored and the old level kept. Because 0 triggers
					// the automatic choice, PaintPDF417 never encodes at level 0.
					if (value > 8 || value < 0)
					{
						this.PDF_ECLevel = SaveValue;
					}
					else
					{
						this.PDF_ECLevel = value;
					}
				}
				catch (Exception)
				{
					this.PDF_ECLevel = 5;
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Chooses between the text and the byte compaction branch of PaintPDF417.
		/// </summary>
		private PDF417Barcode.PDF417Modes PDF417Mode; //0 = text, 1 = binary

		/// <summary>
		/// The mode of compaction for the PDF417 barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The mode of compaction for the PDF417 barcode.")]
		public virtual PDF417Barcode.PDF417Modes PDFMode
		{
			get
			{
				return this.PDF417Mode;
			}
			set
			{
				this.PDF417Mode = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// An empty string means no caption: SetCaptionFont gives it height 0 and PaintPDF417
		/// neither reserves space for it nor draws it.
		/// </summary>
		private string captionAbove;

		/// <summary>
		/// The caption placed above the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The caption placed above the barcode.")]
		public string CaptionAbove
		{
			get
			{
				return this.captionAbove;
			}
			set
			{
				this.captionAbove = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private string captionBelow;

		/// <summary>
		/// The caption placed below the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The caption placed below the barcode.")]
		public string CaptionBelow
		{
			get
			{
				return this.captionBelow;
			}
			set
			{
				this.captionBelow = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// SetCaptionFont reads only the Name, Size and Style of this font to build a scaled copy;
		/// the font itself is not drawn with or disposed by the control.
		/// </summary>
		private System.Drawing.Font captionFontAbove;

		/// <summary>
		/// The font of the caption above the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The font of the caption above the barcode.")]
		public System.Drawing.Font CaptionFontAbove
		{
			get
			{
				return this.captionFontAbove;
			}
			set
			{
				this.captionFontAbove = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private System.Drawing.Font captionFontBelow;

		/// <summary>
		/// The font of the caption below the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The font of the caption below the barcode.")]
		public System.Drawing.Font CaptionFontBelow
		{
			get
			{
				return this.captionFontBelow;
			}
			set
			{
				this.captionFontBelow = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private float captionTopSpace;

		/// <summary>
		/// The amount of space, in CM, between the bottom of the top caption and the top of the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
		public string CaptionTopSpace
		{
			get
			{
				string SaveValue = this.captionTopSpace.ToString("0.00", (IFormatProvider) us);
				return SaveValue;
			}
			set
			{
				// The old gap is kept as a two-decimal string so rejected input can be rolled back
				// to it.
				string SaveValue = this.captionTopSpace.ToString("0.00", (IFormatProvider) us);
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					// "0.5" is stored; exactly 0 becomes 0.01; values above 3, negative values
					// between, and unparsable text restore the previous gap.
					if (fltVal >= 0.01 && fltVal <= 3.0D)
					{
						this.captionTopSpace = Convert.ToSingle(fltVal);
					}
					else if (fltVal == 0.0D)
					{
						this.captionTopSpace = 0.01F;
					}
					else
					{
						this.captionTopSpace = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
					}
				}
				catch
				{
					this.captionTopSpace = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private float captionBottomSpace;

		/// <summary>
		/// The amount of space, in CM, between the bottom of the barcode or HR Text and the top of the bottom caption.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The amount of space, in CM, between the bottom of the barcode or HR Text and the top of the bottom caption.")]
		public string CaptionBottomSpace
		{
			get
			{
				string SaveValue = this.captionBottomSpace.ToString("0.00", (IFormatProvider) us);
				return SaveValue;
			}
			set
			{
				string SaveValue = this.captionBottomSpace.ToString("0.00", (IFormatProvider) us);
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					// Same rules as CaptionTopSpace: 0.01..3 stored, 0 becomes 0.01, anything else
					// keeps the old gap.
					if (fltVal >= 0.01 && fltVal <= 3.0D)
					{
						this.captionBottomSpace = Convert.ToSingle(fltVal);
					}
					else if (fltVal == 0.0D)
					{
						this.captionBottomSpace = 0.01F;
					}
					else
					{
						this.captionBottomSpace = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
					}
				}
				catch
				{
					this.captionBottomSpace = Convert.ToSingle(System.Convert.ToDouble(SaveValue, (IFormatProvider) us));
				}
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private System.Drawing.Color captionTopColor;

		/// <summary>
		/// The font color of the caption above the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The font color of the caption above the barcode.")]
		public System.Drawing.Color CaptionTopColor
		{
			get
			{
				return captionTopColor;
			}
			set
			{
				captionTopColor = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private System.Drawing.Color captionBottomColor;

		/// <summary>
		/// The font color of the caption below the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The font color of the caption below the barcode.")]
		public System.Drawing.Color CaptionBottomColor
		{
			get
			{
				return captionBottomColor;
			}
			set
			{
				captionBottomColor = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Inside this class StringAlignment names the nested enum at the end of the file, not
		/// System.Drawing.StringAlignment.
		/// </summary>
		private PDF417Barcode.StringAlignment captionTopAlignment;

		/// <summary>
		/// The alignment of the text of the caption below the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The alignment of the text of the caption below the barcode.")]
		public PDF417Barcode.StringAlignment CaptionBottomAlignment
		{
			get
			{
				return captionBottomAlignment;
			}
			set
			{
				captionBottomAlignment = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		private PDF417Barcode.StringAlignment captionBottomAlignment;

		/// <summary>
		/// The alignment of the text of the caption above the barcode.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The alignment of the text of the caption above the barcode.")]
		public PDF417Barcode.StringAlignment CaptionTopAlignment
		{
			get
			{
				return captionTopAlignment;
			}
			set
			{
				captionTopAlignment = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Gate used by every setter: while false, property changes are stored without invalidating
		/// the images.
		/// </summary>
		private bool doPaint;

		/// <summary>
		/// Deterimines if images and UI should be updated on each property set or only once this property is set to true.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Deterimines if images and UI should be updated on each property set or only once this property is set to true.")]
		private bool DoPaint
		{
			get
			{
				return this.doPaint;
			}
			set
			{
				// Setting it back to true invalidates once, so several changes made while it was
				// false show up in one repaint.
				this.doPaint = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

		/// <summary>
		/// Linear search that returns the index of the first row whose character matches, or -1
		/// when none does; with textCodes that means sub-mode A wins over B, C and D.
		/// </summary>
		protected internal virtual int findChar(string[][] table, string c)
		{
			for (int I = 0; I < table.Length; I++)
			{
				if (c.CompareTo(table[I][0]) == 0)
				{
					return I;
				}
			}
			return - 1;
		}

		/// <summary>
		/// The resolution is swapped to SCREEN_DPI only for the screen paint and put back
		/// afterward, so a custom DPI keeps applying to BMPPicture.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			float SaveResolution = this.resolution;
			this.resolution = PDF417Barcode.SCREEN_DPI;
			this.PaintEntryPoint(grfx, this.autoSize, true);
			this.resolution = SaveResolution;
		}

		/// <summary>
		/// The order of steps matters: the data must be built before PaintPDF417 encodes it,
		/// SetCaptionFont must measure the captions before PaintPDF417 uses their heights, the
		/// cursor must sit at the margins before the first row, and SizeControlArea reads the
		/// cursor that PaintPDF417 leaves behind.
		/// </summary>
		private void PaintEntryPoint(Graphics grfx, bool ImplementAutoSize, bool ImageRotate)
		{
			// The capacity is only an initial size; the builder grows as needed.
			UserDataEncoded = new StringBuilder(2400);
			// Cleared on every pass so the retry loops in PaintPDF417 react only to errors from
			// this pass.
			errorDescription = "";

			if (isDemo)  //if it is a demo version of the control, always put "DEMO" in front of the data
			{
				UserDataEncoded.Append("DEMO");
				UserDataEncoded.Append('\n'); //0x000A
				UserDataEncoded.Append('\r'); //0x000D
			}

			if (processTilde)
			{
				// applyTilde appends after any demo prefix already in the builder.
				applyTilde(UserDataEncoded);
			}
			else
			{ //if not process tilde, append userdata to useredata encoded
				UserDataEncoded.Append(UserData.ToString());
			}

			// Pixel sizes are recomputed every pass because OnPaint and CreateBitmap may run at
			// different resolutions.
			CalculateSizes();

			// The caption fonts are made at size / 72 * resolution, as resolution is in DPI here.
			// For a 10 pt caption at 96 DPI this is 10 / 72 * 96, about 13.3.
			SetCaptionFont(grfx, resolution); //make sure the font is set correctly

			// Both cursors start at the margins; PaintPDF417 moves CurrentY below the top caption
			// before drawing rows.
			CurrentX = leftMarginPixels;
			CurrentY = topMarginPixels;

			PaintPDF417(grfx, ImageRotate);
			// The message is drawn after PaintPDF417, which returns without drawing or clearing
			// anything when encoding failed.
			if (errorDescription != "") //draw error text
			{
				this.DrawErrorText(grfx, errorDescription);
			}

			//resize the control to the size of the picture, minus the margins
			if (ImplementAutoSize)
			{
				this.SizeControlArea(grfx);
			}

			UserDataEncoded = null;
		}

		//draw caption top
		private void DrawTopCaption(Graphics grfx)
		{
			// The brush is created with the back color but has its color replaced with the caption
			// color before it draws.
			System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.BackColor);
			float captionLeft = 0.0f;
			// Offsets are measured across BarcodeHeightWidth.Width, which includes both margins;
			// centring a 80-pixel caption over a 200-pixel image puts it at x = 60.
			if (captionTopAlignment == StringAlignment.Center)
			{
				captionLeft = (BarcodeHeightWidth.Width - grfx.MeasureString(this.captionAbove, this.actualCaptionFontAbove).Width) / 2;
			}
			else if ((int) captionTopAlignment == (int) StringAlignment.Left)
			{
				captionLeft = 0.0f;
			}
			else if (captionTopAlignment == StringAlignment.Right)
			{
				captionLeft = BarcodeHeightWidth.Width - grfx.MeasureString(this.captionAbove, this.actualCaptionFontAbove).Width;
			}
			// The caption sits at the top margin; PaintPDF417 then moves CurrentY down by its
			// height plus the top gap.
			System.Drawing.RectangleF captionLayoutRectTop = new System.Drawing.RectangleF(captionLeft, topMarginPixels, BarcodeHeightWidth.Width, CaptionTextFontHeightAbove);
			sb.Color = this.captionTopColor;
			grfx.DrawString(this.captionAbove, this.actualCaptionFontAbove, sb, captionLayoutRectTop);
			sb.Dispose();
			sb = null;
		}

		//draw caption bottom
		private void DrawBottomCaption(Graphics grfx)
		{
			System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.BackColor);
			// CurrentY is the bottom of the last row here, so the caption starts the bottom gap
			// plus one pixel below the symbol.
			float captionTop = CurrentY;
			captionTop += this.captionBottomSpacePixels;
			captionTop += 1;
			float captionLeft = 0.0f;
			if (captionBottomAlignment == StringAlignment.Center)
			{
				captionLeft = (BarcodeHeightWidth.Width - grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Width) / 2;
			}
			else if ((int) captionBottomAlignment == (int) StringAlignment.Left)
			{
				captionLeft = 0.0f;
			}
			else if (captionBottomAlignment == StringAlignment.Right)
			{
				captionLeft = BarcodeHeightWidth.Width - grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Width;
			}
			// The layout rectangle is only as wide as the measured text, so alignment comes
			// entirely from captionLeft.
			System.Drawing.RectangleF captionLayoutRectBottom = new System.Drawing.RectangleF(captionLeft, captionTop, grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Width, CaptionTextFontHeightBelow);
			sb.Color = this.captionBottomColor;
			grfx.DrawString(this.captionBelow, this.actualCaptionFontBelow, sb, captionLayoutRectBottom);
			sb.Dispose();
			sb = null;
		}

		//resize the control to the size of the barcode - used in "autosize" marked property
		private void SizeControlArea(Graphics grfx)
		{
			float BarcodeWidth = 0.0f;
			float BarcodeHeight = 0.0f;
			System.Drawing.Font ErrorFont;
			if (errorDescription == "")
			{
				// CurrentX is the right edge of the last row, so adding one more margin balances
				// the left one; 120 modules of 1 pixel with 3-pixel margins give CurrentX = 123
				// and a width of 126.
				BarcodeWidth = CurrentX + leftMarginPixels ;
				BarcodeHeight = topMarginPixels;
				// CurrentY already includes the top margin, top caption and all rows, so adding
				// the margin again mirrors it at the bottom.
				BarcodeHeight += CurrentY;
				if (captionBelow != "")
				{
					BarcodeHeight += CaptionTextFontHeightBelow + captionBottomSpacePixels;
				}
			}
			else //draw error text
			{
				// Matches the rectangle DrawErrorText uses: half the one-line text width and three
				// lines tall, so the wrapped message fits.
				ErrorFont = new System.Drawing.Font("Arial", 10.0f, this.Font.Style);
				BarcodeWidth = grfx.MeasureString(errorDescription, ErrorFont).Width / 2;
				BarcodeHeight = grfx.MeasureString(errorDescription, ErrorFont).Height * 3;
				ErrorFont.Dispose();
				ErrorFont = null;
			}

			//resize control
			System.Drawing.Size MySize = this.ClientSize;
			// Sizes are truncated to whole pixels when applied to ClientSize.
			MySize.Width = (int) BarcodeWidth;
			MySize.Height = (int) BarcodeHeight;
			this.ClientSize = MySize;

		}

		/// <summary>
		/// Copies UserData one character at a time, turning a tilde followed by three decimal
		/// digits up to 255 into that single character. "A~066C" becomes "ABC"; "~256" and a tilde
		/// with fewer than three characters after it are copied unchanged.
		/// </summary>
		private void applyTilde(StringBuilder UserDataEncoded)
		{

			for (int iCount = 0; iCount <= (UserData.ToString().Length - 1); iCount++)
			{
				// At least four characters from the tilde onward are needed so the three-character
				// Substring that follows stays in range.
				if (((UserData.ToString().Substring(iCount, 1) == "~") && (UserData.ToString().Length - iCount) >= 4))
				{
					//look for ~NNN
					string threeChars = UserData.ToString().Substring(iCount + 1, 3);
					//Must first validate that the next 3 chars are numeric
					bool isNumber = true;
					for (int Index = 0; Index <= (threeChars.Length - 1); Index++)
					{
						if (! (char.IsNumber(threeChars, Index)))
						{
							isNumber = false;
						}
					}
					//if 3 next chars are numbers, decode the to ASCII
					if (isNumber == true)
					{
						int iAsciiCode = Convert.ToInt32(threeChars);
						// Codes above 255 keep the tilde as a plain character; the digits are then
						// copied one by one on later passes of the loop.
						if (iAsciiCode <= 255)
						{
							UserDataEncoded.Append(((char) iAsciiCode).ToString());
							// Adding 3 here plus the loop increment moves past the tilde and all
							// three digits.
							iCount += 3;
						}
						else
						{
							UserDataEncoded.Append(UserData.ToString().Substring(iCount, 1));
						}
					}
					else //no number group after tilde, just interpret as normal
					{
						UserDataEncoded.Append(UserData.ToString().Substring(iCount, 1));
					}
				}
				//if no tilde then simply assign the character
				else
				{
					UserDataEncoded.Append(UserData.ToString().Substring(iCount, 1));
				}
			}
		}

		/// <summary>
		/// Calculates the bar width of the bar code image
		/// </summary>
		protected internal virtual void CalculateSizes()
		{
			// Pixels per module are truncated: 0.03 cm at 96 DPI is 0.03 * 37.8 = 1.13, giving 1
			// pixel, and at 300 DPI 3.54 gives 3 pixels.
			if (this.xDimensionCM != 0)
			{
				this.narrowBarPixels = (int) (this.xDimensionCM * (this.resolution / 2.54F));
			}
			if (this.xDimensionCM != 0)
			{
				this.wideBarPixels = (int) (this.xDimensionCM * (this.resolution / 2.54F));
			}
			// Very small widths would truncate to 0, so the module width is held at 1 pixel or
			// more.
			if (narrowBarPixels <= 0)
			{
				this.narrowBarPixels = 1;
			}

			// With 1-pixel modules and the default ratio 2.0, each row is 2 pixels high; a result
			// of 0 is raised to 1.
			this.barHeightPixels = (int) (this.narrowBarPixels * this.xToyRatio); //bar height is a ratio of the bar width
			if (this.barHeightPixels == 0)
			{
				this.barHeightPixels = 1;
			}

			if (this.wideBarPixels <= 1)
			{
				this.wideBarPixels = 2;
			}

			// 0.1 cm margins give 3 pixels at 96 DPI.
			this.topMarginPixels = (int) (this.topMarginCM * (this.resolution / 2.54F));
			this.leftMarginPixels = (int) (this.leftMarginCM * (this.resolution / 2.54F));

			// Caption gaps are held at 1 pixel or more, whatever the DPI.
			this.captionTopSpacePixels = (int) (this.captionTopSpace * (this.resolution / 2.54F));
			if (this.captionTopSpacePixels < 1)
			{
				this.captionTopSpacePixels = 1;
			}
			this.captionBottomSpacePixels = (int) (this.captionBottomSpace * (this.resolution / 2.54F));
			if (this.captionBottomSpacePixels < 1)
			{
				this.captionBottomSpacePixels = 1;
			}
		}

		/// <summary>
		/// Renders in two passes: a first pass on a scratch surface only to learn the final size,
		/// then a real paint onto a bitmap of exactly that size.
		/// </summary>
		private void CreateBitmap()
		{
			System.Drawing.Graphics g = null;

			//paint once on a temporary bitmap so the size of the picture is known
			UserDataEncoded = new StringBuilder(2400);
			// The 3000 by 3000 bitmap exists only to supply a Graphics for measuring captions; it
			// is disposed right after.
			System.Drawing.Bitmap tmpBitmap = new System.Drawing.Bitmap(3000, 3000);

			g = System.Drawing.Graphics.FromImage(tmpBitmap);

			// With privDoPaint false, PaintPDF417 works out BarcodeHeightWidth and builds a font
			// string that is thrown away, drawing no bars or captions.
			privDoPaint = false;
			PaintEntryPoint(g, false, false);
			privDoPaint = true;

			g.Dispose();
			g = null;
			tmpBitmap.Dispose();
			tmpBitmap = null;

			// The bitmap takes the truncated size left by the first pass, either the symbol size
			// or the error message area.
			this.bmpPicture = new System.Drawing.Bitmap((int) BarcodeHeightWidth.Width, (int) BarcodeHeightWidth.Height);

			g = System.Drawing.Graphics.FromImage(this.bmpPicture);
			// This clear also covers a Transparent back color, for which PaintPDF417 skips its own
			// clear.
			g.Clear(this.BackColor);
			PaintEntryPoint(g, false, false);
			g.Dispose();
			g = null;
		}

		/// <summary>
		/// This method paints the PDF417 bar code symbol, or returns the font string
		/// of the symbol when painting is turned off.
		/// </summary>
		protected internal virtual string PaintPDF417(System.Drawing.Graphics g, bool ImageRotate)
		{
			// Encodes UserDataEncoded and then either draws the rows on g or, with privDoPaint
			// false, returns the font string; when no codewords can be built it returns "" without
			// drawing anything.
			int[] codeWords = null;
			bool iReset = false;
			bool iReset2 = false;
			// Remembers whether the level and the column count were 0 on entry, so they can be set
			// back to 0 at the end and chosen again for the next data.
			if (PDF_ECLevel == 0)
			{
				iReset = true;
			}
			if (numberPDF417Columns == 0)
			{
				iReset2 = true;
			}
			//binary compact mode 
			if (PDF417Mode == PDF417Modes.Binary)
			{
				bool bCheckSymbol = false;
				// Each pass converts the first iSymbolLength characters; when compaction returns
				// null without an error message, one character is dropped from the end and the
				// pass repeats.
				int iSymbolLength = UserDataEncoded.ToString().Length;
				do
				{
					byte[] tByteUserData = new byte[iSymbolLength];
					char[] strChars = UserDataEncoded.ToString().ToCharArray();
					for (int Index = 0; Index < iSymbolLength; Index++)
					{
						// map Unicode characters to their Windows-1252 byte values

						if (strChars[Index] == 8364)
						{ // Euro Symbol
							tByteUserData[Index] = 128;
						}
						else if (strChars[Index] == 8218)
						{
							tByteUserData[Index] = 130;
						}
						else if (strChars[Index] == 402)
						{
							tByteUserData[Index] = 131;
						}
						else if (strChars[Index] == 8222)
						{
							tByteUserData[Index] = 132;
						}
						else if (strChars[Index] == 8230)
						{
							tByteUserData[Index] = 133;
						}
						else if (strChars[Index] == 8224)
						{
							tByteUserData[Index] = 134;
						}
						else if (strChars[Index] == 8225)
						{
							tByteUserData[Index] = 135;
						}
						else if (strChars[Index] == 710)
						{
							tByteUserData[Index] = 136;
						}
						else if (strChars[Index] == 8240)
						{
							tByteUserData[Index] = 137;
						}
						else if (strChars[Index] == 352)
						{
							tByteUserData[Index] = 138;
						}
						else if (strChars[Index] == 8249)
						{
							tByteUserData[Index] = 139;
						}
						else if (strChars[Index] == 338)
						{
							tByteUserData[Index] = 140;
						}
						else if (strChars[Index] == 381)
						{
							tByteUserData[Index] = 142;
						}
						else if (strChars[Index] == 8216)
						{
							tByteUserData[Index] = 145;
						}
						else if (strChars[Index] == 8217)
						{
							tByteUserData[Index] = 146;
						}
						else if (strChars[Index] == 8220)
						{
							tByteUserData[Index] = 147;
						}
						else if (strChars[Index] == 8221)
						{
							tByteUserData[Index] = 148;
						}
						else if (strChars[Index] == 8226)
						{
							tByteUserData[Index] = 149;
						}
						else if (strChars[Index] == 8211)
						{
							tByteUserData[Index] = 150;
						}
						else if (strChars[Index] == 8212)
						{
							tByteUserData[Index] = 151;
						}
						else if (strChars[Index] == 732)
						{
							tByteUserData[Index] = 152;
						}
						else if (strChars[Index] == 8482)
						{
							tByteUserData[Index] = 153;
						}
						else if (strChars[Index] == 353)
						{
							tByteUserData[Index] = 154;
						}
						else if (strChars[Index] == 8250)
						{
							tByteUserData[Index] = 155;
						}
						else if (strChars[Index] == 339)
						{
							tByteUserData[Index] = 156;
						}
						else if (strChars[Index] == 382)
						{
							tByteUserData[Index] = 158;
						}
						else if (strChars[Index] == 376)
						{
							tByteUserData[Index] = 159;
						}
						else
						{
							// Characters without an entry above keep only their low 8 bits: 'é'
							// (233) stays 233, while U+0100 becomes 0.
							tByteUserData[Index] = (byte) strChars[Index];
						}
					}
					// Both choices depend on the byte count and must be made before
					// PDF417_Compact_Binary, which reads them; 14 bytes give level 2 and 3
					// columns.
					CalculateECLevelAuto(iSymbolLength); //do this now since we know the # of bytes
					CalculateNumberOfColumns(iSymbolLength); //do this now since we know the # of bytes
					// ToSByteArray turns bytes of 128 and above into negative values, and
					// PDF417_Compact_Binary adds 256 to get them back.
					codeWords = PDF417_Compact_Binary(ToSByteArray(tByteUserData));
					if (codeWords != null)
					{
						bCheckSymbol = true;
					}
					else
					{
						// A null with no message means more than 928 codewords were needed, so
						// shorter data may fit; a message means more than 90 rows, which
						// shortening does not retry, and codeWords stays null.
						if (errorDescription == "")
						{
							iSymbolLength--;
						}
						else
						{
							bCheckSymbol = true;
						}
					}
				} while (!(bCheckSymbol));
			}
			//text compact mode 
			else if (PDF417Mode == PDF417Modes.Text)
			{
				bool bCheckSymbol = false;
				int iSymbolLength = UserDataEncoded.ToString().Length;
				do
				{
					byte[] tByteUserData;
					// Each pass encodes only the first iSymbolLength characters.
					string strData = UserDataEncoded.ToString().Substring(0, iSymbolLength);
					CalculateECLevelAuto(strData.Length); //do this now since we know the # of bytes
					CalculateNumberOfColumns(strData.Length); //do this now since we know the # of bytes
					// Each codeword carries two text values, so at most twice the non-error
					// codewords are tried: level 2 leaves 920 codewords and 1840 characters.
					int MaxByteCount = 928 - (int) System.Math.Pow(2, this.PDF_ECLevel + 1) ;
					if ((iSymbolLength / 2) > MaxByteCount)
					{
						int dataTestingLength = MaxByteCount * 2;
						if (dataTestingLength <= strData.Length)
						{
							strData = UserDataEncoded.ToString().Substring(0, dataTestingLength);
						}
					}
					//convert string to bytes
					tByteUserData = new byte[strData.Length];
					for (int Index = 0; Index < strData.Length; Index++)
					{
						// Casting to byte keeps only the low 8 bits of each character.
						tByteUserData[Index] = (byte) strData[Index];
					}
					codeWords = PDF417_compact_text(ToSByteArray(tByteUserData), numberPDF417Columns);
					if (codeWords != null)
					{
						bCheckSymbol = true;
					}
					else
					{
						// The retry also clears the level and the column count to 0, so the next,
						// shorter pass chooses both again from its own length.
						if (errorDescription == "")
						{
							iSymbolLength--;
							PDF_ECLevel = 0;
							numberPDF417Columns = 0;
						}
						else
						{
							bCheckSymbol = true;
						}
					}
				} while (!(bCheckSymbol));
			}
			// Nothing is drawn and the background is not cleared; PaintEntryPoint then draws any
			// error text.
			if (codeWords == null)
			{
				return "";
			}
			// A Transparent back color skips the clear, and a null Graphics from FontEncoder is
			// skipped too.
			if (BackColor != System.Drawing.Color.Transparent)
			{
				if (g != null)
				{
					g.Clear(BackColor);
				}
			}
			//variable definition section
			int BarcodeWidth = 17 * numberPDF417Columns + 69;
			//this is the width of columns and data columns including start stop and left and right rows
			if (truncated)
			{
				// Applies to the module count used for the image size only.
				BarcodeWidth -= 32; //if truncated then remove the start stop boundry
			}
			// Three columns give 17 * 3 + 69 = 120 modules: start 17, left indicator 17, data 51,
			// right indicator 17 and stop 18. At 1 pixel per module with 3-pixel margins the image
			// is 126 pixels wide.
			BarcodeHeightWidth.Width = BarcodeWidth * narrowBarPixels + (2 * leftMarginPixels);
			// Four rows of 2 pixels with 3-pixel margins give 14 pixels before captions are added.
			BarcodeHeightWidth.Height = (runtimeRows * barHeightPixels) + (2 * topMarginPixels);
			if (captionAbove != "")
			{
				BarcodeHeightWidth.Height += CaptionTextFontHeightAbove + captionTopSpacePixels;
			}
			if (captionBelow != "")
			{
				BarcodeHeightWidth.Height += CaptionTextFontHeightBelow + captionBottomSpacePixels;
			}
			/////draw caption top
			if (captionAbove != "" && privDoPaint)
			{
				// Moving CurrentY past the caption and its gap puts the first row just below the
				// top caption.
				DrawTopCaption(g);
				CurrentY += CaptionTextFontHeightAbove + captionTopSpacePixels;
			}

			////draw barcode itself /////
			int iarrayCounter = 0;
			// Font output: one line of digits for each group of three rows, filled only when
			// privDoPaint is false.
			System.Text.StringBuilder Tagbar = new System.Text.StringBuilder();
			string patternBars = "";
			// Holds the current group of three rows, one entry per module from index 1: 3 marks a
			// bar module and 1 a space. Entries left from an earlier group are ignored when the
			// last group has fewer rows.
			int[, ] tagbarArr = new int[3, 648]; //The largest row will produce 646 values
			int tagbarCounter = 0;
			for (int whichRow = 0; whichRow < runtimeRows; whichRow++)
			{
				// Each row starts again at the left margin; addBarWithHeight moves CurrentX right
				// from there.
				CurrentX = leftMarginPixels;
				// Selects the pattern set in PDF417_BITS for this row, repeating every three rows.
				int PDF417Row = whichRow % 3;  //this should iterate 0, 1, 2, 0, 1, 2...
				// The row indicators carry the row count, the level and the column count; which
				// value goes left or right depends on row % 3. For 10 rows, 3 columns and level 2
				// the values are 3, 6 and 2, so row 0 has 3 on the left and 2 on the right, row 1
				// has 6 and 3, row 2 has 2 and 6, and row 3 adds 30 to get 33.
				int PDF417RowLeftRightIndicator = this.PDF_ECLevel * 3 + ((runtimeRows - 1) % 3);
				int PDF417Cluster = (runtimeRows - 1) / 3;
				// Module positions start at 1 because the output loop reads positions 1 up to
				// tagbarCounter - 1.
				tagbarCounter = 1;
				if (privDoPaint == true)
				{
					// The start pattern goes on every row, including truncated ones.
					paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_START), CurrentY, barHeightPixels); //start pattern
				}
				else
				{
					// A run digit minus 47 is one more than the digit, and the inner loop from 1
					// then repeats it digit times; 4 - color alternates 3 and 1. "81111113" yields
					// eight bar modules, then space, bar, space, bar, space, bar and three spaces:
					// 17 modules.
					int tagbarColor = 3;
					patternBars = "81111113";
					for (int lenVal = 0; lenVal < 8; lenVal++)
					{
						int charactersToRepeat = patternBars[lenVal] - 47;
						for (int jk = 1; jk < charactersToRepeat; jk++)
						{
							tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
							tagbarCounter++;
						}
						tagbarColor = 4 - tagbarColor;
					}
				}
				//end start pattern

				switch (PDF417Row)
				{
					//left row indicator
					case 0:
						if (privDoPaint == true)
						{
							// Row % 3 == 0: the left indicator is 30 * (row / 3) plus (rows - 1) /
							// 3.
							paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417Cluster]), CurrentY, barHeightPixels);
						}
						else
						{
							int tagbarColor = 3;
							patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417Cluster]);
							for (int lenVal = 0; lenVal < 8; lenVal++)
							{
								int charactersToRepeat = patternBars[lenVal] - 47;
								for (int jk = 1; jk < charactersToRepeat; jk++)
								{
									tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
									tagbarCounter++;
								}
								tagbarColor = 4 - tagbarColor;
							}
						}
						break;
					case 1:
						if (privDoPaint == true)
						{
							// Row % 3 == 1: the left indicator is 30 * (row / 3) plus level * 3 +
							// (rows - 1) % 3.
							paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417RowLeftRightIndicator]), CurrentY, barHeightPixels);
						}
						else
						{
							int tagbarColor = 3;
							patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417RowLeftRightIndicator]);
							for (int lenVal = 0; lenVal < 8; lenVal++)
							{
								int charactersToRepeat = patternBars[lenVal] - 47;
								for (int jk = 1; jk < charactersToRepeat; jk++)
								{
									tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
									tagbarCounter++;
								}
								tagbarColor = 4 - tagbarColor;
							}
						}
						break;
					case 2:
						if (privDoPaint == true)
						{
							// Row % 3 == 2: the left indicator is 30 * (row / 3) plus columns - 1.
							paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + numberPDF417Columns - 1]), CurrentY, barHeightPixels);
						}
						else
						{
							int tagbarColor = 3;
							patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + numberPDF417Columns - 1]);
							for (int lenVal = 0; lenVal < 8; lenVal++)
							{
								int charactersToRepeat = patternBars[lenVal] - 47;
								for (int jk = 1; jk < charactersToRepeat; jk++)
								{
									tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
									tagbarCounter++;
								}
								tagbarColor = 4 - tagbarColor;
							}
						}
						break;
				}
				///end left row indicators
				/////print row data
				if (privDoPaint == true)
				{
					// Each row takes the next numberPDF417Columns codewords; iarrayCounter runs
					// over the whole array, which the compaction methods size to exactly rows
					// times columns.
					for (int i = 0; i < this.numberPDF417Columns; i++)
					{
						paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][codeWords[iarrayCounter++]]), CurrentY, barHeightPixels);
					}
				}
				else
				{
					for (int i = 0; i < this.numberPDF417Columns; i++)
					{
						int tagbarColor = 3;
						patternBars = toXSecuence(PDF417_BITS[PDF417Row][codeWords[iarrayCounter++]]);
						for (int lenVal = 0; lenVal < 8; lenVal++)
						{
							int charactersToRepeat = patternBars[lenVal] - 47;
							for (int jk = 1; jk < charactersToRepeat; jk++)
							{
								tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
								tagbarCounter++;
							}
							tagbarColor = 4 - tagbarColor;
						}
					}
				}

				///// end of row data
				if (!(truncated))
				{
					if (privDoPaint == true)
					{
						//finish off wiith the Right Row Indicator and Stop Pattern
						switch (PDF417Row)
						{
							//Right row indicator
							case 0:
								// The right indicators rotate the same three values: row % 3 == 0
								// uses columns - 1, 1 uses (rows - 1) / 3, and 2 uses the level
								// value.
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + numberPDF417Columns - 1]), CurrentY, barHeightPixels);
								break;
							case 1:
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417Cluster]), CurrentY, barHeightPixels);
								break;
							case 2:
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417RowLeftRightIndicator]), CurrentY, barHeightPixels);
								break;
						}
						// The stop pattern has nine runs, 7+1+1+3+1+1+1+2+1 = 18 modules, and so
						// ends on a bar.
						paintCharWithHeight(g, "bwbwbwbwb", "711311121", CurrentY, barHeightPixels);
					}
					else
					{
						int tagbarColor = 3;
						switch (PDF417Row)
						{
							//right row indicator
							case 0:
								patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + numberPDF417Columns - 1]);
								break;
							case 1:
								patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417Cluster]);
								break;
							case 2:
								patternBars = toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417RowLeftRightIndicator]);
								break;
						}
						for (int lenVal = 0; lenVal < 8; lenVal++)
						{
							int charactersToRepeat = patternBars[lenVal] - 47;
							for (int jk = 1; jk < charactersToRepeat; jk++)
							{
								tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
								tagbarCounter++;
							}
							tagbarColor = 4 - tagbarColor;
						}
						tagbarColor = 3;
						patternBars = "711311121";
						for (int lenVal = 0; lenVal < 9; lenVal++)
						{
							int charactersToRepeat = patternBars[lenVal] - 47;
							for (int jk = 1; jk < charactersToRepeat; jk++)
							{
								tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
								tagbarCounter++;
							}
							tagbarColor = 4 - tagbarColor;
						}
					}
				}
				else
				{
					if (privDoPaint == true)
					{
						// A single one-module bar followed by a one-module space closes a
						// truncated row.
						paintCharWithHeight(g, "bw", "11", CurrentY, barHeightPixels);
					}
					else
					{
						int tagbarColor = 3;
						tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
						tagbarCounter++;
						tagbarColor = 4 - tagbarColor;
						tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
						tagbarCounter++;
					}
				}
				// Rows stack directly, each one bar height below the last, with no gap.
				CurrentY += barHeightPixels;


				if (!(privDoPaint))
				{
					// A line is written when a group of three rows is complete or when the last
					// row is reached.
					if (PDF417Row == 2 || whichRow == runtimeRows - 1)
					{
						// Each module becomes one digit: 4 for a bar in the group's first row,
						// plus 2 for the second, plus 1 for the third, with rows past the end of
						// the symbol counted as spaces. Bars in all three rows give "7"; a bar
						// only in the middle row gives "2"; a bar in a lone last row gives "4".
						for (int lenVal = 1; lenVal < tagbarCounter; lenVal++)
						{
							if (tagbarArr[0, lenVal] == 3)
							{
								if (PDF417Row == 0)
								{
									Tagbar.Append("4");
								}
								else if (tagbarArr[1, lenVal] == 3)
								{
									if (PDF417Row == 1)
									{
										Tagbar.Append("6");
									}
									else if (tagbarArr[2, lenVal] == 3)
									{
										Tagbar.Append("7");
									}
									else
									{
										Tagbar.Append("6");
									}
								}
								else if (PDF417Row == 1)
								{
									Tagbar.Append("4");
								}
								else if (tagbarArr[2, lenVal] == 3)
								{
									Tagbar.Append("5");
								}
								else
								{
									Tagbar.Append("4");
								}
							}
							else
							{
								if (PDF417Row == 0)
								{
									Tagbar.Append("0");
								}
								else if (tagbarArr[1, lenVal] == 3)
								{
									if (PDF417Row == 1)
									{
										Tagbar.Append("2");
									}
									else if (tagbarArr[2, lenVal] == 3)
									{
										Tagbar.Append("3");
									}
									else
									{
										Tagbar.Append("2");
									}
								}
								else if (PDF417Row == 1)
								{
									Tagbar.Append("0");
								}
								else if (tagbarArr[2, lenVal] == 3)
								{
									Tagbar.Append("1");
								}
								else
								{
									Tagbar.Append("0");
								}
							}
						}
						// Each group line ends with a space, carriage return and line feed.
						Tagbar.Append(' ');
						Tagbar.Append('\r');
						Tagbar.Append('\n');
					}
				}


			}
			if (!privDoPaint)
			{
				// The font string is closed with a null character.
				Tagbar.Append('\0');
			}

			//////draw caption bottom
			if (captionBelow != "" && privDoPaint)
			{
				// The bottom caption goes below the last row, which is where CurrentY now points.
				DrawBottomCaption(g);
			}

			//Needed so that the input variables are not actually changed.
			if (iReset == true)
			{
				PDF_ECLevel = 0;
			}
			if (iReset2 == true)
			{
				numberPDF417Columns = 0;
			}

			if (!privDoPaint)
			{
				// Only the font mode returns content; drawing mode returns an empty string.
				return Tagbar.ToString();
			}
			else
			{
				return "";
			}
		}


		/// <summary>
		/// Runs only when the column count is 0. Length bands map to counts: under 40 gives 3, 50
		/// gives 5, 250 gives 10, and 800 or more gives 25. The length includes any demo prefix.
		/// </summary>
		private void CalculateNumberOfColumns(int LengthOfData)
		{
			if (this.numberPDF417Columns == 0)
			{
				if (LengthOfData < 40)
				{
					numberPDF417Columns = 3;
				}
				else if (LengthOfData >= 40 && LengthOfData <= 89)
				{
					numberPDF417Columns = 5;
				}
				else if (LengthOfData >= 90 && LengthOfData <= 199)
				{
					numberPDF417Columns = 8;
				}
				else if (LengthOfData >= 200 && LengthOfData <= 299)
				{
					numberPDF417Columns = 10;
				}
				else if (LengthOfData >= 300 && LengthOfData <= 399)
				{
					numberPDF417Columns = 12;
				}
				else if (LengthOfData >= 400 && LengthOfData <= 499)
				{
					numberPDF417Columns = 15;
				}
				else if (LengthOfData >= 500 && LengthOfData <= 599)
				{
					numberPDF417Columns = 18;
				}
				else if (LengthOfData >= 600 && LengthOfData <= 699)
				{
					numberPDF417Columns = 20;
				}
				else if (LengthOfData >= 700 && LengthOfData <= 799)
				{
					numberPDF417Columns = 22;
				}
				else if (LengthOfData >= 800 && LengthOfData <= 899)
				{
					numberPDF417Columns = 25;
				}
				else
				{
					numberPDF417Columns = 25;
				}
			}
		}

		/// <summary>
		/// Runs only when the level is 0: under 80 gives 2, 80 to 220 gives 3, 221 to 600 gives 4,
		/// above 600 gives 5. So 100 characters get level 3 and 16 error correction codewords.
		/// </summary>
		private void CalculateECLevelAuto(int LengthOfData)
		{
			if (PDF_ECLevel != 0)
			{
				return;
			}
			if (LengthOfData < 80)
			{
				PDF_ECLevel = 2;
			}
			else if (LengthOfData > 79 && LengthOfData <= 220)
			{
				PDF_ECLevel = 3;
			}
			else if (LengthOfData > 220 && LengthOfData <= 600)
			{
				PDF_ECLevel = 4;
			}
			else if (LengthOfData > 600)
			{
				PDF_ECLevel = 5;
			}
			return;
		}

		/// <summary>
		/// Byte compaction: a length codeword, a latch, five codewords for each full group of six
		/// bytes, one per remaining byte, 900 pads, then genEC's codewords. For 14 bytes at level 2
		/// and 3 columns: 2 + 10 + 2 + 8 = 22 codewords, rounded up to 8 rows and 24 codewords,
		/// with two pads.
		/// </summary>
		protected internal virtual int[] PDF417_Compact_Binary(sbyte[] sbUserDataBytes)
		{
			int[] data;
			int c, codeCount;
			//Find number of EC Codewords for supplied ECLevel
			c = (int) System.Math.Pow(2, this.PDF_ECLevel + 1);
			codeCount = 0;
			//Calculate total number of codewords required to create the barcode
			codeCount = 2 + (sbUserDataBytes.Length / 6 * 5) + (sbUserDataBytes.Length % 6) + c;
			// Rows are the codeword count divided by columns, rounded up, with at least 3; 22
			// codewords in 3 columns give 8.
			int Rows = codeCount / this.numberPDF417Columns;
			if (codeCount % this.numberPDF417Columns != 0)
			{
				Rows++;
			}
			if (Rows < 3)
			{
				Rows = 3;
			}
			// More than 90 rows sets the message, which makes the retry loop in PaintPDF417 stop
			// instead of shortening.
			if (Rows > 90)
			{
				errorDescription = "PDF417 Properties are invalid.  Increase number of columns or decrease error correction level.";
				return null;
			}
			if (Rows > this.numberPDF417Rows)
			{
				this.runtimeRows = Rows;
			}
			else
			{
				Rows = this.numberPDF417Rows;
				this.runtimeRows = this.numberPDF417Rows;
			}
			// The codeword count grows to fill every cell of the grid, so the rows can be drawn
			// without checking bounds.
			codeCount = Rows * numberPDF417Columns;
			// Null without a message tells PaintPDF417 to drop a byte and try again.
			if (codeCount > 928)
			{
				return null;
			}
			//Create array of correct size
			data = new int[codeCount];

			//First code word in input array is the length of barcode (codeCount - c)
			data[0] = codeCount - c;

			//Second code word in input array is the byte compaction latch
			if (sbUserDataBytes.Length % 6 != 0)
			{
				data[1] = 901;
			}
			else
			{
				data[1] = 924;
			}

			//Translate every 6 bytes to 5 codeWords: Convert from Base 256 to Base 900
			int p = 0;
			int counter = 2;
			// p + 5 < length is true only while six whole bytes remain, so the number of groups is
			// length / 6.
			while ((p + 5) < sbUserDataBytes.Length)
			{
				// Six bytes are at most 256^6, about 2.8e14, which decimal holds exactly.
				decimal bigInt = decimal.Parse("0");
				for (int Index = 0; Index < 6; Index++)
				{
					bigInt = decimal.Multiply(bigInt, decimal.Parse("256"));
					int tempInt = (int) sbUserDataBytes[p++];
					if (tempInt < 0)
					{
						tempInt = 256 + tempInt;
					}
					bigInt = decimal.Add(bigInt, decimal.Parse("" + tempInt));
				}
				for (int j = 0; j < 5; j++)
				{
					// Writing from counter + 4 down puts the most significant base-900 digit
					// first.
					data[counter + 4 - j] = decimal.ToInt32((decimal.Remainder(bigInt, decimal.Parse("900"))));
					bigInt = decimal.Divide(bigInt, decimal.Parse("900"));
				}
				counter += 5;
			}

			//Copy remainder of text bytes, if any
			while (p < sbUserDataBytes.Length)
			{
				data[counter] = sbUserDataBytes[p++];
				//If the data[counter] is a negative value, it needs to be converted to a positive
				if (data[counter] < 0)
				{
					// Bytes 128 to 255 arrive as negative sbytes; adding 256 restores 0..255.
					data[counter] = 256 + data[counter];
				}
				counter++;
			}

			//Any unsed codewords are padded with Pad Code Words
			while (counter < (codeCount - c))
			{
				data[counter++] = 900;
			}

			// genEC writes its codewords from data[counter], which at this point is exactly the
			// end of the array.
			genEC(data, counter);
			return data;
		}

		/// <summary>
		/// This method calculates the EC codewords from our data
		/// </summary>
		protected internal virtual void genEC(int[] data, int len)
		{
			//error correct the data

			int k;
			// c is 2^(level + 1) codewords, matching the length of coef[level].
			int c = (int) System.Math.Pow(2, this.PDF_ECLevel + 1);
			int[] ec = new int[c];
			int t1 = 0;
			int t2 = 0;
			int t3 = 0;
			for (k = 0; k < c;k++)
			{
				ec[k] = 0;
			}
			// Dividing the message by the generator polynomial mod 929: ec holds the running
			// remainder, and t1 is the incoming codeword plus the highest remainder term.
			for (k = 0; k < len;k++)
			{
				t1 = (data[k] + ec[c - 1]) % 929;
				for (int Index = c - 1; Index >= 1; Index--)
				{
					// Each term becomes the lower term minus t1 times its coefficient; adding 929
					// - t2 keeps the value in 0..928.
					t2 = t1 * this.coef[PDF_ECLevel][Index] % 929;
					t3 = 929 - t2;
					ec[Index] = ((ec[Index - 1] + t3) % 929);
				}
				t2 = t1 * this.coef[PDF_ECLevel][0] % 929;
				t3 = 929 - t2;
				ec[0] = t3 % 929;
			}
			// Negating the remainder makes the message followed by these codewords a multiple of
			// the generator.
			for (int Index = c - 1; Index >= 0; Index--)
			{
				if (ec[Index] != 0)
				{
					ec[Index] = 929 - ec[Index];
				}
			}
			// Highest-degree term first. At level 0 with data {1}, the remainder loop gives ec =
			// {902, 12}, negation gives {27, 917}, and the codewords written are 917 then 27; the
			// whole codeword is x^2 - 12x + 27, the generator itself.
			for (k = 0; k < c;k++)
			{
				data[len + k] = ec[c - (k + 1)];
			}
			return;
		}


		/// <summary>
		/// This method compacts numeric data
		/// </summary>
		protected internal virtual int[] PDF417_compact_numeric(string DataToCompact, int datacols)
		{
			int c, codeCount;
			//Find number of EC Codewords for supplied ECLevel
			c = (int) System.Math.Pow(2, this.PDF_ECLevel + 1);
			codeCount = 0;
			//Calculate total number of codewords required to create the barcode
			codeCount = 2 + ((DataToCompact.Length / 44) * 15) + (DataToCompact.Length % 44) + c; //data + errorcods
			//Create array of correct size
			int[] data = new int[codeCount];
			if (codeCount > 928)
			{
				return null;
			}
			int slot;
			slot = (DataToCompact.Length / 44) + 1;
			string[] words = new string[slot];
			int i, j, s;
			for (i = 0; i < slot; i++)
			{
				s = i * 44;
				words[i] = "";
				words[i] = words[i] + "1";
				if (i < slot - 1)
				{
					for (int k = 0; k < 44; k++)
					{
						words[i] = words[i] + DataToCompact.Substring(k, 1);
					}
				}
				else if (i == slot - 1)
				{
					for (j = 0; j < DataToCompact.Length; j++)
					{
						words[i] = words[i] + DataToCompact.Substring(j, 1);
					}
				}
			}
			//First code word in input array is the length of barcode
			//Second code word in input array is the latch into numeric compaction
			data[0] = codeCount;
			data[1] = 902;
			int idx = 2;
			for (i = 0; i < slot; i++)
			{
				decimal aBigNumber = decimal.Parse(words[i]);
				for (j = 2; (int) aBigNumber != 0; j++, aBigNumber = decimal.Divide(aBigNumber, decimal.Parse("900")), idx++)
				{
					data[j] = decimal.ToInt32((decimal.Remainder(aBigNumber, decimal.Parse("900"))));
				}
			}
			//Calculate error codes.  Adds c more codeWords to data array.
			genEC(data, idx);
			int[] codes = new int[codeCount];
			for (i = 0; i < codeCount; i++)
			{
				codes[i] = data[i];
			}
			runtimeRows = this.numberPDF417Rows;
			return codes;
		}

		/// <summary>
		/// Text compaction: maps each character to a sub-mode value 0..29, adds latch and shift
		/// values when the sub-mode changes, packs pairs of values into codewords as high * 30 +
		/// low, pads with 900, and adds error correction. The prefix "DEMO\n\r" gives values 3, 4,
		/// 12, 14, 29, 15, 28, 11, which become codewords 94, 374, 885 and 851.
		/// </summary>
		protected internal virtual int[] PDF417_compact_text(sbyte[] bytes, int datacols)
		{
			// tryMODE is the current sub-mode letter; tryTextMode remembers a latch into lower
			// case, so a later 27 from lower case shifts to upper case for one character only.
			string tryMODE = "A";
			string tryCODE = "A";
			int tryChr = 0;
			int tryCount = 0;
			string tryTextMode = "A";
			// Counts outside 1..30 are taken as 1 for the arithmetic here; numberPDF417Columns
			// itself is not changed.
			if ((datacols < 1) || (datacols > 30))
			{
				datacols = 1;
			}
			// Room for the row padding too: two values for each of up to 928 codewords.
			int[] tryCodes = new int[1000 + bytes.Length * 3 + 2 * 928];
			int btIndex = 0;
			int ccIndex = 0;
			bool found;
			while (btIndex < bytes.Length)
			{
				// Characters with no row in textCodes return -1 and add nothing. Bytes of 128 and
				// above are negative here, and their char cast lands at U+FF80 or higher, which
				// the table lacks, so they are dropped as well.
				tryChr = findChar(textCodes, "" + (char) bytes[btIndex]);
				btIndex++;
				if (tryChr >= 0)
				{
					// Returning to lower case after the one-character shift to upper case made
					// below.
					if ((tryTextMode.CompareTo("B") == 0) && (tryMODE.CompareTo("A") == 0))
					{
						tryMODE = "B";
					}
					tryCODE = textCodes[tryChr][1];
					// Splits a code such as "B12" into the value 12 and the sub-mode "B".
					tryCount = int.Parse(tryCODE.Substring(1, tryCODE.Length - 1));
					tryCODE = "" + tryCODE[0];
					found = false;
					if (tryCODE.CompareTo(tryMODE) == 0)
					{
						tryCodes[ccIndex++] = tryCount;
						found = true;
					}
					// Punctuation is always reached by the one-character shift 29 and never
					// latched, so the sub-mode stays as it was: ';' adds 29 and 0.
					if (tryCODE.CompareTo("D") == 0 && !found)
					{
						// DELTA MODE FOR PUNCS & PUNCT REQUIRES 2 SWITCHES
						tryCodes[ccIndex++] = 29; // last in previous mode
						tryCodes[ccIndex++] = tryCount; // 1st (punct or pun)
						found = true;
					}
					// 28 latches to mixed from upper or lower case.
					if (tryCODE.CompareTo("C") == 0 && tryMODE.CompareTo("C") != 0 && !found)
					{
						tryCodes[ccIndex++] = 28; // TL
						tryCodes[ccIndex++] = tryCount;
						found = true;
						tryMODE = "C";
					}
					// 27 latches to lower case from upper case or mixed.
					if (tryCODE.CompareTo("B") == 0 && tryMODE.CompareTo("B") != 0 && !found)
					{
						tryCodes[ccIndex++] = 27; // BL
						tryCodes[ccIndex++] = tryCount;
						found = true;
						tryMODE = "B";
						tryTextMode = "B";
					}
					// From lower case, 27 shifts to upper case for a single character and the
					// check above switches back; from mixed, 28 latches to upper case and clears
					// the lower-case memory.
					if (tryCODE.CompareTo("A") == 0 && tryMODE.CompareTo("A") != 0 && !found)
					{
						if (tryMODE.CompareTo("B") == 0)
						{
							tryCodes[ccIndex++] = 27;
						}
						if (tryMODE.CompareTo("C") == 0)
						{
							tryCodes[ccIndex++] = 28; // TL
							tryTextMode = "A";
						}
						tryCodes[ccIndex++] = tryCount;
						found = true;
						tryMODE = "A";
					}
				}
			} // end loop
			// An odd count gets a trailing 29 so the values pair up into whole codewords.
			if (ccIndex % 2 != 0)
			{
				tryCodes[ccIndex++] = 29; // force 2 byte boundy
			}


			// Codewords are the value pairs plus one length codeword plus the error correction
			// codewords. "Ab" gives values 0, 27, 1, 29, two codewords, so at level 2 the count is
			// 2 + 1 + 8 = 11.
			int codeCount = ccIndex / 2 + 1 + (int) System.Math.Pow(2, this.PDF_ECLevel + 1) ;
			int requiredCCount = ccIndex / 2 + 1;
			// Rows round up with at least 3: 11 codewords in 3 columns give 4 rows and a grid of
			// 12.
			int Rows = codeCount / datacols;
			if (codeCount % datacols != 0)
			{
				Rows++;
			}
			if (Rows < 3)
			{
				Rows = 3;
			}
			// More than 90 rows sets the message, which stops the retry loop in PaintPDF417.
			if (Rows > 90)
			{
				errorDescription = "PDF417 Properties are invalid.  Increase number of columns or decrease error correction level.";
				return null;
			}
			if (Rows > this.numberPDF417Rows)
			{
				runtimeRows = Rows;
			}
			else
			{
				Rows = this.numberPDF417Rows;
				this.runtimeRows = this.numberPDF417Rows;
			}
			codeCount = Rows * datacols;
			// Null without a message lets PaintPDF417 shorten the text and try again.
			if (codeCount > 928)
			{
				return null;
			}
			// Grid cells left after data, length and error correction are filled here: 12 - 8 - 3
			// = 1 pad for "Ab".
			int Target = codeCount - ((int) System.Math.Pow(2, this.PDF_ECLevel + 1)) - requiredCCount;
			for (int X = 0; X < Target; X++)
			{
				// The pair 30, 0 packs into 30 * 30 + 0 = 900, the pad codeword.
				tryCodes[ccIndex++] = 30; // ADD ANY REQUIRED ROW PADDING
				tryCodes[ccIndex++] = 0; // AS A/A/A CODES ARE GENERATED
			}
			int[] codes = new int[codeCount];
			// START OF CODE BLOCK
			codes[0] = codeCount - (int) System.Math.Pow(2, this.PDF_ECLevel + 1) ;
			// Odd positions store the first value of a pair in codes[1 + i]; even positions
			// multiply it by 30 and add the second, so codes[1 + i] = 30 * tryCodes[2i] +
			// tryCodes[2i + 1]. "Ab" yields 27 and 59.
			for (int X = 1; X <= ccIndex; X++)
			{
				if ((X - 1) % 2 == 0)
				{ // EVENS 
					codes[((X - 1) / 2) + 1] = tryCodes[X - 1];
				}
				else
				{ // 1 BASED POSITION
					codes[X / 2] = (codes[((X - 1) / 2) + 1] * 30) + tryCodes[X - 1];
				}
			}
			// END OF BLOCK
			genEC(codes, codes.Length - (int) System.Math.Pow(2, this.PDF_ECLevel + 1) );
			return codes;
		}

		/// <summary>
		/// Walks patternColor and patternBars in step: 'b' marks a bar, digits 1 to 8 give that
		/// many module widths, and 'n' and 'w' give the narrow and wide widths. Other run
		/// characters draw nothing and do not move the cursor, and patternBars must be at least as
		/// long as patternColor.
		/// </summary>
		protected internal virtual void paintCharWithHeight(Graphics g, string patternColor, string patternBars, float Y, float Height)
		{
			char color, bar;

			for (int i = 0; i < patternColor.Length; i++)
			{
				color = patternColor[i];
				bar = patternBars[i];
				if (bar == 'n')
				{
					addBarWithHeight(g, narrowBarPixels, color == 'b', Y, Height);
				}
				if (bar == 'w')
				{
					addBarWithHeight(g, wideBarPixels, color == 'b', Y, Height);
				}
				if (bar == '1')
				{
					addBarWithHeight(g, narrowBarPixels, color == 'b', Y, Height);
				}
				if (bar == '2')
				{
					addBarWithHeight(g, narrowBarPixels * 2, color == 'b', Y, Height);
				}
				if (bar == '3')
				{
					addBarWithHeight(g, narrowBarPixels * 3, color == 'b', Y, Height);
				}
				if (bar == '4')
				{
					addBarWithHeight(g, narrowBarPixels * 4, color == 'b', Y, Height);
				}
				if (bar == '5')
				{
					addBarWithHeight(g, narrowBarPixels * 5, color == 'b', Y, Height);
				}
				if (bar == '6')
				{
					addBarWithHeight(g, narrowBarPixels * 6, color == 'b', Y, Height);
				}
				if (bar == '7')
				{
					addBarWithHeight(g, narrowBarPixels * 7, color == 'b', Y, Height);
				}
				if (bar == '8')
				{
					addBarWithHeight(g, narrowBarPixels * 8, color == 'b', Y, Height);
				}
			}
		}

		protected internal virtual void addBarWithHeight(Graphics grfx, float lclBarWidth, bool black, float lclYCoord, float lclBarHeight)
		{
			// Only bars are filled, and only in drawing mode; spaces cost nothing to draw because
			// the background was cleared earlier.
			if (black && privDoPaint && DrawMetafile)
			{
				using (System.Drawing.SolidBrush barBrush = new System.Drawing.SolidBrush(this.ForeColor))
				{
					// Coordinates are truncated to whole pixels, which the whole-pixel widths from
					// CalculateSizes already are.
					grfx.FillRectangle(barBrush, (int) (CurrentX ), (int) (lclYCoord ), (int) (lclBarWidth ), (int) (lclBarHeight));
				}
			}
			// The cursor moves for bars and spaces alike, so CurrentX always ends at the right
			// edge of what was laid out.
			CurrentX += lclBarWidth;
		}

		/// <summary>
		/// This method converts the given PatternWidth (a 17 bit long int) to an X-Secuenece.
		/// For example, if 17 bit is 11111101000000000, the resulting X-Sequence would be 71113.
		/// </summary>
		protected internal virtual string toXSecuence(int iCodeWord)
		{
			int count = 0; //finds counts of 1s or 0s, whichever is greater
			int ref_Renamed = 1; //this value is hard-coded into the number 1
			int oldBit = -1; //the value of the 1st number with be put into oldBit
			string xSequence = "";
			int currentBit;
			for (int I = 0; I < 17; I++)
			{
				// On the first pass oldBit is seeded with bit 0, so the first comparison matches
				// and starts the first run at 1.
				if (oldBit == - 1)
				{
					oldBit = iCodeWord & ref_Renamed; //assigns the value to oldBit, an int set to -1
					if (oldBit > 0)
					{
						oldBit = 1;
					}
				}
				currentBit = iCodeWord & ref_Renamed;
				if (currentBit > 0)
				{
					currentBit = 1;
				}
				if (oldBit == currentBit) //checks for next number in the 17bit value until it changes from a 1 to a 0.
				{
					count++;
				}
				else
				{
					// When the bit changes, the finished run is put in front and a new run of 1
					// starts from the current bit.
					xSequence = count + xSequence;
					oldBit = iCodeWord & ref_Renamed;
					if (oldBit > 0)
					{
						oldBit = 1;
					}
					count = 1;
				}
				ref_Renamed *= 2; //multiplies # * 2, for binary comparison of the 1st and the next, for count
			}
			// The run ending at bit 16 is added last, so it comes first in the string.
			xSequence = count + xSequence; //adds the total sequence of the numbers for the bar order.
			return xSequence;
		}

		/// <summary>
		/// Reinterprets each byte as signed, e.g. 200 becomes -56; the compaction methods add 256
		/// where they need the original value.
		/// </summary>
		public static sbyte[] ToSByteArray(byte[] byteArray)
		{
			sbyte[] sbyteArray = new sbyte[byteArray.Length];
			for (int index = 0; index < byteArray.Length; index++)
			{
				sbyteArray[index] = (sbyte) byteArray[index];
			}
			return sbyteArray;
		}

		/// <summary>
		/// Sets the caption font to the correct size for scaling if the captions are not null
		/// </summary>
		private void SetCaptionFont(Graphics grfx, float fltResolution)
		{
			// Only the size of the user's font is scaled; its name and style are copied to the new
			// font.
			float fltInches = this.captionFontAbove.Size / 72; //font sizes are given in 1/72 of an inch
			float fltTotalPixelsMax = fltInches * (float) (fltResolution);
			this.CaptionTextFontHeightAbove = 0.0f;
			this.CaptionTextFontHeightBelow = 0.0f;

			// The previous scaled font is disposed before it is replaced, since the control owns
			// it.
			if (this.actualCaptionFontAbove != null)
			{
				this.actualCaptionFontAbove.Dispose();
			}
			try
			{
				this.actualCaptionFontAbove = new System.Drawing.Font(this.captionFontAbove.Name, fltTotalPixelsMax, this.captionFontAbove.Style);
			}
			catch
			{  //fall back to Arial if the font cannot be created
				// When the named font cannot be created, Arial at the same scaled size is used
				// instead.
				this.actualCaptionFontAbove = new System.Drawing.Font("Arial", fltTotalPixelsMax, FontStyle.Regular);
			}
			if (this.captionAbove != "")
			{
				// This measured height is what PaintPDF417 adds to the image height and
				// DrawTopCaption uses as its rectangle height.
				this.CaptionTextFontHeightAbove = grfx.MeasureString(this.captionAbove, this.actualCaptionFontAbove).Height; // We'll put this much space between the first caption and the bar code
			}
			else
			{
				this.CaptionTextFontHeightAbove = 0.0f;
			}

			//Below fonts!
			if (this.actualCaptionFontBelow != null)
			{
				this.actualCaptionFontBelow.Dispose();
			}
			fltInches = this.captionFontBelow.Size / 72; //font sizes are given in 1/72 of an inch
			fltTotalPixelsMax = fltInches * (float) (fltResolution);
			try
			{
				this.actualCaptionFontBelow = new System.Drawing.Font(this.captionFontBelow.Name, fltTotalPixelsMax, this.captionFontBelow.Style);
			}
			catch
			{ //fall back to Arial if the font cannot be created
				this.actualCaptionFontBelow = new System.Drawing.Font("Arial", fltTotalPixelsMax, FontStyle.Regular);
			}


			if (this.captionBelow != "")
			{
				this.CaptionTextFontHeightBelow = grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Height; // We'll put this much space between the bar code and the second caption
			}
			else
			{
				this.CaptionTextFontHeightBelow = 0.0f;
			}

			return;
		}

		/// <summary>
		/// This method generically writes an error message to the picture
		/// </summary>
		private void DrawErrorText(Graphics grfx, string TextToDraw)
		{
			System.Drawing.Brush lclBrush = new System.Drawing.SolidBrush(this.ForeColor);

			System.Drawing.Font ErrorFont = new System.Drawing.Font("Arial", 10.0f, this.Font.Style);

			// The area is half the one-line width of the text and three lines high, so DrawString
			// wraps the message inside it.
			System.Drawing.RectangleF ErrorDrawArea = new System.Drawing.RectangleF(0, 0, grfx.MeasureString(TextToDraw, ErrorFont).Width / 2, grfx.MeasureString(TextToDraw, ErrorFont).Height * 3);
			// No symbol was sized, so BMPPicture takes the size of the message.
			BarcodeHeightWidth = ErrorDrawArea.Size;

			grfx.DrawString(TextToDraw, ErrorFont, lclBrush, ErrorDrawArea);
			lclBrush.Dispose();
			lclBrush = null;
			ErrorFont.Dispose();
			ErrorFont = null;
		}

		/// <summary>
		/// This method produces a string to use with MidaDex fonts.  The barcode object's own settings are restored afterwards.
		/// </summary>
		public string FontEncoder(string strDataToEncode, int inEccLevel, int inNumColumns, int inNumRows, bool inTruncate, PDF417Barcode.PDF417Modes inPDFMode, bool inTilde)
		{
			UserDataEncoded = new StringBuilder(2400);
			//internal class variables to hold incoming parameters
			int iEcc = this.PDF_ECLevel;
			int iColumns = this.numberPDF417Columns;
			int iRows = this.numberPDF417Rows;
			bool bTruncate = this.truncated;
			PDF417Barcode.PDF417Modes pdfMode = this.PDF417Mode;
			bool bProcessTilde = this.processTilde;
			System.Text.StringBuilder sbUserData = this.UserData;
			//Passed in Variables
			this.PDF_ECLevel = inEccLevel;
			this.numberPDF417Columns = inNumColumns;
			this.numberPDF417Rows = inNumRows;
			this.truncated = inTruncate;
			this.PDF417Mode = inPDFMode;
			this.processTilde = inTilde;
			//  Set the user data            
			this.UserData = null;
			// The caller's builder is kept in sbUserData and restored after encoding, so
			// DataToEncode is not changed by this call.
			this.UserData = new StringBuilder(strDataToEncode);

			if (this.isDemo)  //if it is a demo version of the control, always put "DEMO" in front of the data
			{
				UserDataEncoded.Append("DEMO");
				UserDataEncoded.Append('\n'); //0x000A
				UserDataEncoded.Append('\r'); //0x000D
			}

			if (processTilde)
			{
				applyTilde(UserDataEncoded);
			}
			else
			{ //if not process tilde, append userdata to useredata encoded
				UserDataEncoded.Append(this.UserData.ToString());
			}

			// Pixel sizes are refreshed because PaintPDF417 still works out the image size in font
			// mode.
			CalculateSizes();

			//Paintheading and data
			privDoPaint = false;
			string strController = "";
			System.Drawing.Graphics grfx = null;
			// A null Graphics is passed because in font mode PaintPDF417 draws nothing, and its
			// clear is skipped for null.
			strController = this.PaintPDF417(grfx, false);

			// Drawing mode and every saved setting are restored before the string is returned, so
			// the next paint sees the control unchanged.
			privDoPaint = true;
			//reset the user parameters to the originals
			this.PDF_ECLevel = iEcc;
			this.numberPDF417Columns = iColumns;
			this.numberPDF417Rows = iRows;
			this.truncated = bTruncate;
			this.PDF417Mode = pdfMode;
			this.processTilde = bProcessTilde;
			this.UserData = sbUserData;
			UserDataEncoded = null;

			return strController;
		}

		/// <summary>
		/// Enumeration for PDF417 compaction modes.  Text is always the default.
		/// </summary>
		public enum PDF417Modes
		{
			Text = 0,
			Binary = 1
		}
		/// <summary>
		/// Enumeration for displaying the barcode at different resolutions.  Screen displays at a fixed resolution set by class, 
		/// Custom will allow the user to enter any resolution they want in DPI.
		/// </summary>
		public enum Resolutions
		{
			Screen = 0,
			Custom = 1
		}

		/// <summary>
		/// Enumeration for alinging string captions.
		/// </summary>
		public enum StringAlignment
		{
			/// <summary>
			/// The caption methods compare these values directly, so Left, Right and Center must
			/// keep their meaning in DrawTopCaption and DrawBottomCaption.
			/// </summary>
			Left = 0,
			Right = 1,
			Center = 2
		}
	}
}
