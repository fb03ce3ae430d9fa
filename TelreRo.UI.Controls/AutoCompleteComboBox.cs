using System;
using System.Windows.Forms;

namespace TelreRo.UI.Controls
{
	/// <summary>
	/// ComboBox that, on each key release, selects the first list item starting with the typed text
	/// and highlights the completed remainder.
	/// </summary>
	public class AutoCompleteComboBox : System.Windows.Forms.ComboBox
	{
		private bool _WildCardSearch = false;

		private bool matchfound = false;
		public bool WildCardSearch
		{
			get{return _WildCardSearch;}
			set{_WildCardSearch = value;}
		}
		public bool MatchFound
		{
			get {return matchfound;}
			set {matchfound = value;}
		}
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			// With WildCardSearch on, text containing any of these characters is left as typed so
			// the wildcard reaches the caller's search.
			string[] WildCardStrings = new string[]{"%","_","<",">"};
			if (WildCardSearch)
			{
				for (int index=0;index<WildCardStrings.Length;index++)
				{
					if (this.Text.IndexOf(WildCardStrings[index]) >-1)
					{
						return;
					}
				}
			}
			AutoComplete(this,e);
		}
		private void AutoComplete(ComboBox cbo, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Back && cbo.Text.Length >0 && MatchFound)
			{
				// Drops one more character so Backspace removes a typed character and not just the
				// highlighted completion; with no completion shown, Backspace has removed it already.
				cbo.Text = cbo.Text.Substring(0,cbo.Text.Length-1);
				cbo.SelectionStart = cbo.Text.Length;
			}

			if ((e.KeyCode == Keys.Left) ||
				(e.KeyCode == Keys.Right) ||
				(e.KeyCode == Keys.Up) ||
				(e.KeyCode == Keys.Down) ||
				(e.KeyCode == Keys.PageUp) ||
				(e.KeyCode == Keys.PageDown) ||
				(e.KeyCode == Keys.Home) ||
				(e.KeyCode == Keys.ShiftKey) ||
				(e.KeyCode == Keys.Delete) ||
				(e.KeyCode == Keys.End))
			{
				return;
			}
			int i;
			string s = cbo.Text;
			
			// Find the string in the combobox
			i = cbo.FindString(s);
			
			// If found, select the item and hilight
			if(i > -1)
			{
				string cboitem = cbo.Items[i].ToString();
				cbo.SelectedIndex = i;
				// Highlight starts after the typed prefix, so the next keystroke replaces only the
				// suggested tail.
				cbo.SelectionStart = s.Length;
				cbo.SelectionLength = cboitem.Length;
				MatchFound = true;
			}
			else
				MatchFound = false;
		}

	}
}
