/*
 * Base dialog for entering one record: a header label, Save and Cancel buttons, and two group
 * boxes that act as separators; subclasses place these controls and add their own fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class frmDataEntry : Form
    {
        protected Label lblHeader;
        /// <summary>
        /// Save has no handler in this base form, so each subclass wires its own Click event.
        /// </summary>
        protected Button btnSave;
        protected Button btnCancel;
        protected GroupBox groupBox1;
        protected GroupBox groupBox2;
        /// <summary>
        /// Subclasses set this to true once a save succeeds.
        /// </summary>
        protected bool isClosing;

        public frmDataEntry()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.SuspendLayout();
            this.lblHeader.BackColor = Color.White;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(65, 23);
            this.btnSave.Text = "Save";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(65, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.groupBox1.Location = new Point(-5, 48);
            this.Controls.AddRange(new Control[] { this.btnSave, this.btnCancel, this.groupBox2, this.lblHeader, this.groupBox1 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
