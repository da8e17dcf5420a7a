/*
 * Base list window for browsing records: a header, a thin separator and a details ListView that
 * fills the rest, with whole-row, single selection; subclasses add the columns and load the rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class frmManageRecord : Form
    {
        /// <summary>
        /// Dialogs call a handler of this type after a save so that the list behind them reloads;
        /// RefreshData in the list windows has this signature.
        /// </summary>
        public delegate void MsgHandler(string msg);

        protected static frmManageRecord thisform;
        protected Label lblHeader;
        protected ListView listView1;
        protected GroupBox groupBox2;

        public frmManageRecord()
        {
            InitializeComponent();
        }

        private void frmManageRecord_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The static reference is cleared only if it still points at this form, so closing an
            // older instance does not erase a newer one.
            if (thisform == this)
                thisform = null;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblHeader = new Label();
            this.listView1 = new ListView();
            this.groupBox2 = new GroupBox();
            this.SuspendLayout();
            this.lblHeader.BackColor = Color.White;
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.lblHeader.Size = new Size(600, 54);
            this.groupBox2.Dock = DockStyle.Top;
            this.groupBox2.Size = new Size(600, 10);
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.View = View.Details;
            this.ClientSize = new Size(600, 400);
            this.Controls.AddRange(new Control[] { this.listView1, this.groupBox2, this.lblHeader });
            this.FormClosed += new FormClosedEventHandler(this.frmManageRecord_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
