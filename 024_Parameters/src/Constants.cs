/*
 * Collects fixed strings for configuration lookup: the INI file name that Config joins to its
 * assembly's directory, section names, keys inside those sections, and skin entry names. The
 * string value, not the constant's name, is the text passed on, so renaming a constant is harmless
 * while changing a value redirects code to a different entry. Being const, the values are copied
 * into referencing assemblies at build time, so those need rebuilding after an edit.
 */
using System.IO;

namespace Parameters
{
    /// <summary>
    /// Only const fields live here, reached through the type name, as Config does with
    /// Constants.CONFIG_FILE_NAME.
    /// </summary>
    public class Constants
    {
        // ------------------- 基本配置 -----------------------------
        public const string CONFIG_FILE_NAME = "Config.ini";

        #region 皮肤属性

        // ----------------------------------------------------------------
        // 皮肤文件名
        // ----------------------------------------------------------------
        #region Config define SKIN File Name
        public const string SKIN_Water_Mark = "Water_Mark";//水印
        public const string SKIN_CopyRight_Mark = "CopyRight_Mark";//版权
        //button
        public const string SKIN_Button_Default = "Button_Default";
        public const string SKIN_Button_Highlighted = "Button_Highlighted";
        public const string SKIN_Button_Active = "Button_Active";
        public const string SKIN_Button_Paused = "Button_Paused";
        public const string SKIN_Button_UnPause = "Button_UnPause";
        public const string SKIN_Button_Record = "Button_Record";
        public const string SKIN_Button_Stop = "Button_Stop";
        public const string SKIN_Button_Play = "Button_Play";
        public const string SKIN_Button_Upload = "Button_Upload";
        /// <summary>
        /// The Big variants repeat just the Default and Highlighted states; there is no Big form of
        /// Active, Paused, UnPause, Record, Stop, Play or Upload.
        /// </summary>
        public const string SKIN_Button_Big_Default = "Button_Big_Default";
        public const string SKIN_Button_Big_Highlighted = "Button_Big_Highlighted";
        //新增皮肤
        public const string SKIN_Button_Clear = "Button_Clear";          //清屏
        public const string SKIN_Button_EraserBlack = "Button_EraserBlack";  //橡皮擦光标
        public const string SKIN_Button_EraserIcon = "Button_EraserIcon";    //橡皮擦图标
        public const string SKIN_Button_ImageAdd = "Button_ImageAdd";        //图片添加
        public const string SKIN_Button_MenuText = "Button_MenuText";        //菜单文本
        public const string SKIN_Button_Undo = "Button_Undo";                //撤销
        /// <summary>
        /// Ribbon names form a two-by-two set: the plain and Hidden forms, each in a Default and a
        /// Depressed state.
        /// </summary>
        public const string SKIN_Ribbon_Default = "Ribbon_Default";
        public const string SKIN_Ribbon_Depressed = "Ribbon_Depressed";
        public const string SKIN_Ribbon_Hidden_Default = "Ribbon_Hidden_Default";
        public const string SKIN_Ribbon_Hidden_Depressed = "Ribbon_Hidden_Depressed";
        //color file
        public const string SKIN_Color_Pen1 = "Color_Pen1";
        public const string SKIN_Color_Pen2 = "Color_Pen2";
        public const string SKIN_Color_Pen3 = "Color_Pen3";
        public const string SKIN_Color_Pen4 = "Color_Pen4";
        public const string SKIN_Color_Pen5 = "Color_Pen5";
        public const string SKIN_Color_Pen6 = "Color_Pen6";
        public const string SKIN_Color_Pen7 = "Color_Pen7";
        public const string SKIN_Color_UnSelect = "Color_UnSelect";//not the color file
        //箭头选中颜色
        public const string SKIN_Color_Arrow0 = "Color_Arrow0";
        /// <summary>
        /// Arrow colors run from Arrow0 to Arrow7, eight entries counted from 0, whereas pens run
        /// from Pen1 to Pen7, so an index such as 3 names both Pen3 and Arrow3 but Arrow0 has no
        /// pen partner.
        /// </summary>
        public const string SKIN_Color_Arrow1 = "Color_Arrow1";
        public const string SKIN_Color_Arrow2 = "Color_Arrow2";
        public const string SKIN_Color_Arrow3 = "Color_Arrow3";
        public const string SKIN_Color_Arrow4 = "Color_Arrow4";
        public const string SKIN_Color_Arrow5 = "Color_Arrow5";
        public const string SKIN_Color_Arrow6 = "Color_Arrow6";
        public const string SKIN_Color_Arrow7 = "Color_Arrow7";
        //page file
        public const string SKIN_Switch_Panel = "Switch_panel";
        /// <summary>
        /// Switch_Page, Switch_PageNo and the Switch_Page..._Button names are three parallel
        /// families sharing the digits 1 to 9, so extending the range to a tenth page means adding
        /// a constant to each family.
        /// </summary>
        public const string SKIN_Switch_Page1 = "Switch_Page1";
        public const string SKIN_Switch_Page2 = "Switch_Page2";
        public const string SKIN_Switch_Page3 = "Switch_Page3";
        public const string SKIN_Switch_Page4 = "Switch_Page4";
        public const string SKIN_Switch_Page5 = "Switch_Page5";
        public const string SKIN_Switch_Page6 = "Switch_Page6";
        public const string SKIN_Switch_Page7 = "Switch_Page7";
        public const string SKIN_Switch_Page8 = "Switch_Page8";
        public const string SKIN_Switch_Page9 = "Switch_Page9";
        public const string SKIN_Switch_PageNo1 = "Switch_PageNo1";
        public const string SKIN_Switch_PageNo2 = "Switch_PageNo2";
        public const string SKIN_Switch_PageNo3 = "Switch_PageNo3";
        public const string SKIN_Switch_PageNo4 = "Switch_PageNo4";
        public const string SKIN_Switch_PageNo5 = "Switch_PageNo5";
        public const string SKIN_Switch_PageNo6 = "Switch_PageNo6";
        public const string SKIN_Switch_PageNo7 = "Switch_PageNo7";
        public const string SKIN_Switch_PageNo8 = "Switch_PageNo8";
        public const string SKIN_Switch_PageNo9 = "Switch_PageNo9";
        /// <summary>
        /// Each _Button value is the matching Switch_PageN value with _Button appended, so its
        /// digit must stay in step with the two lists above.
        /// </summary>
        public const string SKIN_Switch_Page1_Button = "Switch_Page1_Button";
        public const string SKIN_Switch_Page2_Button = "Switch_Page2_Button";
        public const string SKIN_Switch_Page3_Button = "Switch_Page3_Button";
        public const string SKIN_Switch_Page4_Button = "Switch_Page4_Button";
        public const string SKIN_Switch_Page5_Button = "Switch_Page5_Button";
        public const string SKIN_Switch_Page6_Button = "Switch_Page6_Button";
        public const string SKIN_Switch_Page7_Button = "Switch_Page7_Button";
        public const string SKIN_Switch_Page8_Button = "Switch_Page8_Button";
        public const string SKIN_Switch_Page9_Button = "Switch_Page9_Button";
        //菜单
        public const string SKIN_Menu_Background = "Menu_Background";
        public const string SKIN_Menu_New = "Menu_New";
        public const string SKIN_Menu_Open = "Menu_Open";
        public const string SKIN_Menu_Export_Video = "Menu_Export_Video";
        public const string SKIN_Menu_Exit = "Menu_Exit";
        public const string SKIN_Menu_About = "Menu_About";
        public const string SKIN_Menu_Help = "Menu_Help";
        /// <summary>
        /// Although grouped with the menu entries, this value carries the Dlg_ prefix used by the
        /// dialog names below.
        /// </summary>
        public const string SKIN_Dlg_Signin_Cancel = "Dlg_Signin_Cancel";
        //消息框皮肤
        public const string SKIN_Dlg_MessageBox = "Dlg_MessageBox";
        //显示关于皮肤
        public const string SKIN_Dlg_About_Background = "Dlg_About_Background";
        /// <summary>
        /// The value spells Export_Video with an underscore that the constant name lacks; callers
        /// get the value's spelling.
        /// </summary>
        public const string SKIN_Dlg_ExportVideo_Background = "Dlg_Export_Video_Background";
        //帮助皮肤
        public const string SKIN_Dlg_Help_Background = "Dlg_Help_Background";
        public const string SKIN_Dlg_Close = "Dlg_Close";
        //插入文件
        public const string SKIN_Insert_Ok = "Insert_Ok";
        public const string SKIN_Insert_Cancel = "Insert_Cancel";
        #endregion


