using System.Drawing;
using System.IO;

namespace Parameters
{
	public class SkinConfig : ConfigBase
	{
		#region declare variables
		// common
		Image m_defaultImage;
		Image m_waterMark;
		Image m_copyRight;

		// Menu
		Image m_btnDefault;
		/// <summary>
		/// Menu button states, returned directly, so every caller gets the same Image instance and
		/// disposing it affects all later users.
		/// </summary>
		Image m_btnHighlighted;
		Image m_btnActive;
		Image m_btnPaused;
		Image m_btnUnPause;
		Image m_btnRecord;
		Image m_btnStop;
		Image m_btnPlay;
		Image m_btnUpload;
		Image m_btnBigDefault;
		Image m_btnBigHighlighted;
		
		// Ribbon
		Image m_btnClear;
		/// <summary>
		/// Ribbon tool images come from Button_* keys, unlike the four ribbon background states
		/// below, which use Ribbon_* keys.
		/// </summary>
		Image m_EraserBlack;
		Image m_EraserIcon;
		Image m_ImageAdd;
		Image m_MenuText;
		Image m_Undo;
		Image m_btnRibbonDefault;
		Image m_btnRibbonDepressed;
		Image m_btnRibbonHiddenDefault;
		Image m_btnRibbonHiddenDepressed;

		/// <summary>
		/// Pens are numbered 1 to 7 and map to keys Color_Pen1 to Color_Pen7, while the arrow set
		/// is numbered from 0 and has eight entries.
		/// </summary>
		Image m_btnColorPen1;
		Image m_btnColorPen2;
		Image m_btnColorPen3;
		Image m_btnColorPen4;
		Image m_btnColorPen5;
		Image m_btnColorPen6;
		Image m_btnColorPen7;
		Image m_btnColorUnSelect;
		Image m_btnColorArrow0;
		Image m_btnColorArrow1;
		Image m_btnColorArrow2;
		Image m_btnColorArrow3;
		Image m_btnColorArrow4;
		Image m_btnColorArrow5;
		Image m_btnColorArrow6;
		Image m_btnColorArrow7;

		// Ribbon_Vertical
		Image m_ImgSwitchPanel;
		/// <summary>
		/// Each numbered page field pairs with a key of the same number, such as Switch_Page4, and
		/// is handed out only as a copy.
		/// </summary>
		Image m_ImgSwitchPage1;
		Image m_ImgSwitchPage2;
		Image m_ImgSwitchPage3;
		Image m_ImgSwitchPage4;
		Image m_ImgSwitchPage5;
		Image m_ImgSwitchPage6;
		Image m_ImgSwitchPage7;
		Image m_ImgSwitchPage8;
		Image m_ImgSwitchPage9;

		/// <summary>
		/// Loaded from Switch_PageNoN keys and, like the Switch_Page images, returned only as
		/// copies.
		/// </summary>
		Image m_ImgSwitch_PageNo1;
		Image m_ImgSwitch_PageNo2;
		Image m_ImgSwitch_PageNo3;
		Image m_ImgSwitch_PageNo4;
		Image m_ImgSwitch_PageNo5;
		Image m_ImgSwitch_PageNo6;
		Image m_ImgSwitch_PageNo7;
		Image m_ImgSwitch_PageNo8;
		Image m_ImgSwitch_PageNo9;

		/// <summary>
		/// Button images for the same nine pages, read from keys with a _Button suffix and returned
		/// without copying.
		/// </summary>
		Image m_btnSwitchPage1;
		Image m_btnSwitchPage2;
		Image m_btnSwitchPage3;
		Image m_btnSwitchPage4;
		Image m_btnSwitchPage5;
		Image m_btnSwitchPage6;
		Image m_btnSwitchPage7;
		Image m_btnSwitchPage8;
		Image m_btnSwitchPage9;

		// Menu_Background
		Image m_ImgMenuBackground;
		/// <summary>
		/// Menu entries and their background, all returned as shared instances.
		/// </summary>
		Image m_ImgMenuNew;
		Image m_ImgMenuOpen;
		Image m_ImgMenuExportVideo;
		Image m_ImgMenuExit;
		Image m_ImgMenuAbout;
		Image m_ImageMenuHelp;

		// Dialogs
		Image m_ImgDlgSigninCancel;
		/// <summary>
		/// Dialog backgrounds and controls, returned as shared instances.
		/// </summary>
		Image m_ImgDlgMessageBox;
		Image m_ImgDlgAboutBackground;
		Image m_ImgDlgExportVideoBackground;
		Image m_ImgDlgHelpBackground;
		Image m_ImgDlgClose;

