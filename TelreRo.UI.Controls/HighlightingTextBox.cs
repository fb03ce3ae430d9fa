using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace TelreRo.UI.Controls
{
	public enum EnforcedDataType
	{
		Any,Number,Decimal
	}

	/// <summary>
	/// TextBox that changes background while focused, writes StatusBarText to a status bar on entry
	/// and can restrict typed keys.
	/// </summary>
	public class HighlightingTextBox : System.Windows.Forms.TextBox
	{
		private string statusbartext = string.Empty;
		private System.Drawing.Color focusColor = Color.FromArgb(255,255,192);
		private System.Drawing.Color unfocusedColor = Color.FromArgb(255,255,255);
		private StatusBar statusbar;
		private int panelnumber;
		private EnforcedDataType enforceddatatype = EnforcedDataType.Any;

		public HighlightingTextBox()
		{
		
		}
		/// <summary>
		/// OnKeyPress event allows validation of data.
		/// </summary>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			switch (AllowKeysType)
			{
				case EnforcedDataType.Number:
					// Character 8 is Backspace; it stays allowed so the user can still delete in
					// numeric mode.
					if (e.KeyChar != 8 && !Char.IsNumber(e.KeyChar))
						e.Handled=true;
					base.OnKeyPress(e);
					break;
				case EnforcedDataType.Decimal:
					// Only one decimal point is accepted: a second '.' is rejected while the text
					// already holds one.
					if (e.KeyChar == '.' && this.Text.IndexOf(".",0) >=0)
					{
						e.Handled=true;
					}
					if (e.KeyChar != 8 && e.KeyChar != '.' && !Char.IsNumber(e.KeyChar))
						e.Handled=true;
					base.OnKeyPress(e);
					break;

				case EnforcedDataType.Any:
					base.OnKeyPress(e);
					break;

				default:
					base.OnKeyPress(e);
					break;
			}
		}

		protected override void OnEnter(System.EventArgs e)
		{
			base.OnEnter(e);
			this.BackColor = focusColor;
			if (statusbar != null )
			{
				// A bar that shows panels shows the hint in panel PanelNumber.
				if (statusbar.ShowPanels)
					statusbar.Panels[panelnumber].Text = statusbartext;
				else
					statusbar.Text = statusbartext;
			}
		}
		protected override void OnLeave(System.EventArgs e)
		{
			base.OnLeave(e);
			this.BackColor = unfocusedColor;
			if (statusbar != null )
			{
				// Clears the hint on leave so it never outlives the focus of this box.
				if (statusbar.ShowPanels)
					statusbar.Panels[panelnumber].Text = string.Empty;
				else
					statusbar.Text = string.Empty;
			}
		}
		/// <summary>A short summary to describe the field.</summary>
		[Category("Highlighting"),
		Description("A short summary to describe the field.")]
		public string StatusBarText
		{
			get{return statusbartext;}
			set{statusbartext = value;}
		}
		/// <summary>
		/// Color of the textbox when it has focus.
		/// </summary>
		[Category("Highlighting"),
		Description("The color of the text box when it has focus.")]
		public System.Drawing.Color FocusColor
		{
			get {return focusColor;}
			set {focusColor = value;}
		}
		/// <summary>
		/// Color of the textbox when it does not have focus.
		/// </summary>
		[Category("Highlighting"),
		Description("The normal background color of the textbox.")]
		public System.Drawing.Color NormalColor
		{
			get {return unfocusedColor;}
			set {unfocusedColor = value;}
		}
		/// <summary>
		/// Status bar which will receive StatusBarText.
		/// </summary>
		[Category("Highlighting"),
		Description("The status bar which will display the status bar text")]
		public StatusBar StatusBar
		{
			get{return statusbar;}
			set{statusbar = value;}
		}
		/// <summary>
		/// Panel number of the Status bar where the StatusBarText will be placed
		/// </summary>
		[Category("Highlighting"),
		Description("The panel number for the selected status bar")]
		public int PanelNumber
		{
			get{return panelnumber;}
			set{panelnumber = value;}
		}
		/// <summary>
		/// This is used to enforce the data that the control will accept.  i.e. numbers only.
		/// </summary>
		[Category("Validation"),
		Description("The data type to be enforced.")]
		public EnforcedDataType AllowKeysType
		{
			get {return enforceddatatype;}
			set {enforceddatatype = value;}
		}
	}
}
