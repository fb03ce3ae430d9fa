// Example of TelreRo.UI.Controls: a KZListView of dates, numbers and text that sorts on a column
// click and shades alternate rows, an AutoCompleteComboBox that completes typed text from its items,
// and a HighlightingTextBox that takes digits only and shows its hint in the status bar.
using System;
using System.Drawing;
using System.Windows.Forms;
using TelreRo.UI.Controls;

namespace ControlsExample
{
	public sealed class ControlsExample
	{
		private ControlsExample()
		{
		}

		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "TelreRo.UI.Controls";
			form.ClientSize = new Size(360, 260);

			KZListView list = new KZListView();
			list.View = View.Details;
			list.FullRowSelect = true;
			list.SetBounds(8, 8, 344, 120);
			list.Columns.Add("Bought", 110, HorizontalAlignment.Left);
			list.Columns.Add("Price", 80, HorizontalAlignment.Right);
			list.Columns.Add("Item", 140, HorizontalAlignment.Left);
			list.Items.Add(new ListViewItem(new string[] {"3/1/2024", "120.50", "Sofa"}));
			list.Items.Add(new ListViewItem(new string[] {"12/25/2023", "9.99", "Lamp"}));
			list.Items.Add(new ListViewItem(new string[] {"1/15/2024", "45", "Chair"}));
			list.Items.Add(new ListViewItem(new string[] {"6/30/2022", "300", "Table"}));
			list.AlternateListViewColors();

			AutoCompleteComboBox combo = new AutoCompleteComboBox();
			combo.SetBounds(8, 140, 200, 21);
			combo.Items.AddRange(new object[] {"Attic", "Basement", "Bedroom", "Garage", "Kitchen"});

			StatusBar status = new StatusBar();
			HighlightingTextBox text = new HighlightingTextBox();
			text.SetBounds(8, 172, 200, 20);
			text.AllowKeysType = EnforcedDataType.Number;
			text.StatusBarText = "Quantity: digits only";
			text.StatusBar = status;

			form.Controls.AddRange(new Control[] {list, combo, text, status});
			Application.Run(form);
		}
	}
}