		Image m_btnInsertOk;
		Image m_btnInsertCancel;
		#endregion
        
		#region common skin resource paths
		public Image WaterMark
		{
			get
			{
				// new Bitmap(Image) draws the source into a separate bitmap, so the caller may
				// dispose or change the result without touching m_waterMark. Each get allocates a
				// new bitmap, and when the file was missing the copy is a 1x1 white image.
				Image image = new Bitmap(m_waterMark);
				return image;
			}
		}

		public Image CopyRight
		{
			get
			{
				// Same copy-on-get rule as WaterMark, applied to m_copyRight.
				Image image = new Bitmap(m_copyRight);
				return image;
			}
		}
		#endregion

		#region configuration skin path properties

		//Menu.bmp
		public Image ButtonDefault
		{
			// Returns the stored instance with no copy; when the file was missing, this is the
			// shared default bitmap that other fields may also reference.
			get {return m_btnDefault;}
		}
		
		public Image ButtonHighlighted
		{
			get {return m_btnHighlighted;}
		}

		public Image ButtonActive
		{
			get {return m_btnActive;}
		}

		public Image ButtonPaused
		{
			get {return m_btnPaused;}
		}

		public Image ButtonUnPause
		{
			get {return m_btnUnPause;}
		}

		public Image ButtonRecord
		{
			get {return m_btnRecord;}
		}

		public Image ButtonStop
		{
			get {return m_btnStop;}
		}

		public Image ButtonPlay
		{
			get {return m_btnPlay;}
		}

		public Image ButtonUpload
		{
			get {return m_btnUpload;}
		}


		public Image ButtonBigDefault
		{
			get {return m_btnBigDefault;}
		}


		public Image ButtonBigHighlighted
		{
			get {return m_btnBigHighlighted;}
		}
		
		////Ribbon.bmp
		public Image ButtonClear
		{
			get {return m_btnClear;}
		}

		public Image ButtonEraserBlack
		{
			get {return m_EraserBlack;}
		}


		public Image ButtonEraserIcon
		{
			get {return m_EraserIcon;}
		}


		public Image ButtonImageAdd
		{
			get {return m_ImageAdd;}
		}


		public Image ButtonMenuText
		{
			get {return m_MenuText;}
		}


		public Image ButtonUndo
		{
			get {return m_Undo;}
		}


		public Image ButtonRibbonDefault
		{
			get {return m_btnRibbonDefault;}
		}


		public Image ButtonRibbonDepressed	
		{
			get {return m_btnRibbonDepressed;}
		}


		public Image ButtonRibbonHiddenDefault
		{
			get {return m_btnRibbonHiddenDefault;}
		}


		public Image ButtonRibbonHiddenDepressed
		{
			get {return m_btnRibbonHiddenDepressed;}
		}

		public Image ButtonColorPen1
		{
			get {return m_btnColorPen1;}
		}

		public Image ButtonColorPen2
		{
			get {return m_btnColorPen2;}
		}

		public Image ButtonColorPen3
		{
			get {return m_btnColorPen3;}

		}

		public Image ButtonColorPen4
		{
			get {return m_btnColorPen4;}
		}

		public Image ButtonColorPen5
		{
			get {return m_btnColorPen5;}
		}

		public Image ButtonColorPen6
		{
			get {return m_btnColorPen6;}
		}

		public Image ButtonColorPen7
		{
			get {return m_btnColorPen7;}
		}

		public Image ButtonColorUnSelect
		{
			get {return m_btnColorUnSelect;}
		}

		public Image ButtonColorArrow0
		{
			get {return m_btnColorArrow0;}
		}

		public Image ButtonColorArrow1
		{
			get {return m_btnColorArrow1;}
		}

		public Image ButtonColorArrow2
		{
			get {return m_btnColorArrow2;}
		}

		public Image ButtonColorArrow3
		{
			get {return m_btnColorArrow3;}
		}

		public Image ButtonColorArrow4
		{
			get {return m_btnColorArrow4;}
		}

		public Image ButtonColorArrow5
		{
			get {return m_btnColorArrow5;}
		}

		public Image ButtonColorArrow6
		{
			get {return m_btnColorArrow6;}
		}

		public Image ButtonColorArrow7
		{
			get {return m_btnColorArrow7;}
		}




		//Ribbon_Vertical.bmp
		public Image ImageSwitchPanel
		{
			// The panel is the one vertical-ribbon image here returned without copying.
			get {return m_ImgSwitchPanel;}
		}


		public Image ImageSwitchPage1
		{
			get 
			{
				// Copy-on-get, like WaterMark; pages 2 to 9 and the ImgSwitch_PageNo getters
				// follow the same pattern with their own fields.
				Image image = new Bitmap(m_ImgSwitchPage1);
				return image;
			}
		}


