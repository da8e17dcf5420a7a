/*
 * Login dialog that looks up the typed user name and password with a parameterized query. On a
 * match it stores the user's id in the static UserID and closes with OK. On a miss it shows an
 * error and stays open for another try.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Template1
{
    public class frmLogin : Form
    {
        /// <summary>
        /// This is static so the logged-in id can be read after the dialog is gone; failed attempts
        /// leave it unchanged.
        /// </summary>
        public static int UserID;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnLogin;
        private Button btnCancel;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            new clsDB().ADO().GetData("select id from User_tbl where UserName = @UserName and Password = @Password", ref dt,
                new SqlParameter("@UserName", this.txtUserName.Text), new SqlParameter("@Password", this.txtPassword.Text));
            // A failed query also yields zero rows, so a database error is reported as invalid
            // credentials.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Invalid user name or password!", "Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            UserID = Convert.ToInt32(dt.Rows[0][0]);
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtUserName.Location = new Point(100, 20);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(160, 20);
            this.txtPassword.Location = new Point(100, 50);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(160, 20);
            this.btnLogin.Location = new Point(114, 85);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(190, 85);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 125);
            this.Controls.AddRange(new Control[] { this.txtUserName, this.txtPassword, this.btnLogin, this.btnCancel,
                new Label { AutoSize = true, Location = new Point(20, 23), Text = "User Name" },
                new Label { AutoSize = true, Location = new Point(20, 53), Text = "Password" } });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
