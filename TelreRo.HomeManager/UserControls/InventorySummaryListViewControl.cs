/*
 * Shows inventory items as an ID, description and location list with striped rows, single
 * selection and column sorting. LoadListView builds a new InventoryCollection from the current
 * FilterMode and SearchText, refills the rows and selects the first row. The overload then also
 * selects the row whose hidden ID matches. Key, mouse, column-click and selection events from the
 * inner ListView are raised again with this control as sender. The context menu's New and Delete
 * items raise NewItem and DeleteItem with null event args. Column clicks also sort through
 * ListViewItemComparer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.BL;

namespace TelreRo.HomeManager.UserControls
{
	/// <summary>
	/// Summary description for InventorySummaryListViewControl.
	/// </summary>
	/// 
	public class InventorySummaryListViewControl : System.Windows.Forms.UserControl
	{
		#region Private Variables
		private System.Windows.Forms.ListView listView1;
		private FormFilterMode filtermode;
		private string searchtext;
		private InventoryCollection inventoryitems;
		/// <summary>
		/// Index of the column last sorted, -1 until the first click, so the first click on any
		/// column sorts ascending.
		/// </summary>
		private int sortColumn = -1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemNew;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.MenuItem menuItemDelete;
		#endregion
		#region Public Events

		public event System.Windows.Forms.KeyEventHandler ListKeyDown;
		public event System.Windows.Forms.MouseEventHandler ListMouseDown;
		public event System.Windows.Forms.ColumnClickEventHandler ListColumnClick;
		public event EventHandler ListIndexChanged;
		public event EventHandler NewItem;
		public event EventHandler DeleteItem;

		#endregion
		#region Constructors and Methods

		public InventorySummaryListViewControl()
		{
			InitializeComponent();
			initializeListView();
			// Search text and filter are set before any load, so the first InventoryCollection
			// gets an empty search and the All filter.
			SearchText = string.Empty;
			FilterMode = FormFilterMode.All;
		}


		public FormFilterMode FilterMode
		{
			get 
			{
				return filtermode;
			}
			set 
			{
				filtermode = value;
			}
		}
		
		public string SearchText
		{
			get 
			{
				return searchtext;
			}
			set 
			{
				searchtext = value;
			}
		}
		public InventoryCollection InventoryItems
		{
			get
			{
				// Each read builds a new collection from the current filter and search text and
				// overwrites the cached field.
				inventoryitems = new InventoryCollection(FilterMode, SearchText);
				return inventoryitems;
			}
		}

		public ListView InventorySummaryListView
		{
			get
			{
				return this.listView1;
			}
		}

		/// <summary>
		/// Refills the list, then selects the row whose ID column equals selectedItemNumber.
		/// MultiSelect is off, so this replaces the first-row selection LoadListView made. If no
		/// row matches, the first row stays selected.
		/// </summary>
		public void LoadListView(int selectedItemNumber)
		{
			LoadListView();

			foreach (ListViewItem item in listView1.Items)
			{
				// ID text comes from AssetId formatted with the invariant culture, so it parses
				// back with the same culture.
				if (item!=null && Convert.ToInt32(item.Text,CultureInfo.InvariantCulture) == selectedItemNumber)
				{
					if (item.Selected == false) item.Selected=true;
				}
			}
		}
		
		public void LoadListView()
		{

			try
			{
				inventoryitems = new InventoryCollection(FilterMode, SearchText);
				listView1.BeginUpdate();
				listView1.Items.Clear();
	
				// Enumerating InventoryItems builds another collection from FilterMode and
				// SearchText rather than using the one assigned just above.
				foreach(InventorySummaryItem invitem in InventoryItems)
				{
					ListViewItem item  = new ListViewItem(invitem.AssetId.ToString(CultureInfo.InvariantCulture));
					item.SubItems.Add(invitem.Description.ToString(CultureInfo.InvariantCulture));
					item.SubItems.Add(invitem.Location.ToString(CultureInfo.InvariantCulture));
					listView1.Items.Add(item);
				}
				// Row colours are assigned by position, so they must be reapplied after any
				// reload.
				AlternateListViewColors(this.listView1);
			}
			finally
			{
				// EndUpdate runs even if loading throws, which keeps the list from staying frozen.
				// The first row is selected only when rows exist.
				listView1.EndUpdate();
				if (listView1.Items.Count > 0)
				{
					this.listView1.Focus();
					listView1.Items[0].Selected=true;
				}
			}
		}

		private void AlternateListViewColors(System.Windows.Forms.ListView lV)
		{
			listView1.BeginUpdate();
			int i=0;
			Color backColor = Color.White;
			Color alternateColor = Color.FromArgb(230,240,230);

			foreach(System.Windows.Forms.ListViewItem item in lV.Items)
			{
				// Zero-based even rows are white and odd rows get the green tint, so the first row
				// is white.
				if (i%2!=0)
					item.BackColor = alternateColor;
				else
					item.BackColor = backColor;
				i++;
			}
			listView1.EndUpdate();
		}

		private void initializeListView()
		{
			// Clear removes columns as well as items, so the three columns are rebuilt here.
			listView1.Clear();
			listView1.Columns.Add("ID",-1,HorizontalAlignment.Left);
			listView1.Columns.Add("Description",-1,HorizontalAlignment.Left);
			listView1.Columns.Add("Location",-1,HorizontalAlignment.Left);
			// A width of zero hides the ID column while its text stays available for matching and
			// sorting.
			listView1.Columns[0].Width=0;
			// The two visible columns split the list's width at construction time and are not
			// recalculated on resize.
			listView1.Columns[1].Width=this.listView1.Width / 2;
			listView1.Columns[2].Width=this.listView1.Width / 2;
			listView1.KeyDown +=new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			listView1.MouseDown +=new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
			listView1.ColumnClick +=new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
		}

		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.ListKeyDown !=null)
			{
				this.ListKeyDown(this,e);
			}
		}

		private void listView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.ListMouseDown!=null)
			{
				ListMouseDown(this,e);
			}
			
		}

		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if (this.ListColumnClick !=null)
			{
				this.ListColumnClick(this, e);
			}
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ListIndexChanged!=null)
			{
				this.ListIndexChanged(this, e);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.AllowColumnReorder = true;
			this.listView1.AutoArrange = false;
			this.listView1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.ContextMenu = this.contextMenu1;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView1.ForeColor = System.Drawing.Color.DarkGreen;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(328, 208);
			this.listView1.TabIndex = 1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick_1);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemNew,
																						 this.menuItemDelete});
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Text = "New...";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 1;
			this.menuItemDelete.Text = "Delete...";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// InventorySummaryListViewControl
			// 
			this.Controls.Add(this.listView1);
			this.Name = "InventorySummaryListViewControl";
			this.Size = new System.Drawing.Size(328, 208);
			this.ResumeLayout(false);

		}
		#endregion

		private void listView1_ColumnClick_1(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking a new column starts ascending; clicking the same column again flips the
			// order.
			if (e.Column != sortColumn) 
			{
				sortColumn = e.Column;
				listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}
			else 
			{
				if (listView1.Sorting == System.Windows.Forms.SortOrder.Ascending)
					listView1.Sorting = System.Windows.Forms.SortOrder.Descending;
				else
					listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}

			listView1.Sort();
			// The comparer uses the clicked column and the order just chosen.
			listView1.ListViewItemSorter= new ListViewItemComparer(e.Column, listView1.Sorting);
		}

		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			if(this.NewItem != null)
				this.NewItem(this, null);
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			if (this.DeleteItem != null)
				this.DeleteItem(this, null);
		}
		#endregion
	}

	#region Helper Class
	internal class ListViewItemComparer : IComparer
	{
		private int col;
		private System.Windows.Forms.SortOrder order;
		
		public ListViewItemComparer()
		{
			order = System.Windows.Forms.SortOrder.Ascending;
		}
		
		public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
		{
			col = column;
			this.order = order;
		}
		
		/// <summary>
		/// Compares the two items' text in column col as invariant-culture dates, falling back to
		/// string comparison if either fails to parse. Example: "Attic" and "Basement" fail as
		/// dates, and string.Compare gives a negative value; in Descending order that becomes
		/// positive, so "Basement" sorts first.
		/// </summary>
		public int Compare(object x, object y)
		{
			int returnVal;
			try
			{
				DateTime firstDate = System.DateTime.Parse(((ListViewItem)x).SubItems[col].Text,CultureInfo.InvariantCulture);
				DateTime lastDate = System.DateTime.Parse(((ListViewItem)y).SubItems[col].Text,CultureInfo.InvariantCulture);
				returnVal = System.DateTime.Compare(firstDate, lastDate);
			}
			catch
			{
				returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
					((ListViewItem)y).SubItems[col].Text);
			}
			if (order == System.Windows.Forms.SortOrder.Descending)
				returnVal *= -1;
			return returnVal;
		}
	}
	#endregion
}
