/*
 * MDI main window. Menu items open child list windows or report forms, and each toolbar button
 * passes its Tag string to the active child's DbAction method. The report entries first prompt for
 * a numeric id and do nothing when none is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Template1
{
    public class frmMain : Form
    {
        private MenuStrip menuStrip1;
        private ToolStrip toolStrip1;

        public frmMain()
        {
            InitializeComponent();
        }

        private void mnuUnits_Click(object sender, EventArgs e)
        {
            // Each click opens another units window.
            frmUnitDetails frm = new frmUnitDetails();
            frm.MdiParent = this;
            frm.Show();
        }

        private void mnuEmployeeTransactions_Click(object sender, EventArgs e)
        {
            // The form comes from CreateInstance rather than a constructor, and Activate brings it
            // to the front among the MDI children.
            frmEmployeeTransactionDetails frm = frmEmployeeTransactionDetails.CreateInstance();
            frm.MdiParent = this;
            frm.Show();
            frm.Activate();
        }

        private void mnuPurchaseReport_Click(object sender, EventArgs e)
        {
            int id;
            // The report is shown owned by this window rather than as an MDI child.
            if (this.AskNumber("Purchase ID", out id))
                new Forms.Report(id).Show(this);
        }

        private void mnuSalesSlip_Click(object sender, EventArgs e)
        {
            int id;
            if (this.AskNumber("Order ID", out id))
                new Forms.SalesSlip(id).Show(this);
        }

        private bool AskNumber(string prompt, out int id)
        {
            // InputBox returns an empty string when cancelled or left blank.
            string text = Interaction.InputBox(prompt, this.Text, "");
            // For example, 42 returns true; "abc" shows a notice and returns false; blank text
            // returns false silently. id is 0 whenever the result is false.
            if (int.TryParse(text, out id))
                return true;
            if (text != "")
                MessageBox.Show(prompt + " must be a number.", prompt, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatch is late-bound, so the child needs a public DbAction(string) method or a
            // RuntimeBinderException is thrown on click. The tags are case-sensitive: add, update,
            // view and delete are lowercase, while Export, Print and Close are capitalized.
            if (this.ActiveMdiChild != null)
                ((dynamic)this.ActiveMdiChild).DbAction((string)e.ClickedItem.Tag);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.toolStrip1 = new ToolStrip();
            this.SuspendLayout();
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Masters", null, new ToolStripMenuItem("Units", null, this.mnuUnits_Click)),
                new ToolStripMenuItem("Transactions", null, new ToolStripMenuItem("Employee Transactions", null, this.mnuEmployeeTransactions_Click)),
                new ToolStripMenuItem("Reports", null, new ToolStripMenuItem("Purchase Report", null, this.mnuPurchaseReport_Click),
                    new ToolStripMenuItem("Sales Slip", null, this.mnuSalesSlip_Click)) });
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                new ToolStripButton("Add") { Tag = "add" },
                new ToolStripButton("Update") { Tag = "update" },
                new ToolStripButton("View") { Tag = "view" },
                new ToolStripButton("Delete") { Tag = "delete" },
                new ToolStripButton("Export") { Tag = "Export" },
                new ToolStripButton("Print") { Tag = "Print" },
                new ToolStripButton("Close") { Tag = "Close" } });
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            this.ClientSize = new Size(1150, 780);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Text = "Template1";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
