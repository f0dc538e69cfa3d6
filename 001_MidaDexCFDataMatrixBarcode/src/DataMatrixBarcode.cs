/*
 * Renders a Data Matrix symbol in three ways: painted on this Windows Forms control, drawn into a
 * cached Bitmap, or returned as letter text for a barcode font. Each path builds the input text,
 * with a "DEMO" line first while isDemo is set, and calls DoDataMatrixStuff. That method expands
 * tilde escapes, maps characters to bytes and encodes them in the chosen mode. It then picks a
 * symbol size from the static configuration table, pads the codewords, passes them by block to
 * reed.calcRS and has createBitmap return a column-major grid of modules. CalculateSizes turns the
 * centimetre properties into pixel sizes for painting. ConfigurationSettings, C49rest and the
 * caption font fields are instance state, so overlapping calls on one instance would share them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Text;

namespace MidaDex.CF.DataMatrixBarcode
{
	/// <summary>
	/// Description of DataMatrixBarcode.
	/// </summary>
	[ToolboxBitmap(typeof(DataMatrixBarcode))]
	public class DataMatrixBarcode : Control
	{
		/// <summary>
		/// Copied into isDemo. While it is true, PaintEntryPoint, CreateBitmap and FontEncode put
		/// "DEMO", LF and CR in front of the data. Those six characters are encoded into the symbol
		/// and count toward its size.
		/// </summary>
		private const bool DEMO_VERSION = true;
		private const float SCREEN_DPI = 96.0F;
		private const int C40_PAD = 0;
		/// <summary>
		/// Codeword values written by the encoders. PAD fills unused data capacity, the LATCH
		/// values switch encodation, and UNLATCH returns from C40 or Text to ASCII. FNC1 through
		/// ECI are the values applyTilde plants in the text, so that encodeAscii can copy them
		/// through.
		/// </summary>
		private const int PAD = 129;
		private const int LATCH_C40 = 230;
		private const int LATCH_BASE256 = 231;
		private const int FNC1 = 232;
		private const int STRUCTURED_APPEND = 233;
		private const int READER_PROGRAMMING = 234;
		private const int SHIFT = 235;
		private const int MACRO5 = 236;
		private const int MACRO6 = 237;
		private const int LATCH_TEXT = 239;
		private const int ECI = 241;
		private const int UNLATCH = 254;
		private const int TILDE = 126;
		private const int GS = 29;
		/// <summary>
		/// Data capacity of the largest row in the configuration table (144x144, conf[23]).
		/// DoDataMatrixStuff accepts a non-C40 encoding only when it is below this.
		/// </summary>
		private const int MAX_ENCODED_DATA = 1558;

		/// <summary>
		/// Column indexes into each configuration row: symbol rows and columns, rows and columns of
		/// one data region, region count, mapping grid size, data and check codeword totals, then
		/// per-block data count, per-block check count and block count. Example conf[0]: a 10x10
		/// symbol with one 8x8 region and 3 data plus 5 check codewords in 1 block.
		/// </summary>
		private const int ROW = 0;
		private const int COL = 1;
		private const int ROWDATA = 2;
		private const int COLDATA = 3;
		private const int REGIONS = 4;
		private const int ROWMAP = 5;
		private const int COLMAP = 6;
		private const int TOTALDATA = 7;
		private const int TOTALERR = 8;
		private const int REEDDATA = 9;
		private const int REEDERR = 10;
		private const int REEDBLOCKS = 11;
		/// <summary>
		/// C40 values for each byte 0..255, filled by the static constructor. A one-value entry is
		/// in the basic set; a two-value entry is a shift (0, 1 or 2) followed by a value. Entries
		/// above 127 start with 1, 30. Lookups stay in range because DoDataMatrixStuff caps every
		/// byte at 255.
		/// </summary>
		private static int[][] C40Codes;
		/// <summary>
		/// One row of twelve ints per symbol size, read through the ROW..REEDBLOCKS indexes. Rows
		/// 0–23 are square sizes from smallest to largest and rows 24–29 are rectangles;
		/// SetConfigurationIndex searches them in that order.
		/// </summary>
		private static int[][] configuration;
		/// <summary>
		/// Mode that encodeAuto is currently in as it walks the input. It is reset to Ascii at the
		/// start of each encodeAuto call.
		/// </summary>
		private EncodingModes currentEncoding;

		public enum Resolutions
		{
			Screen = 0,
			Custom = 1
		}
		/// <summary>
		/// Read only by PaintEntryPoint. There, 90 and 270 degrees swap the width and height of the
		/// background rectangle it fills.
		/// </summary>
		private enum RotationAngles
		{
			Zero_Degrees = 0,
			Ninety_Degrees = 1,
			One_Hundred_Eighty_Degrees = 2,
			Two_Hundred_Seventy_Degrees = 3
		}
		/// <summary>
		/// Auto lets encodeAuto switch between the other four modes part by part. Each of the
		/// others encodes the whole input in that one mode.
		/// </summary>
		public enum EncodingModes
		{
			Ascii = 0,
			Auto = 1,
			C40 = 2,
			Text = 3,
			Base256 = 4
		}
		/// <summary>
		/// Value n (1..30) selects configuration row n − 1 in SetConfigurationIndex. Auto, or a
		/// format too small for the data, makes it search for the first row that fits.
		/// </summary>
		public enum PreferredFormats
		{
			Auto = 0,
			C10X10 = 1,
			C12X12 = 2,
			C14X14 = 3,
			C16X16 = 4,
			C18X18 = 5,
			C20X20 = 6,
			C22X22 = 7,
			C24X24 = 8,
			C26X26 = 9,
			C32X32 = 10,
			C36X36 = 11,
			C40X40 = 12,
			C44X44 = 13,
			C48X48 = 14,
			C52X52 = 15,
			C64X64 = 16,
			C72X72 = 17,
			C80X80 = 18,
			C88X88 = 19,
			C96X96 = 20,
			C104X104 = 21,
			C120X120 = 22,
			C132X132 = 23,
			C144X144 = 24,
			C8X18 = 25,
			C8X32 = 26,
			C12X26 = 27,
			C12X36 = 28,
			C16X36 = 29,
			C16X48 = 30
		}
		public enum StringAlignment
		{
			Left = 0,
			Right = 1,
			Center = 2
		}
		/// <summary>
		/// Holds the values copied from the selected configuration row by SetConfigurationIndex. It
		/// is a field of the control, so every encode overwrites what painting and FontEncode read
		/// afterwards.
		/// </summary>
		protected struct currentConfiguration
		{
			private int rows;
			private int columns;
			private int dataRows;
			private int dataColumns;
			private int mapRows;
			private int mapColumns;
			private int regions;
			private int totalData;
			private int totalErrors;
			private int reedData;
			private int reedError;
			private int reedBlocks;
			public int Rows { get { return this.rows; } set { this.rows = value; } }
			public int Columns { get { return this.columns; } set { this.columns = value; } }
			public int DataRows { get { return this.dataRows; } set { this.dataRows = value; } }
			public int DataColumns { get { return this.dataColumns; } set { this.dataColumns = value; } }
			public int MapRows { get { return this.mapRows; } set { this.mapRows = value; } }
			public int MapColumns { get { return this.mapColumns; } set { this.mapColumns = value; } }
			public int Regions { get { return this.regions; } set { this.regions = value; } }
			public int TotalData { get { return this.totalData; } set { this.totalData = value; } }
			public int TotalErrors { get { return this.totalErrors; } set { this.totalErrors = value; } }
			public int ReedData { get { return this.reedData; } set { this.reedData = value; } }
			public int ReedErrors { get { return this.reedError; } set { this.reedError = value; } }
			public int ReedBlocks { get { return this.reedBlocks; } set { this.reedBlocks = value; } }
		}
		private System.ComponentModel.Container components = null;
		private float topMarginPixels = 0.0F;
		private float leftMarginPixels = 0.0F;
		private float XDimensionPixels = 0.0F;
		/// <summary>
		/// Dots per inch used for Custom resolution. It becomes 96 when Resolution is set to
		/// Screen.
		/// </summary>
		private int customResolution = 0;
		private bool invisibleInstance = false;
		/// <summary>
		/// Row of the configuration table in use, or -1 until SetConfigurationIndex picks one.
		/// </summary>
		private int ConfigurationIndex = -1;
		private currentConfiguration ConfigurationSettings = new currentConfiguration();
		/// <summary>
		/// Number of values left in the last C40 or Text triple, stored by encodeC40.
		/// DoDataMatrixStuff reads it to decide how a final unlatch is trimmed or replaced.
		/// </summary>
		private int C49rest = 0;
		/// <summary>
		/// Culture for parsing and formatting every string-valued size property, so a decimal point
		/// is expected whatever the user's culture is. Dispose sets it to null.
		/// </summary>
		private CultureInfo us = new CultureInfo("en-US");
		/// <summary>
		/// Validity flags for the cached images. The imagesValid property sets all three at once.
		/// </summary>
		private bool bIndependentEMFValid = false;
		private bool bPictureValid = false;
		private bool bBMPPictureValid = false;
		/// <summary>
		/// The getter is true only when all three flags are set. Setting false clears them and,
		/// when the control is visible and invisibleInstance is false, repaints at once through
		/// Refresh. Setting true only sets the flags.
		/// </summary>
		[Description("Specifies whether or not the current images are valid or not (used internally to invalidate all Images)")]
		private bool imagesValid
		{
			get { return (this.bPictureValid && this.bIndependentEMFValid && this.bBMPPictureValid); }
			set
			{
				bPictureValid = value;
				bIndependentEMFValid = value;
				bBMPPictureValid = value;
				if ( (!value) && (this.Visible) && (!this.invisibleInstance)) this.Refresh();
			}
		}
		/// <summary>
		/// Pixel sizes that CalculateSizes and SetCaptionFont recompute on each paint or bitmap
		/// build. They are not kept in step when a property changes.
		/// </summary>
		private float captionTopSpacePixels = 0.0F;
		private float captionBottomSpacePixels = 0.0F;
		private Font actualCaptionFontAbove = null;
		private Font actualCaptionFontBelow = null;
		private float CaptionTextFontHeightAbove = 0.0F;
		private float CaptionTextFontHeightBelow = 0.0F;
		private float topMarginCM = 0.1F;
		private float leftMarginCM = 0.1F;
		/// <summary>
		/// Holds pixels per centimetre, not DPI: (int)(96 / 2.54) gives 37 at start. OnPaint uses
		/// 37.795277 while painting, and the Resolution setters store whole numbers.
		/// </summary>
		private float resolution = (int)(DataMatrixBarcode.SCREEN_DPI / 2.54F);
		private float xDimensionCM = 0.06F;
		private DataMatrixBarcode.RotationAngles rotation = DataMatrixBarcode.RotationAngles.Zero_Degrees;
		private bool processTilde= true;
		private Bitmap bmpPicture = null;
		private bool autoSize = true;

		#region MidaDex Members

		private bool isDemo = DataMatrixBarcode.DEMO_VERSION;
		[Description("Deterimines if the control is a demo or licensed version (Read-Only)")]
		public bool IsDemo
		{
			get { return this.isDemo; }
		}
		/// <summary>
		/// Rebuilds the bitmap through CreateBitmap when a setter has cleared the flags or no
		/// bitmap exists, disposing the old one first. Until the next rebuild the same Bitmap
		/// instance is returned to every caller, and Dispose releases it with the control.
		/// </summary>
		[Description("Control generated Windows Bitmap type image representing the barcode.")]
		public Bitmap BMPPicture
		{
			get
			{
				if (((!this.bBMPPictureValid) || (this.bmpPicture == null)))
				{
					this.bmpPicture?.Dispose();
					this.bmpPicture = null;
					CreateBitmap();
					this.bBMPPictureValid = true;
				}
				return this.bmpPicture;
			}
		}
		/// <summary>
		/// Width of one module in thousandths of an inch (cm / 0.00254). InitBlock recomputes it
		/// from xDimensionCM at construction, so 0.06 cm gives about 23.62 and this start value is
		/// replaced.
		/// </summary>
		float X_Dimension_Mils = 0.07619999F;
		/// <summary>
		/// The text is parsed with the en-US culture. Text that does not convert resets the margin
		/// to 0.1 cm instead of keeping the old value. CalculateSizes turns the margin into whole
		/// pixels, at least 1.
		/// </summary>
		[Description("The margin between the left of the drawing area and the begining of the barcode.")]
		public virtual string LeftMarginCM { get { return leftMarginCM.ToString("0.000", this.us); } set {  try { double tempValue = Convert.ToDouble(value, this.us); leftMarginCM = (float)tempValue; } catch { leftMarginCM = 0.1F; } if (this.doPaint) this.imagesValid = false; } }
		[Description("The margin between the top of the painting area and the top of the barcode.")]
		public virtual string TopMarginCM { get { return topMarginCM.ToString("0.000", this.us); } set { try { double tempValue = Convert.ToDouble(value, this.us); topMarginCM = (float)tempValue;  } catch { topMarginCM = 0.1F; } if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// When true, DoDataMatrixStuff runs applyTilde on the text before mapping it to bytes.
		/// </summary>
		[Description("Determines if data after the tilde character should be interpreted as an ASCII code.")]
		public virtual bool ApplyTilde { get { return this.processTilde; } set { this.processTilde = value; if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// The setter replaces the whole buffer with the new text. The getter returns that text
		/// without the DEMO prefix, which is added only while encoding.
		/// </summary>
		[Description("Data to be encoded in the DataMatrix barcode.")]
		[Bindable(true)]
		public virtual string DataToEncode { get { return this.UserData.ToString(); } set { this.UserData = null; int len = value.ToString().Length; this.UserData = new StringBuilder(len); this.UserData.Append(value.ToString()); if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// Screen stores 37 pixels per cm and sets the custom DPI to 96. Custom converts the stored
		/// DPI, e.g. (int)(300 / 2.54) = 118 pixels per cm.
		/// </summary>
		[Description("Determines what value to use for resolution.  Display = Display Resolution, Printer = Default Printer Resolution, Custom = Setting in CustomResolutionDPI property")]
		public DataMatrixBarcode.Resolutions Resolution { get { return this.UserResolution; } set { this.UserResolution = value; if (this.UserResolution == Resolutions.Screen)  { this.resolution = (float)((int)(37.795275591)); this.customResolution = (int)(DataMatrixBarcode.SCREEN_DPI); } else if (this.UserResolution == Resolutions.Custom)  this.resolution = (int)( this.customResolution / 2.540F  );  if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// The new value is stored only while Resolution is Custom. In Screen mode it is ignored,
		/// and the current resolution is only truncated to a whole number.
		/// </summary>
		[Description("Determines the specific resolution, in DPI, to use when displaying the the bar code.")]
		public int ResolutionCustomDPI { get { return this.customResolution; } set { float old = resolution; if (this.UserResolution == Resolutions.Screen) this.resolution = (int)(old); else if (this.UserResolution == Resolutions.Custom) { this.customResolution = value; this.resolution = (int)( this.customResolution / 2.540F ); }  if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// Values of at least 0.001 cm set the width and update the mils value. Smaller or
		/// unparsable input keeps the old width, rounded to three decimals by the string round
		/// trip, so 0.0612 stays as 0.061.
		/// </summary>
		[Description("The width of the bars in the bar code.  This is commonly called the X dimension.")]
		public string XDimensionCM { get { string oldValue = this.xDimensionCM.ToString("0.000", this.us); return oldValue; } set { string oldValue = this.xDimensionCM.ToString("0.000", this.us); try { double val = Convert.ToDouble(value, this.us); if (val >= 0.001) { xDimensionCM = (float)val; X_Dimension_Mils = (float)val / 0.00254F; } else { xDimensionCM = (float)Convert.ToDouble(oldValue, this.us); X_Dimension_Mils = (float) xDimensionCM / 0.00254F; } } catch { xDimensionCM = (float)Convert.ToDouble(oldValue, this.us); X_Dimension_Mils = (float) xDimensionCM / 0.00254F; } if (this.doPaint) this.imagesValid = false;} }
		/// <summary>
		/// Values of at least 1 mil set both widths, e.g. 10 mils gives 0.0254 cm. Smaller values
		/// keep the old mils value, rounded to one decimal through the string round trip.
		/// </summary>
		[Description("The mils measured equivalent of XDimensionCM.")]
		public string XDimensionMILS { get { string value = this.X_Dimension_Mils.ToString("0.0000", this.us); return value; } set { double newMilsValue = Convert.ToDouble(value, this.us); string oldMilsValue = this.X_Dimension_Mils.ToString("0.0", this.us); if (newMilsValue >= 1.0) { X_Dimension_Mils = (float)newMilsValue; xDimensionCM = (float)newMilsValue * 0.00254F; } else { X_Dimension_Mils = (float)Convert.ToDouble(oldMilsValue, this.us); xDimensionCM = (float)X_Dimension_Mils * 0.00254F; } if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// Default mode is Base256, so unless it is changed the whole text is written as one
		/// Base256 run after its latch.
		/// </summary>
		private EncodingModes encodingMode = DataMatrixBarcode.EncodingModes.Base256;
		[Description("The method of encoding for the Data Matrix barcode.")]
		public EncodingModes EncodingMode { get { return this.encodingMode; } set { this.encodingMode = value; if (this.doPaint) this.imagesValid = false; } }
		private PreferredFormats preferredFormat = DataMatrixBarcode.PreferredFormats.Auto;
		[Description("The preferred matrix format for the display of the barcode.")]
		public PreferredFormats PreferredFormat { get { return this.preferredFormat; } set { this.preferredFormat = value; if (this.doPaint) this.imagesValid = false; } }
		[Description("The caption placed above the barcode.")]
		public string CaptionAbove{get { return this.captionAbove; } set { this.captionAbove = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The caption placed below the barcode.")]
		public string CaptionBelow{get { return this.captionBelow; } set { this.captionBelow = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The font of the caption above the barcode.")]
		public Font CaptionFontAbove {get { return this.captionFontAbove; } set { this.captionFontAbove = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The font of the caption below the barcode.")]
		public Font CaptionFontBelow {get { return this.captionFontBelow; } set { this.captionFontBelow = value;if (this.doPaint) this.imagesValid = false; }}
		/// <summary>
		/// Accepts 0.01 to 3.0 cm. Exactly 0 becomes 0.1 cm; any other value, or unparsable text,
		/// keeps the previous space rounded to two decimals.
		/// </summary>
		[Description("The amount of space, in CM, between the bottom of the top caption and the top of the barcode.")]
		public string CaptionTopSpace { get { string old = this.captionTopSpace.ToString("0.00", this.us); return old; } set { string old = this.captionTopSpace.ToString("0.00", this.us); try { double val = Convert.ToDouble(value, this.us); if (val >= 0.01 && val <= 3.0) captionTopSpace = (float)val; else if (val == 0.0) captionTopSpace = 0.1F; else captionTopSpace = (float)Convert.ToDouble(old, this.us); } catch { captionTopSpace = (float)Convert.ToDouble(old, this.us); } if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// Same rules as CaptionTopSpace: 0.01 to 3.0 cm is accepted, 0 becomes 0.1, and anything
		/// else keeps the old value.
		/// </summary>
		[Description("The amount of space, in CM, between the bottom of the barcode or HR Text and the top of the bottom caption.")]
		public string CaptionBottomSpace { get { string old = this.captionBottomSpace.ToString("0.00", this.us); return old; } set { string old = this.captionBottomSpace.ToString("0.00", this.us); try { double val = Convert.ToDouble(value, this.us); if (val >= 0.01 && val <= 3.0) captionBottomSpace = (float) val; else if (val == 0.0) captionBottomSpace = 0.1F; else captionBottomSpace = (float)Convert.ToDouble(old, this.us); } catch { captionBottomSpace = (float)Convert.ToDouble(old, this.us); } if (this.doPaint) this.imagesValid = false; } }
		[Description("The font color of the caption above the barcode.")]
		public Color CaptionTopColor {get{return this.captionTopColor;} set { this.captionTopColor = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The font color of the caption below the barcode.")]
		public Color CaptionBottomColor {get{return this.captionBottomColor;} set { this.captionBottomColor = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The alignment of the text of the caption below the barcode.")]
		public StringAlignment CaptionBottomAlignment {get{return this.captionBottomAlignment;} set { this.captionBottomAlignment = value;if (this.doPaint) this.imagesValid = false; }}
		[Description("The alignment of the text of the caption above the barcode.")]
		public StringAlignment CaptionTopAlignment {get{return this.captionTopAlignment;} set { this.captionTopAlignment = value;if (this.doPaint) this.imagesValid = false; }}
		/// <summary>
		/// Passed by OnPaint to PaintEntryPoint. When true, each paint resizes ClientSize through
		/// SizeControlArea to fit the symbol, margins and captions.
		/// </summary>
		[Description("Fit painting area with equal margin on all sides of the bar code.")]
		public bool FitControlToBarcode { get { return this.autoSize; } set { this.autoSize = value; if (this.doPaint) this.imagesValid = false; } }
		/// <summary>
		/// While this is false, setters change values without invalidating the images. Setting it
		/// true invalidates once, so a batch of changes causes a single rebuild.
		/// </summary>
		[Description("Deterimines if images and UI should be updated on each property set or only once this property is set to true.")]
		public bool DoPaint { get { return this.doPaint; } set { this.doPaint = value; if (this.doPaint) this.imagesValid = false; } }

		private string captionAbove = "";
		private string captionBelow = "";
		/// <summary>
		/// Caption fonts as the user sets them, in points. SetCaptionFont derives the fonts that
		/// are actually drawn from these.
		/// </summary>
		private Font captionFontAbove = new Font("Times New Roman", 10F, FontStyle.Regular);
		private Font captionFontBelow = new Font("Times New Roman", 10F, FontStyle.Regular);
		private float captionTopSpace = 0.1F;
		private float captionBottomSpace = 0.1F;
		private Color captionTopColor = Color.Black;
		private Color captionBottomColor = Color.Black;
		private StringAlignment captionTopAlignment = DataMatrixBarcode.StringAlignment.Center;
		private StringAlignment captionBottomAlignment = DataMatrixBarcode.StringAlignment.Center;
		private bool doPaint = true;
		private Resolutions UserResolution = DataMatrixBarcode.Resolutions.Screen;
		/// <summary>
		/// Text that is encoded until DataToEncode is set. It lives in a StringBuilder that the
		/// setter replaces.
		/// </summary>
		private StringBuilder UserData = new StringBuilder("MidaDex.com, Inc.");
		#endregion

		/// <summary>
		/// DataMatrixBarcode font encoding class.
		/// </summary>
		public DataMatrixBarcode()
		{
			// InitializeComponent sets the foreground colour and the component container.
			// InitBlock then sets the white background and derives the mils width from the
			// centimetre width.
			InitializeComponent();
			InitBlock();
		}
		private void InitializeComponent()
		{
			this.ForeColor = Color.Black;
			this.components = new System.ComponentModel.Container();
		}
		private void InitBlock()
		{
			this.BackColor = Color.White;
			// get the X_Dimension_Mils calculated from the CM property.
			this.X_Dimension_Mils = (float) xDimensionCM / .00254F;
		}
		/// <summary>
		/// Releases the cached bitmap and the two derived caption fonts when disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.us = null;
			if(disposing)
			{
				this.components?.Dispose();
				this.bmpPicture?.Dispose();
				this.actualCaptionFontAbove?.Dispose();
				this.actualCaptionFontBelow?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Paints at 37.795277 pixels per cm (96 DPI) whatever the Resolution property holds, then
		/// restores the stored resolution truncated to a whole number. The top margin is zeroed
		/// first, but CalculateSizes recomputes it from topMarginCM inside PaintEntryPoint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			int tmpResolution = (int) this.resolution;
			this.topMarginPixels = (float) 0.0;
			this.resolution = 37.795277F;
			PaintEntryPoint(grfx, this.autoSize, false);
			this.resolution = (float) tmpResolution;
		}
		/// <summary>
		/// Turns text into the module grid through tilde expansion, byte mapping, encoding with
		/// retries, symbol choice, padding, block interleaving, check codewords and placement. It
		/// also sets ConfigurationSettings, which callers read to size and paint the grid it
		/// returns.
		/// </summary>
		private int[][] DoDataMatrixStuff(string DataToBarcode)
		{
			// Indexed by position in the tilde-expanded text. A non-null entry marks a function
			// character at that position and holds its parameter characters, or is empty when
			// there are none.
			string[] specialSymbols = new string[5000];
			// C40 input is not cut below, and there a character takes up to 8/3 codewords.
			int[] intAsciiArrayOutput = new int[5000 + 3 * DataToBarcode.Length];
			int EncodedSize = 0;

			if (this.processTilde)
			{
				string newtext = DataToBarcode;
				DataToBarcode = applyTilde(newtext, specialSymbols);
			}
			// Non-C40 input is cut to 1550 characters before mapping. C40 input is kept whole and
			// is shortened by the retry loop below instead.
			if ((DataToBarcode.Length > 1550) && (this.encodingMode != EncodingModes.C40)) DataToBarcode = DataToBarcode.Substring(0, 1550);
			int[] intAsciiArray = new int[DataToBarcode.Length];
			char[] charAsciiArray = DataToBarcode.ToCharArray();
			int c;
			// Each character becomes one byte value. The listed characters map to single values
			// from 128 to 159, any other character above 255 becomes 255, and the rest keep their
			// code. A character of code 200 stays 200; one of code 1000 becomes 255.
			for (c = 0; c < DataToBarcode.Length; c++)
				if (charAsciiArray[c] == 8364) intAsciiArray[c] = 128;
				else if (charAsciiArray[c] == 8218 ) intAsciiArray[c] = 130;
				else if (charAsciiArray[c] == 402 ) intAsciiArray[c] = 131;
				else if (charAsciiArray[c] == 8222 ) intAsciiArray[c] = 132;
				else if (charAsciiArray[c] == 8230 ) intAsciiArray[c] = 133;
				else if (charAsciiArray[c] == 8224 ) intAsciiArray[c] = 134;
				else if (charAsciiArray[c] == 8225 ) intAsciiArray[c] = 135;
				else if (charAsciiArray[c] == 710 ) intAsciiArray[c] = 136;
				else if (charAsciiArray[c] == 8240 ) intAsciiArray[c] = 137;
				else if (charAsciiArray[c] == 352 ) intAsciiArray[c] = 138;
				else if (charAsciiArray[c] == 8249 ) intAsciiArray[c] = 139;
				else if (charAsciiArray[c] == 338 ) intAsciiArray[c] = 140;
				else if (charAsciiArray[c] == 381 ) intAsciiArray[c] = 142;
				else if (charAsciiArray[c] == 8216 ) intAsciiArray[c] = 145;
				else if (charAsciiArray[c] == 8217 ) intAsciiArray[c] = 146;
				else if (charAsciiArray[c] == 8220 ) intAsciiArray[c] = 147;
				else if (charAsciiArray[c] == 8221 ) intAsciiArray[c] = 148;
				else if (charAsciiArray[c] == 8226 ) intAsciiArray[c] = 149;
				else if (charAsciiArray[c] == 8211 ) intAsciiArray[c] = 150;
				else if (charAsciiArray[c] == 8212 ) intAsciiArray[c] = 151;
				else if (charAsciiArray[c] == 732 ) intAsciiArray[c] = 152;
				else if (charAsciiArray[c] == 8482 ) intAsciiArray[c] = 153;
				else if (charAsciiArray[c] == 353 ) intAsciiArray[c] = 154;
				else if (charAsciiArray[c] == 8250 ) intAsciiArray[c] = 155;
				else if (charAsciiArray[c] == 339 ) intAsciiArray[c] = 156;
				else if (charAsciiArray[c] == 382 ) intAsciiArray[c] = 158;
				else if (charAsciiArray[c] == 376 ) intAsciiArray[c] = 159;
				else if (charAsciiArray[c] > 255 ) intAsciiArray[c] = 255;
				else intAsciiArray[c] = charAsciiArray[c];
			// One-element arrays act as by-reference positions for the encoders: mask is the start
			// index into the input and finalLength is the output start for encodeBase256. d is the
			// input length used for the next retry.
			int[] mask = new int[1] { 0 };
			int[] finalLength = new int[1] { 0 };
			bool a = false;
			int d = intAsciiArray.Length;
			// Input that does not fit loses its last character per pass: C40 until it gives at
			// most 1550 codewords, every other mode until the largest symbol holds it (a
			// character above 127 takes two codewords in ASCII).
			do
			{
				if (this.encodingMode == EncodingModes.Ascii) EncodedSize = encodeAscii(intAsciiArray.Length, intAsciiArray, intAsciiArrayOutput, specialSymbols);
				else if (this.encodingMode == EncodingModes.Base256) EncodedSize = encodeBase256(intAsciiArray.Length, mask, intAsciiArray, finalLength, intAsciiArrayOutput, false, specialSymbols);
				else if (this.encodingMode == EncodingModes.C40) EncodedSize = encodeC40(intAsciiArray.Length, mask, intAsciiArray, intAsciiArrayOutput, false, true, false);
				else if (this.encodingMode == EncodingModes.Auto) EncodedSize = encodeAuto(intAsciiArray.Length, intAsciiArray, intAsciiArrayOutput, specialSymbols);
				else if (this.encodingMode == EncodingModes.Text) EncodedSize = encodeC40(intAsciiArray.Length, mask, intAsciiArray, intAsciiArrayOutput, true, true, false);
				// Example: 1600 codewords in Base256 fail 1600 < 1558, so the loop retries one
				// character shorter. In C40 the bound is 1550 codewords.
				if (EncodedSize <= 1550 || (this.encodingMode != EncodingModes.C40 && EncodedSize < MAX_ENCODED_DATA)) a = true;
				else
				{
					intAsciiArrayOutput = null;
					intAsciiArrayOutput = new int[5000 + 3 * DataToBarcode.Length];
					int[] mapped = intAsciiArray;
					d--;
					intAsciiArray = new int[d];
					mask[0] = 0;
					// The retry keeps the values mapped above (e.g. the 255 cap), one shorter.
					for (int i = 0; i < d; i++) intAsciiArray[i] = mapped[i];
				}
			}
			while (!a);
			// Picks the symbol for the final size. For Auto the chosen row holds more data
			// codewords than EncodedSize, and padding below fills the gap.
			SetConfigurationIndex(EncodedSize);
			// Handles C40 or Text output that exceeds the symbol's capacity by exactly one because
			// of a trailing unlatch. With C49rest 1 the last codeword moves over the unlatch; with
			// 0 the unlatch is dropped.
			for (int i = this.ConfigurationIndex; ((EncodedSize > this.ConfigurationSettings.TotalData) && (i < 30)); i++)
			{
				if ((this.encodingMode == EncodingModes.C40) || (this.encodingMode == EncodingModes.Text))
				{
					if ((this.C49rest == 1) && (intAsciiArrayOutput[EncodedSize - 2] == UNLATCH) && (this.ConfigurationSettings.TotalData == (EncodedSize - 1)))
					{
						intAsciiArrayOutput[EncodedSize - 2] = intAsciiArrayOutput[EncodedSize - 1];
						intAsciiArrayOutput[EncodedSize - 1] = 0;
						EncodedSize--;
						break;
					}
					if ((this.C49rest == 0) && (intAsciiArrayOutput[EncodedSize - 1] == UNLATCH) && (this.ConfigurationSettings.TotalData == (EncodedSize - 1)))
					{
						intAsciiArrayOutput[EncodedSize - 1] = 0;
						EncodedSize--;
						break;
					}
				}
			}
			// When C40 or Text output fills the symbol exactly and ends in an unlatch after a
			// complete triple, that unlatch is overwritten with PAD.
			if ((this.encodingMode == EncodingModes.C40) || (this.encodingMode == EncodingModes.Text))
				if ((this.C49rest == 0) && (EncodedSize == this.ConfigurationSettings.TotalData) && (intAsciiArrayOutput[EncodedSize - 1] == UNLATCH)) intAsciiArrayOutput[EncodedSize - 1] = PAD;
			// Ten blocks of 255 cover every table row, since no row has more than 10 blocks. The
			// largest block holds 175 + 68 = 243 codewords (120x120).
			int[][] reedData = new int[REEDERR][];
			for (int n = 0; n < REEDERR; n++) reedData[n] = new int[255];
			// The first unused data position gets plain PAD (129). Each later one gets
			// Random253(129, i + 1), with i + 1 as its 1-based position. A pad at index 1 becomes
			// 129 + (149·2 mod 253 + 1) = 129 + 46 = 175.
			bool fillPAD = true;
			for (int i = EncodedSize; i < this.ConfigurationSettings.TotalData; i++)
			{
				if (fillPAD) intAsciiArrayOutput[i] = PAD;
				else intAsciiArrayOutput[i] = Random253(129, i + 1);
				fillPAD = false;
			}
			// Codeword k goes to block k mod ReedBlocks, at position k / ReedBlocks. With 2 blocks
			// (52x52), codewords 0, 2, 4… fill block 0 and 1, 3, 5… fill block 1.
			int block = 0;
			int position = 0;
			for (int i = 1; i <= this.ConfigurationSettings.TotalData; i++)
			{
				reedData[block][position] = intAsciiArrayOutput[i - 1];
				block++;
				if (block == this.ConfigurationSettings.ReedBlocks)
				{
					block = 0;
					position++;
				}
			}
			int[] rSDataSizeBlock = new int[REEDERR];
			int sizereed = 0;
			reed rMath = new reed();
			// K is a static member of reed and is set before calcRS runs on any block. Each block
			// is passed with its data count and the check count from the table.
			reed.K = this.ConfigurationSettings.ReedData;
			for (int b = 0; b < this.ConfigurationSettings.ReedBlocks; b++)
			{
				rSDataSizeBlock[b] = this.ConfigurationSettings.ReedData + this.ConfigurationSettings.ReedErrors;
				int end = this.ConfigurationSettings.ReedData;
				// In the 144x144 symbol the last two of ten blocks hold 155 data codewords instead
				// of 156, giving 8·156 + 2·155 = 1558. Their total length drops by one, to 217.
				if ((this.ConfigurationSettings.Rows == 144) && (b > 7))
				{
					rSDataSizeBlock[b] = this.ConfigurationSettings.ReedData + this.ConfigurationSettings.ReedErrors - 1;
					end = 155;
				}
				rMath.calcRS(reedData[b], end, this.ConfigurationSettings.ReedErrors);
				sizereed += rSDataSizeBlock[b];
			}
			// sizereed sums every block's length, e.g. 8·218 + 2·217 = 2178 for 144x144. The
			// blocks are read back interleaved: position 0 of each block, then position 1, and so
			// on. A shorter block is skipped at the position it lacks.
			int[] rSData = new int[sizereed];
			int counttt = 0;
			int position1 = 0;
			for (int b = 0; b < rSDataSizeBlock[0]; b++)
			{
				for (int b1 = 0; b1 < this.ConfigurationSettings.ReedBlocks; b1++)
					if (b < rSDataSizeBlock[b1])
					{
						rSData[position1++] = reedData[b1][b];
						counttt++;
					}
			}
			return createBitmap(rSData);
		}

		/// <summary>
		/// Builds the text with the optional DEMO line, derives pixel sizes, encodes and paints.
		/// For a metafile it first fills a background rectangle the size of the whole drawing,
		/// swapping width and height for 90 and 270 degree rotations.
		/// </summary>
		private void PaintEntryPoint(Graphics grfx, bool ImplementAutoSize, bool IsMetafile)
		{
			StringBuilder sb = new StringBuilder();
			if (this.isDemo)
			{
				sb.Append("DEMO");
				sb.Append('\n');
				sb.Append('\r');
			}
			sb.Append(this.UserData.ToString());
			CalculateSizes();
			int[][] bitmapToDraw = DoDataMatrixStuff(sb.ToString());
			if (IsMetafile)
			{
				SetCaptionFont(grfx, this.resolution * 2.54f);
				float DrawingAreaHeight = this.topMarginPixels * 2;
				if (this.captionAbove != "") DrawingAreaHeight += this.captionTopSpacePixels + this.CaptionTextFontHeightAbove;
				if (this.captionBelow != "") DrawingAreaHeight += this.captionBottomSpacePixels + this.CaptionTextFontHeightBelow;
				DrawingAreaHeight += this.XDimensionPixels * this.ConfigurationSettings.Rows;
				int width = (int)((this.XDimensionPixels * this.ConfigurationSettings.Columns) + (this.leftMarginPixels * 2));
				int height = (int)DrawingAreaHeight;
				if ((this.rotation == RotationAngles.Zero_Degrees) || (this.rotation == RotationAngles.One_Hundred_Eighty_Degrees))
					grfx.FillRectangle(new SolidBrush(this.BackColor), 0, 0, width, height);
				else
					grfx.FillRectangle(new SolidBrush(this.BackColor), 0, 0, height, width);
			}
			PaintDataMatrixBarcode(grfx, ImplementAutoSize, bitmapToDraw, true);
		}
		/// <summary>
		/// Clears the surface unless BackColor is transparent, then fills one square per module:
		/// foreground for non-zero grid values, background otherwise. The symbol starts below the
		/// top caption when there is one, and positions are truncated to whole pixels. CurrentXPos
		/// and CurrentYPos are the symbol's right and bottom edges including the left and top
		/// margins; SizeControlArea extends them.
		/// </summary>
		private void PaintDataMatrixBarcode(Graphics grfx, bool ImplementAutoSize, int[][] bitmapToDraw, bool bRotate)
		{
			if (this.BackColor != Color.Transparent) grfx.Clear(this.BackColor);
			float CurrentXPos = (this.XDimensionPixels * this.ConfigurationSettings.Columns) + this.leftMarginPixels;
			float CurrentYPos = (this.XDimensionPixels * this.ConfigurationSettings.Rows) + this.topMarginPixels;
			float x = 0.0F;
			float y = 0.0F;
			x = (int)this.leftMarginPixels;
			y = (int)this.topMarginPixels;
			// Caption fonts and heights are refreshed here, because the offset below and the
			// bottom caption both use them.
			SetCaptionFont(grfx, this.resolution * 2.54f);
			if (this.captionAbove != "")
			{
				DrawTopCaption(grfx);
				y += (this.captionTopSpacePixels + this.CaptionTextFontHeightAbove);
			}
			using (SolidBrush foreBrush = new SolidBrush(this.ForeColor), backBrush = new SolidBrush(this.BackColor))
			for (int row = 0; row < this.ConfigurationSettings.Rows; row++)
			{
				for (int col = 0; col < this.ConfigurationSettings.Columns; col++)
					if (bitmapToDraw[col][row] != 0)
						grfx.FillRectangle(foreBrush, (int)(x + (this.XDimensionPixels * col)), (int)(y + (this.XDimensionPixels * row)), (int)this.XDimensionPixels, (int)this.XDimensionPixels);
					else
						grfx.FillRectangle(backBrush, (int)(x + (this.XDimensionPixels * col)), (int)(y + (this.XDimensionPixels * row)), (int)this.XDimensionPixels, (int)this.XDimensionPixels);
			}
			if (this.captionBelow != "")DrawBottomCaption(grfx);
			if (ImplementAutoSize) SizeControlArea(grfx, CurrentXPos, CurrentYPos);
		}
		/// <summary>
		/// The caption is laid out across the symbol width plus both margins. Center starts at half
		/// the leftover width and Right at the whole leftover width; a 20-pixel text in 26 pixels
		/// centres at 3. It is drawn at the top margin, above the symbol.
		/// </summary>
		private void DrawTopCaption(Graphics grfx)
		{
			SolidBrush CaptionColor = new SolidBrush(this.BackColor);
			float CaptionStart = 0.0F;
			float BarcodeWidth = ((this.XDimensionPixels * this.ConfigurationSettings.Columns) + (this.leftMarginPixels * 2));
			if (this.captionTopAlignment == DataMatrixBarcode.StringAlignment.Center)
				CaptionStart = (BarcodeWidth - grfx.MeasureString(this.captionAbove, this.actualCaptionFontAbove).Width) / 2;
			else if (this.captionTopAlignment == DataMatrixBarcode.StringAlignment.Left)
				CaptionStart = 0.0F;
			else if (this.captionTopAlignment == DataMatrixBarcode.StringAlignment.Right)
				CaptionStart = BarcodeWidth - grfx.MeasureString(this.captionAbove, this.actualCaptionFontAbove).Width;
			RectangleF recF = new RectangleF(CaptionStart, this.topMarginPixels, BarcodeWidth, this.CaptionTextFontHeightAbove);
			CaptionColor.Color = this.captionTopColor;
			grfx.DrawString(this.captionAbove, this.actualCaptionFontAbove, CaptionColor, recF);
			CaptionColor.Dispose();
			CaptionColor = null;
		}
		/// <summary>
		/// Places the bottom caption below the top margin, the top caption block when present, the
		/// symbol height and the bottom space. Horizontal alignment works as in DrawTopCaption.
		/// </summary>
		private void DrawBottomCaption(Graphics grfx)
		{
			SolidBrush CaptionColor = new SolidBrush(this.BackColor);
			float CaptionStart = 0.0F;
			float CaptionHeight = 0.0F;
			CaptionHeight += this.topMarginPixels;
			if (this.captionAbove != "") CaptionHeight += this.captionTopSpacePixels + this.CaptionTextFontHeightAbove;
			CaptionHeight += (this.XDimensionPixels * this.ConfigurationSettings.Rows);
			CaptionHeight += this.captionBottomSpacePixels;
			float CaptionStartX = 0.0F;
			float BarcodeWidth = ((this.XDimensionPixels * this.ConfigurationSettings.Columns) + (this.leftMarginPixels * 2));
			if (this.captionBottomAlignment == DataMatrixBarcode.StringAlignment.Center)
				CaptionStartX = (BarcodeWidth - grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Width) / 2;
			else if (this.captionBottomAlignment == DataMatrixBarcode.StringAlignment.Left)
				CaptionStartX = 0.0F;
			else if (this.captionBottomAlignment == DataMatrixBarcode.StringAlignment.Right)
				CaptionStartX = BarcodeWidth - grfx.MeasureString(this.captionBelow, this.actualCaptionFontBelow).Width;
			RectangleF recF = new RectangleF(CaptionStartX, CaptionHeight, BarcodeWidth, this.CaptionTextFontHeightBelow);
			CaptionColor.Color = this.captionBottomColor;
			grfx.DrawString(this.captionBelow, this.actualCaptionFontBelow, CaptionColor, recF);
			CaptionColor.Dispose();
			CaptionColor = null;
		}
		/// <summary>
		/// Sizes the bitmap as the symbol plus both margins each way plus the caption blocks; 10x10
		/// modules of 2 pixels with 3-pixel margins give 26x26. MeasureString needs a Graphics
		/// before the bitmap exists, so a 1x1 bitmap supplies one and is then discarded. Autosize
		/// is not applied, so the control keeps its size.
		/// </summary>
		private void CreateBitmap()
		{
			Graphics grfx = null;
			StringBuilder sb = new StringBuilder();
			if (this.isDemo)
			{
				sb.Append("DEMO");
				sb.Append('\n');
				sb.Append('\r');
			}
			sb.Append(this.UserData.ToString());
			CalculateSizes();
			int[][] bitmapToDraw = DoDataMatrixStuff(sb.ToString());
			float imgWidth = XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels * 2;
			float imgHeight = XDimensionPixels * ConfigurationSettings.Rows + topMarginPixels * 2;
			Bitmap bGraphicsContext = new Bitmap(1, 1);
			grfx = Graphics.FromImage(bGraphicsContext);
			SetCaptionFont(grfx, this.resolution * 2.54f);
			grfx.Dispose();
			grfx = null;
			bGraphicsContext.Dispose();
			if (this.captionAbove != "") imgHeight += this.captionTopSpacePixels + this.CaptionTextFontHeightAbove;
			if (this.captionBelow != "") imgHeight += this.captionBottomSpacePixels + this.CaptionTextFontHeightBelow;
			this.bmpPicture = new Bitmap((int)imgWidth, (int)imgHeight);
			grfx = Graphics.FromImage(this.bmpPicture);
			grfx.Clear(this.BackColor);
			PaintDataMatrixBarcode(grfx, false, bitmapToDraw, false);
			grfx.Dispose();
			grfx = null;
		}
		/// <summary>
		/// Returns a grid indexed [column][row], non-zero for dark. It draws the border of each
		/// data region, has charPlacer build the mapping array and copies that array into the
		/// region interiors.
		/// </summary>
		private int[][] createBitmap(int[] codeStr)
		{
			int[][] map = new int[this.ConfigurationSettings.Columns][];
			for (int i = 0; i < this.ConfigurationSettings.Columns; i++) map[i] = new int[this.ConfigurationSettings.Rows];
			int x = 0, y = 0;
			// Two regions sit side by side, as in the 8x32, 12x36, 16x36 and 16x48 rows. Otherwise
			// the regions form a square grid: 4 regions in 32x32 give 2x2 regions of 16x16 modules
			// (14 data plus 2 border).
			if (this.ConfigurationSettings.Regions == 2)
			{
				drawBorders(map, x, y, this.ConfigurationSettings.DataColumns + 2, this.ConfigurationSettings.DataRows + 2);
				drawBorders(map, x + this.ConfigurationSettings.DataColumns + 2, y, this.ConfigurationSettings.DataColumns + 2, this.ConfigurationSettings.DataRows + 2);
			}
			else
			{
				int multiplier = (int)System.Math.Sqrt(this.ConfigurationSettings.Regions);
				for (int i = 0; i < multiplier; i++)
					for (int i2 = 0; i2 < multiplier; i2++)
						drawBorders(map, x + (i * (this.ConfigurationSettings.DataColumns + 2)), y + (i2 * (this.ConfigurationSettings.DataRows + 2)), this.ConfigurationSettings.DataColumns + 2, this.ConfigurationSettings.DataRows + 2);
			}
			// After make, each cell of array is read row by row. Values above 9 are a codeword
			// number times 10 plus a bit number; values up to 9 are copied as module values.
			int[] array = new int[(this.ConfigurationSettings.MapColumns + REEDERR) * this.ConfigurationSettings.MapRows];
			charPlacer tmp = new charPlacer(this);
			tmp.ncol = this.ConfigurationSettings.MapColumns;
			tmp.nrow = this.ConfigurationSettings.MapRows;
			tmp.array = array;
			tmp.make();
			int p1 = 1;
			int p0 = 0;
			int p0m = 0;
			for (int r = 0; r < this.ConfigurationSettings.MapRows; r++)
			{
				int c1 = 1;
				for (int c = 0; c < this.ConfigurationSettings.MapColumns; c++)
				{
					// c1 and p1 shift mapping coordinates into symbol coordinates. Both start at 1
					// to skip the left and top borders and grow by 2 after each data region. In
					// 32x32, mapping columns 0–13 land on 1–14 and columns 14–27 on 17–30.
					p0m = c + c1;
					p0 = r + p1;
					if (array[(r * this.ConfigurationSettings.MapColumns) + c] > 9)
					{
						// Cell value 53 reads codeword 5 (codeStr[4]) with mask 1 << (8 − 3) = 32,
						// so bit 1 is the most significant bit. The masked value itself is stored,
						// and painting treats any non-zero value as dark.
						int xc = array[(r * this.ConfigurationSettings.MapColumns) + c] / 10;
						int bit = array[(r * this.ConfigurationSettings.MapColumns) + c] % 10;
						int x1 = (codeStr[xc - 1]) & (1 << (8 - bit));
						map[p0m][p0] = x1;
					}
					else
						map[p0m][p0] = array[(r * this.ConfigurationSettings.MapColumns) + c];
					if (c > 0 && (c + 1) % this.ConfigurationSettings.DataColumns == 0) c1 += 2;
				}
				if (r > 0 && (r + 1) % this.ConfigurationSettings.DataRows == 0) p1 += 2;
			}
			return map;
		}

		/// <summary>
		/// Draws one region's border: the bottom row and left column solid, the top row alternating
		/// from dark at the left, the right column alternating from light at the top. The right
		/// column is written last, so it decides the right corners; with even sizes the top-right
		/// ends light and the bottom-right dark.
		/// </summary>
		private void drawBorders(int[][] map, int x, int y, int w, int h)
		{
			int v = 0;
			for (int a = 0; a < w; a++)
			{
				if (a % 2 == 0) v = 1;
				else v = 0;
				map[x + a][y + h - 1] = 1;
				map[x + a][y] = v;
			}
			v = 0;
			for (int a = 0; a < h; a++)
			{
				if ((a + 1) % 2 == 0) v = 1;
				else v = 0;
				map[x][y + a] = 1;
				map[x + w - 1][y + a] = v;
			}
		}
		/// <summary>
		/// Estimates the codeword cost of ASCII, C40, Text and Base256 from pos onward and returns
		/// the mode to use next. Switching costs are in the start values: from ASCII the others
		/// start at 1 (Base256 at 1.25). From any other mode all start one higher and the current
		/// mode starts at 0.
		/// </summary>
		private EncodingModes lookAheadTest(int[] Data, EncodingModes currentEnc, int pos, string[] specialSymbols)
		{
			double ased = 0,
			c40ed = 1,
			us40ed = 1,
			edfb = 1.25;
			int init = pos;
			if (currentEnc != EncodingModes.Ascii)
			{
				ased = 1;
				c40ed = 2;
				us40ed = 2;
				edfb = 2.25;
			}
			if (currentEnc == EncodingModes.C40) c40ed = 0;
			if (currentEnc == EncodingModes.Text) us40ed = 0;
			if (currentEnc == EncodingModes.Base256) edfb = 0;
			for (; pos < Data.Length; pos++)
			{
				char caracter = (char)Data[pos];
				// Per character, ASCII adds 0.5 for a digit, or rounds and adds 2 above 127 and 1
				// otherwise. Math.Round sends halves to even, so 2.5 becomes 2. C40 adds 0.66 for
				// a one-value character, 2.66 above 127 and 1.33 otherwise; Text does the same
				// after swapping letter case. Base256 adds 1.
				if (char.IsDigit(caracter)) ased += 0.5;
				else if (caracter > 127) ased = Math.Round(ased) + 2;
				else ased = Math.Round(ased) + 1;
				if (DataMatrixBarcode.C40Codes[caracter].Length == 1) c40ed += 0.66;
				else if (caracter > 127) c40ed += 2.66;
				else c40ed += 1.33;
				char newa = caracter;
				string newb = "" + caracter;
				if (caracter >= 'A' && caracter <= 'Z') newa = newb.ToLowerInvariant()[0];
				if (caracter >= 'a' && caracter <= 'z') newa = newb.ToUpperInvariant()[0];
				if (DataMatrixBarcode.C40Codes[newa].Length == 1) us40ed += 0.66;
				else if (newa > 127) us40ed += 2.66;
				else us40ed += 1.33;
				edfb++;
				// A function character marked by applyTilde at any scanned position makes ASCII
				// win at once, since only encodeAscii writes those markers.
				if (specialSymbols[pos] != null) return EncodingModes.Ascii;
				// From the fifth character on, a mode can win early by beating the others by a
				// margin. From ASCII with "12345", ASCII costs 2.5, C40 and Text 4.3 and Base256
				// 6.25, so 3.5 is at most each other cost and ASCII is returned.
				if (pos - init >= 4)
				{
					if ((ased + 1 <= c40ed) && (ased + 1 <= us40ed) && (ased + 1 <= edfb)) return EncodingModes.Ascii;
					else if ((edfb + 1 <= ased)) return EncodingModes.Base256;
					else if ((edfb + 1 < us40ed) && (edfb + 1 < c40ed)) return EncodingModes.Base256;
					else if ((us40ed + 1 < ased) && (us40ed + 1 < c40ed) && (us40ed + 1 < edfb)) return EncodingModes.Text;
					else if ((c40ed + 1 < ased) && (c40ed + 1 < us40ed) && (c40ed + 1 < edfb)) return EncodingModes.C40;
				}
			}
			// At the end of the input all costs are rounded and compared without margins. ASCII
			// wins ties, and C40 is returned when no other mode is strictly cheapest.
			ased = Math.Round(ased);
			c40ed = Math.Round(c40ed);
			us40ed = Math.Round(us40ed);
			edfb = Math.Round(edfb);
			if ((ased <= c40ed) && (ased <= us40ed) && (ased <= edfb)) return EncodingModes.Ascii;
			else if ((us40ed < ased) && (us40ed < c40ed) && (us40ed < edfb)) return EncodingModes.Text;
			else if ((edfb < ased) && (edfb < us40ed) && (edfb < c40ed)) return EncodingModes.Base256;
			else return EncodingModes.C40;
		}
		/// <summary>
		/// Randomises a pad codeword by its 1-based position: it adds (149·position mod 253) + 1
		/// and subtracts 254 past 254. Code 129 at position 3 adds 194 + 1 = 195, giving 324 − 254
		/// = 70.
		/// </summary>
		private int Random253(int code, int position)
		{
			int rand149 = (149 * position) % 253 + 1;
			int tmp = code + rand149;
			if (tmp <= 254) return tmp;
			else return tmp - 254;
		}
		/// <summary>
		/// Randomises a Base256 byte by its 1-based output position: it adds (149·position mod 255)
		/// + 1 and subtracts 256 past 255. A length of 5 at position 2 becomes 5 + 44 = 49.
		/// </summary>
		private int Random255(int code, int position)
		{
			int rand149 = (149 * position) % 255 + 1;
			int tmp = code + rand149;
			if (tmp <= 255) return tmp;
			else return tmp - 256;
		}
		private void copyArray(int[] src, int[] dest, int initSrc, int initDest, int longi)
		{
			for (int a = 0; a < longi; a++) dest[initDest + a] = src[initSrc + a];
		}
		/// <summary>
		/// Writes ASCII codewords for the first iAsciiArrayLength bytes and returns how many it
		/// wrote. Two adjacent digits share one codeword, 130 plus their value, so "12" gives 142.
		/// Other bytes below 128 become value + 1 ('A' 65 gives 66); bytes from 128 become 235 then
		/// value − 127 (200 gives 235, 73).
		/// </summary>
		private int encodeAscii(int iAsciiArrayLength, int[] intAsciiArray, int[] intAsciiArrayOutput, string[] specialSymbols)
		{
			int position = 0;
			bool encoded = false;
			for (int i = 0; i < iAsciiArrayLength; i++)
			{
				encoded = false;
				if (i < iAsciiArrayLength - 1 && (intAsciiArray[i] >= 48 && intAsciiArray[i] <= 57) && (intAsciiArray[i + 1] >= 48) && (intAsciiArray[i + 1] <= 57) && (i < iAsciiArrayLength))
				{
					int tmp = (intAsciiArray[i] - 48) * 10 + (intAsciiArray[i + 1] - 48);
					intAsciiArrayOutput[position++] = 130 + tmp;
					i++;
					encoded = true;
				}
				// Only positions marked by applyTilde count as function characters, so an unmarked
				// byte of the same value is written as ordinary data. Structured append and ECI
				// are followed by their parameter characters from specialSymbols.
				if (!encoded && specialSymbols[i] != null)
				{
					if ((intAsciiArray[i] == READER_PROGRAMMING) || (intAsciiArray[i] == MACRO6) || (intAsciiArray[i] == MACRO5) || (intAsciiArray[i] == FNC1))
					{
						intAsciiArrayOutput[position++] = intAsciiArray[i];
						encoded = true;
					}
					if ((intAsciiArray[i] == STRUCTURED_APPEND) || (intAsciiArray[i] == ECI))
					{
						intAsciiArrayOutput[position++] = intAsciiArray[i];
						for (int j = 0; j < specialSymbols[i].Length; j++) intAsciiArrayOutput[position++] = specialSymbols[i][j];
						encoded = true;
					}
				}
				if (!encoded)
				if (intAsciiArray[i] < 128)
					intAsciiArrayOutput[position++] = intAsciiArray[i] + 1;
				else
				{
					intAsciiArrayOutput[position++] = 235;
					intAsciiArrayOutput[position++] = intAsciiArray[i] - 128 + 1;
				}
			}
			return position;
		}
		/// <summary>
		/// Walks the input as a state machine over currentEncoding, appending each part to
		/// intAsciiArrayOutput at encoder and returning the total count. In ASCII a digit pair is
		/// written without consulting lookAheadTest. C40 and Text advance one complete triple at a
		/// time and latch only when the previous part was in another mode; Base256 takes a whole
		/// run.
		/// </summary>
		private int encodeAuto(int iAsciiArrayLength, int[] intAsciiArray, int[] intAsciiArrayOutput, string[] specialSymbols)
		{
			int[] tmpArray = new int[6000];
			int[] tmpOutput = new int[6000];
			int encodedSize = 0, encoder = 0;
			EncodingModes futureEnc = EncodingModes.Ascii;
			int[] init = new int[1];
			int[] final = new int[1];
			EncodingModes lastEnc = EncodingModes.Ascii;
			string[] tmpspecialSymbols = new string[REEDERR];
			for (int i = 0; i < tmpspecialSymbols.Length; i++) tmpspecialSymbols[i] = null;
			int contador = 0;
			currentEncoding = EncodingModes.Ascii;
			while (contador < iAsciiArrayLength)
			{
				for (; ((currentEncoding == EncodingModes.Ascii) && (contador < iAsciiArrayLength)); )
				{
					bool sevalida = false;
					if ((contador + 1 < iAsciiArrayLength) && (char.IsDigit((char)intAsciiArray[contador])) && (char.IsDigit((char)intAsciiArray[contador + 1])))
					{
						tmpArray[0] = intAsciiArray[contador];
						tmpArray[1] = intAsciiArray[contador + 1];
						encodedSize = encodeAscii(2, tmpArray, tmpOutput, tmpspecialSymbols);
						copyArray(tmpOutput, intAsciiArrayOutput, 0, encoder, encodedSize);
						encoder += encodedSize;
						contador++;
						contador++;
						sevalida = true;
						lastEnc = EncodingModes.Ascii;
					}
					if (!sevalida)
					{
						// A non-ASCII answer ends this loop without writing the character, and the
						// loop for the new mode encodes it.
						futureEnc = lookAheadTest(intAsciiArray, currentEncoding, contador, specialSymbols);
						if (futureEnc != EncodingModes.Ascii)
						{
							lastEnc = currentEncoding;
							currentEncoding = futureEnc;
						}
					}
					if ((!sevalida) && (currentEncoding == EncodingModes.Ascii))
					{
						tmpArray[0] = intAsciiArray[contador];
						// The character's marker entry travels with it in slot 0 so encodeAscii
						// can copy its parameters. It is cleared at once so the next single
						// character is not marked.
						tmpspecialSymbols[0] = specialSymbols[contador];
						encodedSize = encodeAscii(1, tmpArray, tmpOutput, tmpspecialSymbols);
						tmpspecialSymbols[0] = null;
						copyArray(tmpOutput, intAsciiArrayOutput, 0, encoder, encodedSize);
						encoder += encodedSize;
						contador++;
						lastEnc = EncodingModes.Ascii;
					}
				}
				for (; ((currentEncoding == EncodingModes.C40) && (contador < iAsciiArrayLength)); )
				{
					init[0] = contador;
					// onlyOneWord makes encodeC40 stop after the first character that completes a
					// triple, and init returns the next input position. At the end of the input
					// encodeC40 writes the unlatch itself.
					encodedSize = encodeC40(iAsciiArrayLength, init, intAsciiArray, tmpOutput, false, !(lastEnc == EncodingModes.C40), true);
					contador = init[0];
					copyArray(tmpOutput, intAsciiArrayOutput, 0, encoder, encodedSize);
					encoder += encodedSize;
					futureEnc = lookAheadTest(intAsciiArray, currentEncoding, contador, specialSymbols);
					// An unlatch back to ASCII is written exactly when leaving C40 or Text; a Base256
					// run needs none, as its length field ends it.
					if (futureEnc != currentEncoding) intAsciiArrayOutput[encoder++] = UNLATCH;
					lastEnc = currentEncoding;
					currentEncoding = futureEnc;
				}
				for (; ((currentEncoding == EncodingModes.Text) && (contador < iAsciiArrayLength)); )
				{
					init[0] = contador;
					encodedSize = encodeC40(iAsciiArrayLength, init, intAsciiArray, tmpOutput, true, !(lastEnc == EncodingModes.Text), true);
					contador = init[0];
					copyArray(tmpOutput, intAsciiArrayOutput, 0, encoder, encodedSize);
					encoder += encodedSize;
					futureEnc = lookAheadTest(intAsciiArray, currentEncoding, contador, specialSymbols);
					if (futureEnc != currentEncoding) intAsciiArrayOutput[encoder++] = UNLATCH;
					lastEnc = currentEncoding;
					currentEncoding = futureEnc;
				}
				// encodeBase256 writes straight into the output at final, then returns the new
				// input and output positions through init and final.
				if (currentEncoding == EncodingModes.Base256)
				{
					init[0] = contador;
					final[0] = encoder;
					encodeBase256(iAsciiArrayLength, init, intAsciiArray, final, intAsciiArrayOutput, true, specialSymbols);
					contador = init[0];
					encoder = final[0];
					futureEnc = lookAheadTest(intAsciiArray, currentEncoding, contador, specialSymbols);
					lastEnc = currentEncoding;
					currentEncoding = futureEnc;
				}
			}
			return encoder;
		}
		/// <summary>
		/// Writes the latch 231, a length field and the bytes, starting at outInit[0]; each field
		/// byte and data byte is randomised by Random255 with its 1-based output position. It
		/// stores the end position in outInit and returns it, and stores the next input position in
		/// initial. Lengths under 250 take one field byte; larger ones take 249 + n / 250 and n mod
		/// 250 (300 gives 250, 50).
		/// </summary>
		private int encodeBase256(int iAsciiArrayLength, int[] initial, int[] intAsciiArray, int[] outInit, int[] intAsciiArrayOutput, bool makeLookAhead, string[] specialSymbols)
		{
			int nuevaPos = 0;
			int[] tmpArray = new int[6000];
			int init = outInit[0];
			int outpos = outInit[0];
			int future;
			int i;
			i = 0;
			i = initial[0];
			for (; i < iAsciiArrayLength; )
			{
				tmpArray[nuevaPos] = intAsciiArray[i];
				nuevaPos++;
				future = i + 1;
				// In Auto mode the run stops at the first later position where the look-ahead no
				// longer prefers Base256; i is stepped past the last byte taken, so the caller
				// resumes after it.
				if (makeLookAhead && lookAheadTest(intAsciiArray, EncodingModes.Base256, future, specialSymbols) != EncodingModes.Base256) { i++; break; }
				i++;
			}
			initial[0] = i;
			intAsciiArrayOutput[outpos++] = 231;
			if (nuevaPos < 250)
			{
				intAsciiArrayOutput[outpos] = Random255(nuevaPos, outpos + 1);
				outpos++;
			}
			else
			{
				intAsciiArrayOutput[outpos] = Random255((int)249 + ((int)(nuevaPos - (nuevaPos % 250)) / 250), outpos + 1);
				outpos++;
				intAsciiArrayOutput[outpos] = Random255((int)nuevaPos % 250, outpos + 1);
				outpos++;
			}
			i = 0;
			for (; i < nuevaPos; )
			{
				intAsciiArrayOutput[outpos] = Random255(tmpArray[i], outpos + 1);
				outpos++;
				i++;
			}
			outInit[0] = outpos;
			return outpos;
		}
		/// <summary>
		/// Packs C40 or Text values three at a time into two codewords: 1600·a + 40·b + c + 1,
		/// split into high and low byte. "ABC" gives 14, 15, 16, then 23017, written as 89 and 233.
		/// One character's values may span two triples, and how the run ends depends on the values
		/// left over.
		/// </summary>
		private int encodeC40(int iAsciiArrayLength, int[] intInitialPosition, int[] intAsciiArray, int[] intAsciiArrayOutput, bool doTextEncoding, bool InitialLatch, bool onlyOneWord)
		{
			int posOut = 0;
			int localposition = 0;
			int localposition2 = 0;
			int[] localC40 = { 0, 0, 0 };
			string[] tmpspecialSymbols = new string[REEDERR];
			for (int i = 0; i < tmpspecialSymbols.Length; i++) tmpspecialSymbols[i] = null;
			if (InitialLatch)
				if (doTextEncoding) intAsciiArrayOutput[posOut++] = LATCH_TEXT;
				else intAsciiArrayOutput[posOut++] = LATCH_C40;
			for (int i = intInitialPosition[0]; i < iAsciiArrayLength; i++)
			{
				localposition2 = intAsciiArray[i];
				// Text mode swaps the case of ASCII letters. Lowercase then uses the one-value
				// basic set and uppercase takes a shift.
				if (doTextEncoding)
				{
					string tmpupdate = "" + (char)localposition2;
					if (localposition2 >= 97 && localposition2 <= 122) tmpupdate = tmpupdate.ToUpperInvariant();
					if (localposition2 >= 65 && localposition2 <= 90) tmpupdate = tmpupdate.ToLowerInvariant();
					localposition2 = tmpupdate[0];
					// Above 127 the case of the 7-bit part is swapped too, as the upper shift
					// reuses the same sets.
					if (localposition2 > 127 && char.IsLetter((char)(localposition2 - 128))) localposition2 ^= 32;
				}
				int[] temp = DataMatrixBarcode.C40Codes[localposition2];
				for (int j = 0; j < temp.Length; j++)
				{
					localC40[localposition++] = temp[j];
					if (localposition == 3)
					{
						int newpos = localC40[0] * 1600 + localC40[1] * 40 + localC40[2] + 1;
						intAsciiArrayOutput[posOut++] = newpos / 256;
						intAsciiArrayOutput[posOut++] = newpos % 256;
						localposition = 0;
						localC40[0] = 0;
						localC40[1] = 0;
						localC40[2] = 0;
					}
				}
				// In Auto mode encoding stops where a character ends exactly on a triple boundary.
				// The caller can then change mode without leaving a partial triple.
				if (onlyOneWord && localposition == 0)
				{
					this.C49rest = localposition;
					intInitialPosition[0] = i + 1;
					if (intInitialPosition[0] == iAsciiArrayLength) intAsciiArrayOutput[posOut++] = UNLATCH;
					return posOut;
				}
			}
			intInitialPosition[0] = iAsciiArrayLength;
			if (localposition > 0)
			{
				// One leftover value, the last of the last input character: unlatch and write that
				// character with the ASCII encodation, which takes the upper shift above 127. Shift
				// values of it already sent are dropped by the unlatch.
				if (localposition == 1)
				{
					intAsciiArrayOutput[posOut++] = UNLATCH;
					int[] lastChar = new int[2];
					int lastLength = encodeAscii(1, new int[1] { intAsciiArray[iAsciiArrayLength - 1] }, lastChar, tmpspecialSymbols);
					copyArray(lastChar, intAsciiArrayOutput, 0, posOut, lastLength);
					posOut += lastLength;
					return posOut;
				}
				else if (localposition == 2)
				{
					// Two leftover values are completed with 0 as the third. They are written as
					// one pair of codewords, followed by an unlatch.
					localC40[2] = 0;
					int newpos = localC40[0] * 1600 + localC40[1] * 40 + localC40[2] + 1;
					intAsciiArrayOutput[posOut++] = newpos / 256;
					intAsciiArrayOutput[posOut++] = newpos % 256;
					intAsciiArrayOutput[posOut++] = UNLATCH;
					this.C49rest = localposition;
					return posOut;
				}
				intAsciiArrayOutput[posOut++] = UNLATCH;
				int[] finalout = new int[2];
				int a = encodeAscii(1, new int[1] { intAsciiArray[iAsciiArrayLength - 1] }, finalout, tmpspecialSymbols);
				intAsciiArrayOutput[posOut++] = finalout[0];
			}
			else
				intAsciiArrayOutput[posOut++] = UNLATCH;
			this.C49rest = localposition;
			return posOut;
		}
		//***************************************** APPLY TILDE ***********************************
		private string applyTilde(string UserDataToEncode, string[] specialSymbol)
		{
			// Expands tilde escapes into a new string and marks function characters in
			// specialSymbol at their index in that string. ~@ to ~Z give codes 0 to 26 and ~~
			// gives a tilde. A tilde followed by nothing it recognises, or at the end, is dropped
			// and the next character is kept as text.
			int i;
			int tmpint = 0;
			int len = UserDataToEncode.Length;
			string res = "";
			for (i = 0; i < len; i++)
			{
				tmpint = UserDataToEncode[i];
				if (tmpint == TILDE)
				{
					if (i < len - 1)
					{
						char c = UserDataToEncode[i + 1];
						if (c >= '@' && c <= 'Z')
						{
							i++;
							res += (char)(c - 64);
						}
						if (c == '~')
						{
							res += '~';
							i++;
						}
						if (c == '1')
						{
							// ~1 becomes FNC1 (232) when it lands at index 0, 1, 4 or 5 of the
							// result, marked with an empty parameter. Anywhere else it becomes the
							// separator 29.
							if (res.Length == 0 || res.Length == 1 || res.Length == 4 || res.Length == 5)
							{
								specialSymbol[res.Length] = "";
								res += 'è';
							}
							else
								res += '\u001D';
							i++;
						}
						// ~2 takes the next three characters as the parameters of a
						// structured-append marker (233) and needs all three to be present.
						if (c == '2' && i < len - 4)
						{
							specialSymbol[res.Length] = "" + UserDataToEncode[i + 2] + UserDataToEncode[i + 3] + UserDataToEncode[i + 4];
							res += 'é';
							i += 4;
						}
						// ~3, ~5 and ~6 (234, 236, 237) are accepted only as the first character
						// of the result; elsewhere the tilde is dropped.
						if (c == '3' && res.Length == 0)
						{
							specialSymbol[res.Length] = "";
							res += 'ê';
							i++;
						}
						if (c == '5' && res.Length == 0)
						{
							specialSymbol[res.Length] = "";
							res += 'ì';
							i++;
						}
						if (c == '6' && res.Length == 0)
						{
							specialSymbol[res.Length] = "";
							res += 'í';
							i++;
						}
						// ~7 reads the next six characters as a number for an ECI marker (241),
						// stored as one to three parameter characters. Up to 126 gives n + 1. From
						// 127 to 16382 it gives (n − 127) / 254 + 128 and (n − 127) mod 254 + 1,
						// so 1000 gives 131 and 112. From 16383 it takes three characters, and
						// unparsable digits count as 0.
						if (c == '7' && i < len - 7)
						{
							string num = UserDataToEncode.Substring(i + 2, i + 8 - (i + 2));
							double n = 0;
							try
							{
								n = double.Parse(num);
							}
							catch
							{
								n = 0;
							}
							if (n <= 126)
							{
								specialSymbol[res.Length] = "" + (char)(n + 1);
								res += 'ñ';
							}
							if (n >= 127 && n <= 16382)
							{
								int num1 = (int)((n - 127) / 254) + 128;
								int num2 = (int)((n - 127) % 254) + 1;
								specialSymbol[res.Length] = "" + (char)num1 + (char)num2;
								res += 'ñ';
							}
							if (n >= 16383)
							{
								int num1 = (int)((n - 16383) / 64516) + 192;
								int num2 = (int)((n - 16383) / 254);
								num2 = num2 % 254 + 1;
								int num3 = (int)((n - 16383) % 254) + 1;
								specialSymbol[res.Length] = "" + (char)num1 + (char)num2 + (char)num3;
								res += 'ñ';
							}
							i += 7;
						}
						if (c == 'd' && i < len - 4)
						{
							// ~d takes the next three characters as a decimal code, capped at 255.
							// If they do not parse, only the tilde is written and the loop
							// continues with 'd' as ordinary text.
							string DDecimation = UserDataToEncode.Substring(i + 2, i + 5 - (i + 2));
							int dval = 0;
							try
							{
								dval = int.Parse(DDecimation);
								if (dval > 255) dval = 255;
								res += (char)dval;
								i += 4;
							}
							catch (Exception)
							{
								res += (char)tmpint;
							}
						}
					}
				}
				else
					res += (char)tmpint;
			}
			return res;
		}
		/// <summary>
		/// Converts the centimetre settings to whole pixels at the current resolution, with 1 as
		/// the minimum. At 37.795277 pixels per cm, 0.06 cm gives 2 pixels and 0.1 cm margins give
		/// 3.
		/// </summary>
		protected internal virtual void CalculateSizes()
		{
			this.topMarginPixels = (int)(topMarginCM * this.resolution);
			if (this.topMarginPixels < 1.0) this.topMarginPixels = 1;
			this.leftMarginPixels = (int)(leftMarginCM * this.resolution);
			if (this.leftMarginPixels < 1.0) this.leftMarginPixels = 1;
			this.XDimensionPixels = (int)(this.xDimensionCM * this.resolution);
			if (this.XDimensionPixels < 1.0) this.XDimensionPixels = 1;
			this.captionTopSpacePixels = (int)(this.captionTopSpace * this.resolution);
			if (this.captionTopSpacePixels < 1.0) this.captionTopSpacePixels = 1;
			this.captionBottomSpacePixels = (int)(this.captionBottomSpace * this.resolution);
			if (this.captionBottomSpacePixels < 1.0) this.captionBottomSpacePixels = 1;
		}
		/// <summary>
		/// Stores the same settings in inches (cm / 2.54) in the pixel fields, unrounded; 0.06 cm
		/// gives about 0.0236.
		/// </summary>
		private void CalculateSizesInches()
		{
			this.XDimensionPixels = this.xDimensionCM / (2.54F);
			this.topMarginPixels = this.topMarginCM / (2.54F);
			this.leftMarginPixels = this.leftMarginCM / (2.54F);
			this.captionTopSpacePixels = this.captionTopSpace / (2.54F);
			this.captionBottomSpacePixels = this.captionBottomSpace / (2.54F);
		}
		/// <summary>
		/// Maps the preferred format to its table row. For Auto, or when the encoded length exceeds
		/// that row's capacity, it takes the first row with strictly greater capacity, squares
		/// before rectangles. 4 codewords skip 10x10 (capacity 3) and get 12x12 (5), and exactly 3
		/// also get 12x12. A preferred row that fits is kept even when it is full.
		/// </summary>
		private void SetConfigurationIndex(int LengthOfEncodedArray)
		{
			switch (preferredFormat)
			{
				case PreferredFormats.Auto: ConfigurationIndex = -1; break;
				case PreferredFormats.C10X10: ConfigurationIndex = 0; break;
				case PreferredFormats.C12X12: ConfigurationIndex = 1; break;
				case PreferredFormats.C14X14: ConfigurationIndex = 2; break;
				case PreferredFormats.C16X16: ConfigurationIndex = 3; break;
				case PreferredFormats.C18X18: ConfigurationIndex = 4; break;
				case PreferredFormats.C20X20: ConfigurationIndex = 5; break;
				case PreferredFormats.C22X22: ConfigurationIndex = 6; break;
				case PreferredFormats.C24X24: ConfigurationIndex = 7; break;
				case PreferredFormats.C26X26: ConfigurationIndex = 8; break;
				case PreferredFormats.C32X32: ConfigurationIndex = 9; break;
				case PreferredFormats.C36X36: ConfigurationIndex = 10; break;
				case PreferredFormats.C40X40: ConfigurationIndex = 11; break;
				case PreferredFormats.C44X44: ConfigurationIndex = 12; break;
				case PreferredFormats.C48X48: ConfigurationIndex = 13; break;
				case PreferredFormats.C52X52: ConfigurationIndex = 14; break;
				case PreferredFormats.C64X64: ConfigurationIndex = 15; break;
				case PreferredFormats.C72X72: ConfigurationIndex = 16; break;
				case PreferredFormats.C80X80: ConfigurationIndex = 17; break;
				case PreferredFormats.C88X88: ConfigurationIndex = 18; break;
				case PreferredFormats.C96X96: ConfigurationIndex = 19; break;
				case PreferredFormats.C104X104: ConfigurationIndex = 20; break;
				case PreferredFormats.C120X120: ConfigurationIndex = 21; break;
				case PreferredFormats.C132X132: ConfigurationIndex = 22; break;
				case PreferredFormats.C144X144: ConfigurationIndex = 23; break;
				case PreferredFormats.C8X18: ConfigurationIndex = 24; break;
				case PreferredFormats.C8X32: ConfigurationIndex = 25; break;
				case PreferredFormats.C12X26: ConfigurationIndex = 26; break;
				case PreferredFormats.C12X36: ConfigurationIndex = 27; break;
				case PreferredFormats.C16X36: ConfigurationIndex = 28; break;
				case PreferredFormats.C16X48: ConfigurationIndex = 29; break;
			}
			if ((ConfigurationIndex == -1) || (LengthOfEncodedArray > configuration[ConfigurationIndex][7]))
			for (int i = 0; i < 30; i++)
				if (configuration[i][7] > LengthOfEncodedArray) { ConfigurationIndex = i; break; }
			ConfigurationSettings.Columns = configuration[ConfigurationIndex][(int)COL];
			ConfigurationSettings.DataColumns = configuration[ConfigurationIndex][(int)COLDATA];
			ConfigurationSettings.DataRows = configuration[ConfigurationIndex][(int)ROWDATA];
			ConfigurationSettings.MapColumns = configuration[ConfigurationIndex][(int)COLMAP];
			ConfigurationSettings.MapRows = configuration[ConfigurationIndex][(int)ROWMAP];
			ConfigurationSettings.ReedBlocks = configuration[ConfigurationIndex][(int)REEDBLOCKS];
			ConfigurationSettings.ReedData = configuration[ConfigurationIndex][(int)REEDDATA];
			ConfigurationSettings.ReedErrors = configuration[ConfigurationIndex][(int)REEDERR];
			ConfigurationSettings.Regions = configuration[ConfigurationIndex][(int)REGIONS];
			ConfigurationSettings.Rows = configuration[ConfigurationIndex][(int)ROW];
			ConfigurationSettings.TotalData = configuration[ConfigurationIndex][(int)TOTALDATA];
			ConfigurationSettings.TotalErrors = configuration[ConfigurationIndex][(int)TOTALERR];
		}
		/// <summary>
		/// Sets ClientSize to the symbol with a margin on every side plus the caption blocks. 10x10
		/// modules of 2 pixels with 3-pixel margins give width 20 + 3 + 3 = 26 and height 3 + 20 +
		/// 3 = 26 without captions.
		/// </summary>
		private void SizeControlArea(Graphics grfx, float CurrentXPos, float CurrentYPos)
		{
			float x = 0.0F;
			x = CurrentXPos + this.leftMarginPixels;
			float y = this.topMarginPixels;
			y += CurrentYPos;
			if (this.captionAbove != "") y += this.captionTopSpacePixels + this.CaptionTextFontHeightAbove;
			if (this.captionBelow != "") y += this.captionBottomSpacePixels + this.CaptionTextFontHeightBelow;
			Size tempSize = this.ClientSize;
			tempSize.Width = (int)x;
			tempSize.Height = (int)y;
			this.ClientSize = tempSize;
		}

		#region MidaDex Methods
		/// <summary>
		/// Encodes the barcode value and gives the result as text for a barcode font instead of an image
		/// </summary>
		public string FontEncode(string strDataToEncode, bool blnProcessTilde, EncodingModes em, PreferredFormats pf)
		{
		  // Encodes with the given tilde, mode and format settings, swapped in and restored
		  // afterwards, and returns one text line per four module rows. Each column becomes a
		  // letter for its four modules read top to bottom, dark as 1: 'A' + 15 − pattern. All
		  // dark gives A, all light gives P, and dark, light, dark, light (1010) gives F. Each
		  // line has a space at both ends and ends with CR LF.
		  StringBuilder tmpBuilder = new StringBuilder();
		  bool bTmpProcessTilde = this.processTilde;
		  EncodingModes bTmpEncodingModes = this.encodingMode;
		  PreferredFormats bTmpPreferred = this.preferredFormat;
		  this.processTilde = blnProcessTilde;
		  this.encodingMode = em;
		  this.preferredFormat = pf;
		  StringBuilder sb = new StringBuilder();
		  if (this.isDemo)
		  {
		    sb.Append("DEMO");
		    sb.Append('\n');
		    sb.Append('\r');
		  }
		  sb.Append(strDataToEncode);
		  // CalculateSizes is not called here, and afterwards ConfigurationSettings describes this
		  // symbol until the next encode.
		  int[][] bitmapToDraw = DoDataMatrixStuff(sb.ToString());
		  // Every row count in the table is even, so row + 1 is always in range. When only two
		  // rows remain, the missing lower two read as light, which gives D, H, L or P.
		  for (int row = 0; row < ConfigurationSettings.Rows; row += 4)
		  {
		    tmpBuilder.Append(" ");
		    for (int col = 0; col < ConfigurationSettings.Columns; col++)
		    {
		      if (bitmapToDraw[col][row] != 0)
		      {
		        if (bitmapToDraw[col][row + 1] != 0)
		        {
		          if ((row + 2) >= ConfigurationSettings.Rows)
		            tmpBuilder.Append("D");
		          else
		          {
		            if (bitmapToDraw[col][row + 2] != 0)
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("A");
		              else
		                tmpBuilder.Append("B");
		            }
		            else
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("C");
		              else
		                tmpBuilder.Append("D");
		            }
		          }
		        }
		        else
		        {
		          if ((row + 2) >= ConfigurationSettings.Rows)
		            tmpBuilder.Append("H");
		          else
		          {
		            if (bitmapToDraw[col][row + 2] != 0)
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("E");
		              else
		                tmpBuilder.Append("F");
		            }
		            else
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("G");
		              else
		                tmpBuilder.Append("H");
		            }
		          }
		        }
		      }
		      else
		      {
		        if (bitmapToDraw[col][row + 1] != 0)
		        {
		          if ((row + 2) >= ConfigurationSettings.Rows)
		            tmpBuilder.Append("L");
		          else
		          {
		            if (bitmapToDraw[col][row + 2] != 0)
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("I");
		              else
		                tmpBuilder.Append("J");
		            }
		            else
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("K");
		              else
		                tmpBuilder.Append("L");
		            }
		          }
		        }
		        else
		        {
		          if ((row + 2) >= ConfigurationSettings.Rows)
		            tmpBuilder.Append("P");
		          else
		          {
		            if (bitmapToDraw[col][row + 2] != 0)
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("M");
		              else
		                tmpBuilder.Append("N");
		            }
		            else
		            {
		              if (bitmapToDraw[col][row + 3] != 0)
		                tmpBuilder.Append("O");
		              else
		                tmpBuilder.Append("P");
		            }
		          }
		        }
		      }
		    }
		    tmpBuilder.Append(" ");
		    tmpBuilder.Append('\r');
		    tmpBuilder.Append('\n');
		  }
		  this.processTilde = bTmpProcessTilde;
		  this.encodingMode = bTmpEncodingModes;
		  this.preferredFormat = bTmpPreferred;
		  return tmpBuilder.ToString();
		}
		/// <summary>
		/// Builds the fonts that are drawn: the point size divided by 72 and multiplied by the
		/// per-inch resolution, passed as the new font's size, so 10 points at 96 per inch gives
		/// about 13.33. A font that cannot be created falls back to Arial regular. Heights are
		/// measured only for non-empty captions and are 0 otherwise.
		/// </summary>
		private void SetCaptionFont(Graphics grfx, float fltResolution)
		{
			float TrueSize = this.captionFontAbove.Size / 72.0F;
			float TrueSize2 = TrueSize * fltResolution;
			this.CaptionTextFontHeightAbove = 0.0F;
			this.CaptionTextFontHeightBelow = 0.0F;
			if (this.actualCaptionFontAbove != null) this.actualCaptionFontAbove.Dispose();
			try { this.actualCaptionFontAbove = new Font(this.captionFontAbove.Name, TrueSize2, this.captionFontAbove.Style); }
			catch { this.actualCaptionFontAbove = new Font("Arial", TrueSize2, FontStyle.Regular); }
			if (this.captionAbove != "") this.CaptionTextFontHeightAbove = grfx.MeasureString(this.captionAbove, actualCaptionFontAbove).Height;
			else this.CaptionTextFontHeightAbove = 0.0F;
			if (this.actualCaptionFontBelow != null) this.actualCaptionFontBelow.Dispose();
			TrueSize = this.captionFontBelow.Size / 72.0F;
			TrueSize2 = TrueSize * fltResolution;
			try { this.actualCaptionFontBelow = new Font(this.captionFontBelow.Name, TrueSize2, this.captionFontBelow.Style); }
			catch { this.actualCaptionFontBelow = new Font("Arial", TrueSize2, FontStyle.Regular); }
			if (this.captionBelow != "") this.CaptionTextFontHeightBelow = grfx.MeasureString(this.captionBelow, actualCaptionFontBelow).Height;
			else this.CaptionTextFontHeightBelow = 0.0F;
		}
		#endregion

		/// <summary>
		/// Fills the two shared lookup tables once per process: C40Codes for each byte value, and
		/// configuration with one row per symbol size.
		/// </summary>
		static DataMatrixBarcode()
		{
			int[][] c40codes = new int[256][];
			c40codes[0] = new int[] { 0, 0 };
			c40codes[1] = new int[] { 0, 1 };
			c40codes[2] = new int[] { 0, 2 };
			c40codes[3] = new int[] { 0, 3 };
			c40codes[4] = new int[] { 0, 4 };
			c40codes[5] = new int[] { 0, 5 };
			c40codes[6] = new int[] { 0, 6 };
			c40codes[7] = new int[] { 0, 7 };
			c40codes[8] = new int[] { 0, 8 };
			c40codes[9] = new int[] { 0, 9 };
			c40codes[10] = new int[] { 0, 10 };
			c40codes[11] = new int[] { 0, 11 };
			c40codes[12] = new int[] { 0, 12 };
			c40codes[13] = new int[] { 0, 13 };
			c40codes[14] = new int[] { 0, 14 };
			c40codes[15] = new int[] { 0, 15 };
			c40codes[16] = new int[] { 0, 16 };
			c40codes[17] = new int[] { 0, 17 };
			c40codes[18] = new int[] { 0, 18 };
			c40codes[19] = new int[] { 0, 19 };
			c40codes[20] = new int[] { 0, 20 };
			c40codes[21] = new int[] { 0, 21 };
			c40codes[22] = new int[] { 0, 22 };
			c40codes[23] = new int[] { 0, 23 };
			c40codes[24] = new int[] { 0, 24 };
			c40codes[25] = new int[] { 0, 25 };
			c40codes[26] = new int[] { 0, 26 };
			c40codes[27] = new int[] { 0, 27 };
			c40codes[28] = new int[] { 0, 28 };
			c40codes[29] = new int[] { 0, 29 };
			c40codes[30] = new int[] { 0, 30 };
			c40codes[31] = new int[] { 0, 31 };
			// Space here, then the digits (4–13) and capital letters (14–39) below, form the basic
			// set with a single value. Every other byte from 0 to 127 needs a shift value first.
			c40codes[32] = new int[] { 3 };
			c40codes[33] = new int[] { 1, 0 };
			c40codes[34] = new int[] { 1, 1 };
			c40codes[35] = new int[] { 1, 2 };
			c40codes[36] = new int[] { 1, 3 };
			c40codes[37] = new int[] { 1, 4 };
			c40codes[38] = new int[] { 1, 5 };
			c40codes[39] = new int[] { 1, 6 };
			c40codes[40] = new int[] { 1, 7 };
			c40codes[41] = new int[] { 1, 8 };
			c40codes[42] = new int[] { 1, 9 };
			c40codes[43] = new int[] { 1, 10 };
			c40codes[44] = new int[] { 1, 11 };
			c40codes[45] = new int[] { 1, 12 };
			c40codes[46] = new int[] { 1, 13 };
			c40codes[47] = new int[] { 1, 14 };
			c40codes[48] = new int[] { 4 };
			c40codes[49] = new int[] { 5 };
			c40codes[50] = new int[] { 6 };
			c40codes[51] = new int[] { 7 };
			c40codes[52] = new int[] { 8 };
			c40codes[53] = new int[] { 9 };
			c40codes[54] = new int[] { 10 };
			c40codes[55] = new int[] { 11 };
			c40codes[56] = new int[] { 12 };
			c40codes[57] = new int[] { 13 };
			c40codes[58] = new int[] { 1, 15 };
			c40codes[59] = new int[] { 1, 16 };
			c40codes[60] = new int[] { 1, 17 };
			c40codes[61] = new int[] { 1, 18 };
			c40codes[62] = new int[] { 1, 19 };
			c40codes[63] = new int[] { 1, 20 };
			c40codes[64] = new int[] { 1, 21 };
			c40codes[65] = new int[] { 14 };
			c40codes[66] = new int[] { 15 };
			c40codes[67] = new int[] { 16 };
			c40codes[68] = new int[] { 17 };
			c40codes[69] = new int[] { 18 };
			c40codes[70] = new int[] { 19 };
			c40codes[71] = new int[] { 20 };
			c40codes[72] = new int[] { 21 };
			c40codes[73] = new int[] { 22 };
			c40codes[74] = new int[] { 23 };
			c40codes[75] = new int[] { 24 };
			c40codes[76] = new int[] { 25 };
			c40codes[77] = new int[] { 26 };
			c40codes[78] = new int[] { 27 };
			c40codes[79] = new int[] { 28 };
			c40codes[80] = new int[] { 29 };
			c40codes[81] = new int[] { 30 };
			c40codes[82] = new int[] { 31 };
			c40codes[83] = new int[] { 32 };
			c40codes[84] = new int[] { 33 };
			c40codes[85] = new int[] { 34 };
			c40codes[86] = new int[] { 35 };
			c40codes[87] = new int[] { 36 };
			c40codes[88] = new int[] { 37 };
			c40codes[89] = new int[] { 38 };
			c40codes[90] = new int[] { 39 };
			c40codes[91] = new int[] { 1, 22 };
			c40codes[92] = new int[] { 1, 23 };
			c40codes[93] = new int[] { 1, 24 };
			c40codes[94] = new int[] { 1, 25 };
			c40codes[95] = new int[] { 1, 26 };
			c40codes[96] = new int[] { 2, 0 };
			c40codes[97] = new int[] { 2, 1 };
			c40codes[98] = new int[] { 2, 2 };
			c40codes[99] = new int[] { 2, 3 };
			c40codes[100] = new int[] { 2, 4 };
			c40codes[101] = new int[] { 2, 5 };
			c40codes[102] = new int[] { 2, 6 };
			c40codes[103] = new int[] { 2, 7 };
			c40codes[104] = new int[] { 2, 8 };
			c40codes[105] = new int[] { 2, 9 };
			c40codes[106] = new int[] { 2, 10 };
			c40codes[107] = new int[] { 2, 11 };
			c40codes[108] = new int[] { 2, 12 };
			c40codes[109] = new int[] { 2, 13 };
			c40codes[110] = new int[] { 2, 14 };
			c40codes[111] = new int[] { 2, 15 };
			c40codes[112] = new int[] { 2, 16 };
			c40codes[113] = new int[] { 2, 17 };
			c40codes[114] = new int[] { 2, 18 };
			c40codes[115] = new int[] { 2, 19 };
			c40codes[116] = new int[] { 2, 20 };
			c40codes[117] = new int[] { 2, 21 };
			c40codes[118] = new int[] { 2, 22 };
			c40codes[119] = new int[] { 2, 23 };
			c40codes[120] = new int[] { 2, 24 };
			c40codes[121] = new int[] { 2, 25 };
			c40codes[122] = new int[] { 2, 26 };
			c40codes[123] = new int[] { 2, 27 };
			c40codes[124] = new int[] { 2, 28 };
			c40codes[125] = new int[] { 2, 29 };
			c40codes[126] = new int[] { 2, 30 };
			c40codes[127] = new int[] { 2, 31 };
			// Bytes from 128 repeat the layout of bytes 0–127 behind the prefix 1, 30, so their
			// entries have three or four values.
			c40codes[128] = new int[] { 1, 30, 0, 0 };
			c40codes[129] = new int[] { 1, 30, 0, 1 };
			c40codes[130] = new int[] { 1, 30, 0, 2 };
			c40codes[131] = new int[] { 1, 30, 0, 3 };
			c40codes[132] = new int[] { 1, 30, 0, 4 };
			c40codes[133] = new int[] { 1, 30, 0, 5 };
			c40codes[134] = new int[] { 1, 30, 0, 6 };
			c40codes[135] = new int[] { 1, 30, 0, 7 };
			c40codes[136] = new int[] { 1, 30, 0, 8 };
			c40codes[137] = new int[] { 1, 30, 0, 9 };
			c40codes[138] = new int[] { 1, 30, 0, 10 };
			c40codes[139] = new int[] { 1, 30, 0, 11 };
			c40codes[140] = new int[] { 1, 30, 0, 12 };
			c40codes[141] = new int[] { 1, 30, 0, 13 };
			c40codes[142] = new int[] { 1, 30, 0, 14 };
			c40codes[143] = new int[] { 1, 30, 0, 15 };
			c40codes[144] = new int[] { 1, 30, 0, 16 };
			c40codes[145] = new int[] { 1, 30, 0, 17 };
			c40codes[146] = new int[] { 1, 30, 0, 18 };
			c40codes[147] = new int[] { 1, 30, 0, 19 };
			c40codes[148] = new int[] { 1, 30, 0, 20 };
			c40codes[149] = new int[] { 1, 30, 0, 21 };
			c40codes[150] = new int[] { 1, 30, 0, 22 };
			c40codes[151] = new int[] { 1, 30, 0, 23 };
			c40codes[152] = new int[] { 1, 30, 0, 24 };
			c40codes[153] = new int[] { 1, 30, 0, 25 };
			c40codes[154] = new int[] { 1, 30, 0, 26 };
			c40codes[155] = new int[] { 1, 30, 0, 27 };
			c40codes[156] = new int[] { 1, 30, 0, 28 };
			c40codes[157] = new int[] { 1, 30, 0, 29 };
			c40codes[158] = new int[] { 1, 30, 0, 30 };
			c40codes[159] = new int[] { 1, 30, 0, 31 };
			c40codes[160] = new int[] { 1, 30, 3 };
			c40codes[161] = new int[] { 1, 30, 1, 0 };
			c40codes[162] = new int[] { 1, 30, 1, 1 };
			c40codes[163] = new int[] { 1, 30, 1, 2 };
			c40codes[164] = new int[] { 1, 30, 1, 3 };
			c40codes[165] = new int[] { 1, 30, 1, 4 };
			c40codes[166] = new int[] { 1, 30, 1, 5 };
			c40codes[167] = new int[] { 1, 30, 1, 6 };
			c40codes[168] = new int[] { 1, 30, 1, 7 };
			c40codes[169] = new int[] { 1, 30, 1, 8 };
			c40codes[170] = new int[] { 1, 30, 1, 9 };
			c40codes[171] = new int[] { 1, 30, 1, 10 };
			c40codes[172] = new int[] { 1, 30, 1, 11 };
			c40codes[173] = new int[] { 1, 30, 1, 12 };
			c40codes[174] = new int[] { 1, 30, 1, 13 };
			c40codes[175] = new int[] { 1, 30, 1, 14 };
			c40codes[176] = new int[] { 1, 30, 4 };
			c40codes[177] = new int[] { 1, 30, 5 };
			c40codes[178] = new int[] { 1, 30, 6 };
			c40codes[179] = new int[] { 1, 30, 7 };
			c40codes[180] = new int[] { 1, 30, 8 };
			c40codes[181] = new int[] { 1, 30, 9 };
			c40codes[182] = new int[] { 1, 30, 10 };
			c40codes[183] = new int[] { 1, 30, 11 };
			c40codes[184] = new int[] { 1, 30, 12 };
			c40codes[185] = new int[] { 1, 30, 13 };
			c40codes[186] = new int[] { 1, 30, 1, 15 };
			c40codes[187] = new int[] { 1, 30, 1, 16 };
			c40codes[188] = new int[] { 1, 30, 1, 17 };
			c40codes[189] = new int[] { 1, 30, 1, 18 };
			c40codes[190] = new int[] { 1, 30, 1, 19 };
			c40codes[191] = new int[] { 1, 30, 1, 20 };
			c40codes[192] = new int[] { 1, 30, 1, 21 };
			c40codes[193] = new int[] { 1, 30, 14 };
			c40codes[194] = new int[] { 1, 30, 15 };
			c40codes[195] = new int[] { 1, 30, 16 };
			c40codes[196] = new int[] { 1, 30, 17 };
			c40codes[197] = new int[] { 1, 30, 18 };
			c40codes[198] = new int[] { 1, 30, 19 };
			c40codes[199] = new int[] { 1, 30, 20 };
			c40codes[200] = new int[] { 1, 30, 21 };
			c40codes[201] = new int[] { 1, 30, 22 };
			c40codes[202] = new int[] { 1, 30, 23 };
			c40codes[203] = new int[] { 1, 30, 24 };
			c40codes[204] = new int[] { 1, 30, 25 };
			c40codes[205] = new int[] { 1, 30, 26 };
			c40codes[206] = new int[] { 1, 30, 27 };
			c40codes[207] = new int[] { 1, 30, 28 };
			c40codes[208] = new int[] { 1, 30, 29 };
			c40codes[209] = new int[] { 1, 30, 30 };
			c40codes[210] = new int[] { 1, 30, 31 };
			c40codes[211] = new int[] { 1, 30, 32 };
			c40codes[212] = new int[] { 1, 30, 33 };
			c40codes[213] = new int[] { 1, 30, 34 };
			c40codes[214] = new int[] { 1, 30, 35 };
			c40codes[215] = new int[] { 1, 30, 36 };
			c40codes[216] = new int[] { 1, 30, 37 };
			c40codes[217] = new int[] { 1, 30, 38 };
			c40codes[218] = new int[] { 1, 30, 39 };
			c40codes[219] = new int[] { 1, 30, 1, 22 };
			c40codes[220] = new int[] { 1, 30, 1, 23 };
			c40codes[221] = new int[] { 1, 30, 1, 24 };
			c40codes[222] = new int[] { 1, 30, 1, 25 };
			c40codes[223] = new int[] { 1, 30, 1, 26 };
			c40codes[224] = new int[] { 1, 30, 2, 0 };
			c40codes[225] = new int[] { 1, 30, 2, 1 };
			c40codes[226] = new int[] { 1, 30, 2, 2 };
			c40codes[227] = new int[] { 1, 30, 2, 3 };
			c40codes[228] = new int[] { 1, 30, 2, 4 };
			c40codes[229] = new int[] { 1, 30, 2, 5 };
			c40codes[230] = new int[] { 1, 30, 2, 6 };
			c40codes[231] = new int[] { 1, 30, 2, 7 };
			c40codes[232] = new int[] { 1, 30, 2, 8 };
			c40codes[233] = new int[] { 1, 30, 2, 9 };
			c40codes[234] = new int[] { 1, 30, 2, 10 };
			c40codes[235] = new int[] { 1, 30, 2, 11 };
			c40codes[236] = new int[] { 1, 30, 2, 12 };
			c40codes[237] = new int[] { 1, 30, 2, 13 };
			c40codes[238] = new int[] { 1, 30, 2, 14 };
			c40codes[239] = new int[] { 1, 30, 2, 15 };
			c40codes[240] = new int[] { 1, 30, 2, 16 };
			c40codes[241] = new int[] { 1, 30, 2, 17 };
			c40codes[242] = new int[] { 1, 30, 2, 18 };
			c40codes[243] = new int[] { 1, 30, 2, 19 };
			c40codes[244] = new int[] { 1, 30, 2, 20 };
			c40codes[245] = new int[] { 1, 30, 2, 21 };
			c40codes[246] = new int[] { 1, 30, 2, 22 };
			c40codes[247] = new int[] { 1, 30, 2, 23 };
			c40codes[248] = new int[] { 1, 30, 2, 24 };
			c40codes[249] = new int[] { 1, 30, 2, 25 };
			c40codes[250] = new int[] { 1, 30, 2, 26 };
			c40codes[251] = new int[] { 1, 30, 2, 27 };
			c40codes[252] = new int[] { 1, 30, 2, 28 };
			c40codes[253] = new int[] { 1, 30, 2, 29 };
			c40codes[254] = new int[] { 1, 30, 2, 30 };
			c40codes[255] = new int[] { 1, 30, 2, 31 };
			C40Codes = c40codes;
			//Make conifguration array
			int[][] conf = new int[30][];
			// Reads as a 10x10 symbol with an 8x8 data region, 1 region, an 8x8 mapping grid, 3
			// data and 5 check codewords, and one block of 3 + 5.
			conf[0] = new int[] { 10, 10, 8, 8, 1, 8, 8, 3, 5, 3, 5, 1 };
			conf[1] = new int[] { 12, 12, 10, 10, 1, 10, 10, 5, 7, 5, 7, 1 };
			conf[2] = new int[] { 14, 14, 12, 12, 1, 12, 12, 8, 10, 8, 10, 1 };
			conf[3] = new int[] { 16, 16, 14, 14, 1, 14, 14, 12, 12, 12, 12, 1 };
			conf[4] = new int[] { 18, 18, 16, 16, 1, 16, 16, 18, 14, 18, 14, 1 };
			conf[5] = new int[] { 20, 20, 18, 18, 1, 18, 18, 22, 18, 22, 18, 1 };
			conf[6] = new int[] { 22, 22, 20, 20, 1, 20, 20, 30, 20, 30, 20, 1 };
			conf[7] = new int[] { 24, 24, 22, 22, 1, 22, 22, 36, 24, 36, 24, 1 };
			conf[8] = new int[] { 26, 26, 24, 24, 1, 24, 24, 44, 28, 44, 28, 1 };
			conf[9] = new int[] { 32, 32, 14, 14, 4, 28, 28, 62, 36, 62, 36, 1 };
			conf[10] = new int[] { 36, 36, 16, 16, 4, 32, 32, 86, 42, 86, 42, 1 };
			conf[11] = new int[] { 40, 40, 18, 18, 4, 36, 36, 114, 48, 114, 48, 1 };
			conf[12] = new int[] { 44, 44, 20, 20, 4, 40, 40, 144, 56, 144, 56, 1 };
			conf[13] = new int[] { 48, 48, 22, 22, 4, 44, 44, 174, 68, 174, 68, 1 };
			// From 52x52 on the codewords are split into several blocks. Here 2 blocks of 102 data
			// and 42 check codewords make the totals 204 and 84.
			conf[14] = new int[] { 52, 52, 24, 24, 4, 48, 48, 204, 84, 102, 42, 2 };
			conf[15] = new int[] { 64, 64, 14, 14, 16, 56, 56, 280, 112, 140, 56, 2 };
			conf[16] = new int[] { 72, 72, 16, 16, 16, 64, 64, 368, 144, 92, 36, 4 };
			conf[17] = new int[] { 80, 80, 18, 18, 16, 72, 72, 456, 192, 114, 48, 4 };
			conf[18] = new int[] { 88, 88, 20, 20, 16, 80, 80, 576, 224, 144, 56, 4 };
			conf[19] = new int[] { 96, 96, 22, 22, 16, 88, 88, 696, 272, 174, 68, 4 };
			conf[20] = new int[] { 104, 104, 24, 24, 16, 96, 96, 816, 336, 136, 56, 6 };
			conf[21] = new int[] { 120, 120, 18, 18, 36, 108, 108, 1050, 496, 175, 68, 6 };
			conf[22] = new int[] { 132, 132, 20, 20, 36, 120, 120, 1304, 496, 163, 62, 8 };
			// Ten blocks of 156 + 62. DoDataMatrixStuff gives the last two blocks one data
			// codeword less, to match the total of 1558.
			conf[23] = new int[] { 144, 144, 22, 22, 36, 132, 132, 1558, 620, 156, 62, 10 };
			// Rectangular sizes list rows first, so 8x18 is 8 rows by 18 columns with one 6x16
			// data region.
			conf[24] = new int[] { 8, 18, 6, 16, 1, 6, 16, 5, 7, 5, 7, 1 };
			conf[25] = new int[] { 8, 32, 6, 14, 2, 6, 28, 10, 11, 10, 11, 1 };
			conf[26] = new int[] { 12, 26, 10, 24, 1, 10, 24, 16, 14, 16, 14, 1 };
			conf[27] = new int[] { 12, 36, 10, 16, 2, 10, 32, 22, 18, 22, 18, 1 };
			conf[28] = new int[] { 16, 36, 14, 16, 2, 14, 32, 32, 24, 32, 24, 1 };
			conf[29] = new int[] { 16, 48, 14, 22, 2, 14, 44, 49, 28, 49, 28, 1 };
			configuration = conf;
		}
	}
}
