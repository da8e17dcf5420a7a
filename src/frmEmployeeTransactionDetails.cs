/*
 * Lists employee transactions joined with employee names and routes add, update, view, delete and
 * export requests to the matching action. Update and view re-query the selected row by its
 * transaction Id and pass the fetched values to frmManageEmployeeTransaction. They also pass
 * RefreshData as the callback, so the list reloads after that dialog saves. Delete asks for
 * confirmation, runs the delete and reloads directly, and every action builds a new database
 * object through clsDB.
 */
using System;
using System.Windows.Forms;
using System.Drawing;




using SecureApp;

namespace Template1
{
    public class frmEmployeeTransactionDetails : frmManageRecord
    {
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader2;
        /// <summary>
        /// Column order matters here. The seventh column, emptra.Id, sits at index 6, and the row
        /// actions read it from SubItems[6] to identify the transaction. Only six headers are
        /// defined, one for each of the first six columns.
        /// </summary>
        private string msql =
            @"select emp.EmployeeID, emp.Title +' '+ emp.FirstName +' '+emp.LastName as FullName, emptra.PaymentType, emptra.Description,emptra.Amount, emptra.TransactionDate, emptra.Id from tblEmployeeTransaction emptra inner join employees emp on emptra.EmpId = emp.EmployeeID";


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmEmployeeTransactionDetails()
        {
            InitializeComponent();
            this.RefreshData(" ");
        }

        /// <summary>
        /// The argument is ignored; the string parameter only lets this method serve as the
        /// MsgHandler callback for the edit dialog.
        /// </summary>
        public void RefreshData(string s)
        {
            new clsDB().ADO().FillLvw(this.listView1, msql );
        }

        /// <summary>
        /// Reuses the form kept in the inherited thisform field and constructs one only when that
        /// field is null, so repeated calls return the same window.
        /// </summary>
        public static frmEmployeeTransactionDetails CreateInstance()
        {
            if (thisform == null)
            {
                thisform = new frmEmployeeTransactionDetails();
            }
            return (frmEmployeeTransactionDetails)thisform;
        }

        private void AddRecord()
        {
            Template1.frmManageEmployeeTransaction.showAs_Add(
             new MsgHandler(this.RefreshData));
        }

        /// <summary>
        /// Matching is case-sensitive, so "Export" and "Print" must be capitalized while the others
        /// are lower case. Any unmatched message, including null, closes the form.
        /// </summary>
        public void DbAction(string msg)
        {
            if (msg == "add")
            {
                this.AddRecord();
            }
            else if (msg == "update")
            {
                this.UpdateRecord();
            }
            else if (msg == "view")
            {
                this.ViewRecord();
            }
            else if (msg == "delete")
            {
                this.DeleteRecord();
            }
            else if (msg == "Export")
            {
                clsFunctions.Export(this.listView1);
            }
            else if (msg == "Print")
            {
            }
            else
            {
                this.Close();
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            this.UpdateRecord();
        }

        private void UpdateRecord()
        {
            // Sized to the seven columns of msql; the array is passed to SelectData and then on to
            // the dialog.
            String[] obj = new string[7];
            try
            {
                // Example: if the selected row's index-6 subitem is 42, the appended filter is
                // Where emptra.Id = 42. With no selection, SelectedItems[0] throws
                // ArgumentOutOfRangeException, which is handled below.
                new clsDB().ADO().SelectData(this.msql+ " Where emptra.Id = " + this.listView1.SelectedItems[0].SubItems[6].Text, obj);
                Template1.frmManageEmployeeTransaction.showAs_Update(
                 new MsgHandler(this.RefreshData), obj);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("No Record Selected!", "Select", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : " + ex);
            }
        }

        private void ViewRecord()
        {
            String[] obj = new string[7];
            try
            {
                new clsDB().ADO().SelectData(this.msql + " Where emptra.Id = " + this.listView1.SelectedItems[0].SubItems[6].Text, obj);
                Template1.frmManageEmployeeTransaction.showAs_View(
                 new MsgHandler(this.RefreshData), obj);
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("No Record Selected!", "Select", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : " + ex);
            }
        }

        private void DeleteRecord()
        {
            try
            {
                // The prompt shows the row's first column and SubItems[1], which are the employee
                // ID and full name in msql order. With nothing selected, SelectedItems[0] throws
                // and execution lands in the general catch.
                DialogResult res = MessageBox.Show(
                    "Are you sure you want to delete this record?" +
                    "\nEmployee ID: " + this.listView1.SelectedItems[0].Text +
                    "\nEmployee Name: " + this.listView1.SelectedItems[0].SubItems[1].Text,
                     "About to Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    new clsDB().ADO().ExecuteSql(
                        "Delete from tblEmployeeTransaction Where Id = " + this.listView1.SelectedItems[0].SubItems[6].Text);
                    // Reloads the list so the removed row disappears, since no dialog callback
                    // does it on this path.
                    this.RefreshData(" ");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error : " + ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Size = new System.Drawing.Size(1091, 54);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Size = new System.Drawing.Size(1141, 10);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Full Name";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Payment Type";
            this.columnHeader4.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Description";
            this.columnHeader5.Width = 200;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Amount";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Date";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Employee ID";
            this.columnHeader2.Width = 120;
            // 
            // frmEmployeeTransactionDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1091, 681);
            this.Name = "frmEmployeeTransactionDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Employee Transaction Details";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