		public Image ImageSwitchPage2
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage2);
				return image;
			}
		}


		public Image ImageSwitchPage3
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage3);
				return image;
			}
		}


		public Image ImageSwitchPage4
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage4);
				return image;
			}
		}


		public Image ImageSwitchPage5
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage5);
				return image;
			}
		}


		public Image ImageSwitchPage6
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage6);
				return image;
			}
		}


		public Image ImageSwitchPage7
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage7);
				return image;
			}
		}


		public Image ImageSwitchPage8
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage8);
				return image;
			}
		}


		public Image ImageSwitchPage9
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitchPage9);
				return image;
			}
		}


		public Image ImgSwitch_PageNo1
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo1);
				return image;
			}
		}


		public Image ImgSwitch_PageNo2
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo2);
				return image;
			}
		}


		public Image ImgSwitch_PageNo3
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo3);
				return image;
			}
		}


		public Image ImgSwitch_PageNo4
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo4);
				return image;
			}
		}


		public Image ImgSwitch_PageNo5
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo5);
				return image;
			}
		}


		public Image ImgSwitch_PageNo6
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo6);
				return image;
			}
		}


		public Image ImgSwitch_PageNo7
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo7);
				return image;
			}
		}


		public Image ImgSwitch_PageNo8
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo8);
				return image;
			}
		}


		public Image ImgSwitch_PageNo9
		{
			get 
			{
				Image image = new Bitmap(m_ImgSwitch_PageNo9);
				return image;
			}
		}


		/// <summary>
		/// Unlike the ImageSwitchPage getters above, these return the stored instance rather than a
		/// copy.
		/// </summary>
		public Image ButtonSwitchPage1
		{
			get {return m_btnSwitchPage1;}
		}


		public Image ButtonSwitchPage2
		{
			get {return m_btnSwitchPage2;}
		}


		public Image ButtonSwitchPage3
		{
			get {return m_btnSwitchPage3;}
		}


		public Image ButtonSwitchPage4
		{
			get {return m_btnSwitchPage4;}
		}


		public Image ButtonSwitchPage5
		{
			get {return m_btnSwitchPage5;}
		}


		public Image ButtonSwitchPage6
		{
			get {return m_btnSwitchPage6;}
		}


		public Image ButtonSwitchPage7
		{
			get {return m_btnSwitchPage7;}
		}


		public Image ButtonSwitchPage8
		{
			get {return m_btnSwitchPage8;}
		}


		public Image ButtonSwitchPage9
		{
			get {return m_btnSwitchPage9;}
		}



		//Menu_Background.bmp
		public Image ImageMenuBackground
		{
			get {return m_ImgMenuBackground;}
		}


		public Image ImageMenuNew
		{
			get {return m_ImgMenuNew;}
		}


		public Image ImageMenuOpen
		{
			get {return m_ImgMenuOpen;}
		}
		

		public Image ImageMenuExportVideo
		{
			get {return m_ImgMenuExportVideo;}
		}
		

		public Image ImageMenuExit
		{
			get {return m_ImgMenuExit;}
		}


		public Image ImageMenuAbout
		{
			get {return m_ImgMenuAbout;}
		}


		public Image ImageMenuHelp
		{
			get {return m_ImageMenuHelp;}
		}




		//Menu_Dialogs.bmp
		public Image ImageDlgSigninCancel
		{
			get {return m_ImgDlgSigninCancel;}
		}


		public Image ImageDlgMessageBox
		{
			get {return m_ImgDlgMessageBox;}
		}


		public Image ImageDlgAboutBackground
		{
			get {return m_ImgDlgAboutBackground;}
		}


		public Image ImageDlgExportVideoBackground
		{
			get {return m_ImgDlgExportVideoBackground;}
		}


		public Image ImageDlgHelpBackground
		{
			get {return m_ImgDlgHelpBackground;}
		}


		public Image ImageDlgClose
		{
			get {return m_ImgDlgClose;}
		}


		public Image ButtonInsertOk
		{
			get {return m_btnInsertOk;}
		}


		public Image ButtonInsertCancel
		{
			get {return m_btnInsertCancel;}
		}

		#endregion

		#region constructor
		/// <summary>
		/// read configurations
		/// </summary>
		public SkinConfig()
		{
			// The fallback is created first because GetImageByKey assigns m_defaultImage when a
			// file is missing; any load placed before this would store null instead.
			Bitmap bmp = new Bitmap(1, 1);
			// The single pixel is set explicitly so the fallback shows as white wherever it is
			// drawn.
			bmp.SetPixel(0, 0, Color.White);
			m_defaultImage = bmp;

			// common
			GetImageByKey(ref m_waterMark, "Skin", "Water_Mark");
			GetImageByKey(ref m_copyRight, "Skin", "CopyRight_Mark");

			// Menu
			GetImageByKey(ref m_btnDefault, "Skin", "Button_Default");
			GetImageByKey(ref m_btnHighlighted, "Skin", "Button_Highlighted");
			GetImageByKey(ref m_btnActive, "Skin", "Button_Active");
			GetImageByKey(ref m_btnPaused, "Skin", "Button_Paused");
			GetImageByKey(ref m_btnUnPause, "Skin", "Button_UnPause");
			GetImageByKey(ref m_btnRecord, "Skin", "Button_Record");
			GetImageByKey(ref m_btnStop, "Skin", "Button_Stop");
			GetImageByKey(ref m_btnPlay, "Skin", "Button_Play");
			GetImageByKey(ref m_btnUpload, "Skin", "Button_Upload");
			GetImageByKey(ref m_btnBigDefault, "Skin", "Button_Big_Default");
			GetImageByKey(ref m_btnBigHighlighted, "Skin", "Button_Big_Highlighted");

			// Ribbon
			GetImageByKey(ref m_btnRibbonDefault, "Skin", "Ribbon_Default");
			GetImageByKey(ref m_btnRibbonDepressed, "Skin", "Ribbon_Depressed");
			GetImageByKey(ref m_btnRibbonHiddenDefault, "Skin", "Ribbon_Hidden_Default");
			GetImageByKey(ref m_btnRibbonHiddenDepressed, "Skin", "Ribbon_Hidden_Depressed");
			GetImageByKey(ref m_btnClear, "Skin", "Button_Clear");
			GetImageByKey(ref m_EraserBlack, "Skin", "Button_EraserBlack");
			GetImageByKey(ref m_EraserIcon, "Skin", "Button_EraserIcon");
			GetImageByKey(ref m_ImageAdd, "Skin", "Button_ImageAdd");
			GetImageByKey(ref m_MenuText, "Skin", "Button_MenuText");
			GetImageByKey(ref m_Undo, "Skin", "Button_Undo");
			GetImageByKey(ref m_btnColorPen1, "Skin", "Color_Pen1");
			GetImageByKey(ref m_btnColorPen2, "Skin", "Color_Pen2");
			GetImageByKey(ref m_btnColorPen3, "Skin", "Color_Pen3");
			GetImageByKey(ref m_btnColorPen4, "Skin", "Color_Pen4");
			GetImageByKey(ref m_btnColorPen5, "Skin", "Color_Pen5");
			GetImageByKey(ref m_btnColorPen6, "Skin", "Color_Pen6");
			GetImageByKey(ref m_btnColorPen7, "Skin", "Color_Pen7");
			GetImageByKey(ref m_btnColorUnSelect, "Skin", "Color_UnSelect");
			GetImageByKey(ref m_btnColorArrow0, "Skin", "Color_Arrow0");
			GetImageByKey(ref m_btnColorArrow1, "Skin", "Color_Arrow1");
			GetImageByKey(ref m_btnColorArrow2, "Skin", "Color_Arrow2");
			GetImageByKey(ref m_btnColorArrow3, "Skin", "Color_Arrow3");
			GetImageByKey(ref m_btnColorArrow4, "Skin", "Color_Arrow4");
			GetImageByKey(ref m_btnColorArrow5, "Skin", "Color_Arrow5");
			GetImageByKey(ref m_btnColorArrow6, "Skin", "Color_Arrow6");
			GetImageByKey(ref m_btnColorArrow7, "Skin", "Color_Arrow7");

			// Ribbon_Vertical
			GetImageByKey(ref m_ImgSwitchPanel, "Skin", "Switch_panel");
			GetImageByKey(ref m_ImgSwitchPage1, "Skin", "Switch_Page1");
			GetImageByKey(ref m_ImgSwitchPage2, "Skin", "Switch_Page2");
			GetImageByKey(ref m_ImgSwitchPage3, "Skin", "Switch_Page3");
			GetImageByKey(ref m_ImgSwitchPage4, "Skin", "Switch_Page4");
			GetImageByKey(ref m_ImgSwitchPage5, "Skin", "Switch_Page5");
			GetImageByKey(ref m_ImgSwitchPage6, "Skin", "Switch_Page6");
			GetImageByKey(ref m_ImgSwitchPage7, "Skin", "Switch_Page7");
			GetImageByKey(ref m_ImgSwitchPage8, "Skin", "Switch_Page8");
			GetImageByKey(ref m_ImgSwitchPage9, "Skin", "Switch_Page9");
			GetImageByKey(ref m_ImgSwitch_PageNo1, "Skin", "Switch_PageNo1");
			GetImageByKey(ref m_ImgSwitch_PageNo2, "Skin", "Switch_PageNo2");
			GetImageByKey(ref m_ImgSwitch_PageNo3, "Skin", "Switch_PageNo3");
			GetImageByKey(ref m_ImgSwitch_PageNo4, "Skin", "Switch_PageNo4");
			GetImageByKey(ref m_ImgSwitch_PageNo5, "Skin", "Switch_PageNo5");
			GetImageByKey(ref m_ImgSwitch_PageNo6, "Skin", "Switch_PageNo6");
			GetImageByKey(ref m_ImgSwitch_PageNo7, "Skin", "Switch_PageNo7");
			GetImageByKey(ref m_ImgSwitch_PageNo8, "Skin", "Switch_PageNo8");
			GetImageByKey(ref m_ImgSwitch_PageNo9, "Skin", "Switch_PageNo9");
			GetImageByKey(ref m_btnSwitchPage1, "Skin", "Switch_Page1_Button");
			GetImageByKey(ref m_btnSwitchPage2, "Skin", "Switch_Page2_Button");
			GetImageByKey(ref m_btnSwitchPage3, "Skin", "Switch_Page3_Button");
			GetImageByKey(ref m_btnSwitchPage4, "Skin", "Switch_Page4_Button");
			GetImageByKey(ref m_btnSwitchPage5, "Skin", "Switch_Page5_Button");
			GetImageByKey(ref m_btnSwitchPage6, "Skin", "Switch_Page6_Button");
			GetImageByKey(ref m_btnSwitchPage7, "Skin", "Switch_Page7_Button");
			GetImageByKey(ref m_btnSwitchPage8, "Skin", "Switch_Page8_Button");
			GetImageByKey(ref m_btnSwitchPage9, "Skin", "Switch_Page9_Button");

			// Menu_Background
			GetImageByKey(ref m_ImgMenuBackground, "Skin", "Menu_Background");
			GetImageByKey(ref m_ImgMenuNew, "Skin", "Menu_New");
			GetImageByKey(ref m_ImgMenuOpen, "Skin", "Menu_Open");
			GetImageByKey(ref m_ImgMenuExportVideo, "Skin", "Menu_Export_Video");			
			GetImageByKey(ref m_ImgMenuExit, "Skin", "Menu_Exit");
			GetImageByKey(ref m_ImgMenuAbout, "Skin", "Menu_About");
			GetImageByKey(ref m_ImageMenuHelp, "Skin", "Menu_Help");

			// Menu_Dialogs
			GetImageByKey(ref m_ImgDlgSigninCancel, "Skin", "Dlg_Signin_Cancel");
			GetImageByKey(ref m_ImgDlgMessageBox, "Skin", "Dlg_MessageBox");
			GetImageByKey(ref m_ImgDlgAboutBackground, "Skin", "Dlg_About_Background");
			GetImageByKey(ref m_ImgDlgExportVideoBackground, "Skin", "Dlg_Export_Video_Background");
			GetImageByKey(ref m_ImgDlgHelpBackground, "Skin", "Dlg_Help_Background");
			GetImageByKey(ref m_ImgDlgClose, "Skin", "Dlg_Close");
			GetImageByKey(ref m_btnInsertOk, "Skin", "Insert_Ok");
			GetImageByKey(ref m_btnInsertCancel, "Skin", "Insert_Cancel");
		}
		#endregion

		/// <summary>
		/// Using specified section and key to load new image from specified path
		/// </summary>
		private void GetImageByKey(ref Image argimg, string section, string key)
		{
			// Only a null field is loaded, so a field that already holds an image is left as it is
			// and its key is not read. Every field starts null and the constructor passes each one
			// once, so each is loaded once.
			if(argimg == null)
			{
				// The value stored under section and key is used directly as a file path, and a
				// relative path resolves against the working directory.
				string path = ReadStringValue(section, key);

				// File.Exists returns false rather than throwing for a null, empty, invalid or
				// inaccessible path, so all of those fall back to the default image.
				if(File.Exists(path))
				{
					// Image.FromFile throws if the file exists but is not a readable image, and
					// the returned Image keeps the file open until it is disposed.
					argimg = Image.FromFile(path);
				}
				else
				{
					// Every field that falls back references this same 1x1 object, so disposing
					// one such image disposes them all.
					argimg = m_defaultImage;
				}
			}
		}
	}
}
