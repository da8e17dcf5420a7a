/*
 * Shows a sales slip for one order in a report viewer that fills the form. The constructor builds
 * the controls and then loads the order by its id. Three queries fill tables for the order header,
 * its line items and the logged-in user. Each table is bound by name to an embedded local report,
 * and the report is then refreshed. Two subreport-processing handlers each read a whole table and
 * add it under a dataset name, but only when the query returns rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Template1.Forms
{
    public class SalesSlip : Form
    {
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.ComponentModel.IContainer components = null;

        public SalesSlip(int pid)
        {
            InitializeComponent();
            // getdetail uses reportViewer1, so InitializeComponent must run first or the viewer is
            // still null.
            getdetail(pid);
        }

        private void Report_Load(object sender, EventArgs e)
        {

        }
        public void SetSubDataSource(Object sender, SubreportProcessingEventArgs e)
        {
            DataTable dt1 = new DataTable();
            string Q1 = "select * from orders";
            if (new clsDB().ADO().GetData(Q1, ref dt1))
            {
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    // If the query fails or finds no rows, nothing is added, and the subreport
                    // gets no DataSet6 source.
                    e.DataSources.Add(new ReportDataSource("DataSet6", dt1));
                }
            }
        }
        public void SetSubDataSource1(Object sender, SubreportProcessingEventArgs e)
        {
            DataTable dt1 = new DataTable();
            // Clearing first leaves DataSet3 as the only source this subreport receives.
            e.DataSources.Clear();
            string Q1 = "select * from ProductMaster";
            if (new clsDB().ADO().GetData(Q1, ref dt1))
            {
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    e.DataSources.Add(new ReportDataSource("DataSet3", dt1));
                }
            }
        }
        #region Get Order detail
        private void getdetail(int pid)
        {
            // Reset drops any earlier report definition and sources before the viewer is set up
            // again.
            reportViewer1.Reset();

            // The VAT and ExeciseDuty columns hold several Grossamount*(rate/100) amounts, each
            // rounded to two decimals and joined by single spaces into one string.
            string Q1 = "select orderid,P.CustomerID,ContactName as CustomerName ,Convert(varchar,P.OrderDate,101) as OrderDate,"
                       + "Convert(varchar,P.DeliveryDate,101) as DeliveryDate,P.GrossAmount,NetAmount,"
                       + "convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((vat1)/100)))+ ' ' + convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((vat2)/100))) as VAT ,"
                       + "convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((cst)/100)))  as Cst,"
                       + "convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty1)/100))) +' ' +convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty2)/100))) +' ' +convert(varchar,CONVERT(DECIMAL(30,2),Grossamount*((exsduty3)/100)))  as ExeciseDuty,"
                       + "Status,P.Address,P.Mobile as MobileNumber,Status "
                       + " from Orders P inner join Customers C on C.CUSTOMERID=P.CustomerID "
                       + " where ORDERid=" + pid + "";

            DataTable dt = new DataTable();
            new clsDB().ADO().GetData(Q1, ref dt);
            Q1 = "Select O.orderid,P.ProductID,P.ProductName,U.UnitName,O.Unit as UnitID,Quantity as Quantity,salesprice as saleprice ,Gross,Discount,NetAmount from [Order Details] O inner join ProductMaster P on P.ProductID=O.ProductID ";
            Q1 += " inner join UnitMaster U on U.ID=O.Unit where orderid=" + pid + "";
            DataTable dt1 = new DataTable();
            new clsDB().ADO().GetData(Q1, ref dt1);
            DataTable dt2 = new DataTable();
            // Picks the user row by frmLogin.UserID, so the slip reflects whoever is logged in.
            new clsDB().ADO().GetData("select * from User_tbl where id=" + frmLogin.UserID + "", ref dt2);
            reportViewer1.ProcessingMode = ProcessingMode.Local;
            reportViewer1.LocalReport.ReportEmbeddedResource = "Template1.Reports.SalesReport1.rdlc";
            reportViewer1.LocalReport.DataSources.Clear();
            // These three dataset names must match the datasets declared in SalesReport1.rdlc, or
            // the report cannot bind them.
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_Order", dt));
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_OrderDetail", dt1));
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_User_tbl", dt2));
            // Renders the report with the sources bound above.
            reportViewer1.RefreshReport();
        }
        #endregion

        /// <summary>
        /// Releases the designer container's components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "Template1.Reports.SalesReport1.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(715, 262);
            this.reportViewer1.TabIndex = 0;
            // 
            // SalesSlip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 262);
            this.Controls.Add(this.reportViewer1);
            this.Name = "SalesSlip";
            this.Text = "Report";
            this.Load += new System.EventHandler(this.Report_Load);
            this.ResumeLayout(false);
        }
    }
}
