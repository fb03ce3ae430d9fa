/*
 * The main window, wiring the residence, filter and inventory controls to the data classes.
 * loadDataFile fills the residence and location combos and reloads the inventory list; it runs at
 * construction and again each time AppConfiguration.DataSourceChanged fires. Choosing a residence
 * stores its id in App.ResidenceId and gives the appraisal list a new AppraisalCollection, and the
 * list's Updated event, like the chart's Resize, redraws the chart. The open, backup, restore,
 * compact and report menu tasks all run through runTask, which shows a wait cursor and turns any
 * exception into a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TelreRo.HomeManager.AL;
using TelreRo.HomeManager.BL;
using TelreRo.HomeManager.DAL;
using TelreRo.HomeManager.UserControls;
using TelreRo.UI.Controls;

namespace TelreRo.HomeManager
{
	/// <summary>
	/// The main window: the inventory list with its filter row, and the appraisals of the chosen
	/// residence with their chart.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuFileOpen;
		private System.Windows.Forms.MenuItem menuFileSeparator;
		private System.Windows.Forms.MenuItem menuFileBackup;
		private System.Windows.Forms.MenuItem menuFileEmailBackup;
		private System.Windows.Forms.MenuItem menuFileRestore;
		private System.Windows.Forms.MenuItem menuFileCompact;
		private System.Windows.Forms.MenuItem menuFileSeparator2;
		private System.Windows.Forms.MenuItem menuFileExit;
		private System.Windows.Forms.MenuItem menuReports;
		private System.Windows.Forms.MenuItem menuReportsByCategory;
		private System.Windows.Forms.MenuItem menuReportsByLocation;
		private System.Windows.Forms.MenuItem menuReportsSeparator;
		private System.Windows.Forms.MenuItem menuReportsPictures;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Label lblResidence;
		private System.Windows.Forms.ComboBox cmbResidence;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.ComboBox cmbFilterMode;
		private TelreRo.UI.Controls.AutoCompleteComboBox cmbSearchText;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Panel panelAppraisals;
		private TelreRo.HomeManager.AppraisalListControl appraisalList;
		private TelreRo.HomeManager.AppraisalChartControl appraisalChart;
		private TelreRo.HomeManager.UserControls.InventorySummaryListViewControl inventoryList;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveBackupDialog;
		private System.Windows.Forms.OpenFileDialog openBackupDialog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();
			// The event is static, so Dispose removes this handler; otherwise the event would keep
			// holding the closed form.
			AppConfiguration.DataSourceChanged += new EventHandler(this.AppConfiguration_DataSourceChanged);
			this.loadDataFile();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				AppConfiguration.DataSourceChanged -= new EventHandler(this.AppConfiguration_DataSourceChanged);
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
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuFileSeparator = new System.Windows.Forms.MenuItem();
			this.menuFileBackup = new System.Windows.Forms.MenuItem();
			this.menuFileEmailBackup = new System.Windows.Forms.MenuItem();
			this.menuFileRestore = new System.Windows.Forms.MenuItem();
			this.menuFileCompact = new System.Windows.Forms.MenuItem();
			this.menuFileSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuReports = new System.Windows.Forms.MenuItem();
			this.menuReportsByCategory = new System.Windows.Forms.MenuItem();
			this.menuReportsByLocation = new System.Windows.Forms.MenuItem();
			this.menuReportsSeparator = new System.Windows.Forms.MenuItem();
			this.menuReportsPictures = new System.Windows.Forms.MenuItem();
			this.panelTop = new System.Windows.Forms.Panel();
			this.lblResidence = new System.Windows.Forms.Label();
			this.cmbResidence = new System.Windows.Forms.ComboBox();
			this.lblFilter = new System.Windows.Forms.Label();
			this.cmbFilterMode = new System.Windows.Forms.ComboBox();
			this.cmbSearchText = new TelreRo.UI.Controls.AutoCompleteComboBox();
			this.btnFilter = new System.Windows.Forms.Button();
			this.panelAppraisals = new System.Windows.Forms.Panel();
			this.appraisalList = new TelreRo.HomeManager.AppraisalListControl();
			this.appraisalChart = new TelreRo.HomeManager.AppraisalChartControl();
			this.inventoryList = new TelreRo.HomeManager.UserControls.InventorySummaryListViewControl();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveBackupDialog = new System.Windows.Forms.SaveFileDialog();
			this.openBackupDialog = new System.Windows.Forms.OpenFileDialog();
			this.panelTop.SuspendLayout();
			this.panelAppraisals.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFile,
																					 this.menuReports});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileOpen,
																					 this.menuFileSeparator,
																					 this.menuFileBackup,
																					 this.menuFileEmailBackup,
																					 this.menuFileRestore,
																					 this.menuFileCompact,
																					 this.menuFileSeparator2,
																					 this.menuFileExit});
			this.menuFile.Text = "&File";
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Index = 0;
			this.menuFileOpen.Text = "&Open...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuFileSeparator
			// 
			this.menuFileSeparator.Index = 1;
			this.menuFileSeparator.Text = "-";
			// 
			// menuFileBackup
			// 
			this.menuFileBackup.Index = 2;
			this.menuFileBackup.Text = "&Backup...";
			this.menuFileBackup.Click += new System.EventHandler(this.menuFileBackup_Click);
			// 
			// menuFileEmailBackup
			// 
			this.menuFileEmailBackup.Index = 3;
			this.menuFileEmailBackup.Text = "&E-mail Backup...";
			this.menuFileEmailBackup.Click += new System.EventHandler(this.menuFileEmailBackup_Click);
			// 
			// menuFileRestore
			// 
			this.menuFileRestore.Index = 4;
			this.menuFileRestore.Text = "&Restore...";
			this.menuFileRestore.Click += new System.EventHandler(this.menuFileRestore_Click);
			// 
			// menuFileCompact
			// 
			this.menuFileCompact.Index = 5;
			this.menuFileCompact.Text = "&Compact and Repair";
			this.menuFileCompact.Click += new System.EventHandler(this.menuFileCompact_Click);
			// 
			// menuFileSeparator2
			// 
			this.menuFileSeparator2.Index = 6;
			this.menuFileSeparator2.Text = "-";
			// 
			// menuFileExit
			// 
			this.menuFileExit.Index = 7;
			this.menuFileExit.Text = "E&xit";
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuReports
			// 
			this.menuReports.Index = 1;
			this.menuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuReportsByCategory,
																						this.menuReportsByLocation,
																						this.menuReportsSeparator,
																						this.menuReportsPictures});
			this.menuReports.Text = "&Reports";
			// 
			// menuReportsByCategory
			// 
			this.menuReportsByCategory.Index = 0;
			this.menuReportsByCategory.Text = "By &Category";
			this.menuReportsByCategory.Click += new System.EventHandler(this.menuReportsByCategory_Click);
			// 
			// menuReportsByLocation
			// 
			this.menuReportsByLocation.Index = 1;
			this.menuReportsByLocation.Text = "By &Location";
			this.menuReportsByLocation.Click += new System.EventHandler(this.menuReportsByLocation_Click);
			// 
			// menuReportsSeparator
			// 
			this.menuReportsSeparator.Index = 2;
			this.menuReportsSeparator.Text = "-";
			// 
			// menuReportsPictures
			// 
			this.menuReportsPictures.Index = 3;
			this.menuReportsPictures.Text = "Include &Pictures";
			this.menuReportsPictures.Click += new System.EventHandler(this.menuReportsPictures_Click);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.lblResidence);
			this.panelTop.Controls.Add(this.cmbResidence);
			this.panelTop.Controls.Add(this.lblFilter);
			this.panelTop.Controls.Add(this.cmbFilterMode);
			this.panelTop.Controls.Add(this.cmbSearchText);
			this.panelTop.Controls.Add(this.btnFilter);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(640, 36);
			this.panelTop.TabIndex = 0;
			// 
			// lblResidence
			// 
			this.lblResidence.Location = new System.Drawing.Point(8, 10);
			this.lblResidence.Name = "lblResidence";
			this.lblResidence.Size = new System.Drawing.Size(64, 20);
			this.lblResidence.TabIndex = 0;
			this.lblResidence.Text = "Residence";
			// 
			// cmbResidence
			// 
			this.cmbResidence.DisplayMember = "HomeDescription";
			this.cmbResidence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbResidence.Location = new System.Drawing.Point(72, 8);
			this.cmbResidence.Name = "cmbResidence";
			this.cmbResidence.Size = new System.Drawing.Size(144, 21);
			this.cmbResidence.TabIndex = 1;
			this.cmbResidence.SelectedIndexChanged += new System.EventHandler(this.cmbResidence_SelectedIndexChanged);
			// 
			// lblFilter
			// 
			this.lblFilter.Location = new System.Drawing.Point(232, 10);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(40, 20);
			this.lblFilter.TabIndex = 2;
			this.lblFilter.Text = "Show";
			// 
			// cmbFilterMode
			// 
			this.cmbFilterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFilterMode.Items.AddRange(new object[] {
															   TelreRo.HomeManager.DAL.FormFilterMode.All,
															   TelreRo.HomeManager.DAL.FormFilterMode.ByCategory,
															   TelreRo.HomeManager.DAL.FormFilterMode.ByLocation,
															   TelreRo.HomeManager.DAL.FormFilterMode.NotAssigned,
															   TelreRo.HomeManager.DAL.FormFilterMode.Search});
			this.cmbFilterMode.Location = new System.Drawing.Point(272, 8);
			this.cmbFilterMode.Name = "cmbFilterMode";
			this.cmbFilterMode.Size = new System.Drawing.Size(104, 21);
			this.cmbFilterMode.TabIndex = 3;
			// 
			// cmbSearchText
			// 
			this.cmbSearchText.Location = new System.Drawing.Point(384, 8);
			this.cmbSearchText.Name = "cmbSearchText";
			this.cmbSearchText.Size = new System.Drawing.Size(160, 21);
			this.cmbSearchText.TabIndex = 4;
			this.cmbSearchText.WildCardSearch = true;
			// 
			// btnFilter
			// 
			this.btnFilter.Location = new System.Drawing.Point(552, 7);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new System.Drawing.Size(64, 23);
			this.btnFilter.TabIndex = 5;
			this.btnFilter.Text = "Filter";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// panelAppraisals
			// 
			this.panelAppraisals.Controls.Add(this.appraisalChart);
			this.panelAppraisals.Controls.Add(this.appraisalList);
			this.panelAppraisals.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelAppraisals.Location = new System.Drawing.Point(360, 36);
			this.panelAppraisals.Name = "panelAppraisals";
			this.panelAppraisals.Size = new System.Drawing.Size(280, 412);
			this.panelAppraisals.TabIndex = 2;
			// 
			// appraisalList
			// 
			this.appraisalList.Dock = System.Windows.Forms.DockStyle.Top;
			this.appraisalList.Location = new System.Drawing.Point(0, 0);
			this.appraisalList.Name = "appraisalList";
			this.appraisalList.Size = new System.Drawing.Size(280, 176);
			this.appraisalList.TabIndex = 0;
			this.appraisalList.Updated += new System.EventHandler(this.appraisalList_Updated);
			// 
			// appraisalChart
			// 
			this.appraisalChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.appraisalChart.Location = new System.Drawing.Point(0, 176);
			this.appraisalChart.Name = "appraisalChart";
			this.appraisalChart.Size = new System.Drawing.Size(280, 236);
			this.appraisalChart.TabIndex = 1;
			this.appraisalChart.Resize += new System.EventHandler(this.appraisalList_Updated);
			// 
			// inventoryList
			// 
			this.inventoryList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inventoryList.Location = new System.Drawing.Point(0, 36);
			this.inventoryList.Name = "inventoryList";
			this.inventoryList.Size = new System.Drawing.Size(360, 412);
			this.inventoryList.TabIndex = 1;
			this.inventoryList.NewItem += new System.EventHandler(this.inventoryList_NewItem);
			this.inventoryList.DeleteItem += new System.EventHandler(this.inventoryList_DeleteItem);
			// 
			// openFileDialog
			// 
			this.openFileDialog.CheckFileExists = false;
			this.openFileDialog.Filter = "Home Manager data files (*.hdb)|*.hdb";
			// 
			// saveBackupDialog
			// 
			this.saveBackupDialog.DefaultExt = "hbk";
			this.saveBackupDialog.Filter = "Home Manager backup files (*.hbk)|*.hbk";
			// 
			// openBackupDialog
			// 
			this.openBackupDialog.Filter = "Home Manager backup files (*.hbk)|*.hbk|All files (*.*)|*.*";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(640, 448);
			this.Controls.Add(this.inventoryList);
			this.Controls.Add(this.panelAppraisals);
			this.Controls.Add(this.panelTop);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Home Manager";
			this.panelTop.ResumeLayout(false);
			this.panelAppraisals.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads the residences, the locations of the filter row and the inventory list from the
		/// data file; choosing the first residence loads its appraisals.
		/// </summary>
		private void loadDataFile()
		{
			this.cmbResidence.Items.Clear();
			foreach (Residence residence in new ResidenceCollection())
			{
				this.cmbResidence.Items.Add(residence);
			}
			// Setting SelectedIndex raises SelectedIndexChanged, which sets App.ResidenceId and
			// loads that residence's appraisals; with no residences, none are loaded.
			if (this.cmbResidence.Items.Count > 0) this.cmbResidence.SelectedIndex = 0;
			this.cmbSearchText.Items.Clear();
			// The search box offers location names, which suit the ByLocation mode, and typed text
			// serves the other modes.
			foreach (LookupField location in new LocationsCollection())
			{
				this.cmbSearchText.Items.Add(location.Text);
			}
			// The mode combo starts at the list's current mode, so the first Filter click keeps
			// that mode unless the user changes it.
			this.cmbFilterMode.SelectedItem = this.inventoryList.FilterMode;
			this.inventoryList.LoadListView();
		}

		private void AppConfiguration_DataSourceChanged(object sender, EventArgs e)
		{
			this.loadDataFile();
		}

		private void cmbResidence_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The id is stored before the collection is built, because DSAppraisalList filters on
			// App.ResidenceId when it is constructed.
			App.ResidenceId = ((Residence)this.cmbResidence.SelectedItem).HomeId;
			this.appraisalList.AppraisalList = new AppraisalCollection();
		}

		private void appraisalList_Updated(object sender, System.EventArgs e)
		{
			// The null check skips redrawing while no residence has been chosen.
			if (this.appraisalList.AppraisalList != null) this.appraisalChart.LoadAppraisalValues(this.appraisalList.AppraisalList);
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			// SearchText binds the filter's ? mark only for ByCategory, ByLocation and Search; All
			// and NotAssigned ignore it. For example, Search with %lamp% matches any description
			// that contains lamp.
			this.inventoryList.FilterMode = (FormFilterMode)this.cmbFilterMode.SelectedItem;
			this.inventoryList.SearchText = this.cmbSearchText.Text;
			this.inventoryList.LoadListView();
		}

		private void inventoryList_NewItem(object sender, System.EventArgs e)
		{
			string description = ask("New Asset", "Description:");
			// Cancel or an empty description stops here, but an empty location still goes on,
			// since only Cancel stops at the second prompt.
			if (description == null || description.Length == 0) return;
			string location = ask("New Asset", "Location:");
			if (location == null) return;
			InventoryCollection inventory = this.inventoryList.InventoryItems;
			InventorySummaryItem item = new InventorySummaryItem();
			item.Description = description;
			item.Location = location;
			inventory.Add(item);
			inventory.CommitChangesToDatabase();
			this.inventoryList.LoadListView();
		}

		private void inventoryList_DeleteItem(object sender, System.EventArgs e)
		{
			ListView listview = this.inventoryList.InventorySummaryListView;
			if (listview.SelectedItems.Count == 0) return;
			// The second column's text names the asset in the prompt, and the first column's text
			// is parsed as its id below.
			if (MessageBox.Show("Are you sure you want to delete " + listview.SelectedItems[0].SubItems[1].Text + "?", "Confirm delete",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			int assetid = Convert.ToInt32(listview.SelectedItems[0].Text, CultureInfo.InvariantCulture);
			InventoryCollection inventory = this.inventoryList.InventoryItems;
			foreach (InventorySummaryItem item in inventory)
			{
				if (item.AssetId == assetid)
				{
					inventory.Remove(item);
					// The loop breaks right after Remove, because going on with a foreach over a
					// changed collection throws.
					break;
				}
			}
			// The commit runs even when no item matched the id.
			inventory.CommitChangesToDatabase();
			this.inventoryList.LoadListView();
		}

		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			if (this.openFileDialog.ShowDialog(this) != DialogResult.OK) return;
			this.runTask("Open", delegate
			{
				// The chosen file goes to Program.PrepareDataFile before it becomes
				// AppConfiguration.FileName; a failure in either step shows in runTask's message
				// box. CheckFileExists is false, so a name that does not yet exist can be chosen.
				Program.PrepareDataFile(this.openFileDialog.FileName);
				AppConfiguration.FileName = this.openFileDialog.FileName;
			});
		}

		/// <summary>
		/// Runs a menu task and shows its failure's message.
		/// </summary>
		private void runTask(string title, MethodInvoker task)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				task();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The cursor is reset in finally, so it returns to normal after a failure too.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Gives a backup the data file and the file of every asset picture.
		/// </summary>
		private static void addBackupSources(TaskBackup backup)
		{
			backup.DataFileName = AppConfiguration.FileName;
			// The data file and the FileName of each picture in this collection become backup
			// sources.
			InventoryPictures pictures = new InventoryPictures(0);
			for (int i = 0; i < pictures.Count; i++)
			{
				backup.Source.Add(((Picture)pictures[i]).FileName);
			}
		}

		private void menuFileBackup_Click(object sender, System.EventArgs e)
		{
			if (this.saveBackupDialog.ShowDialog(this) != DialogResult.OK) return;
			this.runTask("Backup", delegate
			{
				TaskBackup backup = new TaskBackup();
				addBackupSources(backup);
				backup.Destination.Add(this.saveBackupDialog.FileName);
				backup.Execute();
			});
		}

		private void menuFileEmailBackup_Click(object sender, System.EventArgs e)
		{
			string address = ask("E-mail Backup", "Send to:");
			// A cancelled or empty address sends nothing.
			if (address == null || address.Length == 0) return;
			this.runTask("E-mail Backup", delegate
			{
				TaskBackupToEmail backup = new TaskBackupToEmail();
				addBackupSources(backup);
				backup.EmailDestination.Add(address);
				backup.Execute();
			});
		}

		private void menuFileRestore_Click(object sender, System.EventArgs e)
		{
			if (this.openBackupDialog.ShowDialog(this) != DialogResult.OK) return;
			this.runTask("Restore", delegate
			{
				TaskRestore restore = new TaskRestore(new HomeManagerBackupFile(new FileInfo(this.openBackupDialog.FileName)));
				restore.Execute();
				// After a restore, the program points at the newly written data file, not at the
				// one that was open.
				AppConfiguration.FileName = restore.RestoreNewDBFile.FullName;
			});
		}

		private void menuFileCompact_Click(object sender, System.EventArgs e)
		{
			this.runTask("Compact and Repair", delegate
			{
				new TaskCompactAndRepair(AppConfiguration.FileName).Execute();
				// The file name does not change here, so the form reloads its data itself.
				this.loadDataFile();
			});
		}

		/// <summary>
		/// Writes the report of the inventory list's current filter and opens it.
		/// </summary>
		private void openReport(GroupBy groupBy)
		{
			this.runTask("Report", delegate
			{
				ReportManager report = new ReportManager();
				report.FilterField = this.inventoryList.FilterMode;
				// The report uses the filter the list last applied, not what the combos show now
				// if Filter was not clicked since.
				report.FilterValue = this.inventoryList.SearchText;
				// Pictures go into the report only while Include Pictures is checked.
				report.OpenReport(groupBy, this.menuReportsPictures.Checked);
			});
		}

		private void menuReportsByCategory_Click(object sender, System.EventArgs e)
		{
			this.openReport(GroupBy.Category);
		}

		private void menuReportsByLocation_Click(object sender, System.EventArgs e)
		{
			this.openReport(GroupBy.Location);
		}

		private void menuReportsPictures_Click(object sender, System.EventArgs e)
		{
			// The menu item works as a toggle that openReport reads later.
			this.menuReportsPictures.Checked = !this.menuReportsPictures.Checked;
		}

		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Asks for one line of text; null when cancelled.
		/// </summary>
		private static string ask(string title, string prompt)
		{
			using (Form form = new Form())
			{
				Label label = new Label();
				TextBox text = new TextBox();
				Button ok = new Button();
				Button cancel = new Button();
				label.SetBounds(8, 10, 80, 20);
				label.Text = prompt;
				text.SetBounds(88, 8, 200, 20);
				ok.SetBounds(136, 40, 72, 23);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				cancel.SetBounds(216, 40, 72, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				form.Text = title;
				form.ClientSize = new Size(296, 72);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.Controls.AddRange(new Control[] {label, text, ok, cancel});
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				// OK returns the typed text, which may be empty; Cancel or closing the window
				// returns null. The using block disposes the form either way.
				return form.ShowDialog() == DialogResult.OK ? text.Text : null;
			}
		}
	}
}
