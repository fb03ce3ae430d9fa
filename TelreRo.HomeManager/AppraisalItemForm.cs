/*
 * A dialog that edits one appraisal. The parameterless constructor starts a blank one, and the
 * other constructor fills the date picker and amount box from the given item. On OK the amount
 * must not be blank. A fresh AppraisalCollection is loaded, the new item is added to it or its
 * matching stored item is changed, and the collection is committed before the form closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using TelreRo.HomeManager.BL;
using TelreRo.UI.Controls;

namespace TelreRo.HomeManager
{
	/// <summary>
	/// Asks for the date and amount of a new appraisal, or of the one given, and saves it.
	/// </summary>
	public class AppraisalItemForm : System.Windows.Forms.Form
	{
		private AppraisalItem appraisalitem;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.Label lblAmount;
		private TelreRo.UI.Controls.HighlightingTextBox txtAmount;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppraisalItemForm()
		{
			InitializeComponent();
		}

		public AppraisalItemForm(AppraisalItem appraisalItem)
		{
			InitializeComponent();
			this.appraisalitem = appraisalItem;
			this.dtpDate.Value = appraisalItem.AppraisalDate;
			// The invariant culture matches the invariant parse in btnOK_Click, so an amount such
			// as 1234.5 comes back unchanged whatever the user's locale.
			this.txtAmount.Text = appraisalItem.AppraisalAmount.ToString(CultureInfo.InvariantCulture);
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
			this.lblDate = new System.Windows.Forms.Label();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.lblAmount = new System.Windows.Forms.Label();
			this.txtAmount = new TelreRo.UI.Controls.HighlightingTextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 12);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(64, 20);
			this.lblDate.TabIndex = 0;
			this.lblDate.Text = "Date";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(80, 8);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(136, 20);
			this.dtpDate.TabIndex = 1;
			// 
			// lblAmount
			// 
			this.lblAmount.Location = new System.Drawing.Point(8, 44);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Size = new System.Drawing.Size(64, 20);
			this.lblAmount.TabIndex = 2;
			this.lblAmount.Text = "Amount";
			// 
			// txtAmount
			// 
			this.txtAmount.AllowKeysType = TelreRo.UI.Controls.EnforcedDataType.Decimal;
			this.txtAmount.Location = new System.Drawing.Point(80, 40);
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.Size = new System.Drawing.Size(136, 20);
			this.txtAmount.StatusBarText = "The appraised value";
			this.txtAmount.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(64, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(144, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// AppraisalItemForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(226, 108);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtAmount);
			this.Controls.Add(this.lblAmount);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.lblDate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppraisalItemForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Appraisal";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Saves a new appraisal, or gives the stored one with the same id the new values, and
		/// closes with OK; an empty amount is refused and nothing is saved.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Trim makes an amount of only spaces count as empty.
			if (this.txtAmount.Text.Trim().Length == 0)
			{
				MessageBox.Show("Please enter the appraised amount.", "Appraisal", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			AppraisalCollection appraisals = new AppraisalCollection();
			// An edit changes the matching item found in the freshly loaded collection, not the
			// item the form was given.
			AppraisalItem item = this.appraisalitem == null ? new AppraisalItem() : appraisals[appraisals.IndexOf(this.appraisalitem)];
			// .Date drops the time part that the picker's Value carries.
			item.AppraisalDate = this.dtpDate.Value.Date;
			item.AppraisalAmount = Convert.ToDecimal(this.txtAmount.Text, CultureInfo.InvariantCulture);
			if (this.appraisalitem == null) appraisals.Add(item);
			appraisals.CommitChangesToDatabase();
			// Setting DialogResult closes the modal form; btnCancel closes it with Cancel through
			// its own DialogResult.
			this.DialogResult = DialogResult.OK;
		}
	}
}
