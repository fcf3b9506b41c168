using System;
using System.Windows.Input;

namespace Prideno.Source.Utility.InputMasks
{
	///<summary>Class the handles the local currency input (digits, '.'.',''').</summary>
	public class CurrencyMask
	{
		/// <summary>
		/// One rejected character cancels the whole composition, because Handled covers all of
		/// e.Text.
		/// </summary>
		public static void HandlePreviewInput(object sender, TextCompositionEventArgs e)
		{
			// Check each typed character
			foreach (var chr in e.Text)
				//	Currency Symbol € =0x20AC
				if (!char.IsDigit(chr) && !char.IsWhiteSpace(chr) && !(chr == '.') && !(chr == ',') && !(chr == 0x20AC))
					e.Handled = true;
		}
	}
}
