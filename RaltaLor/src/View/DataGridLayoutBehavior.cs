/*
 * Registers four attached dependency properties, each with static accessors for XAML to use: three
 * are set on a DataGrid and one on a DataGridColumn. Only DataGridLayout has a change callback,
 * and that callback is the one place here that acts, by calling EnableExtendedLayout on the grid.
 * This class stores Enabled, ShrinkColumnsToFit and SharedSizeGroup but never reads them, so
 * changing them triggers nothing here.
 */
using System.Windows;
using System.Windows.Controls;

namespace RaltaLor.View
{
    /// <summary>
    /// Attached properties for DataGridExtensionMethods: DataGridLayout turns the extended layout on
    /// for a grid, Enabled and ShrinkColumnsToFit steer it, and SharedSizeGroup gives columns of one
    /// group the same width.
    /// </summary>
    public static class DataGridLayoutBehavior
    {
        /// <summary>
        /// Defaults to false, so the callback runs only when a grid is given true; assigning false
        /// to a fresh grid is no change and raises nothing.
        /// </summary>
        public static readonly DependencyProperty DataGridLayoutProperty =
            DependencyProperty.RegisterAttached("DataGridLayout", typeof(bool), typeof(DataGridLayoutBehavior),
                new PropertyMetadata(false, OnDataGridLayoutChanged));

        /// <summary>
        /// Unlike the other flag this defaults to true, so GetEnabled returns true for a grid that
        /// never sets it.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(DataGridLayoutBehavior), new PropertyMetadata(true));

        public static readonly DependencyProperty ShrinkColumnsToFitProperty =
            DependencyProperty.RegisterAttached("ShrinkColumnsToFit", typeof(bool), typeof(DataGridLayoutBehavior), new PropertyMetadata(false));

        /// <summary>
        /// A string with a null default; its accessors take a DataGridColumn rather than a grid.
        /// </summary>
        public static readonly DependencyProperty SharedSizeGroupProperty =
            DependencyProperty.RegisterAttached("SharedSizeGroup", typeof(string), typeof(DataGridLayoutBehavior), new PropertyMetadata(null));

        public static bool GetDataGridLayout(DataGrid dataGrid)
        {
            return (bool)dataGrid.GetValue(DataGridLayoutProperty);
        }

        public static void SetDataGridLayout(DataGrid dataGrid, bool value)
        {
            dataGrid.SetValue(DataGridLayoutProperty, value);
        }

        public static bool GetEnabled(DataGrid dataGrid)
        {
            return (bool)dataGrid.GetValue(EnabledProperty);
        }

        public static void SetEnabled(DataGrid dataGrid, bool value)
        {
            dataGrid.SetValue(EnabledProperty, value);
        }

        public static bool GetShrinkColumnsToFit(DataGrid dataGrid)
        {
            return (bool)dataGrid.GetValue(ShrinkColumnsToFitProperty);
        }

        public static void SetShrinkColumnsToFit(DataGrid dataGrid, bool value)
        {
            dataGrid.SetValue(ShrinkColumnsToFitProperty, value);
        }

        public static string GetSharedSizeGroup(DataGridColumn column)
        {
            return (string)column.GetValue(SharedSizeGroupProperty);
        }

        public static void SetSharedSizeGroup(DataGridColumn column, string value)
        {
            column.SetValue(SharedSizeGroupProperty, value);
        }

        /// <summary>
        /// Set in XAML, before the grid is loaded, so the layout handler is installed on Loaded.
        /// </summary>
        private static void OnDataGridLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid = d as DataGrid;
            // A non-grid fails the cast and is ignored; a true set after the grid has loaded, or a
            // false at any time, calls nothing here.
            if (dataGrid != null && (bool)e.NewValue && !dataGrid.IsLoaded)
            {
                dataGrid.EnableExtendedLayout();
            }
        }
    }
}
