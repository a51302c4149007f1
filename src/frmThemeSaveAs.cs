/*
 * Asks for a theme name in a small fixed dialog and returns the result through clsModule's static
 * fields, not a DialogResult. Callers read SaveAsContinue after the dialog closes: the constructor
 * resets it, and only an OK with a non-blank name sets it true, with the trimmed name in
 * SaveThemeAsName.
 */
namespace NorleNia.Themes
{
    using NorleNia.HelperClass;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the name to save a theme as. OK with a name sets clsModule.SaveThemeAsName and
    /// SaveAsContinue; Cancel, or closing the dialog, leaves SaveAsContinue false.
    /// </summary>
    public class frmThemeSaveAs : Form
    {
        private Label lblThemeName;
        private TextBox txtThemeName;
        private Button btnOK;
        private Button btnCancel;

        public frmThemeSaveAs()
        {
            clsModule.SaveAsContinue = false;
            InitializeComponent();
            // Runs after InitializeComponent because its English texts are the lookup keys; with
            // false, an unreadable translation file leaves the text as it is, silently.
            this.Text = clsHelper.getTranslation(this.Text, showMessageBox: false);
            lblThemeName.Text = clsHelper.getTranslation(lblThemeName.Text, showMessageBox: false);
            btnCancel.Text = clsHelper.getTranslation(btnCancel.Text, showMessageBox: false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank or all-space name keeps the dialog open and both fields unchanged.
                if (txtThemeName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(clsHelper.getTranslation("Please enter a name for the theme.", showMessageBox: false), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                clsModule.SaveThemeAsName = txtThemeName.Text.Trim();
                clsModule.SaveAsContinue = true;
                Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            clsModule.SaveAsContinue = false;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblThemeName = new System.Windows.Forms.Label();
            this.txtThemeName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblThemeName.AutoSize = true;
            this.lblThemeName.Location = new System.Drawing.Point(12, 15);
            this.lblThemeName.Name = "lblThemeName";
            this.lblThemeName.Text = "Theme Name";
            this.txtThemeName.Location = new System.Drawing.Point(100, 12);
            this.txtThemeName.Name = "txtThemeName";
            this.txtThemeName.Size = new System.Drawing.Size(200, 20);
            this.txtThemeName.TabIndex = 0;
            this.btnOK.Location = new System.Drawing.Point(144, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(225, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 79);
            this.Controls.Add(this.lblThemeName);
            this.Controls.Add(this.txtThemeName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmThemeSaveAs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Theme As";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
