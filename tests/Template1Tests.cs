/*
 * End-to-end UI tests against a live database. They drive the real forms, feed their modal dialogs
 * through Modal, and check both the list windows and the tables. Modal runs the code under test
 * while a timer polls the open forms and hands each new visible one to the next step. The helpers
 * find controls by name, click buttons, read one query column and select list rows by text. The
 * tests expect seeded rows such as user admin with id 1, unit Nos, employees 1 and 2, and an empty
 * transaction table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace Template1.Tests
{
    public class Template1Tests
    {
        /// <summary>
        /// The static constructor runs before any test in the class, so the flag is set before the
        /// first form opens.
        /// </summary>
        static Template1Tests()
        {
            Program.InDevelopment = true;
        }

        // Each dialog that show opens goes to the next step; any further one is closed and its caption returned.
        static List<string> Modal(Action show, params Action<Form>[] steps)
        {
            // A message box raised from inside a step also counts as a new dialog, which is how
            // tests check such boxes by the captions returned.
            var queue = new Queue<Action<Form>>(steps);
            // Forms already open, such as a list window under test, are marked seen so they are
            // never treated as dialogs.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var closed = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and the message loop of a blocking
            // ShowDialog keeps it firing while show() waits.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // seen.Add returns false for a form already handled, so each dialog gets exactly
                // one action.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && seen.Add(x));
                // BeginInvoke lets the tick return before the action runs, so a step can open a
                // nested dialog that a later tick then handles.
                if (f != null)
                    f.BeginInvoke(queue.Count > 0 ? queue.Dequeue() : x => { closed.Add(x.Text); x.Close(); }, f);
            };
            timer.Start();
            // show() returns only once its dialogs have closed; the timer is disposed even if
            // show() throws.
            try { show(); } finally { timer.Dispose(); }
            return closed;
        }

        /// <summary>
        /// Find searches all descendants and takes the first match; an unknown name throws
        /// IndexOutOfRangeException.
        /// </summary>
        static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        static void Click(Form f, string name) => Find<Button>(f, name).PerformClick();

        static IEnumerable<object> Column(string sql)
        {
            var dt = new DataTable();
            // The query's success is asserted, so an SQL error fails the test instead of looking
            // like an empty result.
            Assert.True(new clsDB().ADO().GetData(sql, ref dt));
            return dt.Rows.Cast<DataRow>().Select(r => r[0]);
        }

        static void Select(Form list, int column, string text)
        {
            // Rows whose given column matches are selected and all others deselected; text that
            // matches nothing, such as "none", clears the selection.
            foreach (ListViewItem item in Find<ListView>(list, "listView1").Items)
                item.Selected = item.SubItems[column].Text == text;
        }

        [Fact]
        public void ConnectionCheck_TrueWithServer_FalseWhenNothingListens()
        {
            // This needs the server reachable with the normal configuration.
            Assert.True(clsDB.checkConncetion(""));
            string config = Path.GetTempFileName();
            // A copy of the configuration replaces port 1433 with port 1 and adds a one-second
            // timeout, so the connection fails quickly.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace(",1433", ",1;Connect Timeout=1"));
            // A separate AppDomain is used because each domain reads its own configuration file;
            // the result comes back through SetData and GetData.
            AppDomain nowhere = AppDomain.CreateDomain("nowhere", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            nowhere.DoCallBack(() => AppDomain.CurrentDomain.SetData("connected", clsDB.checkConncetion("")));
            Assert.False((bool)nowhere.GetData("connected"));
        }

        [Fact]
        public void Login_WrongPasswordStaysOpen_GoodOneSetsUserID()
        {
            frmLogin.UserID = 0;
            bool stayedOpen = false;
            DialogResult result = DialogResult.None;
            // The wrong password raises a message box captioned Login while the step is still
            // running. Modal closes it as an extra dialog, so the single caption returned belongs
            // to that error box, not to the form.
            Assert.Equal(new[] { "Login" }, Modal(() => result = new frmLogin().ShowDialog(), f =>
            {
                Find<TextBox>(f, "txtUserName").Text = "admin";
                Find<TextBox>(f, "txtPassword").Text = "wrong";
                Click(f, "btnLogin");
                // This runs after the error box has closed: the form must still be visible and
                // UserID unchanged.
                stayedOpen = f.Visible && frmLogin.UserID == 0;
                Find<TextBox>(f, "txtPassword").Text = "admin";
                Click(f, "btnLogin");
            }));
            // The pair admin/admin must be user id 1 in the seeded data.
            Assert.True(stayedOpen && result == DialogResult.OK && frmLogin.UserID == 1);
        }

        [Fact]
        public void RejectedStatement_ExecuteSqlAndGetDataReturnFalse()
        {
            bool executed = true;
            // ExecuteSql's error box is closed by Modal, and its caption proves the box appeared.
            Assert.Equal(new[] { "Database Error" }, Modal(() => executed = new clsDB().ADO().ExecuteSql("Insert Into NoSuchTable values (1)")));
            Assert.False(executed);
            var dt = new DataTable();
            // GetData shows no box on failure, so no Modal wrapper is needed.
            Assert.False(new clsDB().ADO().GetData("select * from NoSuchTable", ref dt));
        }

        [Fact]
        public void Units_AddTwoInOneForm_UpdateOne_ViewIsReadOnly()
        {
            var list = new frmUnitDetails();
            list.Show();
            // The first step saves two names through the same dialog; the second step answers Yes
            // to the next dialog that appears.
            Modal(() => list.DbAction("add"), f =>
            {
                foreach (string name in new[] { "Box", "Kg" })
                {
                    Find<TextBox>(f, "txtUnit").Text = name;
                    Click(f, "btnSave");
                }
            }, m => m.DialogResult = DialogResult.Yes);
            Select(list, 1, "Box");
            Modal(() => list.DbAction("update"), f => { Find<TextBox>(f, "txtUnit").Text = "Carton"; Click(f, "btnSave"); });
            // The seeded Nos must come first, followed by the renamed Box and then Kg, in id
            // order.
            Assert.Equal(new object[] { "Nos", "Carton", "Kg" }, Column("select UnitName from UnitMaster order by ID"));
            // The list must match the table too, which shows that RefreshData ran after the saves.
            Assert.Equal(new[] { "Nos", "Carton", "Kg" }, Find<ListView>(list, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Select(list, 1, "Kg");
            string viewed = null;
            Modal(() => list.DbAction("view"), f =>
            {
                // The read-only flag, the text and Save's visibility are joined into one string,
                // for example True, Kg and False.
                viewed = Find<TextBox>(f, "txtUnit").ReadOnly + Find<TextBox>(f, "txtUnit").Text + Find<Button>(f, "btnSave").Visible;
                Click(f, "btnCancel");
            });
            Assert.Equal("TrueKgFalse", viewed);
            // Close is not one of the handled tags, so the list window closes.
            list.DbAction("Close");
        }

        [Fact]
        public void EmployeeTransactions_AddUpdateViewDeleteTheSelectedOne_Export()
        {
            var list = frmEmployeeTransactionDetails.CreateInstance();
            list.Show();
            foreach (string description in new[] { "john first", "john second", "mary first" })
                Modal(() => list.DbAction("add"), f =>
                {
                    // Employee ids 1 and 2 must exist; the export later shows their full names.
                    Find<ComboBox>(f, "cboEmployee").SelectedValue = description.StartsWith("john") ? 1 : 2;
                    Find<TextBox>(f, "txtPaymentType").Text = "Salary";
                    Find<TextBox>(f, "txtDescription").Text = description;
                    Find<NumericUpDown>(f, "nudAmount").Value = 100;
                    Click(f, "btnSave");
                });
            // Column 3 of this list holds the description.
            Select(list, 3, "john second");
            string opened = null;
            Modal(() => list.DbAction("update"), f =>
            {
                opened = Find<TextBox>(f, "txtDescription").Text;
                Find<TextBox>(f, "txtDescription").Text = "john changed";
                Click(f, "btnSave");
            });
            Assert.Equal("john second", opened);
            Select(list, 3, "john changed");
            Modal(() => list.DbAction("view"), f =>
            {
                opened = Find<TextBox>(f, "txtDescription").Text + Find<Button>(f, "btnSave").Visible;
                Click(f, "btnCancel");
            });
            Assert.Equal("john changedFalse", opened);
            // Delete acts on the row still selected, john changed, and Yes is given to the dialog
            // it opens.
            Modal(() => list.DbAction("delete"), f => f.DialogResult = DialogResult.Yes);
            Assert.Equal(new object[] { "john first", "mary first" }, Column("select Description from tblEmployeeTransaction order by Id"));
            // With nothing selected, update shows the Select notice, and Modal returns its
            // caption.
            Select(list, 0, "none");
            Assert.Equal(new[] { "Select" }, Modal(() => list.DbAction("update")));

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // This drives the standard save dialog through its file-name combo and its Save
            // button.
            Modal(() => list.DbAction("Export"), f =>
            {
                // The file-name box is the only combo with DropDown style.
                f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                f.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
            string[] lines = File.ReadAllLines(path);
            Assert.Equal("\"Employee ID\",\"Full Name\",\"Payment Type\",\"Description\",\"Amount\",\"Date\"", lines[0]);
            // Each data line is compared only up to its last comma; this drops the date column,
            // which holds the day the test ran.
            Assert.Equal(new[] { "\"1\",\"Mr. John Smith\",\"Salary\",\"john first\",\"100\"", "\"2\",\"Ms. Mary Jones\",\"Salary\",\"mary first\",\"100\"" },
                lines.Skip(1).Select(l => l.Substring(0, l.LastIndexOf(','))));
            list.DbAction("Close");
        }

        // Checks that the report binds every dataset of its .rdlc, with the line and the user; returns the header.
        static DataTable Bound(Form report)
        {
            ReportViewer viewer = Find<ReportViewer>(report, "reportViewer1");
            // The .rdlc is loaded from the application assembly, so the data source names are
            // checked against the real report file.
            XDocument rdlc = XDocument.Load(typeof(Program).Assembly.GetManifestResourceStream(viewer.LocalReport.ReportEmbeddedResource));
            // Data sources must be added with the same names and in the same order as the datasets
            // in the file.
            Assert.Equal(rdlc.Descendants().Where(e => e.Name.LocalName == "DataSet").Select(e => (string)e.Attribute("Name")),
                viewer.LocalReport.DataSources.Select(d => d.Name));
            // Index 2 is expected to hold the user, index 1 the lines and index 0 the header.
            Assert.Equal("admin", ((DataTable)viewer.LocalReport.DataSources[2].Value).Rows[0]["UserName"]);
            Assert.Equal("Widget", ((DataTable)viewer.LocalReport.DataSources[1].Value).Rows[0]["ProductName"]);
            return (DataTable)viewer.LocalReport.DataSources[0].Value;
        }

        [Fact]
        public void PurchaseReportAndSalesSlip_BindHeaderLinesAndUser()
        {
            frmLogin.UserID = 1;
            // Purchase 1 and order 1 must exist in the seeded data, each with a line for product
            // Widget.
            DataTable header = Bound(new Forms.Report(1));
            Assert.Equal("50.00 20.00", header.Rows[0]["VAT"]);
            Assert.Equal("01/15/2026", header.Rows[0]["PurchaseDate"]);
            header = Bound(new Forms.SalesSlip(1));
            Assert.Equal("25.00 10.00", header.Rows[0]["VAT"]);
            Assert.Equal("02/03/2026", header.Rows[0]["OrderDate"]);
        }
    }
}
