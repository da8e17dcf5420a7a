/*
 * Units list window that loads ID and UnitName from UnitMaster into the inherited ListView. It
 * routes toolbar actions to the frmUnit dialog and passes RefreshData so the list reloads after a
 * save.
 */
using System;
using System.Windows.Forms;
using SecureApp;

namespace Template1
{
    public class frmUnitDetails : frmManageRecord
    {
        private string msql = "select ID, UnitName from UnitMaster";

        public frmUnitDetails()
        {
            InitializeComponent();
            // Rows load at construction; RefreshData ignores its argument.
            this.RefreshData(" ");
        }

        public void RefreshData(string s)
        {
            new clsDB().ADO().FillLvw(this.listView1, msql);
        }

        /// <summary>
        /// Tags come from the main toolbar. delete, Export and Print do nothing here, and any other
        /// tag, such as Close, closes the window.
        /// </summary>
        public void DbAction(string msg)
        {
            if (msg == "add")
                frmUnit.showAs_Add(new MsgHandler(this.RefreshData));
            else if (msg == "update" || msg == "view")
                this.ShowRecord(msg);
            else if (msg != "delete" && msg != "Export" && msg != "Print")
                this.Close();
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click always opens the selected row for update, never view-only.
            this.ShowRecord("update");
        }

        private void ShowRecord(string msg)
        {
            // MultiSelect is off, but the selection can still be empty; in that case a notice
            // appears and no dialog opens.
            if (this.listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show("No Record Selected!", "Select", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ListViewItem item = this.listView1.SelectedItems[0];
            // The record passed to the dialog is the ID followed by the unit name.
            string[] obj = new string[] { item.Text, item.SubItems[1].Text };
            if (msg == "view")
                frmUnit.showAs_View(new MsgHandler(this.RefreshData), obj);
            else
                frmUnit.showAs_Update(new MsgHandler(this.RefreshData), obj);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblHeader.Text = "      Unit Master";
            this.listView1.Columns.Add("Unit ID", 100);
            this.listView1.Columns.Add("Unit Name", 300);
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            this.Text = "Units";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
