using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TelreRo.UI.Controls
{
	/// <summary>
	/// ListView that sorts on a clicked column, toggling the direction on repeat clicks, and shades
	/// alternate rows.
	/// </summary>
	public class KZListView : System.Windows.Forms.ListView
	{
		private string statusbartext = string.Empty;

		private System.Drawing.Color oddcolor = Color.FromArgb(255,255,192);
		private System.Drawing.Color evencolor = Color.FromArgb(255,255,255); 

		public KZListView()
		{
		
		
		}

		/// <summary>
		/// The color of the oddrows of a listview.
		/// </summary>
		[Category("WELTEREN Properties"),
		Description("The color of the oddrows.")]
		public System.Drawing.Color OddColor
		{
			get {return oddcolor;}
			set {oddcolor = value;}
		}
		/// <summary>
		/// The color of the even rows of a listview.
		/// </summary>
		[Category("WELTEREN Properties"),
		Description("The color of the even rows.")]
		public System.Drawing.Color EvenColor
		{
			get {return evencolor;}
			set {evencolor = value;}
		}

		/// <summary>
		/// -1 means no column sorted yet, so the first click on any column sorts it ascending.
		/// </summary>
		private int sortColumn = -1;

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			this.BeginUpdate();
			if (e.Column != sortColumn) 
			{
				// Set the sort column to the new column.
				sortColumn = e.Column;
				// Set the sort order to ascending by default.
				this.Sorting = SortOrder.Ascending;
			}
			else 
			{
				// Determine what the last sort order was and change it.
				if(this.Sorting == SortOrder.Ascending)
					this.Sorting = SortOrder.Descending;
				else
					this.Sorting = SortOrder.Ascending;

	
			}

			this.Sort() ;
			// Assigning a sorter makes the ListView sort again with the new column and order.
			this.ListViewItemSorter = new ListViewItemComparer(e.Column, Sorting);
			base.OnColumnClick (e);
			this.EndUpdate();
			// Runs after sorting because row shading follows display position, which the sort just
			// changed.
			AlternateListViewColors();
		}
		public void AlternateListViewColors()
		{
			this.BeginUpdate();
			int rowcounter = 0;
			foreach (ListViewItem thisrow in this.Items)
			{
				// Row 0 counts as even, so the first, third, fifth rows take EvenColor.
				if (rowcounter % 2 != 0)
				{
					thisrow.BackColor = OddColor;
				}
				else
				{
					thisrow.BackColor = EvenColor;
				}
				rowcounter++;
			}
			this.EndUpdate();

		}
	}
	/// <summary>
	/// Compares items by the text of one column: as dates unless both are numbers, then as numbers,
	/// else as plain strings.
	/// </summary>
	class ListViewItemComparer : IComparer 
	{
		private int col;
		private SortOrder order;
		public ListViewItemComparer() 
		{
			order = SortOrder.Ascending;
		}
		public ListViewItemComparer(int column, SortOrder order) 
		{
			col = column;
			this.order = order;
		}

		// Create a method that will sort by date
		// Pass 2 ListViewItem(s) to compare items
		public int Compare(object x, object y) 
		{
			
			// 99 is outside the -1/0/1 range of DateTime.Compare, so it marks that the date parse
			// failed.
			int returnVal = 99;

			// This is used to sort by Date; two numbers, such as 1.5 and 1.10, are left to the number
			// sort below.
			float number;
			try{
				if (!float.TryParse(((ListViewItem)x).SubItems[col].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number) ||
					!float.TryParse(((ListViewItem)y).SubItems[col].Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
				{
					DateTime firstDate =
						DateTime.Parse( ((ListViewItem)x).SubItems[col].Text,CultureInfo.InvariantCulture);
					DateTime secondDate =
						DateTime.Parse(((ListViewItem)y).SubItems[col].Text,CultureInfo.InvariantCulture);
					returnVal = DateTime.Compare(firstDate, secondDate);
				}
			}
			catch 
			{
			}

			// This is used for numbers
			try 
			{
				
				if (returnVal == 99)
				{
					float firstFloat = float.Parse( ((ListViewItem)x).SubItems[col].Text,CultureInfo.InvariantCulture);
					float secondFloat = float.Parse(((ListViewItem)y).SubItems[col].Text,CultureInfo.InvariantCulture);
					// Sign of the difference gives the order, e.g. 2.5 and 10 give -7.5, so -1.
					float fValue = firstFloat - secondFloat;
					// Compare the two items for numbers
					returnVal = 0;
					if (fValue> 0) returnVal = 1;
					if (fValue<0) returnVal = -1;
					if (fValue ==0) returnVal = 0;
				

				}
			}
			catch 
			{
				// Reached when either text is not a number under the invariant culture, e.g. "abc"
				// or "1,5".
				returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
					((ListViewItem)y).SubItems[col].Text);
			}
		
			// Determine whether the sort order is descending.
			if (order == SortOrder.Descending)
			{
				// Invert the value returned by the comparison.
				returnVal *= -1;
			}
			return returnVal;

		}
	}
}
