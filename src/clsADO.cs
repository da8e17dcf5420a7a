/*
 * Wraps SqlClient around one connection string, and every call opens and closes its own
 * connection. ExecuteSql runs non-queries and shows SQL errors in a message box, while GetData
 * fills the caller's DataTable and fails silently. FillLvw and SelectData build on GetData to load
 * a ListView or a string array.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Template1
{
    class clsADO
    {
        private string connectiontext;

        public clsADO(string connectiontext)
        {
            this.connectiontext = connectiontext;
        }

        public bool ExecuteSql(string sql, params SqlParameter[] parameters)
        {
            try
            {
                // The using block closes the connection even when ExecuteNonQuery throws.
                using (SqlConnection conn = new SqlConnection(connectiontext))
                {
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.Parameters.AddRange(parameters);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught, and only its first error is shown; other exceptions
                // propagate to the caller.
                MessageBox.Show(ex.Errors[0].Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool GetData(string sql, ref DataTable dt, params SqlParameter[] parameters)
        {
            try
            {
                // The adapter opens and closes the connection itself during Fill.
                SqlDataAdapter da = new SqlDataAdapter(sql, connectiontext);
                da.SelectCommand.Parameters.AddRange(parameters);
                // Fill appends to dt, so any rows already in the table stay there.
                da.Fill(dt);
                return true;
            }
            catch (SqlException)
            {
                // No message is shown here: the caller only sees false, and dt keeps whatever rows
                // it already had.
                return false;
            }
        }

        public void FillLvw(ListView lvw, string sql)
        {
            DataTable dt = new DataTable();
            // The result is ignored: on failure dt stays empty, so the list just ends up cleared.
            this.GetData(sql, ref dt);
            lvw.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                // Column 0 becomes the item text and later columns become subitems, so SubItems[i]
                // lines up with result column i.
                ListViewItem item = lvw.Items.Add(row[0].ToString());
                for (int i = 1; i < dt.Columns.Count; i++)
                    item.SubItems.Add(row[i].ToString());
            }
        }

        public void SelectData(string sql, string[] obj)
        {
            DataTable dt = new DataTable();
            this.GetData(sql, ref dt);
            // Only the first row is read, and with no rows Rows[0] throws; obj slots beyond the
            // column count keep their old values.
            for (int i = 0; i < obj.Length && i < dt.Columns.Count; i++)
                obj[i] = dt.Rows[0][i].ToString();
        }
    }
}
