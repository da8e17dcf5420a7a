/*
 * Modal dialog that adds, updates or views one employee transaction, built on frmDataEntry. A list
 * window calls one of the static showAs_ methods, which store the mode and a refresh callback in
 * static fields, fill the form from a row's string array when needed and show it modally. Save
 * builds an insert or an update from the mode, runs it, and on success calls the callback so the
 * list reloads before the dialog closes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using SecureApp;

namespace Template1
{
    public class frmManageEmployeeTransaction : frmDataEntry
    {
        /// <summary>
        /// This is static, so it holds the callback from the most recent showAs_ call, and
        /// btnSave_Click invokes it.
        /// </summary>
        static frmManageRecord.MsgHandler modRefreshData;
        /// <summary>
        /// Set by showAs_Add and showAs_Update. showAs_View leaves the previous value, but it also
        /// hides Save, so the value is never read in view mode.
        /// </summary>
        static string dbAction;
        private int transactionId;
        private ComboBox cboEmployee;
        private TextBox txtPaymentType;
        private TextBox txtDescription;
        private NumericUpDown nudAmount;
        private DateTimePicker dtpDate;

        public frmManageEmployeeTransaction()
        {
            InitializeComponent();
            DataTable dt = new DataTable();
            // First, title and last names are joined with spaces into FullName; the combo displays
            // that and returns EmployeeID as its value.
            new clsDB().ADO().GetData("select EmployeeID, Title +' '+ FirstName +' '+ LastName as FullName from employees", ref dt);
            this.cboEmployee.DisplayMember = "FullName";
            this.cboEmployee.ValueMember = "EmployeeID";
            // DataSource is set after DisplayMember and ValueMember so the binding uses those
            // members from the start.
            this.cboEmployee.DataSource = dt;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Any mode other than add runs the update, keyed by transactionId.
            string sql = dbAction == "add"
                ? "Insert Into tblEmployeeTransaction (EmpId, PaymentType, Description, Amount, TransactionDate) " +
                  "values (@EmpId, @PaymentType, @Description, @Amount, @TransactionDate)"
                : "Update tblEmployeeTransaction Set EmpId = @EmpId, PaymentType = @PaymentType, Description = @Description, " +
                  "Amount = @Amount, TransactionDate = @TransactionDate Where Id = @Id";
            // Both statements receive all six parameters; the insert does not use @Id, which SQL
            // Server allows.
            bool b = new clsDB().ADO().ExecuteSql(sql,
                new SqlParameter("@EmpId", this.cboEmployee.SelectedValue),
                new SqlParameter("@PaymentType", this.txtPaymentType.Text),
                new SqlParameter("@Description", this.txtDescription.Text),
                new SqlParameter("@Amount", (double)this.nudAmount.Value),
                new SqlParameter("@TransactionDate", this.dtpDate.Value.Date),
                new SqlParameter("@Id", this.transactionId));
            if (b)
            {
                // The callback runs before the success box, so the list behind the dialog is
                // already reloaded when the box appears.
                modRefreshData("Activated!!");
                MessageBox.Show("Successfully Saved!", "Save", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.isClosing = true;
            }
            // The dialog closes whether or not the save worked; on failure ExecuteSql has already
            // shown the SQL error.
            this.Close();
        }

        static public void showAs_Add(frmManageRecord.MsgHandler msg)
        {
            dbAction = "add";
            modRefreshData = msg;
            // A form shown with ShowDialog is only hidden when it closes, so using disposes it
            // once ShowDialog returns.
            using (frmManageEmployeeTransaction frm = new frmManageEmployeeTransaction())
                frm.ShowDialog();
        }

        static public void showAs_View(frmManageRecord.MsgHandler msg, string[] obj)
        {
            modRefreshData = msg;
            using (frmManageEmployeeTransaction frm = LoadRecord(obj))
            {
                // Controls without ReadOnly are disabled and text boxes are made read-only, so the
                // record can be read but not changed.
                frm.cboEmployee.Enabled = frm.nudAmount.Enabled = frm.dtpDate.Enabled = false;
                frm.txtPaymentType.ReadOnly = frm.txtDescription.ReadOnly = true;
                frm.btnSave.Visible = false;
                frm.btnCancel.Text = "Close";
                frm.ShowDialog();
            }
        }

        static public void showAs_Update(frmManageRecord.MsgHandler msg, string[] obj)
        {
            dbAction = "update";
            modRefreshData = msg;
            using (frmManageEmployeeTransaction frm = LoadRecord(obj))
            {
                frm.btnSave.Text = "Update";
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// obj must follow the list's column order: 0 employee id, 2 payment type, 3 description, 4
        /// amount, 5 date, 6 transaction id. Index 1, the name, is not read. Text that is not a
        /// number or date makes the parse calls throw.
        /// </summary>
        private static frmManageEmployeeTransaction LoadRecord(string[] obj)
        {
            frmManageEmployeeTransaction frm = new frmManageEmployeeTransaction();
            // This works because the constructor has already bound the combo to the employee
            // table.
            frm.cboEmployee.SelectedValue = int.Parse(obj[0]);
            frm.txtPaymentType.Text = obj[2];
            frm.txtDescription.Text = obj[3];
            // The amount is parsed with the current culture. A value below 0 or above the Maximum
            // of 100000000 makes the Value setter throw ArgumentOutOfRangeException.
            frm.nudAmount.Value = decimal.Parse(obj[4]);
            frm.dtpDate.Value = DateTime.Parse(obj[5]);
            frm.transactionId = int.Parse(obj[6]);
            return frm;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.cboEmployee = new ComboBox();
            this.txtPaymentType = new TextBox();
            this.txtDescription = new TextBox();
            this.nudAmount = new NumericUpDown();
            this.dtpDate = new DateTimePicker();
            this.SuspendLayout();
            this.lblHeader.Size = new Size(445, 46);
            this.lblHeader.Text = "      Employee Transaction";
            this.btnCancel.Location = new Point(360, 230);
            this.btnSave.Location = new Point(289, 230);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.groupBox1.Size = new Size(455, 10);
            this.groupBox2.Location = new Point(-6, 214);
            this.groupBox2.Size = new Size(454, 10);
            this.cboEmployee.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboEmployee.Location = new Point(110, 65);
            this.cboEmployee.Name = "cboEmployee";
            this.cboEmployee.Size = new Size(315, 21);
            this.txtPaymentType.Location = new Point(110, 92);
            this.txtPaymentType.Name = "txtPaymentType";
            this.txtPaymentType.Size = new Size(315, 20);
            this.txtDescription.Location = new Point(110, 118);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(315, 20);
            this.nudAmount.DecimalPlaces = 2;
            this.nudAmount.Location = new Point(110, 144);
            this.nudAmount.Maximum = 100000000;
            this.nudAmount.Name = "nudAmount";
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(110, 170);
            this.dtpDate.Size = new Size(120, 20);
            this.ClientSize = new Size(444, 265);
            this.Controls.AddRange(new Control[] { this.cboEmployee, this.txtPaymentType, this.txtDescription, this.nudAmount, this.dtpDate,
                new Label { Location = new Point(21, 68), Text = "Employee" },
                new Label { Location = new Point(21, 95), Text = "Payment Type" },
                new Label { Location = new Point(21, 121), Text = "Description" },
                new Label { Location = new Point(21, 147), Text = "Amount" },
                new Label { Location = new Point(21, 173), Text = "Date" } });
            this.Name = "frmManageEmployeeTransaction";
            this.Text = "Employee Transaction";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
