/*
 * Finds a Grid's children by their attached Grid.Row value and sets their Visibility together,
 * which hides or shows a row's content without changing the row definitions.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// GridX
    /// </summary>
    static class GridX
    {

        /// <summary>
        /// GetRowElements 
        /// </summary>
        public static UIElement[] GetRowElements(Grid grid, int row)
        {
            List<UIElement> result = new List<UIElement>();

            foreach (UIElement elem in grid.Children)
            {
                // Only the attached Row value counts, so an element spanning into this row from an
                // earlier one is not included; elements with no Grid.Row set count as row 0.
                if (Grid.GetRow(elem) == row)
                {
                    result.Add(elem);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// SetRowVisibility 
        /// </summary>
        public static void SetRowVisibility(this Grid grid, int row, Visibility visibility)
        {
            UIElement[] elems = GridX.GetRowElements(grid, row);
            foreach (UIElement elem in elems)
            {
                elem.Visibility = visibility;
            }
        }

    }
}