        #endregion

        #region 基本属性
        // ----------------------------------------------------------------
        // 配置文件Key
        // ----------------------------------------------------------------
        public const string MAIN_CONFIG_KEY_SECTION_GENERAL_CONFIG = "GeneralConfig";
        /// <summary>
        /// Section names select which INI section a key is looked up in; the same key text under
        /// another section is a separate entry.
        /// </summary>
        public const string MAIN_CONFIG_KEY_SECTION_SKIN_CONFIG = "Skin";

        public const string CONFIG_TEMP_DIRECTORY = "TEMP_DIRECTORY";
        public const string CONFIG_TEMP_DATA_FILE = "TEMP_DATA_FILE";
        /// <summary>
        /// If these flags go through ConfigBase.ReadBooleanValue, their INI text must parse as true
        /// or false.
        /// </summary>
        public const string CONFIG_SOUND_FLAG = "SOUND_FLAG";
        public const string CONFIG_PLAY_HIDE_FLAG = "PLAY_HIDE_FLAG";
        
        //更新信息
        public const string CONFIG_UPDATE_REQUEST_HEADER = "UpdateRequestHead";
        public const string CONFIG_UPDATE_HOST = "UpdateHost";
        public const string CONFIG_UPDATE_URI = "UpdateUri";
        public const string CONFIG_UPDATE_CONTENTTYPE = "UpdateContentType";
        public const string CONFIG_UPDATE_METHOD = "UpdateMethod";
        public const string CONFIG_UPDATE_SCODE = "UpdateScode";
        public const string CONFIG_UPDATE_VERSION = "UpdateVersion";
        //关于我们
        public const string CONFIG_ABOUT_US_URL = "AboutUsUrl";
        //版权信息
        public const string CONFIG_COPYRIGHT_USERID = "UserID";
        /// <summary>
        /// Config.Write targets the same file, so values under keys like these can be stored back
        /// at run time as well as read.
        /// </summary>
        public const string CONFIG_COPYRIGHT_ACTIVECODE = "ActiveCode";
        //许可证  帮助
        public const string CONFIG_LICENSE_FILE = "LicenseFile";
        public const string CONFIG_HELP_FILE = "HelpFile";
        #endregion
    }
}
