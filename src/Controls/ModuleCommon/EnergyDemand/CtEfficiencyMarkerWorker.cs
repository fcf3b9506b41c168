/*
 * Places an energy-demand marker on a horizontal scale. SetEnergyDemandLabel writes the value and
 * caption, clamps the demand to 0..400 and converts it to a pixel offset. It sets the grid width
 * to that offset and passes the offset to MoveMarker. MoveMarker anchors the label panel left or
 * right of the marker depending on whether the text would run past a 500-pixel limit.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;
using System.Windows.Media.Animation;

namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
    public class CtEfficiencyMarkerWorker
    {
        #region energy demand label positioning

        public enum AnimationTypes
        {
            None,
            FromZero,
            FromLastPosition
        }

        const double imageWidth = 30;
        const double leftPos = imageWidth;

        public static void SetEnergyDemandLabel(double energyDemand, Grid gdEnergyDemand, StackPanel spLabel, Label lbValEnergyDemand, Label lbTxtEnergyDemand, double scaleWidth, string labelContent, AnimationTypes animationType)
        {
            // The label shows the unclamped value, so a demand of 520 is still displayed as 520
            // while the marker stops at the 400 end of the scale.
            lbValEnergyDemand.Content = StringX.FormatDF2(energyDemand);
            lbTxtEnergyDemand.Content = labelContent;

            energyDemand = (energyDemand < 0 ? 0 :(energyDemand > 400 ? 400 : energyDemand));

            // With scaleWidth 440 and demand 200, the offset is 200 * (400 / 400) + 30 = 230; a
            // demand of 0 lands at 30, past the image width.
            double newPos = (energyDemand * ((scaleWidth - 40) / 400) + leftPos);

            gdEnergyDemand.Width = newPos;

            MoveMarker(spLabel, newPos, lbTxtEnergyDemand);
        }

        public static void MoveMarker(StackPanel spLabel, double newPos, Label lbTxtEnergyDemand)
        {
            double gap = 30d;
            double w = StringX.GetTextLength(lbTxtEnergyDemand);

            // With newPos 430 and text width 60, 430 + 60 + 30 = 520 exceeds 500, so the panel is
            // right-aligned with left margin 430 - 60 - 30 - 10 = 330 and right margin 30, putting
            // the text to the left of the marker.
            if (newPos + w + gap > 500)
            {
                //the marker is more to the right that the container size
                if (spLabel.HorizontalAlignment == HorizontalAlignment.Left)
                {
                    spLabel.HorizontalAlignment = HorizontalAlignment.Right;
                }

                spLabel.Margin = new Thickness(newPos - w - gap - 10, spLabel.Margin.Top, gap, spLabel.Margin.Bottom);
            }
            else
            {
                //the marker is within the container size
                if (spLabel.HorizontalAlignment == HorizontalAlignment.Right)
                {
                    spLabel.HorizontalAlignment = HorizontalAlignment.Left;
                }

                spLabel.Margin = new Thickness(newPos, spLabel.Margin.Top, 0, spLabel.Margin.Bottom);
            }
        }

        #endregion
    }
}
