namespace Prideno.Source.Utility.Misc
{
	public class MathX
	{
		/// <summary> Returns an average number out of a given list of values.</summary>
		/// <param name='values'>
		///	List of values as a double[] array
		/// </param>
		/// <returns>
		///	Average value
		/// </returns>
		public static double GetAverage(params double[] values)
		{
			// Zero and negative values are skipped, not averaged: {4, 0, -2, 8} gives 12 / 2 = 6;
			// all non-positive input gives 0.
			if (values == null || values.Length < 1) return 0.0;
			var sum = 0.0;
			var count = 0;
			foreach (var value in values)
			{
				if (value <= 0) continue;

				count++;
				sum += value;
			}
			if (count <= 0) return 0;

			return sum / count;
		}

		/// <summary>
		/// Converts a angle given in degree to radian
		/// </summary>
		/// <param name="deg">The angle in degree</param>
		/// <returns>the angle in radian</returns>
		public static double Deg2Rad(double deg)
		{
			// Example: 180 gives PI, 90 gives PI / 2.
			return deg * System.Math.PI / 180.0;
		}

		/// <summary>
		/// Converts a angle given in radian to degree
		/// </summary>
		/// <param name="rad">The angle in radian</param>
		/// <returns>the angle in degree</returns>
		public static double Rad2Deg(double rad)
		{
			return rad * 180.0 / System.Math.PI;
		}
	}
}
