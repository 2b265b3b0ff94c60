/*
 * Restores a ZIP backup chosen by the user into the dataset folder and the application data
 * folder. The constructor fills the controls from the saved restore choices and current paths, the
 * browse handlers update them, and the Restore button passes them to RestoreBackup. RestoreBackup
 * opens the archive into the shared static zipFile, extracts its backup.ini index, and calls
 * ExtractFile for each file that index lists under its Data and Local sections. ExtractFile works
 * only while RestoreBackup holds the archive open. After a successful restore the choices are
 * saved back, so the next opening of the form shows them again.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace ALROREN.Shared
{
   public class RestoreForm : DevExpress.XtraEditors.XtraForm
   {
      #region Private Members
      /// <summary>
      /// Shared by RestoreBackup and ExtractFile; it holds an open archive only inside
      /// RestoreBackup's try block and is set back to null in its finally.
      /// </summary>
      private static ZipFile zipFile = null;
      private System.ComponentModel.IContainer components = null;
      private DevExpress.XtraEditors.LabelControl labelControl1;
      private DevExpress.XtraEditors.GroupControl gcDataFiles;
      private DevExpress.XtraEditors.LabelControl labelControl2;
      private DevExpress.XtraEditors.GroupControl gcProgramSettings;
      private DevExpress.XtraEditors.ButtonEdit beSettingsLocation;
      private DevExpress.XtraEditors.LabelControl labelControl3;
      private DevExpress.XtraEditors.SimpleButton btnHelp;
      private DevExpress.XtraEditors.SimpleButton btnCancel;
      private DevExpress.XtraEditors.SimpleButton btnRestore;
      private FolderBrowserDialog folderBrowserDialog;
      private OpenFileDialog openFileDialog;
      #endregion

      #region Public Members
      public DevExpress.XtraEditors.CheckEdit ceRestoreSettings;
      public DevExpress.XtraEditors.ButtonEdit beBackupName;
      public DevExpress.XtraEditors.ButtonEdit beDataLocation;
      public DevExpress.XtraEditors.CheckEdit ceRestoreData;
      #endregion

      #region Constructors
      public RestoreForm()
      {
         InitializeComponent();
         //
         DevExHelper.CheckDialogFormProperties(this);

         //
         beBackupName.Text = BackupRestoreSettings.RestoreName;
         ceRestoreData.Checked = BackupRestoreSettings.RestoreData;
         ceRestoreSettings.Checked = BackupRestoreSettings.RestoreLocal;
         //
         beDataLocation.Text = Global.CurrentDataset;
         // The settings folder cannot be changed here: this editor is disabled in
         // InitializeComponent, and settings are always extracted to Global.AppDataPath.
         beSettingsLocation.Text = Global.AppDataPath;
      }
      #endregion

      #region Event Handlers
      private void beDataLocationButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
      {
         // The browser starts at the folder already typed; the text changes only when the user
         // confirms with OK.
         folderBrowserDialog.SelectedPath = beDataLocation.Text;
         //
         if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
         {
            beDataLocation.Text = folderBrowserDialog.SelectedPath;
         }
      }

      private void beBackupNameButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
      {
         openFileDialog.FileName = beBackupName.Text;
         openFileDialog.Filter = "ZIP Files (*.zip)|*.zip";
         //
         if (openFileDialog.ShowDialog() == DialogResult.OK)
         {
            beBackupName.Text = openFileDialog.FileName;
         }
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// Copies the first archive entry whose file name equals fileName into targetDir, ignoring
      /// any folder path stored inside the archive, overwrites any file of that name, and gives it
      /// the entry's timestamp. If no entry matches, nothing is written and no error is raised.
      /// Needs zipFile to be open.
      /// </summary>
      private static void ExtractFile(string fileName, string targetDir)
      {
         // Names ending in csl are never extracted, whichever section lists them.
         if (fileName.EndsWith("csl"))
         {
            return;
         }
         //
         foreach (ZipEntry zipEntry in zipFile)
         {
            if (System.IO.Path.GetFileName(zipEntry.Name) == fileName)
            {
               string filePathName = System.IO.Path.Combine(targetDir, fileName);
               LogHelper.LogInfo("Restoring " + filePathName);
               //
               System.IO.Stream Zis = zipFile.GetInputStream(zipEntry);
               //
               var FS = System.IO.File.Create(filePathName);
               StreamUtils.Copy(Zis, FS, new byte[4096]);
               FS.Close();
               //
               System.IO.File.SetLastWriteTime(filePathName, zipEntry.DateTime);
               //
               break;
            }
         }
      }

      /// <summary>
      /// The index backup.ini lists Count names under keys 0 to Count-1 in its Data section,
      /// extracted to dataLocation, and in its Local section, extracted to Global.AppDataPath. For
      /// example, Data Count=3 extracts the names under keys 0, 1 and 2.
      /// </summary>
      private static void RestoreBackup(string backupName, string dataLocation, Boolean restoreData, Boolean restoreSettings)
      {
         // Called before the archive is opened or any file is written.
         DatabaseUtils.FreeConnection();
         //
         string backupFile = System.IO.Path.Combine(Global.AppDataPath, "backup.ini");
         //
         if (System.IO.File.Exists(backupFile))
         {
            // Removing an earlier backup.ini keeps a leftover copy from being read as this
            // archive's index.
            System.IO.File.Delete(backupFile);
         }
         //
         zipFile = new ZipFile(backupName);
         try
         {
         //
         ExtractFile("backup.ini", Global.AppDataPath);
         IniFile ini = new IniFile(backupFile);
         //
         int theCount = ini.GetValue("Data", "Count", 0);
         if (restoreData && (theCount > 0))
         {
            Boolean restore = true;
            //
            if (System.IO.File.Exists(System.IO.Path.Combine(dataLocation, ini.GetValue("Data", "0", ""))))
            {
               restore = CAMessageBox.DisplayConfirm("There appears to be data files in the dataset folder you have selected.\nAre you sure you want to overwrite these files?");
            }
            //
            if (restore)
            {
               for (int i = 0; i < theCount; i++)
               {
                  ExtractFile(ini.GetValue("Data", i.ToString(), ""), dataLocation);
               }
            }
         }
         //
         theCount = ini.GetValue("Local", "Count", 0);
         if (restoreSettings && (theCount > 0))
         {
            for (int i = 0; i < theCount; i++)
            {
               ExtractFile(ini.GetValue("Local", i.ToString(), ""), Global.AppDataPath);
            }
         }
         //
         System.IO.File.Delete(backupFile);
         }
         finally
         {
            // Closing in finally releases the archive even when extraction throws.
            zipFile.Close();
            zipFile = null;
         }
      }
      #endregion

      #region Event Handlers
      private void btnRestoreClick(object sender, EventArgs e)
      {
         // Stays false if any step throws, so the dialog stays open after the error message.
         Boolean success = false;
         //
         MessageForm.ShowMessage("Restoring backup file...");
         //
         Cursor = Cursors.WaitCursor;
         //
         try
         {
            if (ceRestoreData.Checked || ceRestoreSettings.Checked)
            {
               // RestoreBackup runs only when at least one part is chosen.
               RestoreBackup(beBackupName.Text, beDataLocation.Text, ceRestoreData.Checked, ceRestoreSettings.Checked);
            }
            if (ceRestoreSettings.Checked)
            {
               // Reads the settings again so the files just extracted into the application data
               // folder are loaded into Global.
               Global.ReadSettings();
            }
            success = true;
         }
         catch (Exception ex)
         {
            CAMessageBox.DisplayError("Unable to complete backup restore\n" + ex.Message);
         }
         //
         Cursor = Cursors.Default;
         MessageForm.CloseMessage();

         if (success)
         {
            CAMessageBox.DisplayMessage("Backup successfully restored!");
            //
            BackupRestoreSettings.RestoreName = beBackupName.Text;
            BackupRestoreSettings.RestoreData = ceRestoreData.Checked;
            BackupRestoreSettings.RestoreLocal = ceRestoreSettings.Checked;
            //
            DialogResult = DialogResult.OK;
            Close();
         }
      }

      private void btnHelpClick(object sender, EventArgs e)
      {
         Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "310");
      }
      #endregion

      #region Designer
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         beBackupName = new DevExpress.XtraEditors.ButtonEdit();
         labelControl1 = new DevExpress.XtraEditors.LabelControl();
         gcDataFiles = new DevExpress.XtraEditors.GroupControl();
         beDataLocation = new DevExpress.XtraEditors.ButtonEdit();
         labelControl2 = new DevExpress.XtraEditors.LabelControl();
         ceRestoreData = new DevExpress.XtraEditors.CheckEdit();
         gcProgramSettings = new DevExpress.XtraEditors.GroupControl();
         beSettingsLocation = new DevExpress.XtraEditors.ButtonEdit();
         labelControl3 = new DevExpress.XtraEditors.LabelControl();
         ceRestoreSettings = new DevExpress.XtraEditors.CheckEdit();
         btnHelp = new DevExpress.XtraEditors.SimpleButton();
         btnCancel = new DevExpress.XtraEditors.SimpleButton();
         btnRestore = new DevExpress.XtraEditors.SimpleButton();
         folderBrowserDialog = new FolderBrowserDialog();
         openFileDialog = new OpenFileDialog();
         ((System.ComponentModel.ISupportInitialize)(beBackupName.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(gcDataFiles)).BeginInit();
         gcDataFiles.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(beDataLocation.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(ceRestoreData.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(gcProgramSettings)).BeginInit();
         gcProgramSettings.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(beSettingsLocation.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(ceRestoreSettings.Properties)).BeginInit();
         SuspendLayout();
         //
         // beBackupName
         //
         beBackupName.Location = new System.Drawing.Point(12, 31);
         beBackupName.Name = "beBackupName";
         beBackupName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
         beBackupName.Size = new System.Drawing.Size(468, 20);
         beBackupName.TabIndex = 1;
         beBackupName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beBackupNameButtonClick);
         //
         // labelControl1
         //
         labelControl1.Location = new System.Drawing.Point(12, 12);
         labelControl1.Name = "labelControl1";
         labelControl1.Size = new System.Drawing.Size(149, 13);
         labelControl1.TabIndex = 0;
         labelControl1.Text = "Name of backup file to restore:";
         //
         // gcDataFiles
         //
         gcDataFiles.Controls.Add(beDataLocation);
         gcDataFiles.Controls.Add(labelControl2);
         gcDataFiles.Controls.Add(ceRestoreData);
         gcDataFiles.Location = new System.Drawing.Point(8, 61);
         gcDataFiles.Name = "gcDataFiles";
         gcDataFiles.Size = new System.Drawing.Size(472, 94);
         gcDataFiles.TabIndex = 2;
         gcDataFiles.Text = "Data Files";
         //
         // beDataLocation
         //
         beDataLocation.Location = new System.Drawing.Point(8, 67);
         beDataLocation.Name = "beDataLocation";
         beDataLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
         beDataLocation.Size = new System.Drawing.Size(459, 20);
         beDataLocation.TabIndex = 2;
         beDataLocation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beDataLocationButtonClick);
         //
         // labelControl2
         //
         labelControl2.Location = new System.Drawing.Point(8, 51);
         labelControl2.Name = "labelControl2";
         labelControl2.Size = new System.Drawing.Size(56, 13);
         labelControl2.TabIndex = 1;
         labelControl2.Text = "To location:";
         //
         // ceRestoreData
         //
         ceRestoreData.Location = new System.Drawing.Point(8, 27);
         ceRestoreData.Name = "ceRestoreData";
         ceRestoreData.Properties.Caption = "Restore data files";
         ceRestoreData.Size = new System.Drawing.Size(286, 19);
         ceRestoreData.TabIndex = 0;
         //
         // gcProgramSettings
         //
         gcProgramSettings.Controls.Add(beSettingsLocation);
         gcProgramSettings.Controls.Add(labelControl3);
         gcProgramSettings.Controls.Add(ceRestoreSettings);
         gcProgramSettings.Location = new System.Drawing.Point(8, 172);
         gcProgramSettings.Name = "gcProgramSettings";
         gcProgramSettings.Size = new System.Drawing.Size(472, 94);
         gcProgramSettings.TabIndex = 3;
         gcProgramSettings.Text = "Program Settings";
         //
         // beSettingsLocation
         //
         beSettingsLocation.Enabled = false;
         beSettingsLocation.Location = new System.Drawing.Point(8, 67);
         beSettingsLocation.Name = "beSettingsLocation";
         beSettingsLocation.Size = new System.Drawing.Size(459, 20);
         beSettingsLocation.TabIndex = 2;
         //
         // labelControl3
         //
         labelControl3.Location = new System.Drawing.Point(8, 51);
         labelControl3.Name = "labelControl3";
         labelControl3.Size = new System.Drawing.Size(56, 13);
         labelControl3.TabIndex = 1;
         labelControl3.Text = "To location:";
         //
         // ceRestoreSettings
         //
         ceRestoreSettings.Location = new System.Drawing.Point(8, 27);
         ceRestoreSettings.Name = "ceRestoreSettings";
         ceRestoreSettings.Properties.Caption = "Restore program settings";
         ceRestoreSettings.Size = new System.Drawing.Size(325, 19);
         ceRestoreSettings.TabIndex = 0;
         //
         // btnHelp
         //
         btnHelp.Location = new System.Drawing.Point(290, 291);
         btnHelp.Name = "btnHelp";
         btnHelp.Size = new System.Drawing.Size(75, 23);
         btnHelp.TabIndex = 6;
         btnHelp.Text = "Help";
         btnHelp.Click += new EventHandler(btnHelpClick);
         //
         // btnCancel
         //
         btnCancel.DialogResult = DialogResult.Cancel;
         btnCancel.Location = new System.Drawing.Point(209, 291);
         btnCancel.Name = "btnCancel";
         btnCancel.Size = new System.Drawing.Size(75, 23);
         btnCancel.TabIndex = 5;
         btnCancel.Text = "Cancel";
         //
         // btnRestore
         //
         btnRestore.Location = new System.Drawing.Point(128, 291);
         btnRestore.Name = "btnRestore";
         btnRestore.Size = new System.Drawing.Size(75, 23);
         btnRestore.TabIndex = 4;
         btnRestore.Text = "Restore";
         btnRestore.Click += new EventHandler(btnRestoreClick);
         //
         // openFileDialog
         //
         openFileDialog.FileName = "openFileDialog1";
         //
         // RestoreForm
         //
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new System.Drawing.Size(492, 326);
         Controls.Add(btnHelp);
         Controls.Add(btnCancel);
         Controls.Add(btnRestore);
         Controls.Add(gcProgramSettings);
         Controls.Add(gcDataFiles);
         Controls.Add(labelControl1);
         Controls.Add(beBackupName);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "RestoreForm";
         StartPosition = FormStartPosition.CenterScreen;
         Text = "Restore Dataset";
         ((System.ComponentModel.ISupportInitialize)(beBackupName.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(gcDataFiles)).EndInit();
         gcDataFiles.ResumeLayout(false);
         gcDataFiles.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(beDataLocation.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(ceRestoreData.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(gcProgramSettings)).EndInit();
         gcProgramSettings.ResumeLayout(false);
         gcProgramSettings.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(beSettingsLocation.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(ceRestoreSettings.Properties)).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }
      #endregion

   }
}
