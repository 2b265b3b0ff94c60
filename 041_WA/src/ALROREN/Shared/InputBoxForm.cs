/*
 * Shows a small modal dialog with a prompt and one text field, and returns what the user typed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ALROREN.Shared;
using DevExpress.XtraEditors;

namespace ALROREN.Shared {
  public class InputBoxForm : XtraForm {
    IContainer components;
    SimpleButton button1;
    SimpleButton button2;
    LabelControl label1;
    private TextEdit textBox1;

    InputBoxForm() {
      InitializeComponent();
      DevExHelper.CheckDialogFormProperties(this);
    }

    public static string InputBox(string title, string text) {
      var ibox = new InputBoxForm
      {
        Text = title
      };
      ibox.label1.Text = text;
      var frm = ibox;
      // The text comes back only when OK closes the dialog; Cancel, Escape or closing the window
      // gives an empty string, which looks the same as OK on an empty field.
      return (frm.ShowDialog() == DialogResult.OK) ? frm.textBox1.Text : "";
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    void InitializeComponent() {
      this.label1 = new DevExpress.XtraEditors.LabelControl();
      this.textBox1 = new DevExpress.XtraEditors.TextEdit();
      this.button1 = new DevExpress.XtraEditors.SimpleButton();
      this.button2 = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(6, 20);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(28, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "label1";
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(9, 37);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(267, 20);
      this.textBox1.TabIndex = 1;
      // 
      // button1
      // 
      this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button1.Location = new System.Drawing.Point(64, 72);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 2;
      this.button1.Text = "OK";
      // 
      // button2
      // 
      this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button2.Location = new System.Drawing.Point(145, 72);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(75, 23);
      this.button2.TabIndex = 3;
      this.button2.Text = "Cancel";
      // 
      // InputBoxForm
      // 
      this.AcceptButton = this.button1;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button2;
      this.ClientSize = new System.Drawing.Size(284, 107);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label1);
      this.Name = "InputBoxForm";
      this.Text = "InputBoxForm";
      ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
