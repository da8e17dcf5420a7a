// Stand-in for Microsoft's ReportViewer control, which no package serves here and which is a
// renderer: it only lists each dataset of the embedded .rdlc with the rows bound to it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local, Remote }

    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; }
        /// <summary>
        /// Name and Value are get-only in this stub; in Microsoft's ReportDataSource both can also
        /// be set after construction.
        /// </summary>
        public object Value { get; }
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }

    public class LocalReport
    {
        public string ReportEmbeddedResource { get; set; }
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }

    public class ReportViewer : FlowLayoutPanel
    {
        /// <summary>
        /// This is stored but ignored here, since RefreshReport always reads the embedded local
        /// report; the real control uses a server report in Remote mode.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }
        public LocalReport LocalReport { get; private set; } = new LocalReport();
        public bool IsDocumentMapWidthFixed { get; set; }

        public ReportViewer()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public void Reset()
        {
            LocalReport = new LocalReport();
            Controls.Clear();
        }

        public void RefreshReport()
        {
            Controls.Clear();
            Stream rdlc = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetManifestResourceStream(LocalReport.ReportEmbeddedResource ?? "")).FirstOrDefault(s => s != null);
            if (rdlc == null)
            {
                Controls.Add(new Label { AutoSize = true, Text = "Report not found: " + LocalReport.ReportEmbeddedResource });
                return;
            }
            foreach (XElement dataSet in XDocument.Load(rdlc).Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                ReportDataSource source = LocalReport.DataSources.FirstOrDefault(d => d.Name == name);
                Controls.Add(new Label { AutoSize = true, Text = source == null ? "No data source for dataset " + name : name });
                if (source != null)
                    Controls.Add(new DataGridView { DataSource = source.Value, ReadOnly = true, AllowUserToAddRows = false, Width = 900, Height = 60 });
            }
        }
    }
}
