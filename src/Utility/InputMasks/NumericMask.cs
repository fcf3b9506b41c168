using System;
using System.Windows.Input;

namespace Prideno.Source.Utility.InputMasks
{
	///<summary>Class the handles the "input" (digits).</summary>
	public class NumericMask
	{
		/// <summary>
		/// char.IsDigit accepts any Unicode decimal digit, not only 0-9.
		/// </summary>
		public static void HandlePreviewInput(object sender, TextCompositionEventArgs e)
		{
			// Check each typed character
			foreach (var chr in e.Text)
				if (!char.IsDigit(chr) || char.IsWhiteSpace(chr))
					e.Handled = true;
		}
	}
}
