using System;
using System.Windows.Input;

namespace Prideno.Source.Utility.InputMasks
{
	///<summary>Class the handles the "input" (digits, '.'.','').</summary>
	public class DecimalMask
	{
		/// <summary>
		/// Signs may appear anywhere in the text; their position and count are not checked here.
		/// </summary>
		public static void HandlePreviewInput(object sender, TextCompositionEventArgs e)
		{
			// Check each typed character
			foreach (var chr in e.Text)
				if (!char.IsDigit(chr) && !(chr == '.') && !(chr == ',') && !(chr == '-') && !(chr == '+'))
					e.Handled = true;
		}
	}
}
