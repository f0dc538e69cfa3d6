using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
namespace MidaDex.CF.PDF417Barcode
{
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
		private System.ComponentModel.Container components;
		private float narrowBarPixels;
		private float wideBarPixels;
		private float CurrentX, CurrentY;
		private float barHeightPixels, topMarginPixels, leftMarginPixels;

		private int runtimeRows;
		private bool privDoPaint;
		private bool DrawMetafile;
		private StringBuilder UserDataEncoded;
		private bool invisibleInstance = false;
		/// <summary>
		/// This value is passed through toXSecuence to give the start pattern painted at the left
		/// of every row.
		/// </summary>
		internal const int PDF417_START = 130728;
		internal const int PDF417_STOP = 130324;
		private System.Globalization.CultureInfo us;

		private string errorDescription;
		private const float SCREEN_DPI = 96.0F;
		private const bool DEMO_VERSION = true;

		private void InitBlock()
		{
			BackColor = System.Drawing.Color.White;
			ForeColor = System.Drawing.Color.Black;

		}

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
				}
				catch
				{
				}
			}
			base.Dispose(disposing);
		}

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
				// This is true only when all three cached images are valid. Setting it writes all
				// three flags.
				return bPictureValid && bIndependentEMFValid && bBMPPictureValid;
			}
			set
			{
				bPictureValid = value;
				bIndependentEMFValid = value;
				bBMPPictureValid = value;
				// The control repaints only while it is visible and not a hidden helper instance,
				// so setting properties on an invisible control does not redraw it.
				if (value == false && Visible && !(invisibleInstance))
				{
					Refresh();
				}
			}
		}
		private bool bIndependentEMFValid;
		private bool bPictureValid;
		private bool bBMPPictureValid;
		private System.Drawing.Font actualCaptionFontAbove;
		private System.Drawing.Font actualCaptionFontBelow;

		private float CaptionTextFontHeightAbove;
		private float CaptionTextFontHeightBelow; //used to keep track of space for a text caption, if any
		private float captionTopSpacePixels;
		private float captionBottomSpacePixels;

		private System.Drawing.SizeF BarcodeHeightWidth; //this is the height/width of the bar code, including the caption and addins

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
			set
			{
				UserData = null;
				int iCount = value.ToString().Length;
				UserData = new StringBuilder(iCount);
				UserData.Append(value.ToString());
				// Images are invalidated only while doPaint is set. Otherwise the change shows up
				// at the next rebuild.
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
			get
			{
				// A new bitmap is made only when images were invalidated or none exists yet. A
				// bitmap returned earlier is disposed when the next one is made, so callers must
				// not keep using it after a property change.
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
				try
				{
					// Strings are parsed and formatted with the culture held in us, so the decimal
					// separator does not follow the device settings. A string that does not parse
					// sets the margin to 0.1.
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
			set
			{
				float thisResolution = this.resolution;
				// In Screen mode the value passed in is ignored, and the current resolution is
				// kept.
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
			// Both modes set the resolution back to SCREEN_DPI. Set Resolution first and
			// ResolutionCustomDPI after it, or the custom value is lost.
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
				string SaveValue = xDimensionCM.ToString("0.0000", (IFormatProvider) us);
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					// Values below 0.0001 cm, or strings that do not parse, keep the previous
					// width as stored at four decimals. The mils value is always updated along
					// with it, at cm / 0.00254, so 0.0254 cm gives 10 mils.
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
				// Unlike the CM setter, this setter has no try block, so a string that does not
				// parse throws here. Values below 1 keep the previous mils rounded to one decimal.
				double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
				//simulate dimension mils rounding to 1 decimal so this value is consistent with that proerty
				string SaveValue = X_Dimension_Mils.ToString("0.0", (IFormatProvider) us);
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
					// The ratio is clamped to the range 0.2 to 10.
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
			set
			{
				truncated = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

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
					// Out-of-range values keep the previous count. 0 is accepted, and the minimum
					// of 3 rows is applied when the rows are worked out.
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
					// Out-of-range values keep the previous count. 0 means the column count is
					// chosen from the data length.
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
					// Out-of-range values keep the previous level. 0 means the level is chosen
					// from the data length, so level 0 cannot be requested on its own.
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
				string SaveValue = this.captionTopSpace.ToString("0.00", (IFormatProvider) us);
				try
				{
					double fltVal = System.Convert.ToDouble(value, (IFormatProvider) us);
					// 0 becomes 0.01. Values from 0.01 to 3 are taken as they are, and anything
					// else keeps the previous spacing.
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
					// 0 becomes 0.01. Values from 0.01 to 3 are taken as they are, and anything
					// else keeps the previous spacing.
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
				this.doPaint = value;
				if (this.doPaint)
				{
					imagesValid = false;
				}
			}
		}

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

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			float SaveResolution = this.resolution;
			// The screen always paints at SCREEN_DPI, and the custom resolution is put back
			// afterwards so that BMPPicture still uses it.
			this.resolution = PDF417Barcode.SCREEN_DPI;
			this.PaintEntryPoint(grfx, this.autoSize, true);
			this.resolution = SaveResolution;
		}

		private void PaintEntryPoint(Graphics grfx, bool ImplementAutoSize, bool ImageRotate)
		{
			UserDataEncoded = new StringBuilder(2400);
			errorDescription = "";

			if (isDemo)  //if it is a demo version of the control, always put "DEMO" in front of the data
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
				UserDataEncoded.Append(UserData.ToString());
			}

			// Sizes must be worked out before the caption fonts and before PaintPDF417, which
			// reads the pixel values and the caption heights.
			CalculateSizes();

			// The caption fonts are made at size / 72 * (resolution * 2.54). For a 10 pt caption
			// at 96 DPI this is 10 / 72 * 243.84, about 33.9.
			SetCaptionFont(grfx, resolution * 2.54F); //make sure the font is set correctly

			CurrentX = leftMarginPixels;
			CurrentY = topMarginPixels;

			PaintPDF417(grfx, ImageRotate);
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
			System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.BackColor);
			float captionLeft = 0.0f;
			if (captionTopAlignment == StringAlignment.Center)
			{
				// Centring uses the full image width, margins included. For example, a 200-pixel
				// image and 80-pixel text give a left position of 60.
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
			// The bottom caption starts below the last row, after the caption gap and one extra
			// pixel.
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
				// CurrentX ends at the right edge of the last row, so adding the left margin again
				// gives an equal right margin.
				BarcodeWidth = CurrentX + leftMarginPixels ;
				BarcodeHeight = topMarginPixels;
				// CurrentY already includes the top margin and all rows, so adding topMarginPixels
				// once more gives an equal bottom margin.
				BarcodeHeight += CurrentY;
				if (captionBelow != "")
				{
					BarcodeHeight += CaptionTextFontHeightBelow + captionBottomSpacePixels;
				}
			}
			else //draw error text
			{
				ErrorFont = new System.Drawing.Font("Arial", 10.0f, this.Font.Style);
				// These are the same half-width and triple-height measurements that DrawErrorText
				// uses for its rectangle, so the control fits the message.
				BarcodeWidth = grfx.MeasureString(errorDescription, ErrorFont).Width / 2;
				BarcodeHeight = grfx.MeasureString(errorDescription, ErrorFont).Height * 3;
				ErrorFont.Dispose();
				ErrorFont = null;
			}

			//resize control
			System.Drawing.Size MySize = this.ClientSize;
			MySize.Width = (int) BarcodeWidth;
			MySize.Height = (int) BarcodeHeight;
			this.ClientSize = MySize;

		}

		private void applyTilde(StringBuilder UserDataEncoded)
		{

			for (int iCount = 0; iCount <= (UserData.ToString().Length - 1); iCount++)
			{
				// A tilde is read as a code only when at least three characters follow it. For
				// example, "~009" becomes character 9.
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
						// Codes above 255 are not converted, and the tilde and its digits pass
						// through as plain text.
						if (iAsciiCode <= 255)
						{
							UserDataEncoded.Append(((char) iAsciiCode).ToString());
							// Together with the loop step, this skips the tilde and its three
							// digits.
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
			if (this.xDimensionCM != 0)
			{
				// Each length in cm becomes pixels as cm * DPI / 2.54, cut down to a whole number.
				// For example, 0.03 cm at 96 DPI gives 1.13, which becomes 1 pixel.
				this.narrowBarPixels = (int) (this.xDimensionCM * (this.resolution / 2.54F));
			}
			if (this.xDimensionCM != 0)
			{
				this.wideBarPixels = (int) (this.xDimensionCM * (this.resolution / 2.54F));
			}
			if (narrowBarPixels <= 0)
			{
				this.narrowBarPixels = 1;
			}

			// At least 1 pixel is kept. With 1-pixel bars and a ratio of 2.0, each row is 2 pixels
			// tall.
			this.barHeightPixels = (int) (this.narrowBarPixels * this.xToyRatio); //bar height is a ratio of the bar width
			if (this.barHeightPixels == 0)
			{
				this.barHeightPixels = 1;
			}

			// The wide bar is kept at 2 pixels or more.
			if (this.wideBarPixels <= 1)
			{
				this.wideBarPixels = 2;
			}

			this.topMarginPixels = (int) (this.topMarginCM * (this.resolution / 2.54F));
			this.leftMarginPixels = (int) (this.leftMarginCM * (this.resolution / 2.54F));

			this.captionTopSpacePixels = (int) (this.captionTopSpace * (this.resolution / 2.54F));
			// Caption gaps are kept at 1 pixel or more, even when they are set very small.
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

		private void CreateBitmap()
		{
			System.Drawing.Graphics g = null;

			//paint once on a temporary bitmap so the size of the picture is known
			UserDataEncoded = new StringBuilder(2400);
			// This first pass draws with privDoPaint off, so it only computes BarcodeHeightWidth.
			// The scratch bitmap is a throwaway surface to paint on.
			System.Drawing.Bitmap tmpBitmap = new System.Drawing.Bitmap(3000, 3000);

			g = System.Drawing.Graphics.FromImage(tmpBitmap);

			privDoPaint = false;
			PaintEntryPoint(g, false, false);
			privDoPaint = true;

			g.Dispose();
			g = null;
			tmpBitmap.Dispose();
			tmpBitmap = null;

			// The real bitmap takes the size from the first pass and is then painted a second time
			// with privDoPaint on.
			this.bmpPicture = new System.Drawing.Bitmap((int) BarcodeHeightWidth.Width, (int) BarcodeHeightWidth.Height);

			g = System.Drawing.Graphics.FromImage(this.bmpPicture);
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
			int[] codeWords = null;
			bool iReset = false;
			bool iReset2 = false;
			// A value of 0 for EC level or columns means the value is chosen here. These flags
			// record that, so the chosen values can be set back to 0 at the end and chosen again
			// on the next paint.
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
				int iSymbolLength = UserDataEncoded.ToString().Length;
				do
				{
					byte[] tByteUserData = new byte[iSymbolLength];
					char[] strChars = UserDataEncoded.ToString().ToCharArray();
					// Only the first iSymbolLength characters are used, so each retry drops the
					// last character.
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
							// A character outside the listed ones is cast to byte, which keeps
							// only its low 8 bits.
							tByteUserData[Index] = (byte) strChars[Index];
						}
					}
					CalculateECLevelAuto(iSymbolLength); //do this now since we know the # of bytes
					CalculateNumberOfColumns(iSymbolLength); //do this now since we know the # of bytes
					codeWords = PDF417_Compact_Binary(ToSByteArray(tByteUserData));
					// A null result with no error text means the data does not fit, so the last
					// character is dropped and encoding is tried again. The symbol then holds a
					// shortened copy of the data and no message is shown.
					if (codeWords != null)
					{
						bCheckSymbol = true;
					}
					else
					{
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
					string strData = UserDataEncoded.ToString().Substring(0, iSymbolLength);
					CalculateECLevelAuto(strData.Length); //do this now since we know the # of bytes
					CalculateNumberOfColumns(strData.Length); //do this now since we know the # of bytes
					// Text compaction packs two characters per codeword. At level 2, for example,
					// MaxByteCount is 928 - 8 = 920, and data longer than 1840 characters is cut
					// to 1840 before encoding.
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
						// The same byte cast applies here, so characters above 255 keep only their
						// low 8 bits.
						tByteUserData[Index] = (byte) strData[Index];
					}
					codeWords = PDF417_compact_text(ToSByteArray(tByteUserData), numberPDF417Columns);
					if (codeWords != null)
					{
						bCheckSymbol = true;
					}
					else
					{
						// Besides shortening the data, the text loop sets EC level and columns
						// back to 0, so both are chosen again for the shorter length.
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
			if (codeWords == null)
			{
				return "";
			}
			if (BackColor != System.Drawing.Color.Transparent)
			{
				if (g != null)
				{
					// This clears the whole surface, so it must come after compaction and before
					// the captions and rows are drawn.
					g.Clear(BackColor);
				}
			}
			//variable definition section
			int BarcodeWidth = 17 * numberPDF417Columns + 69;
			//this is the width of columns and data columns including start stop and left and right rows
			if (truncated)
			{
				BarcodeWidth -= 32; //if truncated then remove the start stop boundry
			}
			// The width and height are set before anything is drawn, even when privDoPaint is
			// false. CreateBitmap's first pass depends on this to size the real bitmap.
			BarcodeHeightWidth.Width = BarcodeWidth * narrowBarPixels + (2 * leftMarginPixels);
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
				DrawTopCaption(g);
				// CurrentY moves past the top caption so that the rows start below it.
				CurrentY += CaptionTextFontHeightAbove + captionTopSpacePixels;
			}

			////draw barcode itself /////
			int iarrayCounter = 0;
			System.Text.StringBuilder Tagbar = new System.Text.StringBuilder();
			string patternBars = "";
			int[, ] tagbarArr = new int[3, 648]; //The largest row will produce 646 values
			int tagbarCounter = 0;
			for (int whichRow = 0; whichRow < runtimeRows; whichRow++)
			{
				// CurrentX goes back to the left margin at the start of each row, and
				// addBarWithHeight moves it to the right.
				CurrentX = leftMarginPixels;
				int PDF417Row = whichRow % 3;  //this should iterate 0, 1, 2, 0, 1, 2...
				// The row indicators use the cluster of the row (whichRow % 3) and the row group
				// (30 * (whichRow / 3)). For 10 rows, level 2 and 3 columns: in row 0 the left
				// value is 0 + (10 - 1) / 3 = 3, in row 1 it is 0 + 2 * 3 + (10 - 1) % 3 = 6, in
				// row 2 it is 0 + 3 - 1 = 2, and in row 3 it is 30 + 3 = 33. The right indicator
				// uses the same three values rotated by one cluster.
				int PDF417RowLeftRightIndicator = this.PDF_ECLevel * 3 + ((runtimeRows - 1) % 3);
				int PDF417Cluster = (runtimeRows - 1) / 3;
				// Slot 0 of tagbarArr is not used. Each row is written from index 1, and the fold
				// reads indices 1 to tagbarCounter - 1.
				tagbarCounter = 1;
				if (privDoPaint == true)
				{
					paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_START), CurrentY, barHeightPixels); //start pattern
				}
				else
				{
					int tagbarColor = 3;
					patternBars = "81111113";
					for (int lenVal = 0; lenVal < 8; lenVal++)
					{
						// The width string holds one digit per run, and subtracting 47 gives the
						// digit plus one. For '3' that is 51 - 47 = 4, so the inner loop runs for
						// jk = 1, 2, 3 and writes three modules. Each run must therefore be a
						// single digit from 1 to 9.
						int charactersToRepeat = patternBars[lenVal] - 47;
						for (int jk = 1; jk < charactersToRepeat; jk++)
						{
							tagbarArr[PDF417Row, tagbarCounter] = tagbarColor;
							tagbarCounter++;
						}
						// Colours alternate between 3 (bar) and 1 (space), because 4 - 3 = 1 and 4
						// - 1 = 3. The fold below only tests for 3.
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
					for (int i = 0; i < this.numberPDF417Columns; i++)
					{
						// iarrayCounter moves through codeWords row by row, so codeWords must hold
						// at least runtimeRows * numberPDF417Columns entries. Both compaction
						// methods size their result to exactly that.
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
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + numberPDF417Columns - 1]), CurrentY, barHeightPixels);
								break;
							case 1:
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417Cluster]), CurrentY, barHeightPixels);
								break;
							case 2:
								paintCharWithHeight(g, "bwbwbwbw", toXSecuence(PDF417_BITS[PDF417Row][30 * (whichRow / 3) + PDF417RowLeftRightIndicator]), CurrentY, barHeightPixels);
								break;
						}
						// This is the stop pattern. It has nine elements, so it takes a
						// nine-letter colour string that ends on a bar.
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
						// A truncated row ends in a single one-module bar and space instead of the
						// right indicator and stop pattern.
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
				CurrentY += barHeightPixels;


				if (!(privDoPaint))
				{
					if (PDF417Row == 2 || whichRow == runtimeRows - 1)
					{
						// Every third row, and after the last row, the stacked rows are folded
						// into one line of font digits, one digit per module column. A bar in row
						// 0 adds 4, a bar in row 1 adds 2 and a bar in row 2 adds 1, so bars in
						// rows 0 and 2 only give "5". Rows below the current one are not read, so
						// stale values left from the previous group never leak into a final short
						// group.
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
						Tagbar.Append(' ');
						Tagbar.Append('\r');
						Tagbar.Append('\n');
					}
				}


			}
			if (!privDoPaint)
			{
				// The font string ends with a NUL after the last line, and each line ends with a
				// space, CR and LF.
				Tagbar.Append('\0');
			}

			//////draw caption bottom
			if (captionBelow != "" && privDoPaint)
			{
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
				return Tagbar.ToString();
			}
			else
			{
				return "";
			}
		}


		private void CalculateNumberOfColumns(int LengthOfData)
		{
			// The column count is chosen only when it is 0. For example, 150 characters give 8
			// columns, and anything from 800 characters up gives 25.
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

		private void CalculateECLevelAuto(int LengthOfData)
		{
			// The level is chosen only when it is 0. For example, 100 characters give level 3.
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

		protected internal virtual int[] PDF417_Compact_Binary(sbyte[] sbUserDataBytes)
		{
			int[] data;
			int c, codeCount;
			//Find number of EC Codewords for supplied ECLevel
			c = (int) System.Math.Pow(2, this.PDF_ECLevel + 1);
			codeCount = 0;
			//Calculate total number of codewords required to create the barcode
			codeCount = 2 + (sbUserDataBytes.Length / 6 * 5) + (sbUserDataBytes.Length % 6) + c;
			int Rows = codeCount / this.numberPDF417Columns;
			if (codeCount % this.numberPDF417Columns != 0)
			{
				Rows++;
			}
			if (Rows < 3)
			{
				Rows = 3;
			}
			if (Rows > 90)
			{
				// Unlike the 928 limit above, setting errorDescription stops the caller's retry
				// loop, and the message is drawn in place of the symbol.
				errorDescription = "PDF417 Properties are invalid.  Increase number of columns or decrease error correction level.";
				return null;
			}
			// numberPDF417Rows is only a minimum. When the data needs more rows, the computed
			// count is used for this paint only.
			if (Rows > this.numberPDF417Rows)
			{
				this.runtimeRows = Rows;
			}
			else
			{
				Rows = this.numberPDF417Rows;
				this.runtimeRows = this.numberPDF417Rows;
			}
			codeCount = Rows * numberPDF417Columns;
			// With more than 928 codewords the method returns null without setting
			// errorDescription, and the caller then retries with one character less.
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
				// The latch depends on whether the byte count is a multiple of 6. 901 is used when
				// leftover single bytes follow the groups, and 924 is used when it is an exact
				// multiple.
				data[1] = 901;
			}
			else
			{
				data[1] = 924;
			}

			//Translate every 6 bytes to 5 codeWords: Convert from Base 256 to Base 900
			int p = 0;
			int counter = 2;
			while ((p + 5) < sbUserDataBytes.Length)
			{
				decimal bigInt = decimal.Parse("0");
				for (int Index = 0; Index < 6; Index++)
				{
					bigInt = decimal.Multiply(bigInt, decimal.Parse("256"));
					int tempInt = (int) sbUserDataBytes[p++];
					if (tempInt < 0)
					{
						// ToSByteArray turned bytes 128 to 255 into negative values, so 256 is
						// added back here.
						tempInt = 256 + tempInt;
					}
					bigInt = decimal.Add(bigInt, decimal.Parse("" + tempInt));
				}
				for (int j = 0; j < 5; j++)
				{
					// Six bytes, read as a base-256 number, become five base-900 digits. The
					// digits are stored from the last slot backward, so the most significant digit
					// comes first. decimal.Divide keeps a fractional part, which ToInt32 drops
					// when each digit is taken.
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
					data[counter] = 256 + data[counter];
				}
				counter++;
			}

			//Any unsed codewords are padded with Pad Code Words
			while (counter < (codeCount - c))
			{
				// After padding, counter equals codeCount - c, which is the length genEC expects,
				// so the EC words fill the array to the end.
				data[counter++] = 900;
			}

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
			// c = 2^(level + 1) EC codewords are produced: 2 at level 0, 8 at level 2 and 512 at
			// level 8. coef[PDF_ECLevel] must hold at least c entries.
			int c = (int) System.Math.Pow(2, this.PDF_ECLevel + 1);
			int[] ec = new int[c];
			int t1 = 0;
			int t2 = 0;
			int t3 = 0;
			for (k = 0; k < c;k++)
			{
				ec[k] = 0;
			}
			for (k = 0; k < len;k++)
			{
				// This is the PDF417 Reed-Solomon division over mod 929, run over the first len
				// words, which include the length word and the padding.
				t1 = (data[k] + ec[c - 1]) % 929;
				for (int Index = c - 1; Index >= 1; Index--)
				{
					t2 = t1 * this.coef[PDF_ECLevel][Index] % 929;
					t3 = 929 - t2;
					ec[Index] = ((ec[Index - 1] + t3) % 929);
				}
				t2 = t1 * this.coef[PDF_ECLevel][0] % 929;
				t3 = 929 - t2;
				ec[0] = t3 % 929;
			}
			// The remainder is negated mod 929, and zero stays zero.
			for (int Index = c - 1; Index >= 0; Index--)
			{
				if (ec[Index] != 0)
				{
					ec[Index] = 929 - ec[Index];
				}
			}
			for (k = 0; k < c;k++)
			{
				// The EC words are written in reverse after the data, so data must have room for
				// len + c entries.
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
			// This path takes the row count straight from PDFRows and does not compute it.
			runtimeRows = this.numberPDF417Rows;
			return codes;
		}

		protected internal virtual int[] PDF417_compact_text(sbyte[] bytes, int datacols)
		{
			string tryMODE = "A";
			string tryCODE = "A";
			int tryChr = 0;
			int tryCount = 0;
			string tryTextMode = "A";
			if ((datacols < 1) || (datacols > 30))
			{
				datacols = 1;
			}
			int[] tryCodes = new int[1000 + bytes.Length * 3];
			int btIndex = 0;
			int ccIndex = 0;
			bool found;
			while (btIndex < bytes.Length)
			{
				// A byte with no entry in textCodes makes findChar return -1, and the byte is
				// skipped without adding anything.
				tryChr = findChar(textCodes, "" + (char) bytes[btIndex]);
				btIndex++;
				if (tryChr >= 0)
				{
					if ((tryTextMode.CompareTo("B") == 0) && (tryMODE.CompareTo("A") == 0))
					{
						tryMODE = "B";
					}
					tryCODE = textCodes[tryChr][1];
					// Each table code is a sub-mode letter followed by a number. For example,
					// "B12" gives mode "B" and value 12.
					tryCount = int.Parse(tryCODE.Substring(1, tryCODE.Length - 1));
					tryCODE = "" + tryCODE[0];
					found = false;
					if (tryCODE.CompareTo(tryMODE) == 0)
					{
						tryCodes[ccIndex++] = tryCount;
						found = true;
					}
					if (tryCODE.CompareTo("D") == 0 && !found)
					{
						// DELTA MODE FOR PUNCS & PUNCT REQUIRES 2 SWITCHES
						tryCodes[ccIndex++] = 29; // last in previous mode
						tryCodes[ccIndex++] = tryCount; // 1st (punct or pun)
						found = true;
					}
					if (tryCODE.CompareTo("C") == 0 && tryMODE.CompareTo("C") != 0 && !found)
					{
						tryCodes[ccIndex++] = 28; // TL
						tryCodes[ccIndex++] = tryCount;
						found = true;
						tryMODE = "C";
					}
					if (tryCODE.CompareTo("B") == 0 && tryMODE.CompareTo("B") != 0 && !found)
					{
						tryCodes[ccIndex++] = 27; // BL
						tryCodes[ccIndex++] = tryCount;
						found = true;
						tryMODE = "B";
						tryTextMode = "B";
					}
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
			// Packing needs an even count of values, so an odd tail is filled with 29.
			if (ccIndex % 2 != 0)
			{
				tryCodes[ccIndex++] = 29; // force 2 byte boundy
			}


			int codeCount = ccIndex / 2 + 1 + (int) System.Math.Pow(2, this.PDF_ECLevel + 1) ;
			int requiredCCount = ccIndex / 2 + 1;
			int Rows = codeCount / datacols;
			if (codeCount % datacols != 0)
			{
				Rows++;
			}
			if (Rows < 3)
			{
				Rows = 3;
			}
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
			if (codeCount > 928)
			{
				return null;
			}
			int Target = codeCount - ((int) System.Math.Pow(2, this.PDF_ECLevel + 1)) - requiredCCount;
			for (int X = 0; X < Target; X++)
			{
				// Each padding pair packs to 30 * 30 + 0 = 900, so it fills one codeword. Target
				// is counted in codewords, which is why it excludes both the EC words and the data
				// words.
				tryCodes[ccIndex++] = 30; // ADD ANY REQUIRED ROW PADDING
				tryCodes[ccIndex++] = 0; // AS A/A/A CODES ARE GENERATED
			}
			int[] codes = new int[codeCount];
			// START OF CODE BLOCK
			codes[0] = codeCount - (int) System.Math.Pow(2, this.PDF_ECLevel + 1) ;
			for (int X = 1; X <= ccIndex; X++)
			{
				if ((X - 1) % 2 == 0)
				{ // EVENS 
					codes[((X - 1) / 2) + 1] = tryCodes[X - 1];
				}
				else
				{ // 1 BASED POSITION
					// Two text values of base 30 are packed into one codeword as first * 30 +
					// second. Values 7 and 4, for example, become 214. The even steps store the
					// first value, and the odd steps overwrite that slot with the packed value.
					codes[X / 2] = (codes[((X - 1) / 2) + 1] * 30) + tryCodes[X - 1];
				}
			}
			// END OF BLOCK
			genEC(codes, codes.Length - (int) System.Math.Pow(2, this.PDF_ECLevel + 1) );
			return codes;
		}

		protected internal virtual void paintCharWithHeight(Graphics g, string patternColor, string patternBars, float Y, float Height)
		{
			char color, bar;

			// Only as many elements as patternColor has are painted. Codeword and start patterns
			// must have exactly 8 runs, to match "bwbwbwbw".
			for (int i = 0; i < patternColor.Length; i++)
			{
				color = patternColor[i];
				bar = patternBars[i];
				// 'n' and 'w' pick the narrow or wide width, and digits 1 to 8 pick that many
				// narrow widths. Any other character, such as '9', adds no width.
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
			// Only black bars are filled, and only when both privDoPaint and DrawMetafile are set.
			// CurrentX advances in every case, so sizes and positions come out the same whether or
			// not anything is drawn.
			if (black && privDoPaint && DrawMetafile)
			{
				grfx.FillRectangle(new System.Drawing.SolidBrush(this.ForeColor), (int) (CurrentX ), (int) (lclYCoord ), (int) (lclBarWidth ), (int) (lclBarHeight));
			}
			CurrentX += lclBarWidth;
		}

		/// <summary>
		/// This method converts the given PatternWidth (a 17 bit long int) to an X-Secuenece.
		/// For example, if 17 bit is 11111101000000000, the resulting X-Sequence would be 71113.
		/// </summary>
		protected internal virtual string toXSecuence(int iCodeWord)
		{
			// The bits are read from bit 0 upward and each finished run is put in front of the
			// string, so the most significant run comes first. For example, 11100011000000111 has
			// runs of 3, 3, 2, 6 and 3 from the top and yields "33263". The first pass sets oldBit
			// equal to the current bit, so the first run starts counting at 1.
			int count = 0; //finds counts of 1s or 0s, whichever is greater
			int ref_Renamed = 1; //this value is hard-coded into the number 1
			int oldBit = -1; //the value of the 1st number with be put into oldBit
			string xSequence = "";
			int currentBit;
			for (int I = 0; I < 17; I++)
			{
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
			xSequence = count + xSequence; //adds the total sequence of the numbers for the bar order.
			return xSequence;
		}

		public static sbyte[] ToSByteArray(byte[] byteArray)
		{
			sbyte[] sbyteArray = new sbyte[byteArray.Length];
			for (int index = 0; index < byteArray.Length; index++)
			{
				// Bytes from 128 to 255 become negative values, and the binary compaction adds 256
				// back.
				sbyteArray[index] = (sbyte) byteArray[index];
			}
			return sbyteArray;
		}

		/// <summary>
		/// Sets the caption font to the correct size for scaling if the captions are not null
		/// </summary>
		private void SetCaptionFont(Graphics grfx, float fltResolution)
		{
			// Both caption fonts must be non-null, because their Size is read here without a
			// check. An empty caption still gets a font but takes up no height.
			float fltInches = this.captionFontAbove.Size / 72; //font sizes are given in 1/72 of an inch
			float fltTotalPixelsMax = fltInches * (float) (fltResolution);
			this.CaptionTextFontHeightAbove = 0.0f;
			this.CaptionTextFontHeightBelow = 0.0f;

			if (this.actualCaptionFontAbove != null)
			{
				this.actualCaptionFontAbove.Dispose();
			}
			try
			{
				// If the named font cannot be created, Arial is used in its regular style.
				this.actualCaptionFontAbove = new System.Drawing.Font(this.captionFontAbove.Name, fltTotalPixelsMax, this.captionFontAbove.Style);
			}
			catch
			{  //fall back to Arial if the font cannot be created
				this.actualCaptionFontAbove = new System.Drawing.Font("Arial", fltTotalPixelsMax, FontStyle.Regular);
			}
			if (this.captionAbove != "")
			{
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

			System.Drawing.RectangleF ErrorDrawArea = new System.Drawing.RectangleF(0, 0, grfx.MeasureString(TextToDraw, ErrorFont).Width / 2, grfx.MeasureString(TextToDraw, ErrorFont).Height * 3);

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
			// The caller's settings are saved and replaced with the arguments, and they are put
			// back only after PaintPDF417 has read them.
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

			CalculateSizes();

			//Paintheading and data
			privDoPaint = false;
			string strController = "";
			System.Drawing.Graphics grfx = null;
			// No graphics object is passed. With privDoPaint off, nothing is drawn, and the folded
			// font string is returned.
			strController = this.PaintPDF417(grfx, false);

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
			Left = 0,
			Right = 1,
			Center = 2
		}
	}
}
