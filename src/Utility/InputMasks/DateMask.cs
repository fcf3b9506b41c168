using System;
using System.Windows.Input;

namespace Prideno.Source.Utility.InputMasks
{
	///<summary>Class the handles the date input (digits and '.'.).</summary>
	public class DateMask
	{
		/// <summary>
		/// Only digits and '.' pass; any other character blocks all typed text.
		/// </summary>
		public static void HandlePreviewInput(object sender, TextCompositionEventArgs e)
		{
			// Check each typed character
			foreach (var chr in e.Text)
				//	Date '.'
				if (!char.IsDigit(chr) && !(chr == '.'))
					e.Handled = true;
		}
	}
}
