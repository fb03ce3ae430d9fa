/*
 * Shows appraisals as rows in a details list view, with New and Delete buttons and a context menu
 * offering New, Edit and Delete. LoadListView rebuilds the rows from the appraisallist field and
 * raises Updated, and setting AppraisalList also triggers a rebuild. New and edit open
 * AppraisalItemForm and, on OK, replace the collection with a new AppraisalCollection. Delete
 * removes the selected item and commits it before rebuilding. The menu items and the Delete key
 * call the button and double-click handlers, so those handlers hold the logic.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.BL;

namespace TelreRo.HomeManager
{
	/// <summary>
	/// Summary description for AppraisalListControl.
	/// </summary>
	public class AppraisalListControl : System.Windows.Forms.UserControl
	{
		#region Private Variables
		/// <summary>
		/// Backing field for AppraisalList and the source LoadListView reads. It stays null in the
		/// designer, because the constructor creates it only outside devenv.exe.
		/// </summary>
		private AppraisalCollection appraisallist;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListView lstAppraisalList;
		/// <summary>
		/// First column, holding the appraisal id. InitializeComponent gives it no text and width
		/// 0, so it is not visible.
		/// </summary>
		private System.Windows.Forms.ColumnHeader colAppraisalID;
		private System.Windows.Forms.ColumnHeader colAppraisalDate;
		private System.Windows.Forms.ColumnHeader colAmount;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem newAppraisalMenu;
		private System.Windows.Forms.MenuItem EditAppraisalMenu;
		private System.Windows.Forms.MenuItem DeleteAppraisalMenu;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region Public Events

		/// <summary>
		/// Raised at the end of every LoadListView, including the one inside the constructor, which
		/// runs before any subscriber can attach.
		/// </summary>
		public event EventHandler Updated;
		#endregion

		#region Constructors and Methods

		public AppraisalListControl()
		{
			InitializeComponent();
			// The collection is loaded and the idle handler hooked only when not hosted by
			// devenv.exe, i.e. outside the designer.
			if(Application.ExecutablePath.ToLower(CultureInfo.InvariantCulture).IndexOf("devenv.exe") == -1)
			{
				appraisallist = new AppraisalCollection();
				LoadListView();
				Application.Idle +=new EventHandler(Application_Idle);
			}
		}

		private void Application_Idle(object sender, EventArgs e)
			{
				// These run on every idle pass as well as on selection change, so the enabled
				// state keeps up with the selection.
				EditAppraisalMenu.Enabled=(lstAppraisalList.SelectedItems.Count>0);
				DeleteAppraisalMenu.Enabled=(lstAppraisalList.SelectedItems.Count>0);
				btnDelete.Enabled = (lstAppraisalList.SelectedItems.Count >0);
			}

		/// <summary>
		/// Updates the enabled state as soon as the selection changes, without waiting for the next
		/// idle pass.
		/// </summary>
		private void lstAppraisalList_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				EditAppraisalMenu.Enabled=(lstAppraisalList.SelectedItems.Count>0);
				DeleteAppraisalMenu.Enabled=(lstAppraisalList.SelectedItems.Count>0);
				btnDelete.Enabled = (lstAppraisalList.SelectedItems.Count >0);
			}
	

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				// Application.Idle is static, so the control stays referenced until it is
				// unhooked. A new delegate with the same target and method compares equal and
				// removes the original.
				Application.Idle -= new EventHandler(Application_Idle);
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnNew = new System.Windows.Forms.Button();
			this.lstAppraisalList = new System.Windows.Forms.ListView();
			this.colAppraisalID = new System.Windows.Forms.ColumnHeader();
			this.colAppraisalDate = new System.Windows.Forms.ColumnHeader();
			this.colAmount = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.newAppraisalMenu = new System.Windows.Forms.MenuItem();
			this.EditAppraisalMenu = new System.Windows.Forms.MenuItem();
			this.DeleteAppraisalMenu = new System.Windows.Forms.MenuItem();
			this.btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnNew
			// 
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNew.Location = new System.Drawing.Point(1, 8);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(64, 23);
			this.btnNew.TabIndex = 1;
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// lstAppraisalList
			// 
			this.lstAppraisalList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lstAppraisalList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstAppraisalList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.colAppraisalID,
																								this.colAppraisalDate,
																								this.colAmount});
			this.lstAppraisalList.ContextMenu = this.contextMenu1;
			this.lstAppraisalList.FullRowSelect = true;
			this.lstAppraisalList.GridLines = true;
			this.lstAppraisalList.Location = new System.Drawing.Point(0, 40);
			this.lstAppraisalList.MultiSelect = false;
			this.lstAppraisalList.Name = "lstAppraisalList";
			this.lstAppraisalList.Size = new System.Drawing.Size(240, 136);
			this.lstAppraisalList.TabIndex = 2;
			this.lstAppraisalList.View = System.Windows.Forms.View.Details;
			this.lstAppraisalList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstAppraisalList_KeyDown);
			this.lstAppraisalList.DoubleClick += new System.EventHandler(this.lstAppraisalList_DoubleClick);
			this.lstAppraisalList.SelectedIndexChanged += new System.EventHandler(this.lstAppraisalList_SelectedIndexChanged);
			// 
			// colAppraisalID
			// 
			this.colAppraisalID.Text = "";
			this.colAppraisalID.Width = 0;
			// 
			// colAppraisalDate
			// 
			this.colAppraisalDate.Text = "Date";
			this.colAppraisalDate.Width = 98;
			// 
			// colAmount
			// 
			this.colAmount.Text = "Amount";
			this.colAmount.Width = 128;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.newAppraisalMenu,
																						 this.EditAppraisalMenu,
																						 this.DeleteAppraisalMenu});
			// 
			// newAppraisalMenu
			// 
			this.newAppraisalMenu.Index = 0;
			this.newAppraisalMenu.Text = "New";
			this.newAppraisalMenu.Click += new System.EventHandler(this.newAppraisalMenu_Click);
			// 
			// EditAppraisalMenu
			// 
			this.EditAppraisalMenu.Index = 1;
			this.EditAppraisalMenu.Text = "Edit";
			this.EditAppraisalMenu.Click += new System.EventHandler(this.EditAppraisalMenu_Click);
			// 
			// DeleteAppraisalMenu
			// 
			this.DeleteAppraisalMenu.Index = 2;
			this.DeleteAppraisalMenu.Text = "Delete";
			this.DeleteAppraisalMenu.Click += new System.EventHandler(this.DeleteAppraisalMenu_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Location = new System.Drawing.Point(73, 8);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(64, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// AppraisalListControl
			// 
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lstAppraisalList);
			this.Controls.Add(this.btnNew);
			this.Name = "AppraisalListControl";
			this.Size = new System.Drawing.Size(240, 176);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			using (AppraisalItemForm appraisalitem = new AppraisalItemForm())
			{
				if (appraisalitem.ShowDialog() == DialogResult.OK)
				{
					// Assigning through the property reloads the view. The collection is re-read
					// because the dialog has already saved.
					AppraisalList = new AppraisalCollection();
					LoadListView();
				}
			}
		}

		private void newAppraisalMenu_Click(object sender, System.EventArgs e)
		{
			// btnNew_Click reads neither argument, so the sender and null event data only fill the
			// signature.
			this.btnNew_Click(this.newAppraisalMenu, null);
		}

		private void lstAppraisalList_DoubleClick(object sender, System.EventArgs e)
		{
			// This maps the selected row to the collection position. It relies on rows being added
			// in collection order, with no sorting.
			AppraisalList.CurrentPosition = lstAppraisalList.SelectedIndices[0];
			using (AppraisalItemForm appraisalitem = new AppraisalItemForm(AppraisalList.CurrentAppraisalItem))
			{
				if (appraisalitem.ShowDialog() == DialogResult.OK)
				{
					AppraisalList = new AppraisalCollection();
					LoadListView();
				}
			}
		}

		private void EditAppraisalMenu_Click(object sender, System.EventArgs e)
		{
			// The Edit item is enabled only while a row is selected, which the double-click
			// handler needs for SelectedIndices[0].
			this.lstAppraisalList_DoubleClick(this.lstAppraisalList, null);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DialogResult result;
			result = MessageBox.Show("Are you sure you want to delete this record?","Confirm delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result==DialogResult.Yes)
			{
				// The row index is used as the collection position, as in the edit path. For
				// example, the third row selects position 2.
				AppraisalList.CurrentPosition = lstAppraisalList.SelectedIndices[0];
				AppraisalList.Remove(AppraisalList.CurrentAppraisalItem);
				// The delete is written to the database at once, before the view is reloaded.
				AppraisalList.CommitChangesToDatabase();
				LoadListView();
			}
		}

		private void DeleteAppraisalMenu_Click(object sender, System.EventArgs e)
		{
			// The handler ignores its arguments; the confirmation prompt and the selected row
			// decide what happens.
			this.btnDelete_Click(this.btnDelete, null);
		}

		/// <summary>
		/// Rows are built as id, date and amount, in the column order set in InitializeComponent.
		/// The try/finally pairs BeginUpdate with EndUpdate, so drawing resumes even if enumeration
		/// or an Updated handler throws.
		/// </summary>
		private void LoadListView()
		{
			ListViewItem item;
			try
			{
				lstAppraisalList.BeginUpdate();
				lstAppraisalList.Items.Clear();
				foreach(AppraisalItem appraisalitem in appraisallist)
				{
					item = new ListViewItem(appraisalitem.AppraisalId.ToString(CultureInfo.InvariantCulture));
					item.SubItems.Add(appraisalitem.AppraisalDate.ToShortDateString());
					item.SubItems.Add(appraisalitem.AppraisalAmount.ToString(CultureInfo.InvariantCulture));
					lstAppraisalList.Items.Add(item);
				}
				if (this.Updated !=null)
				{
					// Raised with null event data after every reload.
					Updated(this, null);
				}
			}
			finally
			
			{
				lstAppraisalList.EndUpdate();
			}
		}

		private void lstAppraisalList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A selection is required because btnDelete_Click reads SelectedIndices[0].
			if(e.KeyCode==System.Windows.Forms.Keys.Delete && lstAppraisalList.SelectedItems.Count>0)
			{
				this.btnDelete_Click(null,null);
			}
		}

		#endregion
		#region Properties

		/// <summary>
		/// Reading returns the live collection, so callers share it with the view. The edit and
		/// delete handlers use the getter to set CurrentPosition.
		/// </summary>
		public AppraisalCollection AppraisalList
		{
			get
			{
				return appraisallist;
			}
			set
			{
				// A null value is ignored and the current list is kept.
				if (value !=null)
				{
					appraisallist=value;
					LoadListView();
				}
			}
		}
		#endregion
	}
}
