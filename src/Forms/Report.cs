/*
 * Shows a report for one purchase id in a docked ReportViewer. The constructor builds the viewer,
 * then runs three queries: the purchase header, its detail lines and the current user's row. Each
 * table is bound under the dataset name the embedded Report1.rdlc layout expects. Two handlers
 * with the subreport-processing signature supply a subreport source from the orders or
 * ProductMaster table. Database reads go through clsDB().ADO().GetData, which fills a DataTable by
 * reference and returns a success flag.
 */
using System.Data;
using System.Data.SqlClient;
using Microsoft.Reporting.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Template1.Forms
{
    public class Report : Form
    {
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because getdetail uses reportViewer1, which it
        /// creates.
        /// </summary>
        public Report(int pid)
        {
            InitializeComponent();
            getdetail(pid);
        }


        private void Report_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Adds orders as "DataSet6" only when the query succeeds and returns at least one row;
        /// otherwise no source of that name is supplied.
        /// </summary>
        public void SetSubDataSource(object sender, SubreportProcessingEventArgs e)
        {
            DataTable dt = new DataTable();
            string sSQL = "select * from orders";
            if (new clsDB().ADO().GetData(sSQL, ref dt))
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    e.DataSources.Add(new ReportDataSource("DataSet6", dt));
                }
            }
        }
        public void SetSubDataSource1(object sender, SubreportProcessingEventArgs e)
        {
            DataTable dt = new DataTable();
            // Clearing first makes "DataSet3" the only source on these event args.
            e.DataSources.Clear();
            string sSQL = "select * from ProductMaster";
            if (new clsDB().ADO().GetData(sSQL, ref dt))
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    e.DataSources.Add(new ReportDataSource("DataSet3", dt));
                }
            }
        }
        private void getdetail(int pid)
        {
            // Reset clears the viewer's report state before a different report definition is
            // assigned below.
            reportViewer1.Reset();
            // Dates use SQL Server style 101 (mm/dd/yyyy). Each rate column is divided by 100,
            // multiplied by Grossamount and rounded to two decimals. The two VAT amounts form one
            // space-separated text column, and the three excise amounts form another.
            string sSQL = "select purchaseid,P.SupplierID,CompanyName as suppliername,Convert(varchar,P.PurchaseDate,101) as PurchaseDate,Convert(varchar,P.DeliveryDate,101) as DeliveryDate," +
                "P.GrossAmount,convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((vat1)/100)))+ ' ' + convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((vat2)/100))) as VAT" +
                " ,convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((cst)/100)))  as Cst" +
                ",convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty1)/100))) +' ' +" +
                "convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty2)/100))) +' ' +" +
                "convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty3)/100)))  as ExeciseDuty ,FinalAmount,Status,P.Address,P.Mobile as MobileNumber from purchase P inner join Suppliers S on S.SupplierID=P.SupplierID " +
                " where purchaseid=" + pid + "";


            DataTable dt = new DataTable();
            new clsDB().ADO().GetData(sSQL, ref dt);

            sSQL = "Select O.purchaseid,P.ProductID,P.ProductName,U.UnitName,O.Unit as UnitID,Quantity as Quantity,salesprice as saleprice "+
                ",Gross,Discount,NetAmount from PurchaseDetails O " +
                "inner join ProductMaster P on P.ProductID=O.ProductID ";
            sSQL = sSQL +
                " inner join UnitMaster U on U.ID=O.Unit where purchaseid=" + pid + "";

            DataTable dt1 = new DataTable();
            new clsDB().ADO().GetData(sSQL, ref dt1);

            DataTable dt2 = new DataTable();
            new clsDB().ADO().GetData("select * from User_tbl where id=" + frmLogin.UserID + "", ref dt2);

            reportViewer1.ProcessingMode = ProcessingMode.Local;
            // Replaces the Customer.rdlc resource set in InitializeComponent.
            reportViewer1.LocalReport.ReportEmbeddedResource = "Template1.Reports.Report1.rdlc";
            // Clearing keeps the three dataset names from being added twice.
            reportViewer1.LocalReport.DataSources.Clear();
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_Purchase", dt));
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_PurchaseDetail", dt1));
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_User_tbl", dt2));

            reportViewer1.RefreshReport();
        }
        private void InitializeComponent()
        {
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.IsDocumentMapWidthFixed = true;
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Template1.Reports.Customer.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(715, 262);
            this.reportViewer1.TabIndex = 0;
            // 
            // Report
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 262);
            this.Controls.Add(this.reportViewer1);
            this.Name = "Report";
            this.Text = "Report";
            this.Load += new System.EventHandler(this.Report_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer container when it exists, then the form and its controls through
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
