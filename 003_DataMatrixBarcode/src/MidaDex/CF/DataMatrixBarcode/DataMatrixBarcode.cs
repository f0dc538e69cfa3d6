using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace MidaDex.CF.DataMatrixBarcode
{
	/// <summary>
	/// Encodes data to a Common Font Data Matrix Barcode with data matrix sizes 10x10 through 144x144
	/// </summary>
	public class DataMatrixBarcode : Control
	{
		#region Variables
		//License:
		private bool isDemo = true;
        private System.ComponentModel.Container components = null;

		//Font:
		private bool autoSize = true;
		private float topMarginPixels = 0;
		private float leftMarginPixels = 0;
		private float XDimensionPixels = 0;
		private int customResolution = 0;
		private bool invisibleInstance = false;

		//USer Settings:
		private string  captionAbove = "";
		private string	captionBelow = "";
		private Font	captionFontAbove = new Font(("Times New Roman"), (10), (FontStyle.Regular));
		private Font	captionFontBelow = new Font(("Times New Roman"), (10), (FontStyle.Regular));
		private float	captionTopSpace = (float)(.1);
		private float	captionBottomSpace = (float)(.1);
		private Color	captionTopColor = Color.Black;
		private Color	captionBottomColor = Color.Black;
		private StringAlignment captionTopAlignment = StringAlignment.Center;
		private StringAlignment captionBottomAlignment = StringAlignment.Center;
	
		/// <summary>
		/// -1 means Auto until SetConfigurationIndex picks a size.
		/// </summary>
		private int ConfigurationIndex = -1;
		private currentConfiguration ConfigurationSettings = new currentConfiguration();

		private const bool DEMO_VERSION = true;
		private const float SCREEN_DPI = (float)(96);
		//This is the expansion number padding for the C40 encodation in the codewords of the data matrix barcode
		private const int C40_PAD = 0; 
		//This is the expansion number for the regular padding in the codewords of the data matrix barcode
		private const int PAD = 129; 
		
		//Barcode symbols table for encode
		private static int[][] configuration = new int[][]{	new int[]{10,10,8,8,1,8,8,3,5,3,5,1}, //10X10
															new int[]{12,12,10,10,1,10,10,5,7,5,7,1}, //12X12
															new int[]{14,14,12,12,1,12,12,8,10,8,10,1}, //14X14
															new int[]{16,16,14,14,1,14,14,12,12,12,12,1}, //16X16
															new int[]{18,18,16,16,1,16,16,18,14,18,14,1}, //18X18
															new int[]{20,20,18,18,1,18,18,22,18,22,18,1}, //20X20
															new int[]{22,22,20,20,1,20,20,30,20,30,20,1}, //22X22
															new int[]{24,24,22,22,1,22,22,36,24,36,24,1}, //24X24
															new int[]{26,26,24,24,1,24,24,44,28,44,28,1}, //26X26
															new int[]{32,32,14,14,4,28,28,62,36,62,36,1}, //32X32
															new int[]{36,36,16,16,4,32,32,86,42,86,42,1}, //36X36
															new int[]{40,40,18,18,4,36,36,114,48,114,48,1}, //40X40
															new int[]{44,44,20,20,4,40,40,144,56,144,56,1}, //44X44
															new int[]{48,48,22,22,4,44,44,174,68,174,68,1}, //48X48
															new int[]{52,52,24,24,4,48,48,204,84,102,42,2}, //52X52
															new int[]{64,64,14,14,16,56,56,280,112,140,56,2},  //64X64
															new int[]{72,72,16,16,16,64,64,368,144,92,36,4}, //72X72
															new int[]{80,80,18,18,16,72,72,456,192,114,48,4}, //80X80
															new int[]{88,88,20,20,16,80,80,576,224,144,56,4}, //88X88
															new int[]{96,96,22,22,16,88,88,696,272,174,68,4}, //96X96
															new int[]{104,104,24,24,16,96,96,816,336,136,56,6}, //104X104
															new int[]{120,120,18,18,36,108,108,1050,496,175,68,6}, //120X120
															new int[]{132,132,20,20,36,120,120,1304,496,163,62,8}, //132X132
															new int[]{144,144,22,22,36,132,132,1558,620,156,62,10},  //144X144
															new int[]{8,18,6,16,1,6,16,5,7,5,7,1},  //8X18
															new int[]{8,32,6,14,2,6,28,10,11,10,11,1}, //8X32
															new int[]{12,26,10,24,1,10,24,16,14,16,14,1}, //12X26
															new int[]{12,36,10,16,2,10,32,22,18,22,18,1}, //12X36
															new int[]{16,36,14,16,2,14,32,32,24,32,24,1}, //16X36
															new int[]{16,48,14,22,2,14,44,49,28,49,28,1}  //16X48
														};
		//This is the maximum number of codewords in the largest symbol
		private const int MAX_ENCODED_DATA = 1558; 

		//Special codeword values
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
		public enum EncodingModes 
		{
			Ascii = 0,
			Auto = 1,
			C40 = 2,
			Text = 3,
			Base256 = 4
		}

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

		//Positions in the configuration table rows
		private const int ROW=0;
		private const int COL=1;
		private const int ROWDATA=2;
		private const int COLDATA=3;
		private const int REGIONS=4;
		private const int ROWMAP=5;
		private const int COLMAP=6;
		/// <summary>
		/// Row indexes into the configuration table. They are paired with the table columns through
		/// the ConfigurationSettings assignments.
		/// </summary>
		private const int TOTALDATA=7;
		private const int TOTALERR=8;
		private const int REEDDATA=9;
		private const int REEDERR=10;
		private const int REEDBLOCKS=11;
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
			public int Rows
			{
				get
				{
					return rows;
				}
				set
				{
					rows = value;
				}
			}
			public int Columns
			{
				get
				{
					return columns;
				}
				set
				{
					columns = value;
				}
			}
			public int DataRows
			{
				get
				{
					return dataRows;
				}
				set
				{
					dataRows = value;
				}
			}
			public int DataColumns
			{
				get
				{
					return dataColumns;
				}
				set
				{
					dataColumns = value;
				}
			}
			public int MapRows
			{
				get
				{
					return mapRows;
				}
				set
				{
					mapRows = value;
				}
			}
			public int MapColumns
			{
				get
				{
					return mapColumns;
				}
				set
				{
					mapColumns = value;
				}
			}
			public int Regions
			{
				get
				{
					return regions;
				}
				set
				{
					regions = value;
				}
			}
			public int TotalData
			{
				get
				{
					return totalData;
				}
				set
				{
					totalData = value;
				}
			}
			public int TotalErrors
			{
				get
				{
					return totalErrors;
				}
				set
				{
					totalErrors = value;
				}
			}

			public int ReedData
			{
				get
				{
					return reedData;
				}
				set
				{
					reedData = value;
				}
			}
			public int ReedErrors
			{
				get
				{
					return reedError;
				}
				set
				{
					reedError = value;
				}
			}

			public int ReedBlocks
			{
				get
				{
					return reedBlocks;
				}
				set
				{
					reedBlocks = value;
				}
			}
		}
		#endregion
		//The following are getters/setters for the Data Matrix Barcode Encoder Control

		private bool imagesValid
		{
			get
			{
				return bPictureValid && bIndependentEMFValid && bBMPPictureValid;
			}
			// Setting false marks all three cached images stale and repaints a visible control.
			// Setting true only marks them valid.
			set
			{
				bPictureValid = value;
				bIndependentEMFValid = value;
				bBMPPictureValid = value;
				if(!value)
					if( Visible && !invisibleInstance) 
						Refresh();
			}
		}

		private static int[][] C40Codes = new int[256][] {	
													  new int[]{0,0},//NULL Char
													  new int[]{0,1}, //SOH Char
													  new int[]{0,2},//STX Char
													  new int[]{0,3}, //ETX Char
													  new int[]{0,4}, //EOT Char
													  new int[]{0,5}, //ENQ Char
													  new int[]{0,6}, //ACK Char
													  new int[]{0,7}, //Bell Char
													  new int[]{0,8}, //Backspace Char
													  new int[]{0,9}, //Tab Char
													  new int[]{0,10}, //Carriage Return Char
													  new int[]{0,11}, //Vertical Tab Char
													  new int[]{0,12}, //Form Feed Char
													  new int[]{0,13}, //Enter Char
													  new int[]{0,14}, //Shift Out Char
													  new int[]{0,15}, //Shift In Char
													  new int[]{0,16}, //DLE Char
													  new int[]{0,17}, //DC1 Char
													  new int[]{0,18}, //DC2 Char
													  new int[]{0,19}, //DC3 Char
													  new int[]{0,20}, //DC4 Char
													  new int[]{0,21}, //NAK Char
													  new int[]{0,22}, //SYN Char
													  new int[]{0,23}, //ETB Char
													  new int[]{0,24}, //CAN Char
													  new int[]{0,25}, //EM Char
													  new int[]{0,26}, //SUB Char
													  new int[]{0,27}, //ESC Char
													  new int[]{0,28}, //FS Char
													  new int[]{0,29}, //GS Char
													  new int[]{0,30}, //RS Char
													  new int[]{0,31}, //US Char
													  new int[]{3}, //SPACE Char
													  new int[]{1,0}, // ! Char
													  new int[]{1,1}, // " Char
													  new int[]{1,2}, // # Char
													  new int[]{1,3}, // $ Char
													  new int[]{1,4}, // % Char
													  new int[]{1,5}, // & Char
													  new int[]{1,6}, // ' Char
													  new int[]{1,7}, // ( Char
													  new int[]{1,8}, // ) Char
													  new int[]{1,9}, // * Char
													  new int[]{1,10}, // + Char
													  new int[]{1,11}, // , Char
													  new int[]{1,12}, // - Char
													  new int[]{1,13}, // . Char
													  new int[]{1,14}, // / Char
													  new int[]{4}, // 0 Char
													  new int[]{5}, // 1 Char
													  new int[]{6}, // 2 Char
													  new int[]{7}, // 3 Char
													  new int[]{8}, // 4 Char
													  new int[]{9}, // 5 Char
													  new int[]{10}, // 6 Char
													  new int[]{11}, // 7 Char
													  new int[]{12}, // 8 Char
													  new int[]{13}, // 9 Char
													  new int[]{1,15}, // : Char
													  new int[]{1,16}, // ; Char
													  new int[]{1,17}, // < Char
													  new int[]{1,18}, // = Char
													  new int[]{1,19}, // > Char
													  new int[]{1,20}, // ? Char
													  new int[]{1,21}, // @ Char
													  new int[]{14}, // A Char
													  new int[]{15}, // B Char
													  new int[]{16}, // C Char
													  new int[]{17}, // D Char
													  new int[]{18}, // E Char
													  new int[]{19}, // F Char
													  new int[]{20}, // G Char
													  new int[]{21}, // H Char
													  new int[]{22}, // I Char
													  new int[]{23}, // J Char
													  new int[]{24}, // K Char
													  new int[]{25}, // L Char
													  new int[]{26}, // M Char
													  new int[]{27}, // N Char
													  new int[]{28}, // O Char
													  new int[]{29}, // P Char
													  new int[]{30}, // Q Char
													  new int[]{31}, // R Char
													  new int[]{32}, // S Char
													  new int[]{33}, // T Char
													  new int[]{34}, // U Char
													  new int[]{35}, // V Char
													  new int[]{36}, // W Char
													  new int[]{37}, // X Char
													  new int[]{38}, // Y Char
													  new int[]{39}, // Z Char
													  new int[]{1,22}, // [ Char
													  new int[]{1,23}, // \ Char
													  new int[]{1,24}, // ] Char
													  new int[]{1,25}, // ^ Char
													  new int[]{1,26}, // _ Char
													  new int[]{2,0}, // ` Char
													  new int[]{2,1}, // a Char
													  new int[]{2,2}, // b Char
													  new int[]{2,3}, // c Char
													  new int[]{2,4}, // d Char
													  new int[]{2,5}, // e Char
													  new int[]{2,6}, // f Char
													  new int[]{2,7}, // g Char
													  new int[]{2,8}, // h Char
													  new int[]{2,9}, // i Char
													  new int[]{2,10}, // j Char
													  new int[]{2,11}, // k Char
													  new int[]{2,12}, // l Char
													  new int[]{2,13}, // m Char
													  new int[]{2,14}, // n Char
													  new int[]{2,15}, // o Char
													  new int[]{2,16}, // p Char
													  new int[]{2,17}, // q Char
													  new int[]{2,18}, // r Char
													  new int[]{2,19}, // s Char
													  new int[]{2,20}, // t Char
													  new int[]{2,21}, // u Char
													  new int[]{2,22}, // v Char
													  new int[]{2,23}, // w Char
													  new int[]{2,24}, // x Char
													  new int[]{2,25}, // y Char
													  new int[]{2,26}, // z Char
													  new int[]{2,27}, // { Char
													  new int[]{2,28}, // | Char
													  new int[]{2,29}, // } Char
													  new int[]{2,30}, // ~ Char
													  new int[]{2,31},  // DEL Char
													  //Characters 128 through 255 use the Upper Shift followed by the code of the character minus 128
													  new int[]{1,30,0,0},
													  new int[]{1,30,0,1},
													  new int[]{1,30,0,2},
													  new int[]{1,30,0,3},
													  new int[]{1,30,0,4},
													  new int[]{1,30,0,5},
													  new int[]{1,30,0,6},
													  new int[]{1,30,0,7},
													  new int[]{1,30,0,8},
													  new int[]{1,30,0,9},
													  new int[]{1,30,0,10},
													  new int[]{1,30,0,11},
													  new int[]{1,30,0,12},
													  new int[]{1,30,0,13},
													  new int[]{1,30,0,14},
													  new int[]{1,30,0,15},
													  new int[]{1,30,0,16},
													  new int[]{1,30,0,17},
													  new int[]{1,30,0,18},
													  new int[]{1,30,0,19},
													  new int[]{1,30,0,20},
													  new int[]{1,30,0,21},
													  new int[]{1,30,0,22},
													  new int[]{1,30,0,23},
													  new int[]{1,30,0,24},
													  new int[]{1,30,0,25},
													  new int[]{1,30,0,26},
													  new int[]{1,30,0,27},
													  new int[]{1,30,0,28},
													  new int[]{1,30,0,29},
													  new int[]{1,30,0,30},
													  new int[]{1,30,0,31},
													  new int[]{1,30,3},
													  new int[]{1,30,1,0},
													  new int[]{1,30,1,1},
													  new int[]{1,30,1,2},
													  new int[]{1,30,1,3},
													  new int[]{1,30,1,4},
													  new int[]{1,30,1,5},
													  new int[]{1,30,1,6},
													  new int[]{1,30,1,7},
													  new int[]{1,30,1,8},
													  new int[]{1,30,1,9},
													  new int[]{1,30,1,10},
													  new int[]{1,30,1,11},
													  new int[]{1,30,1,12},
													  new int[]{1,30,1,13},
													  new int[]{1,30,1,14},
													  new int[]{1,30,4},
													  new int[]{1,30,5},
													  new int[]{1,30,6},
													  new int[]{1,30,7},
													  new int[]{1,30,8},
													  new int[]{1,30,9},
													  new int[]{1,30,10},
													  new int[]{1,30,11},
													  new int[]{1,30,12},
													  new int[]{1,30,13},
													  new int[]{1,30,1,15},
													  new int[]{1,30,1,16},
													  new int[]{1,30,1,17},
													  new int[]{1,30,1,18},
													  new int[]{1,30,1,19},
													  new int[]{1,30,1,20},
													  new int[]{1,30,1,21},
													  new int[]{1,30,14},
													  new int[]{1,30,15},
													  new int[]{1,30,16},
													  new int[]{1,30,17},
													  new int[]{1,30,18},
													  new int[]{1,30,19},
													  new int[]{1,30,20},
													  new int[]{1,30,21},
													  new int[]{1,30,22},
													  new int[]{1,30,23},
													  new int[]{1,30,24},
													  new int[]{1,30,25},
													  new int[]{1,30,26},
													  new int[]{1,30,27},
													  new int[]{1,30,28},
													  new int[]{1,30,29},
													  new int[]{1,30,30},
													  new int[]{1,30,31},
													  new int[]{1,30,32},
													  new int[]{1,30,33},
													  new int[]{1,30,34},
													  new int[]{1,30,35},
													  new int[]{1,30,36},
													  new int[]{1,30,37},
													  new int[]{1,30,38},
													  new int[]{1,30,39},
													  new int[]{1,30,1,22},
													  new int[]{1,30,1,23},
													  new int[]{1,30,1,24},
													  new int[]{1,30,1,25},
													  new int[]{1,30,1,26},
													  new int[]{1,30,2,0},
													  new int[]{1,30,2,1},
													  new int[]{1,30,2,2},
													  new int[]{1,30,2,3},
													  new int[]{1,30,2,4},
													  new int[]{1,30,2,5},
													  new int[]{1,30,2,6},
													  new int[]{1,30,2,7},
													  new int[]{1,30,2,8},
													  new int[]{1,30,2,9},
													  new int[]{1,30,2,10},
													  new int[]{1,30,2,11},
													  new int[]{1,30,2,12},
													  new int[]{1,30,2,13},
													  new int[]{1,30,2,14},
													  new int[]{1,30,2,15},
													  new int[]{1,30,2,16},
													  new int[]{1,30,2,17},
													  new int[]{1,30,2,18},
													  new int[]{1,30,2,19},
													  new int[]{1,30,2,20},
													  new int[]{1,30,2,21},
													  new int[]{1,30,2,22},
													  new int[]{1,30,2,23},
													  new int[]{1,30,2,24},
													  new int[]{1,30,2,25},
													  new int[]{1,30,2,26},
													  new int[]{1,30,2,27},
													  new int[]{1,30,2,28},
													  new int[]{1,30,2,29},
													  new int[]{1,30,2,30},
													  new int[]{1,30,2,31}
												   };

		#region Other Variables Used
		private DataMatrixBarcode.EncodingModes currentEncoding = DataMatrixBarcode.EncodingModes.Ascii;
		/// <summary>
		/// Number of values left over in the last C40/Text triplet
		/// </summary>
		private int C49rest = 0;

		//The Language Format Provider that is used for all String Format conversions
		/// <summary>
		/// The Language or CultureInfo used to convert Numbers to strings for API subsets
		/// </summary>
		private System.Globalization.CultureInfo us = new System.Globalization.CultureInfo("en-US");

		//Image Variables
		/// <summary>
		/// A boolean value indicating if the Independent Encoded Metafile (EMF) image returned is valid
		/// </summary>
		private bool bIndependentEMFValid = false;
		/// <summary>
		/// A boolean value indicating if the display image returned is valid
		/// </summary>
		private bool bPictureValid = false;
		/// <summary>
		/// A boolean value indicating if the BMP image returned is valid
		/// </summary>
		private bool bBMPPictureValid = false;
		#endregion

		#region Public Instance Variables
		private bool doPaint = true;
		private float captionTopSpacePixels = 0;
		private float captionBottomSpacePixels = 0;
		private Font actualCaptionFontAbove = null;
		private Font actualCaptionFontBelow = null;
		private float CaptionTextFontHeightAbove = 0;
		private float CaptionTextFontHeightBelow = 0;
		private float topMarginCM = (float)(.1);
		private float leftMarginCM = (float)(.1);
		private float resolution = (int)(SCREEN_DPI / (float)(2.54));
		private float xDimensionCM = (float)(.060);
		private RotationAngles rotation = RotationAngles.Zero_Degrees;
		private bool processTilde = true;
		#endregion

		#region Private Instance Variables
		private Bitmap bmpPicture = null;
		/// <summary>
		/// The X Dimension of the barcode in MILS
		/// </summary>
		private float X_Dimension_Mils = (float)(.0762);
		#endregion

		#region Designer Mode Instance Variables
		// The following are instance variables not found in the Common Font Designer Box
		private EncodingModes encodingMode = EncodingModes.Base256;
		private PreferredFormats preferredFormat = PreferredFormats.Auto;
        #endregion

		//Resolution
		public enum Resolutions
		{
			Screen = 0,
			Custom =  1
		}

		//The default resolution
		private Resolutions UserResolution = Resolutions.Screen;

		private System.Text.StringBuilder UserData = new System.Text.StringBuilder("MidaDex.com, Inc.");

		private enum RotationAngles
		{
			Zero_Degrees = 0,
			Ninety_Degrees = 1,
			One_Hundred_Eighty_Degrees = 2,
			Two_Hundred_Seventy_Degrees = 3
		}

		/// <summary>
		/// This enumeration can be used to align the code above or below the barcode
		/// </summary>
		public enum StringAlignment
		{
			Left = 0,
			Right = 1,
			Center = 2
		}

		#region Constructor/Destructors
		public DataMatrixBarcode()
		{
			InitializeComponent();
			InitBlock();
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ForeColor = Color.Black;
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		//Initialize some default settings that cannot be done within the InitializeComponent function
		private void InitBlock() 
		{
			this.BackColor = Color.White;
			// Converts centimetres to mils by dividing by 0.00254. Example: 0.06 cm gives about
			// 23.62 mils.
			this.X_Dimension_Mils = xDimensionCM / (float)(.00254);
		}

		protected  override  void Dispose(bool disposing) 
		{
			
			// The culture is released here, so property getters that format numbers should not be
			// called after dispose.
			this.us = null;
			
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (bmpPicture != null)
					bmpPicture.Dispose();
				if (actualCaptionFontAbove != null)
					actualCaptionFontAbove.Dispose();
				if (actualCaptionFontBelow != null)
					actualCaptionFontBelow.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The data to encode in the Barcode
		/// </summary>
		public virtual string DataToEncode
		{
			get
			{
				return UserData.ToString();
			}
			set
			{
				// The buffer is replaced rather than cleared, and the images are marked stale only
				// while DoPaint is true.
				UserData = null;
				int PossibleLength = value.ToString().Length;
				UserData = new System.Text.StringBuilder(PossibleLength);
				UserData.Append(value.ToString());
				if(doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Tilde (~) process function. Tilde process allows any character to be coded from 0 through 255 using a ~dnnn decimal format.
		/// For special encoding functions, please see the user's manual
		/// </summary>
		public virtual bool ApplyTilde
		{
			get
			{
				return processTilde;
			}
			set
			{
				processTilde = value;
				if(doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Resizes the control to fit the barcode when painting
		/// </summary>
		public bool FitControlToBarcode
		{
			get
			{
				return autoSize;
			}
			set
			{
				autoSize = value;
				if(doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Returns if this instance is demo instance
		/// </summary>
		public bool IsDemo
		{
			get
			{
				return isDemo;
			}
		}
		/// <summary>
		/// Returns a Bit Mapped Image (BMP) Object
		/// </summary>
		public Bitmap BMPPicture
		{
			get
			{
				// The bitmap is rebuilt only when it is stale or missing. The old bitmap is
				// disposed first, so references handed out earlier become unusable.
				if (!this.bBMPPictureValid || this.bmpPicture == null)
				{
					if (this.bmpPicture != null)
					{
                        this.bmpPicture.Dispose();
					}
					this.bmpPicture = null;
					CreateBitmap();
					this.bBMPPictureValid = true;
				}
				return this.bmpPicture;
			}
		}

		/// <summary>
		/// Barcode's Left Margin in Centimeters
		/// </summary>
		public virtual string LeftMarginCM
		{
			get
			{
				string LeftMarginCM = this.leftMarginCM.ToString("0.000", this.us);
				return LeftMarginCM;
			}
			set
			{
				try
				{
					double NewPossibleValue = System.Convert.ToDouble(value, this.us);
					this.leftMarginCM = (float)(NewPossibleValue);
				}
				catch
				{
					// Unparseable text resets the margin to 0.1 cm instead of keeping the previous
					// value.
					this.leftMarginCM = (float)(.1);
				}
				
				if(doPaint)
					imagesValid = false;
			}
		}
		
		/// <summary>
		/// Barcode's Top Margin in CM
		/// </summary>
		public virtual string TopMarginCM
		{
			get
			{
				string TopMarginCM = this.topMarginCM.ToString("0.000", this.us);
				return TopMarginCM;
			}
			set
			{
				try
				{
					double NewPossibleValue = System.Convert.ToDouble(value, this.us);
					this.topMarginCM = (float)NewPossibleValue;
				}
				catch
				{
					this.topMarginCM = (float)(.1);
				}
				if(doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Allows a ResolutionCustomDPI entry (set Resolution to Custom) into the font encoding engines, other resolution like 300/200 and 600 DPI's 
		/// can be entered by modifying this field and setting the Resolution property to Custom.
		/// </summary>
		public int ResolutionCustomDPI
		{
			get
			{
				return this.customResolution;
			}
			set
			{
				// In Screen mode the DPI value is ignored and only resolution is truncated. The
				// value is stored only in Custom mode, where it also gives the pixels per
				// centimetre as the Resolution setter computes them.
				float predefinedMetric = this.resolution;
				if(this.UserResolution == MidaDex.CF.DataMatrixBarcode.DataMatrixBarcode.Resolutions.Screen)
					this.resolution = (int)predefinedMetric;
				else if(this.UserResolution == MidaDex.CF.DataMatrixBarcode.DataMatrixBarcode.Resolutions.Custom)
				{
					this.customResolution = value;
					this.resolution = (int)(this.customResolution / (float)(2.54));
				}
				if(doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Allows a Screen Setting or Custom Entry for barcode Resolution, for example if Resolution is set to custom, 
		/// you must set the ResolutionCustomDPI field for the resolution to any allowed values (300/200 and 600 DPI) into the font encoding engines
		/// </summary>
		public Resolutions Resolution
		{
			get
			{
				return UserResolution;
			}
			set
			{
				this.UserResolution = value;
				if (this.UserResolution == DataMatrixBarcode.Resolutions.Screen)
				{
					// Screen resolution is kept in pixels per centimetre (37, close to 96/2.54).
					this.resolution = 37;
					this.customResolution = 96;
				}
				else if (this.UserResolution == DataMatrixBarcode.Resolutions.Custom)
					this.resolution = (int)(this.customResolution / (float)(2.54));
				if (doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// X Dimension of the barcode in Centimeters
		/// </summary>
		public string XDimensionCM
		{
			get
			{
				string XDimensionCM = this.xDimensionCM.ToString("0.000", this.us);
				return XDimensionCM;
			}
			set
			{
				string DefaultMetric = this.xDimensionCM.ToString("0.000", this.us);
				try
				{ //Conversion might throw an Exception
					double AllowedMetric = System.Convert.ToDouble(value, this.us);
					// Widths under 0.001 cm or text that does not parse keep the previous width.
					// Both units are updated together.
					if (AllowedMetric >= .001)
					{
						this.xDimensionCM = (float)AllowedMetric;
						this.X_Dimension_Mils = (float)AllowedMetric / (float)(.00254); //*Gets CM to MILS*/
					}
					else
					{
						this.xDimensionCM = (float)System.Convert.ToDouble(DefaultMetric, this.us);
						this.X_Dimension_Mils = this.xDimensionCM / (float)(.00254);
					}
				}
				catch
				{
					this.xDimensionCM = (float)System.Convert.ToDouble(DefaultMetric, this.us);
					this.X_Dimension_Mils = this.xDimensionCM / (float)(.00254);
				}
				if (doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// X Dimension of the barcode in MILS
		/// </summary>
		public string XDimensionMILS
		{
			get
			{
				string XDimensionMILS = this.X_Dimension_Mils.ToString("0.0000", this.us);
				return XDimensionMILS;
			}
			set
			{
				//Allows ability to set X by Metric or MILS simultaneously
				double AllowedMetric = System.Convert.ToDouble(value, this.us);
				//Default value in case the value provided does not work
				string DefaultXDimension = this.X_Dimension_Mils.ToString("0.0", this.us);
				// Values under 1 mil restore the previous value, rounded to one decimal place.
				if (AllowedMetric >= 1)
				{
					this.X_Dimension_Mils = (float)AllowedMetric;
					this.xDimensionCM = (float)AllowedMetric * (float)(.00254);	//*Gets MILS to CM*/
				}
				else
				{
					//Resets back to the value provided in DefaultXDimension.
					this.X_Dimension_Mils = (float)System.Convert.ToDouble(DefaultXDimension, this.us);
					this.xDimensionCM = this.X_Dimension_Mils * (float)(.00254);
				}
				if (doPaint)
					imagesValid = false;
			}
		}

		/// <summary>
		/// Barcode encoding mode used to compact the data. If you intend to use a
		/// special encoding you should use one of the values of this enumeration.
		/// </summary>
		public EncodingModes EncodingMode
		{
			get
			{
				return encodingMode;
			}
			set
			{
				encodingMode = value;
				if(doPaint)
					imagesValid = false;
				return ;
			}
		}
		/// <summary>
		/// Data Matrix Symbol Format to use in the encoding of the data into the barcode
		/// </summary>
		public PreferredFormats PreferredFormat
		{
			get
			{
				return preferredFormat;
			}
			set
			{
				preferredFormat = value;
				if(doPaint)
					imagesValid = false;
				return ;
			}
		}
		/// <summary>
		/// Adds a line of text above the barcode
		/// </summary>
		public string CaptionAbove
		{
			get
			{
				return captionAbove;
			}
			set
			{
				captionAbove = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Adds a line of text below the barcode
		/// </summary>
		public string CaptionBelow
		{
			get
			{
				return captionBelow;
			}
			set
			{
				captionBelow = value;
				if(doPaint)
					imagesValid = false;
				return ;
			}
		}
		/// <summary>
		/// Text Font for the Caption Above the barcode
		/// </summary>
		public Font CaptionFontAbove
		{
			get
			{
				return captionFontAbove;
			}
			set
			{
				captionFontAbove = value;
				if(doPaint)
					imagesValid = false;
				return ;
			}
		}
		/// <summary>
		/// Text Font for the Caption Below the barcode
		/// </summary>
		public Font CaptionFontBelow
		{
			get
			{
				return captionFontBelow;
			}
			set
			{
				captionFontBelow = value;
				if(doPaint)
					imagesValid = false;
				return ;
			}
		}

		/// <summary>
		/// Space between Caption Above and the barcode symbol in CM
		/// </summary>
		public string CaptionTopSpace
		{
			get
			{
				string CaptionTopSpace = this.captionTopSpace.ToString("0.00", this.us);
				return CaptionTopSpace;
			}
			set
			{
				
				string DefaultCaptionTopSpace = this.captionTopSpace.ToString("0.00", this.us);
				try
				{
					double PossibleCaptionTopSpace = System.Convert.ToDouble(value, this.us);
					// The accepted range is 0.01..3 cm. Zero resets to 0.1, and any other value
					// outside the range keeps the previous setting.
					if (PossibleCaptionTopSpace >= 0.01 && PossibleCaptionTopSpace <= 3)
						this.captionTopSpace = (float)PossibleCaptionTopSpace;
					else if (PossibleCaptionTopSpace == 0)
						this.captionTopSpace = (float)0.1;
					else
						this.captionTopSpace = (float)System.Convert.ToDouble(DefaultCaptionTopSpace, this.us);
				}
				catch
				{
					this.captionTopSpace = (float)System.Convert.ToDouble(DefaultCaptionTopSpace, this.us);
				}
				if (doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Space between Caption Below and the barcode symbol in CM
		/// </summary>
		public string CaptionBottomSpace
		{
			get
			{
				string CaptionBottomSpace = this.captionBottomSpace.ToString("0.00", this.us);
				return CaptionBottomSpace;
			}
			set
			{
				
				string DefaultCaptionBottomSpace = this.captionBottomSpace.ToString("0.00", this.us);
				try
				{
					double PossibleCaptionBottomSpace = System.Convert.ToDouble(value, this.us);
					if (PossibleCaptionBottomSpace >= 0.01 && PossibleCaptionBottomSpace <= 3)
						this.captionBottomSpace = (float)PossibleCaptionBottomSpace;
					else if (PossibleCaptionBottomSpace == 0)
						this.captionBottomSpace = (float)0.1;
					else
						this.captionBottomSpace = (float)System.Convert.ToDouble(DefaultCaptionBottomSpace, this.us);
				}
				catch
				{
					this.captionBottomSpace = (float)System.Convert.ToDouble(DefaultCaptionBottomSpace, this.us);
				}
				if (doPaint)
					imagesValid = false;
			}
		}


		/// <summary>
		/// Color of Caption Above
		/// </summary>
		public Color CaptionTopColor
		{
			get
			{
				return captionTopColor;
			}
			set
			{
				captionTopColor = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Color of Caption Below
		/// </summary>
		public Color CaptionBottomColor
		{
			get
			{
				return captionBottomColor;
			}
			set
			{
				captionBottomColor = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Text Alignment of the Caption Below
		/// </summary>
		public StringAlignment CaptionBottomAlignment
		{
			get
			{
				return captionBottomAlignment;
			}
			set
			{
				captionBottomAlignment = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Text Alignment of the Caption Above
		/// </summary>
		public StringAlignment CaptionTopAlignment
		{
			get
			{
				return captionTopAlignment;
			}
			set
			{
				captionTopAlignment = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		/// <summary>
		/// Set DoPaint to False to stop property changes from refreshing the control. An image may not be generated until a property is set to refresh the image
		/// or a member such as BMPPicture is called
		/// </summary>
		public bool DoPaint
		{
			get
			{
				return doPaint;
			}
			set
			{
				// Turning DoPaint back on invalidates and repaints once, applying every change
				// made while it was off.
				doPaint = value;
				if(doPaint)
					imagesValid = false;
			}
		}
		#endregion

        //The following functions are the members of this class
		#region  private Members
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics grfx = e.Graphics;
			
			int savedResolution = (int)resolution;
			this.topMarginPixels = 0;
            // 37.795277 is 96 DPI divided by 2.54, so the on-screen paint uses screen pixels per
            // centimetre whatever the Resolution setting is. The previous value is put back
            // afterwards.
            this.resolution = 37.795277f;
			PaintEntryPoint(grfx, autoSize, false); 
			resolution = savedResolution;
		}
		//The coded function gets the message and returns an array with all coded characters
		
		#region Start of Direct Encoder  

		/// <summary>
		/// Does the actual data matrix generation
		/// </summary>
		/// <param name="DataToBarcode">The data to encode in the barcde</param>
		/// <returns></returns>
		private int[][] DoDataMatrixStuff(string DataToBarcode) 
		{
			//has the special symbols that needed to be codificated
			string[] specialSymbols = new string[5000];

			//array with encoded characters, will be sent to bitmap; C40 input is not cut, and a
			//character takes up to 8/3 codewords there
			int[] coded = new int[5000 + 3 * DataToBarcode.Length];

			//Length on nontide str in coded
			int codedLength = 0; 

			
			if (this.processTilde == true)
			{
				//We process the string for the special characters
				string strTemp = DataToBarcode;
				DataToBarcode = applyTilde(strTemp, specialSymbols);
			}

			// Input is cut to 1550 characters, just below MAX_ENCODED_DATA. C40 is exempt because
			// it is shortened by the retry loop below.
			if (DataToBarcode.Length > 1550  && this.encodingMode != EncodingModes.C40)
				DataToBarcode = DataToBarcode.Substring(0,1550);

			//Codewords Data that will be sent to barcode symbol
			//used as input for ascii encoding
			int[] intAsciiArray = new int[DataToBarcode.Length];


			//String Conversion to Integer Conversion for ASCII Extended Character Set
			//Making conversion in order to use only ASCII extended character set
			char[] chrArray =  DataToBarcode.ToCharArray();
			for(int x=0;x<DataToBarcode.Length;x++)
			{
                // Maps Unicode characters that have Windows-1252 codes in 128..159 to those byte
                // values. Any other character above 255 becomes 255.
                if(chrArray[x] == 8364) //EUR
                    intAsciiArray[x] = Convert.ToInt32(128);
                else if(chrArray[x] == 8218)
                    intAsciiArray[x] = Convert.ToInt32(130);
                else if(chrArray[x] == 402)
                    intAsciiArray[x] = Convert.ToInt32(131);
                else if(chrArray[x] == 8222)
                    intAsciiArray[x] = Convert.ToInt32(132);
                else if(chrArray[x] == 8230)
                    intAsciiArray[x] = Convert.ToInt32(133);
                else if(chrArray[x] == 8224)
                    intAsciiArray[x] = Convert.ToInt32(134);
                else if(chrArray[x] == 8225)
                    intAsciiArray[x] = Convert.ToInt32(135);
                else if(chrArray[x] == 710)
                    intAsciiArray[x] = Convert.ToInt32(136);
                else if(chrArray[x] == 8240)
                    intAsciiArray[x] = Convert.ToInt32(137);
                else if(chrArray[x] == 352)
                    intAsciiArray[x] = Convert.ToInt32(138);
                else if(chrArray[x] == 8249)
                    intAsciiArray[x] = Convert.ToInt32(139);
                else if(chrArray[x] == 338)
                    intAsciiArray[x] = Convert.ToInt32(140);
                else if (chrArray[x] == 381)
                    intAsciiArray[x] = Convert.ToInt32(142);
                else if (chrArray[x] == 8216)
                    intAsciiArray[x] = Convert.ToInt32(145);
                else if (chrArray[x] == 8217)
                    intAsciiArray[x] = Convert.ToInt32(146);
                else if (chrArray[x] == 8220)
                    intAsciiArray[x] = Convert.ToInt32(147);
                else if (chrArray[x] == 8221)
                    intAsciiArray[x] = Convert.ToInt32(148);
                else if (chrArray[x] == 8226)
                    intAsciiArray[x] = Convert.ToInt32(149);
                else if (chrArray[x] == 8211)
                    intAsciiArray[x] = Convert.ToInt32(150);
                else if (chrArray[x] == 8212)
                    intAsciiArray[x] = Convert.ToInt32(151);
                else if (chrArray[x] == 732)
                    intAsciiArray[x] = Convert.ToInt32(152);
                else if (chrArray[x] == 8482)
                    intAsciiArray[x] = Convert.ToInt32(153);
                else if (chrArray[x] == 353)
                    intAsciiArray[x] = Convert.ToInt32(154);
                else if (chrArray[x] == 8250)
                    intAsciiArray[x] = Convert.ToInt32(155);
                else if (chrArray[x] == 339)
                    intAsciiArray[x] = Convert.ToInt32(156);
                else if (chrArray[x] == 382)
                    intAsciiArray[x] = Convert.ToInt32(158);
                else if (chrArray[x] == 376)
                    intAsciiArray[x] = Convert.ToInt32(159);
				else if (chrArray[x] > 255)
					intAsciiArray[x] = Convert.ToInt32(255);
				else
					intAsciiArray[x] = Convert.ToInt32(chrArray[x]);
			}

			//Used to track input from inner functions
			int[] intInitialPosition = new int[1];
			intInitialPosition[0] = 0;

			int[] intFinalPosition = new int[1];
			intFinalPosition[0] = 0;
			
			bool goNext = false;
			int LenDataToEncode = intAsciiArray.Length;
			// One trailing input character is dropped per pass until C40 gives at most 1550
			// codewords, and every other mode no more than the largest symbol holds (two
			// codewords for a character above 127 in ASCII). The retry pass keeps the
			// Windows-1252 remapped values.
			do
			{
				if (encodingMode == EncodingModes.Ascii)
					codedLength = encodeAscii(intAsciiArray.Length, intAsciiArray, coded, specialSymbols);
				else if (encodingMode == EncodingModes.Base256)
				{
					codedLength = encodeBase256(intAsciiArray.Length, intInitialPosition, intAsciiArray, intFinalPosition, coded, false,specialSymbols);
				}
				else if(encodingMode == EncodingModes.C40)
					codedLength = encodeC40(intAsciiArray.Length, intInitialPosition, intAsciiArray, coded,false,true,false);
				else if (encodingMode == EncodingModes.Auto)
					codedLength = encodeAuto(intAsciiArray.Length,intAsciiArray, coded,specialSymbols);
				else if (encodingMode == EncodingModes.Text)
					codedLength = encodeC40(intAsciiArray.Length, intInitialPosition, intAsciiArray, coded,true,true,false);
				if(codedLength<=1550 || (encodingMode != EncodingModes.C40 && codedLength < MAX_ENCODED_DATA))
					goNext = true;
				else
				{
					coded = null;
					coded = new int[5000 + 3 * DataToBarcode.Length];
					int[] mappedArray = intAsciiArray;
					LenDataToEncode--;
					intAsciiArray = new int[LenDataToEncode];
					intInitialPosition[0] = 0;//resets the value since the length of the array changed
					for(int m=0;m<LenDataToEncode;m++)
						intAsciiArray[m] =mappedArray[m];
				}
			} while(goNext == false);
			
			SetConfigurationIndex(codedLength);
			//Control of Unlatch Fault claw back off unlatch if necessary
			int locIndex;
			// A C40/Text stream can overflow the chosen symbol by exactly one trailing UNLATCH.
			// Dropping it lets the data fit without moving to a larger size.
			for(locIndex=ConfigurationIndex; (codedLength  > ConfigurationSettings.TotalData) && locIndex <30 ; locIndex++)
			{
				if (this.encodingMode == EncodingModes.C40 || this.encodingMode == EncodingModes.Text)
				{	
					// With one value left over, the UNLATCH sits before the final ASCII codeword,
					// so that codeword is moved down one place.
					if ((C49rest == 1) && (coded[(codedLength-2)] == UNLATCH) && ((ConfigurationSettings.TotalData ) == (codedLength-1)))
					{
						coded[codedLength-2] = coded[(codedLength-1)];
						coded[codedLength-1] = 0;
						codedLength--;
						break;
					}
					else if ((C49rest == 0) && (coded[(codedLength-1)] == UNLATCH) && ((ConfigurationSettings.TotalData) == (codedLength-1)))
					{
						coded[codedLength-1] = 0;
						codedLength--;
						break;
					}
				} 
			}
			//Unlatch. Excess data remove it
			if (this.encodingMode == EncodingModes.C40 || this.encodingMode == EncodingModes.Text)
			{	//Complete the size 
				// When the stream exactly fills the symbol and ends in UNLATCH, that codeword is
				// turned into padding, because nothing follows the unlatch.
				if ((C49rest == 0) && (codedLength == (ConfigurationSettings.TotalData)) && (coded[codedLength - 1] == UNLATCH ))
					coded[codedLength-1] = PAD;
			}
			// Indexed as block then codeword. REEDERR (10) equals the largest ReedBlocks in the
			// table, and 255 fits the longest block of data plus error codewords.
			int[][] bitmapToDraw = new int[REEDERR][];
			for (int y = 0; y < REEDERR; y++)
				bitmapToDraw[y] = new int [255];

			bool sw = true;
			
			//completes almost allowed data
			int k;
			// The first pad codeword is the plain PAD value, and every later pad is randomized by
			// its position. This order must be kept.
			for(k=codedLength ; k < ConfigurationSettings.TotalData;k++)
			{
				if (sw == true)
					coded[k] = PAD;
				else
					coded[k] =  Random253(PAD,k+1);
				sw = false;
			}
			
			//Layouts codewords into datafield index le
			//For simple and mult-region barcodes rearrange the full data field
			int colloc=0;
			int rowloc=0;

			// Codewords are dealt out round-robin. Codeword n goes to block (n-1) % ReedBlocks at
			// index (n-1) / ReedBlocks, and the interleave loop below reverses this.
			for(int pos=1;pos<=(ConfigurationSettings.TotalData);pos++)
			{
				bitmapToDraw[colloc][rowloc] = coded[pos-1];
				colloc++;
				if (colloc == ConfigurationSettings.ReedBlocks)
				{
					colloc=0;
					rowloc++;
				}
			}

			int[] ReedErr = new int[REEDERR]; //Codewords per block, one entry per block
			int CantReedErr = 0;

			reed reed = new reed ();
			reed.K = this.ConfigurationSettings.ReedData; 
			for(int x=0;x<ConfigurationSettings.ReedBlocks; x++)
			{
				ReedErr[x] = ConfigurationSettings.ReedData+ConfigurationSettings.ReedErrors;
				int posRE = ConfigurationSettings.ReedData;
				// The 144x144 symbol has 1558 data codewords in 10 blocks. At 156 per block that
				// would be 1560, so blocks 8 and 9 carry one data codeword fewer (155).
				if(ConfigurationSettings.Rows == 144 && x>7)
				{
					ReedErr[x]= ConfigurationSettings.ReedData+ConfigurationSettings.ReedErrors-1;
					posRE = 155;
				}
				reed.calcRS(bitmapToDraw[x],posRE,ConfigurationSettings.ReedErrors);
				CantReedErr += ReedErr[x];
			}
			//Ordering of code words
			int[] coderArray = new int[CantReedErr];
			int posi = 0;
			int conLocArray = 0;
			//Interleaving of the code word blocks
			for(int opos=0;opos<ReedErr[0];opos++)
				for(int y=0;y<ConfigurationSettings.ReedBlocks;y++)
					if (opos < ReedErr[y])
					{										
						coderArray[posi] = bitmapToDraw[y][opos];
						conLocArray ++;
						posi++;
					}
			
			return createBitmap(coderArray);
		}
		private void PaintEntryPoint(Graphics grfx, bool ImplementAutoSize, bool IsMetafile)
		{
			// The demo prefix is always encoded ahead of the user data, so it takes up capacity
			// and can move the symbol to a larger size.
			System.Text.StringBuilder DataToEncode = new System.Text.StringBuilder();
			if (isDemo)
			{
				DataToEncode.Append("DEMO");
				DataToEncode.Append('\n');
				DataToEncode.Append('\r');
			}
			DataToEncode.Append(this.UserData.ToString());
			CalculateSizes();
			int[][] bitmapToDraw = DoDataMatrixStuff(DataToEncode.ToString());

			if(IsMetafile)
			{
				// Callers pass pixels per centimetre times 2.54, which gives pixels per inch.
				SetCaptionFont(grfx, resolution * (float)(2.54));
				float iImageHeight = topMarginPixels * 2;
				if(captionAbove != "")
					iImageHeight += (captionTopSpacePixels) + CaptionTextFontHeightAbove;
				if(captionBelow != "")
					iImageHeight += (captionBottomSpacePixels) + CaptionTextFontHeightBelow;
				iImageHeight += (XDimensionPixels * ConfigurationSettings.Rows);
				
				int iImageWidth = (int)(XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels * 2);
				int iImageHeightScaled = (int)iImageHeight;

				if(this.rotation == RotationAngles.Zero_Degrees || this.rotation == RotationAngles.One_Hundred_Eighty_Degrees)
					grfx.FillRectangle(new SolidBrush(BackColor), 0, 0, iImageWidth, iImageHeightScaled);
				else
					grfx.FillRectangle(new SolidBrush(BackColor), 0, 0, iImageHeightScaled, iImageWidth);
			}
			PaintDataMatrixBarcode(grfx, ImplementAutoSize, bitmapToDraw, true);
		}
		private void PaintDataMatrixBarcode(Graphics grfx, bool ImplementAutoSize, int[][] bitmapToDraw, bool bRotate)
		{
			
			// With a transparent BackColor the surface is not cleared, and what was drawn before
			// shows through.
			if(this.BackColor != Color.Transparent)
				grfx.Clear(BackColor);
			float iImageWidth = XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels;
			float iImageHeight = XDimensionPixels * ConfigurationSettings.Rows + topMarginPixels;

			float locX = 0;
			float locY = 0;
			
			locX = (int)(leftMarginPixels);
			locY = (int)(topMarginPixels);

			SetCaptionFont(grfx, resolution * (float)(2.54));
			if(captionAbove != "")
			{
				DrawTopCaption(grfx);
				locY += (captionTopSpacePixels) + CaptionTextFontHeightAbove;
			}

			// Modules are filled one by one with whole-pixel positions and sizes, so the symbol
			// always uses integral module widths.
			using (SolidBrush foreBrush = new SolidBrush(ForeColor), backBrush = new SolidBrush(BackColor))
			for (int y= 0 ; y < ConfigurationSettings.Rows ; y++)
				for (int x = 0 ; x < ConfigurationSettings.Columns ; x ++)
					if (bitmapToDraw[x][y] != 0)
						grfx.FillRectangle(foreBrush, (int)(locX + (XDimensionPixels * x)), (int)(locY + (XDimensionPixels * y)), (int)(XDimensionPixels), (int)(XDimensionPixels));
					else
						grfx.FillRectangle(backBrush, (int)(locX + (XDimensionPixels * x)), (int)(locY + (XDimensionPixels * y)), (int)(XDimensionPixels), (int)(XDimensionPixels));
			if(captionBelow != "")
				DrawBottomCaption(grfx);
			if (ImplementAutoSize)
				SizeControlArea(grfx, iImageWidth, iImageHeight);
		}
		private void DrawTopCaption(Graphics grfx)
		{
			SolidBrush bgBrush = new SolidBrush(BackColor);
			float iTextXPos = 0;
			float iImageWidth = XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels * 2;
			// The captions are aligned across the full width including both margins. Left
			// alignment starts at x = 0, not at the margin.
			if(captionTopAlignment == StringAlignment.Center)
				iTextXPos = (iImageWidth - grfx.MeasureString(captionAbove, actualCaptionFontAbove).Width) / 2;
			else if(captionTopAlignment == StringAlignment.Left)
				iTextXPos = 0;
			else if(captionTopAlignment == StringAlignment.Right)
				iTextXPos = iImageWidth - grfx.MeasureString(captionAbove, actualCaptionFontAbove).Width;

			RectangleF captionFrameBounds = new RectangleF(iTextXPos, topMarginPixels, iImageWidth, CaptionTextFontHeightAbove);
			bgBrush.Color = captionTopColor;
			grfx.DrawString(captionAbove, actualCaptionFontAbove, bgBrush, captionFrameBounds);
			bgBrush.Dispose();
			bgBrush = null;
		}
		private void DrawBottomCaption(Graphics grfx)
		{
			SolidBrush bgBrush = new SolidBrush(BackColor);
			
			float iTextYPos = 0;
			iTextYPos += topMarginPixels;
			if(captionAbove != "")
				  iTextYPos += (captionTopSpacePixels) + CaptionTextFontHeightAbove;
			iTextYPos += (XDimensionPixels * ConfigurationSettings.Rows);
			iTextYPos += captionBottomSpacePixels;

			float iTextXPos = 0;
			float iImageWidth = XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels * 2;
			if(captionBottomAlignment == StringAlignment.Center)
				iTextXPos = (iImageWidth - grfx.MeasureString(captionBelow, actualCaptionFontBelow).Width) / 2;
			else if(captionBottomAlignment == StringAlignment.Left)
				iTextXPos = 0;
			else if(captionBottomAlignment == StringAlignment.Right)
				iTextXPos = iImageWidth - grfx.MeasureString(captionBelow, actualCaptionFontBelow).Width;

			RectangleF captionFrameBounds = new RectangleF(iTextXPos, iTextYPos, iImageWidth, CaptionTextFontHeightBelow);
			bgBrush.Color = captionBottomColor;
			grfx.DrawString(captionBelow, actualCaptionFontBelow, bgBrush, captionFrameBounds);
			bgBrush.Dispose();
			bgBrush = null;
		}
		/// <summary>
		/// A 1x1 bitmap supplies a Graphics object for measuring the captions before the final
		/// image size is known.
		/// </summary>
		private void CreateBitmap()
		{
			Graphics grfx = null;
			System.Text.StringBuilder DataToEncode = new System.Text.StringBuilder();
			if (isDemo)
			{
				DataToEncode.Append("DEMO");
				DataToEncode.Append('\n');
				DataToEncode.Append('\r');
			}
			DataToEncode.Append(this.UserData.ToString());
			CalculateSizes();
			int[][] bitmapToDraw = DoDataMatrixStuff(DataToEncode.ToString());
			float iImageWidth = XDimensionPixels * ConfigurationSettings.Columns + leftMarginPixels * 2;
			float iImageHeight = XDimensionPixels * ConfigurationSettings.Rows + topMarginPixels * 2;
			Bitmap tempBmp = new Bitmap(1, 1);
			grfx = Graphics.FromImage(tempBmp);
			SetCaptionFont(grfx, resolution * (float)(2.54));
			grfx.Dispose();
			grfx = null;
			tempBmp.Dispose();
			if(captionAbove != "")
				iImageHeight += (captionTopSpacePixels) + CaptionTextFontHeightAbove;
			if(captionBelow != "")
				iImageHeight += (captionBottomSpacePixels) + CaptionTextFontHeightBelow;

			// The height adds both margins, the symbol, and each caption that is not empty
			// together with its spacing.
			bmpPicture = new Bitmap((int)iImageWidth, (int)iImageHeight);
			grfx = Graphics.FromImage(bmpPicture);
			grfx.Clear(this.BackColor);
			PaintDataMatrixBarcode(grfx, false, bitmapToDraw, false);
			grfx.Dispose();
			grfx = null;
		}
		private int[][] createBitmap(int[] codeStr)
		{
			int[][] map = new int[ConfigurationSettings.Columns][]; 
			for (int o = 0 ; o < ConfigurationSettings.Columns ; o++)
				map[o] = new int [ConfigurationSettings.Rows];
   
			int startx = 0;
			int starty = 0;

			// Two regions side by side are used by the 8x32, 12x36, 16x36 and 16x48 rectangles.
			// Other sizes have 1, 4, 16 or 36 regions arranged as a square grid.
			if(ConfigurationSettings.Regions == 2)
			{
				this.drawBorders(map, startx, starty, ConfigurationSettings.DataColumns + 2, ConfigurationSettings.DataRows + 2);
				this.drawBorders(map, startx + ConfigurationSettings.DataColumns + 2, starty, ConfigurationSettings.DataColumns + 2, ConfigurationSettings.DataRows + 2);
			}
			else
			{
				// Regions is always a perfect square in the table for non-rectangular layouts, so
				// the square root gives the number of regions per side.
				int regionLen = (int)System.Math.Sqrt((double)ConfigurationSettings.Regions);
				for (int regi = 0 ; regi < regionLen ; regi++)
					for (int regj = 0 ; regj < regionLen ; regj++)
						this.drawBorders(map, startx + regi*(ConfigurationSettings.DataColumns + 2), starty + regj*(ConfigurationSettings.DataRows + 2), ConfigurationSettings.DataColumns + 2, ConfigurationSettings.DataRows + 2);
			}
			// The extra REEDERR columns give spare room in the buffer filled by charPlacer.
			int[] charmap = new int[(ConfigurationSettings.MapColumns + REEDERR) * ConfigurationSettings.MapRows];
			charPlacer cp = new charPlacer(this);
			cp.ncol = ConfigurationSettings.MapColumns;
			cp.nrow = ConfigurationSettings.MapRows;
			cp.array = charmap;
			cp.make();
			
			int mapi =1;
			int x = 0,y = 0;
			for (int i = 0 ; i < ConfigurationSettings.MapRows ; i++ )
			{
				int mapj = 1;
				for (int j = 0 ; j < ConfigurationSettings.MapColumns ; j++ )
				{
					
					// The +1 offsets, plus the +2 steps below after every full data region, skip
					// the finder and clock borders so that only data cells are written.
					y = j+mapj; //offsets the bitmap values as desired
					x = i+mapi; //offsets the bitmap values as desired
  
					// Placement entries above 9 encode codeword*10 + bit. REEDERR (10) is used as
					// the divisor. Example: entry 53 means codeword 5, bit 3, tested with mask 1
					// << 5. Entries 0 and 1 are fixed modules and are copied as they are.
					if (charmap[i*ConfigurationSettings.MapColumns+j] > 9)
					{
						int c = charmap[i*ConfigurationSettings.MapColumns+j] / REEDERR;
						int b = charmap[i*ConfigurationSettings.MapColumns+j] % REEDERR;
						int bit = codeStr[c-1] & (1 << (8 - b));
						map[y][x] = bit;
					}
					else
						map[y][x] = charmap[i*ConfigurationSettings.MapColumns+j];
					// After DataColumns data cells, the column index jumps past the two border
					// columns of the next region.
					if ((j > 0) && ((j+1) % ConfigurationSettings.DataColumns) == 0)
						mapj +=2;

				}
				// After DataRows data rows, the row index jumps past the two border rows of the
				// next region.
				if ((i > 0) && ((( i+1) % ConfigurationSettings.DataRows) == 0 ))
					mapi+=2;
			}
			return map;
		}
		/// <summary>
		/// Draws one region frame. The bottom row and left column are solid. The top row starts
		/// dark and alternates, and the right column starts light at the top and alternates.
		/// </summary>
		private void drawBorders(int[][] map, int x, int y, int w, int h)
		{
			int bt = 0;
			for(int xi=0; xi<w; xi++)
			{
				if(xi % 2 == 0) 
					bt = 1; 
				else 
					bt = 0;
				map[x+xi][y+h-1] = 1; //f
				map[x+xi][y] = bt; //l
			}
			bt = 0;
			for(int yi=0; yi<h; yi++)
			{
				if((yi+1) % 2 == 0) 
					bt = 1; 
				else 
					bt = 0;
				map[x][y+yi] = 1;  //lv
				map[x+w-1][y+yi] = bt; //fv
			}
		}
		private EncodingModes lookAheadTest(int[] Data, EncodingModes currentEnc, int pos, string[] specialSymbols)
		{

			// Starting costs add one latch codeword for every mode other than the current one. A
			// mode that is not ASCII adds 1 to all of them for the unlatch back.
			double cA = 0;
			double cC = 1;
			double cT = 1;
			double cB = 1.25;
			int tmpPos = pos;
			if (currentEnc != EncodingModes.Ascii) {
				cA = 1;
				cC = 2;
				cT = 2;
				cB = 2.25;
			}
			if (currentEnc == EncodingModes.C40)
				cC = 0;
			if (currentEnc == EncodingModes.Text)
				cT = 0;
			if (currentEnc == EncodingModes.Base256)
				cB = 0;

			while (pos<Data.Length){
				char c = (char) Data[pos];
				if (Char.IsDigit(c)) cA += 0.5;
				else if (c>127) cA = (long)System.Math.Round(cA) + 2;
				else cA = (long)System.Math.Round(cA) + 1;

				// Estimated cost per character in each mode. ASCII costs 0.5 for a digit, 2 above
				// 127 and 1 otherwise. C40/Text cost 0.66 per single-value character, 1.33 for a
				// shifted one and 2.66 above 127. Base256 costs 1.
				if (C40Codes[c].Length == 1) cC += 0.66;
				else if (c>127) cC += 2.66;
				else cC += 1.33;

				// Text mode swaps letter case before the lookup, so lowercase letters cost the
				// same as uppercase letters do in C40.
				char c1 = c;
				string cs = "" + c;
				if ('A'<= c && c <='Z')
					c1 = cs.ToLowerInvariant()[0];
				else if ('a'<= c && c <='z')
					c1 = cs.ToUpperInvariant()[0];
				if (C40Codes[c1].Length == 1) cT += 0.66;
				else if (c1>127) cT += 2.66;
				else cT += 1.33;

				cB++;

				// Any tilde-generated special symbol forces ASCII, because only encodeAscii emits
				// those codewords.
				if (specialSymbols[pos] != null) return EncodingModes.Ascii;
				// Decides early only after at least five characters. Each mode must win by a
				// margin of one codeword.
				if (pos-tmpPos >= 4)
				{
					if (cA+1 <= cC && cA+1 <= cT && cA+1 <= cB) return EncodingModes.Ascii;
					if (cB+1 <= cA) return EncodingModes.Base256;
					if (cB+1 < cT && cB+1 < cC) return EncodingModes.Base256;
					if (cT+1 < cA && cT+1 < cC && cT+1 < cB) return EncodingModes.Text;
					if (cC+1 < cA && cC+1 < cT && cC+1 < cB) return EncodingModes.C40;
				}
				pos++;
			}
			// At the end of the input, costs are rounded to whole codewords. Ties go to ASCII, and
			// C40 is the final fallback.
			cA = (long)Math.Round(cA);
			cC = (long)Math.Round(cC);
			cT = (long)Math.Round(cT);
			cB = (long)Math.Round(cB);

			if (cA <= cC && cA <= cT && cA <= cB) return EncodingModes.Ascii;
			else if (cT < cA && cT < cC && cT < cB) return EncodingModes.Text;
			else if (cB < cA && cB < cC && cB < cT) return EncodingModes.Base256;
			else return EncodingModes.C40;

		}
		/*
		 * Random value calculation algorithm
		 */
		private int Random253(int code, int position)
		{
			// Spreads a pad codeword by its 1-based position, keeping the result in 1..254.
			// Example: code 129 at position 5 gives 149*5 % 253 = 239, plus 1 is 240, and 129 +
			// 240 = 369, which wraps to 369 - 254 = 115.
			int tmp = ( 149 * position % 253 ) + 1;
			int tmp2 = code + tmp;
			if (tmp2 <= 254)
				return tmp2;
			else
				return tmp2-254;
		}
		private int Random255(int code, int position)
		{
			// Randomizes Base256 bytes by their 1-based output position, keeping the result in
			// 0..255. Example: code 10 at position 3 gives 149*3 % 255 = 192, plus 1 is 193, so
			// the result is 203.
			int tmp = ( 149 * position % 255) + 1;
			int tmp2 = code + tmp;
			if (tmp2 <= 255)
				return tmp2;
			else
				return tmp2-256;
		}
		/*
		 * Copies longi values from src starting at initSrc to dest starting at initDest
		 */
		private void copyArray(int[]  src, int[] dest, int initSrc, int initDest, int longi)
		{
			for (int cnt=0;cnt<longi;cnt++)
				dest[initDest+cnt]=src[initSrc+cnt];
		}
		/*
		 * Encodes the data in ASCII mode and returns the number of codewords
		 */
		private int encodeAscii(int iAsciiArrayLength, int[] intAsciiArray, int[] intAsciiArrayOutput, string[] specialSymbols)
		{
			//Return length of array
			int intAsciiArrayOutputPosition = 0; 

			bool blnSpecialChar = false;

			//Loop to process all data
			for (int intAsciiArrayLocation = 0 ; intAsciiArrayLocation < iAsciiArrayLength ; intAsciiArrayLocation++)
			{
				//Process to specified value
				blnSpecialChar = false;

				//Secuence detection for digital pairs
				if (intAsciiArrayLocation < (iAsciiArrayLength - 1)) 
				{
					//Verification of ASCII Character bool in Number Range
					if((intAsciiArray[intAsciiArrayLocation] > 47 && intAsciiArray[intAsciiArrayLocation] < 58) && (intAsciiArray[intAsciiArrayLocation + 1] > 47 && intAsciiArray[intAsciiArrayLocation + 1] < 58) && intAsciiArrayLocation < iAsciiArrayLength)
					{
						// Two digits become one codeword. Example: "12" gives 130 + 12 = 142.
						int intNumber = ((intAsciiArray[intAsciiArrayLocation] - 48) * 10 + (intAsciiArray[intAsciiArrayLocation + 1] - 48));
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (130 + intNumber);
						intAsciiArrayLocation ++;
						blnSpecialChar = true;
					}
				}	
				
				if (blnSpecialChar != true && specialSymbols[intAsciiArrayLocation] != null) {
					
					// These function codewords come from tilde sequences and are written as they
					// are, instead of as value+1.
					if(intAsciiArray[intAsciiArrayLocation] == READER_PROGRAMMING || intAsciiArray[intAsciiArrayLocation] == MACRO6 
						|| intAsciiArray[intAsciiArrayLocation] == MACRO5 || intAsciiArray[intAsciiArrayLocation] == FNC1) {
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (intAsciiArray[intAsciiArrayLocation]);
						blnSpecialChar = true;
					} 
					if(intAsciiArray[intAsciiArrayLocation] == STRUCTURED_APPEND || intAsciiArray[intAsciiArrayLocation] == ECI) {
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (intAsciiArray[intAsciiArrayLocation]);
						// ECI and structured append are followed by the extra codewords stored in
						// specialSymbols at the same position.
						for (int j = 0 ; j < specialSymbols[intAsciiArrayLocation].Length ; j++)
							intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (specialSymbols[intAsciiArrayLocation][j]);
						blnSpecialChar = true;
					}		
				}
				if (blnSpecialChar != true ) {
					//If the value in the conversion is lower than 128
					if ((intAsciiArray[intAsciiArrayLocation] < 128)) 
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (intAsciiArray[intAsciiArrayLocation] + 1);
					else {
						// Values above 127 use the upper shift (235) followed by value-128+1.
						// Example: 200 gives 235 and 73.
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (235);
						intAsciiArrayOutput[intAsciiArrayOutputPosition++] = (intAsciiArray[intAsciiArrayLocation] - 128 + 1);
					}
				}
			}
			return intAsciiArrayOutputPosition;
		}
		private int encodeAuto(int iAsciiArrayLength, int[] intAsciiArray, int[] intAsciiArrayOutput, string[] specialSymbols) 
		{

			int[] final = new int[6000];
			int[] sal = new int[6000];
			int IntlongSal =0;
			int posSal =0;

			EncodingModes nextL = EncodingModes.Ascii;
			int[] optai = new int[1];
			int[] optaf = new int[1];
			
			EncodingModes towLatch = EncodingModes.Ascii;

			string[] special = new string[REEDERR];
			for (int ind = 0; ind < special.Length; ind++)
				special[ind] = null;
			
            int pos = 0;
			this.currentEncoding = EncodingModes.Ascii;
			while (pos < iAsciiArrayLength)
			{
				while (this.currentEncoding == EncodingModes.Ascii && (pos < iAsciiArrayLength))
				{
					bool blnevaluate = false;
					if (pos+1 < iAsciiArrayLength && Char.IsDigit((char) intAsciiArray[pos]) 
						&& Char.IsDigit((char) intAsciiArray[pos+1]))
					{
						final[0] = intAsciiArray[pos];
						final[1] = intAsciiArray[pos+1];
						IntlongSal=encodeAscii(2,final,sal,special);
						copyArray(sal,intAsciiArrayOutput,0,posSal,IntlongSal);
						posSal += IntlongSal;
						pos++;
						pos++;
						// there is no need for a latch
						blnevaluate = true;
						towLatch = EncodingModes.Ascii;
					}
					if (blnevaluate != true) {
						nextL = lookAheadTest(intAsciiArray,this.currentEncoding ,pos,specialSymbols);
						if (nextL != EncodingModes.Ascii) 
						{
							towLatch = this.currentEncoding;
							this.currentEncoding  = nextL;
						}
					}
					// will not be evaluated if is a digit pair or has a latch
					if (blnevaluate != true && this.currentEncoding  == EncodingModes.Ascii) 
					{
						final[0] = intAsciiArray[pos];
						special[0] = specialSymbols[pos];
						IntlongSal=encodeAscii(1,final,sal,special);
						special[0] = null;
						copyArray(sal,intAsciiArrayOutput,0,posSal,IntlongSal);
						posSal += IntlongSal;
						pos++;
						towLatch = EncodingModes.Ascii;
					}
					
				}
				while (this.currentEncoding == EncodingModes.C40 && (pos < iAsciiArrayLength))
				{
					optai[0] = pos;
					// A latch codeword is emitted only when entering C40, not when continuing
					// after a triplet boundary in the same mode.
					IntlongSal = encodeC40(iAsciiArrayLength, optai, intAsciiArray, sal, false, (towLatch != EncodingModes.C40), true);
					pos = optai[0];
					copyArray(sal,intAsciiArrayOutput,0,posSal,IntlongSal);
					posSal += IntlongSal;
					nextL = lookAheadTest(intAsciiArray,this.currentEncoding ,pos,specialSymbols);
					// An UNLATCH back to ASCII is written exactly when leaving C40 or Text. After
					// Base256 its length field ends the run instead.
					if (nextL != this.currentEncoding) intAsciiArrayOutput[posSal++] = (UNLATCH);
					towLatch = this.currentEncoding;
					this.currentEncoding  = nextL;
				}
				while (this.currentEncoding == EncodingModes.Text && (pos < iAsciiArrayLength))
				{
					optai[0] = pos;
					IntlongSal = encodeC40(iAsciiArrayLength, optai, intAsciiArray, sal, true, (towLatch != EncodingModes.Text), true);
					pos = optai[0];
					copyArray(sal,intAsciiArrayOutput,0,posSal,IntlongSal);
					posSal += IntlongSal;
					nextL = lookAheadTest(intAsciiArray,this.currentEncoding,pos,specialSymbols);
					if (nextL != this.currentEncoding) intAsciiArrayOutput[posSal++] = (UNLATCH);
					towLatch = this.currentEncoding;
					this.currentEncoding  = nextL;
				}
				if (this.currentEncoding == EncodingModes.Base256)
				{
					optai[0] = pos;
					optaf[0] = posSal;
					encodeBase256(iAsciiArrayLength,optai,intAsciiArray,optaf,intAsciiArrayOutput,true,specialSymbols);
					pos = optai[0];
					posSal = optaf[0];
					nextL = lookAheadTest(intAsciiArray,this.currentEncoding, pos,specialSymbols);
					towLatch = this.currentEncoding;
					this.currentEncoding  = nextL;
				}
			}

			return posSal;
		}
		/// <summary>
		/// Base256 writes a latch, then a length field, then the data bytes, all randomized by
		/// output position. In Auto mode the run stops as soon as the look-ahead no longer picks
		/// Base256.
		/// </summary>
		private int encodeBase256(int iAsciiArrayLength, int[] initial, int[] intAsciiArray, int[] outInit,int[] intAsciiArrayOutput, bool makeLookAhead, string[] specialSymbols) {
			int finalPosition = 0;
			int []intBase256ArraySize = new int[6000];
			int  iAsciiArrayOutPos = outInit[0];
			int iAsciiArrayOut = outInit[0];
			int lTemp = 0;
			int intIterationNumber = 0;
			intIterationNumber = initial[0];
			while(intIterationNumber < iAsciiArrayLength)
			{												
				intBase256ArraySize[finalPosition]=intAsciiArray[intIterationNumber];
				finalPosition ++;
				lTemp = intIterationNumber+1;
				if (makeLookAhead && lookAheadTest(intAsciiArray,EncodingModes.Base256, lTemp, specialSymbols) != EncodingModes.Base256) {intIterationNumber++; break;}
				intIterationNumber ++;

			}
			// Reports how far the input was consumed, so Auto mode can resume from that point.
			initial[0] = intIterationNumber;
			intAsciiArrayOutput[iAsciiArrayOut++] = LATCH_BASE256;
			// Lengths under 250 take one codeword. Longer runs take two, 249 + len/250 and len %
			// 250, computed from the length of the run.
			if (finalPosition < 250)
			{
				intAsciiArrayOutput[iAsciiArrayOut] = Random255(finalPosition,iAsciiArrayOut+1);
				iAsciiArrayOut ++;
			}
			else
			{
				intAsciiArrayOutput[iAsciiArrayOut] = Random255(249 + (finalPosition - (finalPosition % 250)) / 250,iAsciiArrayOut+1);
				iAsciiArrayOut ++;
				intAsciiArrayOutput[iAsciiArrayOut] = Random255((finalPosition % 250),iAsciiArrayOut+1);
				iAsciiArrayOut ++;
			}
			intIterationNumber = 0;
			while(intIterationNumber < finalPosition)
			{												
				intAsciiArrayOutput[iAsciiArrayOut] = Random255(intBase256ArraySize[intIterationNumber],iAsciiArrayOut+1);
				iAsciiArrayOut++;
				intIterationNumber ++;
			}
			outInit[0] = iAsciiArrayOut;
			// Returns the absolute output position, so the caller uses it as both the codeword
			// count and the next write index.
			return iAsciiArrayOut;
		}
		private int encodeC40(int iAsciiArrayLength, int[] intInitialPosition, int[] intAsciiArray, int[] intAsciiArrayOutput, bool doTextEncoding, bool InitialLatch, bool onlyOneWord) {
			int  longAsciiArrayOutput = 0;
			int intTripletPos=0;
			int[] intTripletArray = {0,0,0};
			int lTemp=0;
			int lTempPos=0;
			string[] special = new string[REEDERR];
			for (int sind = 0; sind < special.Length; sind++)
				special[sind] = null;
			if (InitialLatch) {
				if (doTextEncoding)
					intAsciiArrayOutput[longAsciiArrayOutput++]=LATCH_TEXT;
				else
					intAsciiArrayOutput[longAsciiArrayOutput++]=LATCH_C40;
			}
			for (int i=(intInitialPosition[0]);i<iAsciiArrayLength;i++) 
			{
				lTemp=intAsciiArray[i];
				if (doTextEncoding) {
					string cs = "" + (char) lTemp;
					if ('a'<= lTemp && lTemp <='z')
						cs = cs.ToUpperInvariant();
					if ('A'<= lTemp && lTemp <='Z')
						cs = cs.ToLowerInvariant();
					lTemp = cs[0];
					// Above 127 the case of the 7-bit part is swapped too, as the upper shift
					// reuses the same sets.
					if (lTemp > 127 && Char.IsLetter((char)(lTemp - 128)))
						lTemp ^= 32;
				}
				int[] ctmp = C40Codes[lTemp];
				for (int j=0 ;j < ctmp.Length ;j++) 
				{
					intTripletArray[intTripletPos++]=ctmp[j];
					if(intTripletPos==3)
					{
						// Packs three C40/Text values into one 16-bit number that is sent as two
						// codewords. Example: "ABC" is 14,15,16, so 14*1600 + 15*40 + 16 + 1 =
						// 23017, which is sent as 89 (23017/256) and 233 (23017%256).
						lTempPos=intTripletArray[0]*1600 + intTripletArray[1]*40 + intTripletArray[2] + 1;
						intAsciiArrayOutput[longAsciiArrayOutput++]=(lTempPos/256);
						intAsciiArrayOutput[longAsciiArrayOutput++]=(lTempPos%256);
						intTripletPos=0;
						intTripletArray[0]=0;
						intTripletArray[1]=0;
						intTripletArray[2]=0;
					}
				}
				// In Auto mode encoding stops at the first triplet boundary, so the look-ahead can
				// choose a new mode between characters. When the input ends exactly there, the
				// UNLATCH is written here.
				if( onlyOneWord && (intTripletPos == 0)) {
					C49rest = intTripletPos;
					intInitialPosition[0] = (i+1);
					if (intInitialPosition[0] == iAsciiArrayLength) intAsciiArrayOutput[longAsciiArrayOutput++]=UNLATCH;
					return longAsciiArrayOutput;
				}
			}
			// The whole input was consumed, so the caller's position is moved to the end before
			// the leftover values are flushed.
			intInitialPosition[0] = iAsciiArrayLength;
			if (intTripletPos > 0)
			{
				// With one value left over, the triplet is dropped. An UNLATCH is written and the
				// last input character goes out with the ASCII encodation (upper shift above 127).
				// C49rest is not updated on this path.
				if (intTripletPos ==1)
				{
					intAsciiArrayOutput[longAsciiArrayOutput++]=UNLATCH;
					int[] lastCodes = new int[2];
					int lastLength = encodeAscii(1, new int[] { intAsciiArray[iAsciiArrayLength-1] }, lastCodes, special);
					copyArray(lastCodes, intAsciiArrayOutput, 0, longAsciiArrayOutput, lastLength);
					longAsciiArrayOutput += lastLength;
					return longAsciiArrayOutput;
				}
				else if(intTripletPos == 2)
				{
					// With two values left over, the third slot is filled with 0 so the pair still
					// forms a full triplet, and then the encoder unlatches.
					intTripletArray[2]=0;
					lTempPos=intTripletArray[0]*1600 + intTripletArray[1]*40 + intTripletArray[2] + 1;
					intAsciiArrayOutput[longAsciiArrayOutput++]=(lTempPos/256);
					intAsciiArrayOutput[longAsciiArrayOutput++]=(lTempPos%256);
					intAsciiArrayOutput[longAsciiArrayOutput++]=UNLATCH;
					C49rest = intTripletPos;
					return longAsciiArrayOutput;
				}
				else
				{
					// Reached only when three values are pending, which the loop above empties at
					// once, so this branch is not taken while triplets are flushed as they fill.
					intAsciiArrayOutput[longAsciiArrayOutput++]=UNLATCH;
					int[] lTemporal = new int[2];
					int[] lTempArray = new int[1];
					lTempArray[0]=intAsciiArray[iAsciiArrayLength-1];
					int i=encodeAscii(1,lTempArray,lTemporal,special);
					intAsciiArrayOutput[longAsciiArrayOutput++]=lTemporal[0];
				}
			}
			else
				intAsciiArrayOutput[longAsciiArrayOutput++]=UNLATCH;
			C49rest = intTripletPos;
			return longAsciiArrayOutput;
		}
		/// <summary>
		/// Rewrites the tilde escapes. ~@..~Z become codes 0..26, ~~ is a literal tilde, and ~dnnn
		/// is a three-digit decimal clamped to 255. Digit escapes leave a marker character and
		/// store their codewords in specialSymbol at the output index.
		/// </summary>
		private string applyTilde(string UserDataToEncode, string[] specialSymbol) 
		{
			int i;
			int c = 0;
			int dataLength = UserDataToEncode.Length;
			string auxStr = "";
			for (i = 0 ; i < dataLength ; i++)
			{
				c = UserDataToEncode[i];
				if (c == TILDE) 
				{
					if( i < dataLength - 1)
					{
						char nextChar = UserDataToEncode[i+1];
						if( (nextChar >= '@') && (nextChar<= 'Z'))
						{
							i++;
							auxStr =  auxStr + ((char) (nextChar-64));
						}
						if (nextChar == '~')
						{
							auxStr += '~';
							i++;
						}
						if (nextChar == '1')
						{
							// ~1 becomes FNC1 only at output positions 0, 1, 4 or 5. Anywhere else
							// it becomes a GS separator (29).
							if (auxStr.Length == 0 | auxStr.Length == 1 | auxStr.Length == 4 | auxStr.Length == 5 ) 
							{
								specialSymbol[auxStr.Length] = "èjdfhiu";
								auxStr += 'è';
							} 
							else
								auxStr += (char)(GS);
							i++;
						}
						if (nextChar == '2')
						{
							if( i < dataLength - 4)
							{
								// ~2 takes three more characters as structured-append parameters.
								// It needs at least four characters after the '2', or nothing is
								// emitted.
								specialSymbol[auxStr.Length] = ""+UserDataToEncode[ i+2]+UserDataToEncode[ i+3]+  UserDataToEncode[ i+4];
								auxStr += 'é';
								i = i+ 4;
							}
						}
						if (nextChar == '3')
						{
							// ~3, ~5 and ~6 are honoured only as the very first output character.
							// Otherwise the escape produces nothing.
							if (auxStr.Length == 0) {
								specialSymbol[auxStr.Length] = "êjdfhiu";
								auxStr += 'ê';
								i++;
							}
						}
						if (nextChar == '5')
						{
							if (auxStr.Length == 0) {
								specialSymbol[auxStr.Length] = "ìjdfhiu";
								auxStr += 'ì';
								i++;
							}
						}
						if (nextChar == '6')
						{
							if (auxStr.Length == 0) {
								specialSymbol[auxStr.Length] = "íjdfhiu";
								auxStr += 'í';
								i++;
							}
						}
						if (nextChar == '7')
						{
							if( i < dataLength - 7)
							{
								// ~7 reads six digits as an ECI number. A value that does not
								// parse counts as 0.
								string UserTemp = (UserDataToEncode.Substring(i+2,(i+8)-(i+2)));
								double int32 = 0;
								try 
								{
									int32 = Double.Parse(UserTemp);
								} 
								catch  
								{ 
									int32 = 0;
								} 
								if (int32 <= 126)
								{
									// ECI values 0..126 take one codeword, value+1.
									specialSymbol[auxStr.Length] = "" + (char)((UInt16)(int32+1));
									auxStr += 'ñ';
								}
								if (int32 >= 127 && int32 <= 16382)
								{
									// ECI values 127..16382 take two codewords. Example: 1000
									// gives 873/254 = 3, so 131, and 873 % 254 = 111, so 112.
									int c1 = (int)((int32-127)/254)+128;
									int c2 = (int)((int32-127)%254)+1;
									specialSymbol[auxStr.Length] = "" +  (char)c1 +  (char)c2;
									auxStr += 'ñ';
								}
								if (int32 >= 16383)
								{
									// ECI values from 16383 up take three codewords, with the
									// first one starting at 192.
									int c1 = (int)((int32-16383)/64516) + 192;
									int c2 = (int)((int32-16383)/254);
									c2 = c2%254 + 1;
									int c3 = (int)((int32-16383)%254) + 1;
									specialSymbol[auxStr.Length] = "" + (char) c1 + (char) c2 + (char) c3;
									auxStr += 'ñ';
								}
								i = i +7;
							}
						}
						if (nextChar == 'd')
						{
							if( i < dataLength - 4)
							{
								string UserDataR = (UserDataToEncode.Substring(i+2,(i+5)-(i+2)));
								int temp = 0;
								try 
								{
									// A ~d sequence that does not parse keeps only the tilde, and
									// the three following characters go on as ordinary text.
									temp = Convert.ToInt32(UserDataR);
									if (temp > 255)
										temp = 255;
									auxStr += (char) temp;
									i = i+4;
								} 
								catch (Exception exc)
								{ 
									System.Diagnostics.Debug.Write("Error in Apply Tilde " + exc.ToString()); 
									auxStr += (char)c;
								}
							} 
						}
					}
				}
				else
					auxStr += (char)c;
			}
			return auxStr;
		}
		protected internal virtual void CalculateSizes()
		{
			// resolution is in pixels per centimetre here. Example: 0.06 cm at 37.795 px/cm
			// truncates to 2 pixels. Every size is clamped to at least 1 pixel.
			topMarginPixels = (int)(this.topMarginCM * resolution);
			if (topMarginPixels < 1)
				topMarginPixels = 1;
			
			leftMarginPixels = (int)(this.leftMarginCM * resolution);
			if (leftMarginPixels < 1)
				leftMarginPixels = 1;

			XDimensionPixels = (int)(this.xDimensionCM * resolution); 
			if (XDimensionPixels < 1)
				XDimensionPixels = 1;
			captionTopSpacePixels = (int)(this.captionTopSpace * resolution);
			if (captionTopSpacePixels < 1)
				captionTopSpacePixels = 1;
			captionBottomSpacePixels = (int)(this.captionBottomSpace * resolution);
			if (captionBottomSpacePixels < 1)
				captionBottomSpacePixels = 1;
		}
		/// <summary>
		/// Converts the centimetre sizes to inches
		/// </summary>
		private void CalculateSizesInches()
		{
			XDimensionPixels = ((float)(this.xDimensionCM / (float)(2.54)));
			topMarginPixels = (float)(this.topMarginCM / (float)(2.54));
			leftMarginPixels = ((float)(this.leftMarginCM / (float)(2.54)));
			captionTopSpacePixels = ((float)(this.captionTopSpace / (float)(2.54)));
			captionBottomSpacePixels = ((float)(this.captionBottomSpace / (float)(2.54)));
		}

		/// <summary>
		/// Configuration auto-calculation for the Data Matrix Barcode
		/// </summary>
		/// <param name="LengthOfEncodedArray">Length of Data to encode</param>
		private void SetConfigurationIndex(int LengthOfEncodedArray)
		{
			switch (preferredFormat)
			{
				case PreferredFormats.Auto:
					ConfigurationIndex = -1;
					break;
				case PreferredFormats.C10X10:
					ConfigurationIndex = 0;
					break;
				case PreferredFormats.C12X12:
					ConfigurationIndex = 1;
					break;
				case PreferredFormats.C14X14:
					ConfigurationIndex = 2;
					break;
				case PreferredFormats.C16X16:
					ConfigurationIndex = 3;
					break;
				case PreferredFormats.C18X18:
					ConfigurationIndex = 4;
					break;
				case PreferredFormats.C20X20:
					ConfigurationIndex = 5;
					break;
				case PreferredFormats.C22X22:
					ConfigurationIndex = 6;
					break;
				case PreferredFormats.C24X24:
					ConfigurationIndex = 7;
					break;
				case PreferredFormats.C26X26:
					ConfigurationIndex = 8;
					break;
				case PreferredFormats.C32X32:
					ConfigurationIndex = 9;
					break;
				case PreferredFormats.C36X36:
					ConfigurationIndex = 10;
					break;
				case PreferredFormats.C40X40:
					ConfigurationIndex = 11;
					break;
				case PreferredFormats.C44X44:
					ConfigurationIndex = 12;
					break;
				case PreferredFormats.C48X48:
					ConfigurationIndex = 13;
					break;
				case PreferredFormats.C52X52:
					ConfigurationIndex = 14;
					break;
				case PreferredFormats.C64X64:
					ConfigurationIndex = 15;
					break;
				case PreferredFormats.C72X72:
					ConfigurationIndex = 16;
					break;
				case PreferredFormats.C80X80:
					ConfigurationIndex = 17;
					break;
				case PreferredFormats.C88X88:
					ConfigurationIndex = 18;
					break;
				case PreferredFormats.C96X96:
					ConfigurationIndex = 19;
					break;
				case PreferredFormats.C104X104:
					ConfigurationIndex = 20;
					break;
				case PreferredFormats.C120X120:
					ConfigurationIndex = 21;
					break;
				case PreferredFormats.C132X132:
					ConfigurationIndex = 22;
					break;
				case PreferredFormats.C144X144:
					ConfigurationIndex = 23;
					break;
				case PreferredFormats.C8X18:
					ConfigurationIndex = 24;
					break;
				case PreferredFormats.C8X32:
					ConfigurationIndex = 25;
					break;
				case PreferredFormats.C12X26:
					ConfigurationIndex = 26;
					break;
				case PreferredFormats.C12X36:
					ConfigurationIndex = 27;
					break;
				case PreferredFormats.C16X36:
					ConfigurationIndex = 28;
					break;
				case PreferredFormats.C16X48:
					ConfigurationIndex = 29;
					break;
			}
				
			// Picks the first row whose TotalData is strictly greater than the codeword count. A
			// preferred format that is too small is silently replaced by the smallest one that
			// fits.
			if ((ConfigurationIndex == -1) || (LengthOfEncodedArray > configuration[ConfigurationIndex][7])) 
			{
				// The table lists the square sizes before the rectangles, so Auto only reaches a
				// rectangle when no square fits. All squares come first in ascending order.
				for (int x = 0 ; x < 30 ; x ++)
				{
					if (configuration[x][7] > LengthOfEncodedArray)
					{
						ConfigurationIndex = x;
						break;
					}
				}					
			}
			ConfigurationSettings.Columns = configuration[ConfigurationIndex][1];
			ConfigurationSettings.DataColumns = configuration[ConfigurationIndex][3];
			ConfigurationSettings.DataRows = configuration[ConfigurationIndex][2];
			ConfigurationSettings.MapColumns = configuration[ConfigurationIndex][6];
			ConfigurationSettings.MapRows = configuration[ConfigurationIndex][5];
			ConfigurationSettings.ReedBlocks = configuration[ConfigurationIndex][11];
			ConfigurationSettings.ReedData = configuration[ConfigurationIndex][9];
			ConfigurationSettings.ReedErrors = configuration[ConfigurationIndex][10];
			ConfigurationSettings.Regions = configuration[ConfigurationIndex][4];
			ConfigurationSettings.Rows = configuration[ConfigurationIndex][0];
			ConfigurationSettings.TotalData = configuration[ConfigurationIndex][7];
			ConfigurationSettings.TotalErrors = configuration[ConfigurationIndex][8];
		}	
		/// <summary>
		/// The control is resized to the image plus a second margin on each side. CurrentXPos and
		/// CurrentYPos already include the first margin.
		/// </summary>
		private void SizeControlArea(Graphics grfx, float CurrentXPos, float CurrentYPos)
		{
			float iImageWidth = 0;
			iImageWidth = CurrentXPos + leftMarginPixels;
			float iImageHeight = topMarginPixels;
	
			iImageHeight += CurrentYPos;
			if(captionAbove != "")
				iImageHeight += (captionTopSpacePixels) + CaptionTextFontHeightAbove;
			if(captionBelow != "")
				iImageHeight += (captionBottomSpacePixels) + CaptionTextFontHeightBelow;
			
			System.Drawing.Size OneTimeSize = base.ClientSize;
			OneTimeSize.Width = (int)iImageWidth;
			OneTimeSize.Height = (int)iImageHeight;
			base.ClientSize = OneTimeSize;
		}
		#endregion
		#endregion
		#region Public Members
		/// <summary>
		/// FontEncode returns the Data Matrix Barcode as text that needs to be printed using a font containing the MidaDexDATAMATRIX character set. 
		/// </summary>
		/// <param name="strDataToEncode">Data to encode for the barcode.</param>
		/// <param name="blnProcessTilde">Boolean value indicating if tilde is processed.</param>
		/// <param name="em">Encoding Mode</param>
		/// <param name="pf">Preferred Format</param>
		/// <returns>Font mapped data to be printed with the MidaDexDATAMATRIX true type font.</returns>
		public string FontEncode(string strDataToEncode, bool blnProcessTilde, EncodingModes em, PreferredFormats pf) 
		{
			// The encoding settings are swapped in just for this call and restored afterwards.
			// Sizes come from the last CalculateSizes run, which this method does not call.
			System.Text.StringBuilder strEncodedConv = new System.Text.StringBuilder();
			bool saveprocessTilde = this.processTilde;
			EncodingModes savedEncodingMode =  this.encodingMode;
			PreferredFormats savedPreferredFormat = this.preferredFormat;
			this.processTilde = blnProcessTilde;
			this.encodingMode = em;
			this.preferredFormat = pf;
			System.Text.StringBuilder DataToEncode = new System.Text.StringBuilder();
			if (isDemo)
			{
				DataToEncode.Append("DEMO");
				DataToEncode.Append('\n');
				DataToEncode.Append('\r');
			}
			DataToEncode.Append(strDataToEncode);
			int[][] bitmapToDraw = DoDataMatrixStuff(DataToEncode.ToString());
			// Each output character covers four module rows of one column. Rows 1 to 4 dark map to
			// the bits of A..P, where A is all dark and P is all light. Each line has a leading
			// and a trailing space.
			for (int y = 0; y < ConfigurationSettings.Rows ; y += 4)
			{
				strEncodedConv.Append(" ");
				// When only one or two rows remain, the letters for "row 3 missing" treat the
				// lower rows as light.
				for (int x=0;x<ConfigurationSettings.Columns;x++) 
					if (bitmapToDraw[x][y] != 0) // first row is not empty
						if (bitmapToDraw[x][y+1] != 0) // second row is not empty
							if ((y+2) >= (ConfigurationSettings.Rows)) // row 3 does not exist
									strEncodedConv.Append("D");
							else if (bitmapToDraw[x][y+2] != 0) // third row is not empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("A");
									else
										strEncodedConv.Append("B");
								else if (bitmapToDraw[x][y+3] != 0) // four row is not empty
									strEncodedConv.Append("C");
								else
									strEncodedConv.Append("D");
						else // second row is empty
							if ((y+2) >= (ConfigurationSettings.Rows)) // row 3 does not exist
									strEncodedConv.Append("H");
							else if (bitmapToDraw[x][y+2] != 0) // third row is not empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("E");
									else
										strEncodedConv.Append("F");
								else // row 3 is empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("G");
									else
										strEncodedConv.Append("H");
					else // first row is empty
						if (bitmapToDraw[x][y+1] != 0) // second row is not empty
							if ((y+2) >= (ConfigurationSettings.Rows)) // row 3 does not exist
									strEncodedConv.Append("L");
							else if (bitmapToDraw[x][y+2] != 0) // third row is not empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("I");
									else
										strEncodedConv.Append("J");
								else // row 3 is empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("K");
									else
										strEncodedConv.Append("L");
						else // second row is empty
							if ((y+2) >= (ConfigurationSettings.Rows)) // row 3 does not exist
									strEncodedConv.Append("P");
							else if (bitmapToDraw[x][y+2] != 0) // third row is not empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("M");
									else
										strEncodedConv.Append("N");
								else // row 3 is empty
									if (bitmapToDraw[x][y+3] != 0) // four row is not empty
										strEncodedConv.Append("O");
									else
										strEncodedConv.Append("P");
				strEncodedConv.Append(" ");
				strEncodedConv.Append('\r');
				strEncodedConv.Append('\n');
			}
			processTilde = saveprocessTilde;
			encodingMode = savedEncodingMode;
			preferredFormat = savedPreferredFormat;//restores original user settings
			return strEncodedConv.ToString();
		}

		private void SetCaptionFont(Graphics grfx, float fltResolution)
		{
			// Point size / 72 gives inches, and fltResolution is pixels per inch. Example: 10 pt
			// at 96 DPI gives 13.33-pixel text.
			float emSizeAbove = this.captionFontAbove.Size / (float)72;
			float emSizeEmAbove = emSizeAbove * fltResolution;
			CaptionTextFontHeightAbove = 0;
			CaptionTextFontHeightBelow = 0;
			if (actualCaptionFontAbove != null)
				actualCaptionFontAbove.Dispose();
			// A font that cannot be created falls back to Arial in the requested size.
			try
			{
				actualCaptionFontAbove = new Font(this.captionFontAbove.Name, emSizeEmAbove, this.captionFontAbove.Style);
			}
			catch
			{
				actualCaptionFontAbove = new Font("Arial", emSizeEmAbove, FontStyle.Regular);
			}

			if(captionAbove != "")
				CaptionTextFontHeightAbove = grfx.MeasureString(captionAbove, actualCaptionFontAbove).Height;
			else
				CaptionTextFontHeightAbove = 0;

			//Caption Below
			if (actualCaptionFontBelow != null)
				actualCaptionFontBelow.Dispose();
			float emSizeBelow = this.captionFontBelow.Size / (float)72;
			float emSizeEmBelow = emSizeBelow * fltResolution;
			try
			{
				actualCaptionFontBelow = new Font(this.captionFontBelow.Name, emSizeEmBelow, this.captionFontBelow.Style);
			}
			catch
			{
				actualCaptionFontBelow = new Font("Arial", emSizeEmBelow, FontStyle.Regular);
			}
			if(captionBelow != "")
				CaptionTextFontHeightBelow = grfx.MeasureString(captionBelow, actualCaptionFontBelow).Height;
			else
				CaptionTextFontHeightBelow = 0;
		}
		#endregion
	}
}
