using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace RaltaLor.View
    {
    /// <summary>
    /// Provides extension methods for DataGrid to support extended layout features.
    /// </summary>
    public static class DataGridExtensionMethods
        {
        /// <summary>
        /// Finds a visual child of the specified type within a dependency object.
        /// </summary>
        /// <typeparam name="childItem">The type of child to find.</typeparam>
        /// <param name="obj">The parent dependency object.</param>
        /// <returns>The found child element, or null if not found.</returns>
        private static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
            {
            // This is a depth-first search: a child's whole subtree is searched before its next
            // sibling, and the first match is returned.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    {
                    return (childItem)child;
                    }
                else
                    {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                    }
                }
            return null;
            }//CLOSE method


        /// <summary>
        /// Adjusts all DataGridColumns widths to the minimum of what is needed to display the current data.
        /// This "shrink to fit" is done without regard to other criteria such as the groups containing columns.
        /// </summary>
        /// <param name="dataGrid">The DataGrid grid whose columns are to be adjusted.</param>
        private static void ShrinkColumnsToFit(DataGrid dataGrid)
            {
            //Adjust the width to a minimum so that when the column's width is auto when we read it, we will
            //know that it is the result of auto without influence from our minimal width setting.
            for (int i = 0; i < dataGrid.Columns.Count; ++i)
                {
                // Forcing every column to 1 pixel first means the later Auto sizing starts from
                // nothing rather than from an earlier, wider width.
                dataGrid.Columns[i].Width = new DataGridLength(1.0);
                }
            // The layout pass between the two assignments makes the 1-pixel width take effect
            // before the switch to Auto.
            dataGrid.UpdateLayout();

            for (int i = 0; i < dataGrid.Columns.Count; ++i)
                {
                dataGrid.Columns[i].Width = new DataGridLength(1.0, DataGridLengthUnitType.Auto);
                }
            // After this pass, ActualWidth holds the auto-sized widths that the caller reads next.
            dataGrid.UpdateLayout();
            }


        /// <summary>
        /// Installs the extended layout handler for the DataGrid.
        /// </summary>
        /// <param name="dataGrid">The DataGrid to install the handler on.</param>
        private static void InstallExtendedLayoutHandler(this DataGrid dataGrid)
            {
            // This lambda handler will be called when the DataGrid' items are changed.
            // This enables us to make needed adjustments after the DataGrid has populated and
            // it is announcing changes to its columns.
            EventHandler handler = (sender, eventArgs) =>
                {
                // If we are in a state where we are to do extend layout tricks, that is where this
                // is being managed by the DataGridLayoutBehavior.  The DataGridLayoutBehavior must
                // be enabled, and it can specify whether extended layout support is enabled on a
                // particular DataGrid.  Size adjusting is just one type of extended layout support.
                if (!DataGridLayoutBehavior.GetDataGridLayout(dataGrid))
                    return;
                // Both attached flags are read on every call, so clearing either one later stops
                // adjustments without unhooking the handler.
                if (!DataGridLayoutBehavior.GetEnabled(dataGrid))
                    return;

                // If support for adjusting to columns to the exact size they need is needed,
                // let's do it now.  It needs to be about right before doing anything group oriented
                // because this completely ignores groups (even those configured to all have the same
                // width).
                if (DataGridLayoutBehavior.GetShrinkColumnsToFit(dataGrid))
                    ShrinkColumnsToFit(dataGrid);

                // This array will have a descriptor for every column in the DataGrid.  It will
                //hold the calculated width of each column, such that members in each group
                //will have the group's maximum width.
                List<double> columnWidths = new List<double>();

                // A dictionary keyed by group name holding lists of column indexes.
                // Each group will be the list of indexes of columns of that group.
                Dictionary<string, List<int>> sharedSizeGroups = new Dictionary<string, List<int>>();

                // columnWidths is indexed by column position, the same indexes stored in
                // sharedSizeGroups. Columns with a null or empty group name get a width entry but
                // join no group.
                for (int iColumn = 0; iColumn < dataGrid.Columns.Count; ++iColumn)
                    {
                    // Check to see if the column being processed has a shared size group.
                    string sharedSizeGroup = DataGridLayoutBehavior.GetSharedSizeGroup(dataGrid.Columns[iColumn]);
                    if (!string.IsNullOrEmpty(sharedSizeGroup))
                        {
                        if (!sharedSizeGroups.ContainsKey(sharedSizeGroup))
                            sharedSizeGroups[sharedSizeGroup] = new List<int>();
                        sharedSizeGroups[sharedSizeGroup].Add(iColumn);
                        }

                    // Each column's current rendered width is the starting value, before any row
                    // is examined.
                    columnWidths.Add(dataGrid.Columns[iColumn].ActualWidth);
                    }//NEXT iColumn

                // If there were any columns in shared groups, we will need to update things.
                if (sharedSizeGroups.Count > 0)
                    {
                    // First, iterate over each row examining each of the DataGridCells participating
                    // in shared size column groups and adjust them if necessary.
                    foreach (var item in dataGrid.Items)
                        {
                        // Rows without a generated container, for example virtualized rows off
                        // screen, return null and are skipped. Only realized rows take part.
                        DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                        if (row != null)
                            {
                            var itemsPresenter = FindVisualChild<DataGridCellsPresenter>(row);
                            if (itemsPresenter != null)
                                {
                                // iterate over the columns examining the cell of each corresponding
                                // column in the row.  If the width of the cell is larger than the
                                // column, then update the column to be the width of the cell.
                                for (int iColumn = 0; iColumn < dataGrid.Columns.Count; ++iColumn)
                                    {
                                    DataGridCell cell =
                                        itemsPresenter.ItemContainerGenerator.ContainerFromIndex(iColumn)
                                        as DataGridCell;
                                    // Containers that are not generated or are not DataGridCell
                                    // come back null and leave the width unchanged.
                                    if (cell != null)
                                        {
                                        if (columnWidths[iColumn] < cell.ActualWidth)
                                            columnWidths[iColumn] = cell.ActualWidth;
                                        }
                                    }//NEXT iColumn
                                }
                            }
                        }

                    // Now we go through each group of shared width columns.  If there is only
                    // one column in a group, then we don't need to do anything.  Leave it to
                    // resize to the exact size needed.  If there are multiple columns in a group,
                    // then make them all the width of the widest one.
                    foreach (var item in sharedSizeGroups)
                        {
                        // Each group starts from zero. A group with a single column is left at its
                        // auto width. For example, grouped columns with widths 40 and 65 both
                        // become 65.
                        double width = 0.0;
                        if (1 < item.Value.Count)
                            {
                            foreach (int iColumn in item.Value)
                                {
                                width = Math.Max(width, columnWidths[iColumn]);
                                }
                            foreach (int iColumn in item.Value)
                                {
                                // Assigning a double gives a fixed pixel width, so these columns
                                // stop auto-sizing until ShrinkColumnsToFit sets them back to
                                // Auto.
                                dataGrid.Columns[iColumn].Width = width;
                                }
                            }
                        }
                    }//CLOSE if

                // This applies the new widths at once instead of waiting for the next layout pass.
                dataGrid.UpdateLayout();
                };//CLOSE lambda

            // Attach a lambda our handler to the dataGrid' ItemsChanged event.
            dataGrid.ItemContainerGenerator.ItemsChanged += new System.Windows.Controls.Primitives.ItemsChangedEventHandler(handler);
            // Unloading detaches it again; the next Loaded installs it anew.
            RoutedEventHandler unloaded = null;
            unloaded = (sender, eventArgs) =>
                {
                dataGrid.ItemContainerGenerator.ItemsChanged -= new System.Windows.Controls.Primitives.ItemsChangedEventHandler(handler);
                dataGrid.Unloaded -= unloaded;
                };
            dataGrid.Unloaded += unloaded;
            // Call our handler now in case the grid is already created. Sometimes this can happen
            // despite our attempt to delay getting the information until the grid is all completed.
            handler(dataGrid, null);
            }//CLOSE ExtendedLayout


        /// <summary>
        /// An extension method that is a holder to act as various kinds of grid layout.
        /// Today it's just the shared size groups feature, but it could serve as a place
        /// to manage other kinds of features too.
        /// </summary>
        /// <param name="dataGrid">The DataGrid to set up with shared size groups.</param>
        public static void EnableExtendedLayout(this DataGrid dataGrid)
            {
            // This must be called before the grid is loaded, because installation hangs off the
            // Loaded event. It is queued at ContextIdle so it runs after pending layout and data
            // binding work.
            System.Diagnostics.Trace.Assert(!dataGrid.IsLoaded);

            // At the Loaded of a DataGrid, the values we are interested in are still zero.
            // Since we don't have a multi-variable trigger of loaded and datasource updated,
            // we simply schedule our calling at the end of the dispatch queue.  That should be
            // enough to get the values ready for us.  The group is initialized through this
            // stuff, and then from that point on, the changing of group size adjustments is
            // driven by the changing of the callback.
            dataGrid.Loaded += new RoutedEventHandler(
                (sender, eventArgs) =>
                    dataGrid.Dispatcher.BeginInvoke(new Action(() => dataGrid.InstallExtendedLayoutHandler()),
                        System.Windows.Threading.DispatcherPriority.ContextIdle));
            }//CLOSE method
        }//CLOSE class
    }//CLOSE namespace
