/*
 * Writes a ListView's column headers and then each item to a CSV file the user picks, with every
 * field quoted.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Template1
{
    class clsFunctions
    {
        public static void Export(ListView lvw)
        {
            string fileName;
            // The dialog is disposed before the file is written, and cancelling returns without
            // writing anything.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "CSV files (*.csv)|*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                fileName = dlg.FileName;
            }
            // One field is emitted per column, so every item needs at least as many subitems as
            // there are columns.
            int count = lvw.Columns.Count;
            // Embedded quotes are doubled, so a field a"b is written as "a""b".
            var lines = new[] { lvw.Columns.Cast<ColumnHeader>().Select(c => c.Text) }
                .Concat(lvw.Items.Cast<ListViewItem>().Select(item => Enumerable.Range(0, count).Select(i => item.SubItems[i].Text)))
                .Select(fields => string.Join(",", fields.Select(f => "\"" + f.Replace("\"", "\"\"") + "\"")));
            File.WriteAllLines(fileName, lines);
        }
    }
}
