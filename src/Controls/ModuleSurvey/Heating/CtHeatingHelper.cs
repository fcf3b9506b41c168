/*
 * Checks the heating devices entered for one overview row and manages the stack panel that holds a
 * single heating container control. Validate compares each device's share of thermal heat and hot
 * water with the overview row. With one device, it sets that device's shares to 100 or 0 to match
 * the overview. With several, it requires each share to lie in 0..100 and each sum to be 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
	class CtHeatingHelper
	{
		public static void PopulateDeviceContainer(StackPanel deviceContainer, CtHeatingContainer heatingContainer)
		{
			deviceContainer.Children.Add(heatingContainer);
		}


		/// <summary>
		/// Resets every child before removing it, so each container clears its own state first; an
		/// empty panel is just cleared.
		/// </summary>
		public static void ResetDeviceContainer(StackPanel deviceContainer)
		{
			if (deviceContainer.Children.Count > 0)
			{
				foreach (UIElement device in deviceContainer.Children)
				{
					CtHeatingContainer heatingContainer = device as CtHeatingContainer;
					heatingContainer.Reset(false);
				}
			}
			deviceContainer.Children.Clear();
		}


		/// <summary>
		/// Only the first child is treated as the heating container; returns null on an empty panel
		/// or when that child is another type.
		/// </summary>
		public static CtHeatingContainer GetDeviceContainer(StackPanel deviceContainer)
		{
			if (deviceContainer.Children.Count > 0)
			{
				return deviceContainer.Children[0] as CtHeatingContainer;
			}
			return null;
		}


		public static void SetPercentageLabels(StackPanel deviceContainer)
		{
			CtHeatingContainer heatingContainer = GetDeviceContainer(deviceContainer);
			if (heatingContainer != null)
			{
				heatingContainer.SetPercentageLabels();
			}
		}


		/// <summary>
		/// All checks run without returning early, so one bool covers every failure. A pending rule
		/// error starts the result as false. A count of 0 skips every check and returns just that
		/// flag.
		/// </summary>
		public static bool Validate(List<HeatingData> heatingDataList, QuestionHeatingOverviewRowData heatingOverviewRowData, bool hasValidationRuleError)
		{
			bool allDataValid = !hasValidationRuleError;
			double percentageHeatingThermalHeatSummed = 0;
			double percentageHeatingHotWaterSummed = 0;

			// With one device the overview figures win, and the device's stored percentages are
			// overwritten as a side effect. Example: an overview thermal share of 40 sets the
			// device's PercentageThermalHeat to 100.
			if (heatingOverviewRowData.count == 1)
			{
				if (heatingDataList.Count() < 1)
				{
					allDataValid = false;
				}
				else  // take values from the Overview
				{
					HeatingData heatingData = heatingDataList[0];
					if (heatingOverviewRowData.percentageThermalHeat > 0 && heatingData.PercentageThermalHeat != 100)
					{
						heatingData.PercentageThermalHeat = 100;
					}
					else if (heatingOverviewRowData.percentageThermalHeat <= 0 && heatingData.PercentageThermalHeat != 0)
					{
						heatingData.PercentageThermalHeat = 0;
					}

					if (heatingOverviewRowData.percentageHotWater > 0 && heatingData.PercentageHotWater != 100)
					{
						heatingData.PercentageHotWater = 100;
					}
					else if (heatingOverviewRowData.percentageHotWater <= 0 && heatingData.PercentageHotWater != 0)
					{
						heatingData.PercentageHotWater = 0;
					}
				}
			}

			for (int i = 0; i < heatingOverviewRowData.count; i++)
			{
				// Fewer devices than the overview count fails validation and stops the loop.
				if (heatingDataList.Count <= i)
				{
					allDataValid = false;
					break;
				}

				HeatingData heatingData = heatingDataList[i];

				if (!heatingData.IsValid())
				{
					allDataValid = false;
				}

				// Shares are only range-checked and summed for a category the overview marks as
				// used, and only when there are several devices.
				if (heatingOverviewRowData.percentageThermalHeat > 0)
				{
					if (heatingOverviewRowData.count > 1)
					{
						if (heatingData.PercentageThermalHeat < 0 || heatingData.PercentageThermalHeat > 100)
						{
							allDataValid = false;
						}
					}

                    if (heatingOverviewRowData.count > 1)
                    {
                        percentageHeatingThermalHeatSummed += heatingData.PercentageThermalHeat;
                    }
				}

				if (heatingOverviewRowData.percentageHotWater > 0)
				{
					if (heatingOverviewRowData.count > 1)
					{
						if (heatingData.PercentageHotWater < 0 || heatingData.PercentageHotWater > 100)
						{
							allDataValid = false;
						}
					}

					if (heatingOverviewRowData.count > 1)
					{
						percentageHeatingHotWaterSummed += heatingData.PercentageHotWater;
					}
				}
			}

			// the summed percentage must be 100
			if (heatingOverviewRowData.count > 1)
			{
				// The sums are rounded to two decimals, as in the overview, before they are compared.
				if ((heatingOverviewRowData.percentageThermalHeat > 0 && Math.Round(percentageHeatingThermalHeatSummed, 2) != 100)
					|| (heatingOverviewRowData.percentageHotWater > 0 && Math.Round(percentageHeatingHotWaterSummed, 2) != 100))
				{
					// Example: 33.333 + 33.333 + 33.334 rounds to 100 and passes, while 33.33 × 3
					// = 99.99 fails.
					allDataValid = false;
				}
			}

			return allDataValid;
		}
	}
}
