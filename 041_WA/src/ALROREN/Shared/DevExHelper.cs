/*
 * Static helpers for DevExpress WinForms controls: spell checking with a dictionary chosen by
 * culture, syncing a FilterControl with DataTable column metadata, filling lookups and combo
 * boxes, fixing dialog form settings, auto-capitalising typed text, and saving and restoring
 * window bounds. The window-position pair shares one layout under HKEY_CURRENT_USER: a subkey
 * regSubKey\form.Name holding Left, Top, Width, Height and WindowState values, written by
 * SaveWindowPos and read back by RestoreWindowPos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraSpellChecker;

namespace ALROREN.Shared {
    static class DevExHelper {
        /// <summary>
        /// Builds an OpenOffice-format dictionary from the .dic word list and the .aff affix file
        /// and registers it with the spell checker.
        /// </summary>
        private static void InitializeSpellChecker(SpellChecker spellChecker) {
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;
            var oooDictionary = new SpellCheckerOpenOfficeDictionary();

            // Only these four English cultures are used as they are; any other culture, for
            // example fr-FR, falls back to en-US.
            if (!cultureInfo.Name.Equals("en-US") &&
                !cultureInfo.Name.Equals("en-ALROREN") &&
                !cultureInfo.Name.Equals("en-GB") &&
                !cultureInfo.Name.Equals("en-AU")) {
                    cultureInfo = new CultureInfo("en-US");
            }

            // For example en-GB becomes en_GB, so the files are Dictionaries\en_GB.dic and
            // Dictionaries\en_GB.aff under Global.ProgramPath.
            var cultureFile = cultureInfo.Name.Replace('-', '_');
            oooDictionary.DictionaryPath = Path.Combine(Global.ProgramPath, @"Dictionaries\" + cultureFile +  ".dic");
            oooDictionary.GrammarPath = Path.Combine(Global.ProgramPath, @"Dictionaries\" + cultureFile + ".aff");            
            oooDictionary.Culture = cultureInfo;
            spellChecker.Dictionaries.Add(oooDictionary);            
        }

        /// <summary>
        /// Does nothing when the memo has no value; any failure while loading the dictionary or
        /// checking is shown to the user and then rethrown, so the caller still sees it.
        /// </summary>
        public static void SpellCheck(MemoEdit me, SpellChecker sc) {
            if (me.EditValue != null) {
                try {
                    InitializeSpellChecker(sc);
                    sc.Check(me);
                }
                catch(Exception e) {
                    CAMessageBox.DisplayError("There is a problem with the spell checker.\n" + e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Walks the table's columns, skips those the filter control does not know, and either
        /// removes the matching filter column or gives it the DataColumn caption.
        /// </summary>
        public static void UpdateFilterControl(FilterControl filterControl, DataTable dt) { 
            foreach (DataColumn column in dt.Columns) {
                FilterColumn filterColumn = filterControl.FilterColumns[column.ColumnName];
                if (filterColumn == null) continue;

                // Every matched column must carry a boolean "Hidden" extended property; if the
                // entry is missing, unboxing null throws.
                if ((bool)column.ExtendedProperties["Hidden"]) {
                    // Removing here is allowed because the loop enumerates dt.Columns, not
                    // FilterColumns.
                    filterControl.FilterColumns.Remove(filterColumn);
                    continue;
                }
                
                filterColumn.SetColumnCaption(column.Caption);
            }
        }

        /// <summary>
        /// Binds the lookup to the first table of ds and shows only the display column, without a
        /// header and with empty text for null.
        /// </summary>
        public static void ConfigureLookup(RepositoryItemLookUpEdit lu, DataSet ds, string display, string value) {
            lu.DisplayMember = display;
            lu.ValueMember = value;
            lu.DataSource = ds.Tables[0];
            lu.Columns.Add(new LookUpColumnInfo(display));
            lu.ShowHeader = false;
            lu.NullValuePrompt = "";
            lu.NullText = "";
			lu.ThrowExceptionOnInvalidLookUpEditValueType = true;
        }

        /// <summary>
        /// Only controls placed directly on the form are checked, so a LayoutControl nested inside
        /// another container keeps its customization setting.
        /// </summary>
        public static void CheckDialogFormProperties(Form form) {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MaximizeBox = false;
            form.MinimizeBox = false;

            foreach (Control control in form.Controls) {
                var control1 = control as LayoutControl;
                if (control1 != null) {
                    control1.AllowCustomization = false;
                }
            }
        }

				/// <summary>
				/// Replaces any existing items with the list.
				/// </summary>
				public static void FillComboBoxFromList(RepositoryItemComboBox ri, List<string> list) {
					ri.Items.Clear();
					ri.Items.AddRange(list);
					ri.ValidateOnEnterKey = true;
				}

				public static void FillComboBoxFromList(RepositoryItemComboBox ri, string key) {
					List<string> list = Global.SelectionListFromKey(key);
					FillComboBoxFromList(ri, list);
				}

				/// <summary>
				/// Appends the combo's items to the keyed list; entries already there are not
				/// repeated, and the existing order is kept.
				/// </summary>
				public static void FillListFromComboBox(RepositoryItemComboBox ri, string key) {
					List<string> list = Global.SelectionListFromKey(key);
					FillListFromComboBox(ri, list);
				}

        public static void FillListFromComboBox(RepositoryItemComboBox ri, List<string> list) {
            foreach (string value in ri.Items) {
                if (list.Contains(value) == false) {
                    list.Add(value);
                }
            }
        }

		/// <summary>
		/// Meant as a TextEdit KeyPress handler. The key is upper-cased when the box is empty, when
		/// the caret follows a space (typing "s" into "john |" gives "S"), or when all text is
		/// selected, so the keystroke replaces it.
		/// </summary>
		public static void AutoCapsKeyPress(object sender, KeyPressEventArgs e) {
            var te = sender as TextEdit;
            if (te == null) return;
            if (string.IsNullOrEmpty(te.Text) || (te.SelectionStart != 0 && te.Text[te.SelectionStart-1] == ' ') || te.SelectionLength == te.Text.Length) {
                e.KeyChar = Char.ToUpper(e.KeyChar);                
            }
		}

        public static Form MainForm { get; set; }

        /// <summary>
        /// When the form is minimized or maximized, RestoreBounds supplies its normal-state bounds,
        /// so a later restore does not reopen it at full-screen size.
        /// </summary>
        private static void SaveWindowPos(Form form, string regSubKey, string name) {
            var path = Path.Combine(regSubKey, name);
            var keyReg = Registry.CurrentUser.CreateSubKey(path);
            if (keyReg != null) {
                if (form.WindowState == FormWindowState.Normal) {
                    keyReg.SetValue("Left", form.Left);
                    keyReg.SetValue("Top", form.Top);
                    keyReg.SetValue("Width", form.Width);
                    keyReg.SetValue("Height", form.Height);
                }
                else {
                    keyReg.SetValue("Left", form.RestoreBounds.Left);
                    keyReg.SetValue("Top", form.RestoreBounds.Top);
                    keyReg.SetValue("Width", form.RestoreBounds.Width);
                    keyReg.SetValue("Height", form.RestoreBounds.Height);
                }

                // Stored as the enum name, for example "Maximized", so RestoreWindowPos can parse
                // it back with Enum.Parse.
                keyReg.SetValue("WindowState", form.WindowState.ToString());
                keyReg.Close();
            }
            else {
                LogHelper.LogInfo("Unable to write to " + path);
            }
        }
        
        public static void SaveWindowPos(Form form, string regSubKey) {
            SaveWindowPos(form, regSubKey, form.Name);
        }

        /// <summary>
        /// The parameter order (name, regSubKey) is the reverse of the private SaveWindowPos; the
        /// public overloads pass form.Name in the right slot. Any missing value falls back to the
        /// form's current value.
        /// </summary>
        private static void RestoreWindowPos(Form form, string name, string regSubKey) {
            var path = Path.Combine(regSubKey, name);
            var keyReg = Registry.CurrentUser.OpenSubKey(path);
            if (keyReg!= null) {
                // Manual start position makes the form use the restored Left and Top instead of
                // centering itself; this takes effect only if it is set before the form is first
                // shown.
                form.StartPosition = FormStartPosition.Manual;
                form.Left = (int)keyReg.GetValue("Left", form.Left);
                form.Top = (int)keyReg.GetValue("Top", form.Top);
                form.Width = (int)keyReg.GetValue("Width", form.Width);
                form.Height = (int)keyReg.GetValue("Height", form.Height);
                form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), (string)keyReg.GetValue("WindowState", form.WindowState.ToString()));
                keyReg.Close();
            }
            else {
                LogHelper.LogInfo("Unable to read from " + path);
            }            
        }

        public static void RestoreWindowPos(Form form, string regName) {
            RestoreWindowPos(form, form.Name, regName);
        }
    }
}
