/*
 * Adds, edits or displays one unit name in a modal dialog. Each static showAs_ entry point stores
 * the mode and the caller's refresh callback in static fields before ShowDialog, and Save
 * dispatches on that mode. After a successful write the callback runs so the calling list reloads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;




using SecureApp;

namespace Template1
{
	public class frmUnit : frmDataEntry
	{
		/// <summary>
		/// Shared by all instances and overwritten by each showAs_ call. It must be set before
		/// ShowDialog because btnSave_Click reads it while the dialog is open.
		/// </summary>
		static frmManageRecord.MsgHandler modRefreshData;
		static string dbAction;
		private System.Windows.Forms.TextBox txtUnit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label lblunit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmUnit()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Anything other than "add" is treated as an update. The form closes only when the write
		/// succeeded and set isClosing.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(dbAction == "add")
			{
				this.saveData();
			}
			else
			{
				this.updateData();
			}
			if (this.isClosing)
				this.Close();
		}

		private void updateData()
		{
			// Single quotes in the name are doubled, so kg's becomes kg''s inside the literal. The
			// ID comes from textBox1, which showAs_Update fills from obj[0].
			string sql = "Update UnitMaster Set "+
				"  UnitName='" + this.txtUnit.Text.Replace("'", "''") + "'"+
				"Where ID = " + this.textBox1.Text 
				;

			bool b = new clsDB().ADO().ExecuteSql(sql);
			// On failure the method returns without setting isClosing, so the dialog stays open
			// for another try.
			if (b == false)
			{
				return;
			}
			else
			{
				modRefreshData("Activated!!");
				MessageBox.Show("Successfully Updated!", "Update", 
					MessageBoxButtons.OK, MessageBoxIcon.Question);
				this.isClosing = true;

			}
		}

		private void saveData()
		{
			string sql = "Insert Into UnitMaster"+
				"(UnitName) "+
				"values"+
				"('" + this.txtUnit.Text.Replace("'", "''") + "')";
			bool b = new clsDB().ADO().ExecuteSql(sql);
			if (b == false)
			{
				return;
			}
			else
			{
				modRefreshData("Activated!!");
				DialogResult res = MessageBox.Show("Successfully Saved! \n Do you want to add another data?", 
					"Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				// Yes clears the text so another unit can be entered in the same dialog; No marks
				// the dialog to close.
				if(res == DialogResult.Yes)
				{
					this.txtUnit.Clear();
				}
				else
					this.isClosing = true;

			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
		}

		static public void showAs_Add(
			frmManageRecord.MsgHandler msg)
		{
			dbAction = "add";
			modRefreshData = msg;
			frmUnit frm = new frmUnit();
			frm.ShowDialog();
		}

		/// <summary>
		/// dbAction keeps whatever the previous call set, which has no effect here because the Save
		/// button is hidden.
		/// </summary>
		static public void showAs_View(
			frmManageRecord.MsgHandler msg, string[] obj)
		{
			modRefreshData = msg;
			frmUnit frm = new frmUnit();
			frm.txtUnit.ReadOnly = true;
			frm.textBox1.Text = obj[0];
			frm.txtUnit.Text = obj[1];
			
			frm.btnSave.Visible = false;
			frm.btnCancel.Text = "Close";
			frm.ShowDialog();
		}

		static public void showAs_Update(
			frmManageRecord.MsgHandler msg, string[] obj)
		{
			dbAction = "update";
			modRefreshData = msg;
			frmUnit frm = new frmUnit();
			frm.textBox1.Text = obj[0];
			frm.txtUnit.Text = obj[1];
			
			frm.textBox1.Enabled = false;
			frm.textBox1.Visible=true;
			frm.lblunit.Visible=true;
			frm.btnSave.Text = "Update";
			frm.ShowDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtUnit = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.lblunit = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.Location = new System.Drawing.Point(-1, 1);
			this.lblHeader.Size = new System.Drawing.Size(445, 56);
			this.lblHeader.Text = "      Unit Master";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(260, 148);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(189, 148);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Size = new System.Drawing.Size(455, 18);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(-6, 134);
			this.groupBox2.Size = new System.Drawing.Size(454, 10);
			// 
			// txtUnit
			// 
			this.txtUnit.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtUnit.Location = new System.Drawing.Point(103, 91);
			this.txtUnit.Name = "txtUnit";
			this.txtUnit.Size = new System.Drawing.Size(321, 20);
			this.txtUnit.TabIndex = 72;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 94);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 13);
			this.label2.TabIndex = 74;
			this.label2.Text = "Unit Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.HighlightText;
			this.textBox1.Location = new System.Drawing.Point(103, 65);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(96, 20);
			this.textBox1.TabIndex = 71;
			this.textBox1.Visible = false;
			// 
			// lblunit
			// 
			this.lblunit.AutoSize = true;
			this.lblunit.Location = new System.Drawing.Point(38, 68);
			this.lblunit.Name = "lblunit";
			this.lblunit.Size = new System.Drawing.Size(40, 13);
			this.lblunit.TabIndex = 73;
			this.lblunit.Text = "Unit ID";
			this.lblunit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblunit.Visible = false;
			// 
			// frmUnit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(444, 213);
			this.Controls.Add(this.txtUnit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.lblunit);
			this.Name = "frmUnit";
			this.Text = "Unit";
			this.Controls.SetChildIndex(this.lblunit, 0);
			this.Controls.SetChildIndex(this.textBox1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.txtUnit, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.lblHeader, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
