/*
 * Provides two small bar-chart pieces, a value label and a legend entry, each of which can be
 * mirrored to face left or right. For each, SetHorizontalAlignment puts a one-unit border on one
 * edge chosen by the alignment. The legend's SetText fits its text into a given width by trimming
 * characters from the end, and keeps the full text as a tooltip.
 */
namespace Prideno.Source.Controls.ModuleCommon.EnergyBalance
{
	using System.Windows;
	using System.Windows.Controls;
	using Prideno.Source.Utility.Misc;

	// ------------------------------------------------------------------
	public partial class CtBarChartValue : UserControl
	{
		// ------------------------------------------------------------------
		#region Constructors

		// Constructor
		public CtBarChartValue()
		{
			this.InitializeComponent();
		} //constructor()

		#endregion


		// ------------------------------------------------------------------
		#region Event Handling

		public void SetHorizontalAlignment(HorizontalAlignment align)
		{
			// Sets both the label's position and its content alignment; Right draws the border on
			// the left edge, and every other value draws it on the right.
			lbBarChartValue.HorizontalAlignment = lbBarChartValue.HorizontalContentAlignment = align;
			if (align == HorizontalAlignment.Right) bdBarChartValue.BorderThickness = new Thickness(1, 0, 0, 0);
			else bdBarChartValue.BorderThickness = new Thickness(0, 0, 1, 0);
		} //method()

		#endregion
	} //class


	// ------------------------------------------------------------------
	public partial class CtBarChartLegend : UserControl
	{
		// ------------------------------------------------------------------
		#region Constructors

		// Constructor
		public CtBarChartLegend()
		{
			this.InitializeComponent();
		} //constructor()

		#endregion


		// ------------------------------------------------------------------
		#region Event Handling

		public void SetHorizontalAlignment(HorizontalAlignment align)
		{
			// Right gives a left border, a 2-unit left gap and left-aligned text; every other
			// value mirrors all three.
			if (align == HorizontalAlignment.Right) {
				bdLegend.BorderThickness = new Thickness(1, 0, 0, 0);
				lbValue.Margin = new Thickness(2, 0, 0, 0);
				lbValue.TextAlignment = TextAlignment.Left;
			} //if
			else {
				bdLegend.BorderThickness = new Thickness(0, 0, 1, 0);
				lbValue.Margin = new Thickness(0, 0, 2, 0);
				lbValue.TextAlignment = TextAlignment.Right;
			} //if
		} //method()


		public void SetText(string text, double width)
		{
			// Null or empty clears both the text and the tooltip.
			if (string.IsNullOrEmpty(text) == true) {
				lbValue.Text = "";
				ToolTip = null;
			} //if
			else {
				// The tooltip keeps the full text even when the shown text is trimmed.
				ToolTip = lbValue.Text = text;
				// Reserves 2 units of the width, so for width 50 the measured text must be at most
				// 48.
				if (StringX.GetTextLength(lbValue) <= width - 2)
					return;
				// Drops the last character one at a time and measures again after each cut, so
				// cost grows with the text's length.
				while (lbValue.Text.Length > 0) { // cut one letter away and try again
					lbValue.Text = lbValue.Text.Substring(0, lbValue.Text.Length - 1);
					if (StringX.GetTextLength(lbValue) <= width - 2)
						return;
				}
				lbValue.Text = "";
			} //if
		} //method()

		#endregion
	} //class
} //ns

/* ******************************************************************************************************** */
