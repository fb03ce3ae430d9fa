/*
 * Drives AutoCompleteComboBox, HighlightingTextBox and KZListView as a user would, but without
 * real input: each test puts its control on a shown form, sets text or properties, and invokes the
 * control's protected On... event method through reflection. It then asserts the resulting text,
 * selection, colours or key handling, and closes the form through the control's Parent.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TelreRo.UI.Controls;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
	/// <summary>
	/// The controls on a shown form, sent the events a user's keys, clicks and focus raise.
	/// </summary>
	public class ControlsTests
	{
		/// <summary>
		/// Looks the method up on the control's runtime type, so an inherited protected method is
		/// found as well as an override. A name with no match makes GetMethod return null, and the
		/// call then throws NullReferenceException. An exception thrown by the handler arrives
		/// wrapped in TargetInvocationException.
		/// </summary>
		private static void raise(Control control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] {e});
		}

		/// <summary>
		/// Showing the form gives the control a parent and a created handle before any text or
		/// selection is set.
		/// </summary>
		private static T shown<T>(T control) where T : Control
		{
			Form form = new Form();
			form.Controls.Add(control);
			form.Show();
			return control;
		}

		[Fact]
		public void AutoCompleteComboBoxCompletesTypedTextAndLeavesWildcardsAlone()
		{
			AutoCompleteComboBox box = shown(new AutoCompleteComboBox());
			box.Items.AddRange(new object[] {"Apple", "Apricot", "Banana"});
			// Typing "apr" is expected to select Apricot (index 1) without regard to case, with
			// the untyped rest "icot" selected.
			box.Text = "apr";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.R));
			Assert.Equal(1, box.SelectedIndex);
			Assert.Equal("icot", box.SelectedText);
			Assert.True(box.MatchFound);

			// With WildCardSearch off, "ap%" becomes "Apple" after Backspace. "apz", which starts
			// no item, is cut back to "ap" with the caret at 2.
			box.Text = "ap%";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.Back));
			Assert.Equal("Apple", box.Text);
			box.Text = "apz";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.Back));
			Assert.Equal(new object[] {"ap", 2}, new object[] {box.Text, box.SelectionStart});

			// With WildCardSearch on, text holding % or _ stays as typed.
			box.WildCardSearch = true;
			box.Text = "ap%";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.Back));
			Assert.Equal("ap%", box.Text);
			box.Text = "b_n";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.N));
			Assert.Equal("b_n", box.Text);
			box.WildCardSearch = false;
			// After "zz" finds no match, a Backspace on "zq" leaves the text as it is, unlike
			// "apz" above.
			box.Text = "zz";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.Z));
			Assert.False(box.MatchFound);
			box.Text = "zq";
			raise(box, "OnKeyUp", new KeyEventArgs(Keys.Back));
			Assert.Equal("zq", box.Text);
			((Form)box.Parent).Close();
		}

		/// <summary>
		/// Reports whether the box set Handled; for a real key press, that keeps the character out
		/// of the text.
		/// </summary>
		private static bool refused(HighlightingTextBox box, char key)
		{
			KeyPressEventArgs e = new KeyPressEventArgs(key);
			raise(box, "OnKeyPress", e);
			return e.Handled;
		}

		[Fact]
		public void HighlightingTextBoxFiltersKeysAndHighlightsWhileFocused()
		{
			HighlightingTextBox box = shown(new HighlightingTextBox());
			StatusBar status = new StatusBar();
			box.Parent.Controls.Add(status);
			box.StatusBar = status;
			box.StatusBarText = "Quantity";
			box.AllowKeysType = EnforcedDataType.Number;
			// Counts KeyPress subscribers. The 9 expected below equals every refused call (4 + 3 +
			// 1 + 1), so the event is raised for refused keys too.
			int presses = 0;
			box.KeyPress += delegate { presses++; };
			Assert.Equal(new[] {true, false, false, true}, new[] {refused(box, 'a'), refused(box, '7'), refused(box, '\b'), refused(box, '.')});
			// Decimal allows one '.': it passes while the text is "1" and is refused once the text
			// is "1.5".
			box.AllowKeysType = EnforcedDataType.Decimal;
			box.Text = "1";
			Assert.Equal(new[] {false, true, false}, new[] {refused(box, '.'), refused(box, 'x'), refused(box, '\b')});
			box.Text = "1.5";
			Assert.True(refused(box, '.'));
			box.AllowKeysType = EnforcedDataType.Any;
			Assert.False(refused(box, 'x'));
			Assert.Equal(9, presses);

			// Entering shows FocusColor and writes StatusBarText to the bar's Text; leaving
			// restores NormalColor and empties it.
			raise(box, "OnEnter", EventArgs.Empty);
			Assert.Equal(box.FocusColor, box.BackColor);
			Assert.Equal("Quantity", status.Text);
			raise(box, "OnLeave", EventArgs.Empty);
			Assert.Equal(box.NormalColor, box.BackColor);
			Assert.Equal(string.Empty, status.Text);
			// With panels shown, PanelNumber 1 sends the hint to the second panel instead.
			status.ShowPanels = true;
			status.Panels.Add("Ready");
			status.Panels.Add(string.Empty);
			box.PanelNumber = 1;
			raise(box, "OnEnter", EventArgs.Empty);
			Assert.Equal("Quantity", status.Panels[1].Text);
			((Form)box.Parent).Close();
		}

		/// <summary>
		/// Joins one column's texts from top to bottom with commas, so a whole order is checked in
		/// a single assert.
		/// </summary>
		private static string column(KZListView list, int index)
		{
			string[] texts = new string[list.Items.Count];
			for (int i = 0; i < texts.Length; i++) texts[i] = list.Items[i].SubItems[index].Text;
			return string.Join(",", texts);
		}

		[Fact]
		public void KZListViewSortsDatesNumbersAndTextTogglesAndShadesRows()
		{
			KZListView list = shown(new KZListView());
			list.View = View.Details;
			list.Columns.Add("Bought", 100, HorizontalAlignment.Left);
			list.Columns.Add("Price", 100, HorizontalAlignment.Left);
			list.Columns.Add("Item", 100, HorizontalAlignment.Left);
			list.Items.Add(new ListViewItem(new string[] {"3/1/2024", "100", "pear"}));
			list.Items.Add(new ListViewItem(new string[] {"12/25/2023", "9.5", "apple"}));
			list.Items.Add(new ListViewItem(new string[] {"1/15/2024", "10", "fig"}));

			// A first click sorts ascending by type. Dates sort as dates, where text order would
			// put 1/15/2024 first. Prices sort by value, where text order would give 10,100,9.5. A
			// second click on the same column reverses the order.
			raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal("12/25/2023,1/15/2024,3/1/2024", column(list, 0));
			raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal("9.5,10,100", column(list, 1));
			raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal("100,10,9.5", column(list, 1));
			raise(list, "OnColumnClick", new ColumnClickEventArgs(2));
			Assert.Equal("apple,fig,pear", column(list, 2));
			// Column 1 was last sorted descending, but the column 2 click in between means this
			// click sorts ascending: 1.10, that is 1.1, comes before 1.5 and 100.
			list.Items[0].SubItems[1].Text = "1.5";
			list.Items[1].SubItems[1].Text = "1.10";
			raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal("1.10,1.5,100", column(list, 1));
			// After sorting, rows 0 and 2 take EvenColor and row 1 takes OddColor.
			Assert.Equal(new[] {list.EvenColor, list.OddColor, list.EvenColor}, new[] {list.Items[0].BackColor, list.Items[1].BackColor, list.Items[2].BackColor});
			((Form)list.Parent).Close();
		}
	}
}
