/*
 * Sorts a ListView when a grid column header is clicked. SortByColumn flips the direction on a
 * repeat click of the same header and sorts the default collection view by a property named after
 * the header text. It also moves an up or down arrow template onto that header and clears the
 * arrow from the header sorted before.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;

namespace ChordMate
{
    class ListViewSortColumnImpl 
    {
	    ListView      _listView;
        GridViewColumnHeader _lastSortedColumn;
        ListSortDirection    _lastDirection;

        public ListViewSortColumnImpl(ListView listView) 
        {
            _listView = listView;
        }

        public void SortByColumn(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = e.OriginalSource as GridViewColumnHeader;

            // Ignores clicks on the filler header past the last column, and events that didn't
            // come from a header.
            if (column == null || column.Role == GridViewColumnHeaderRole.Padding)
                return;

            ListSortDirection direction;

            if (column != _lastSortedColumn)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = _lastDirection == ListSortDirection.Ascending ?
                    ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // The header text is used as the sort property path, so a header must match the name
            // of the item property it sorts.
            string sortBy = column.Column.Header as string;
            Sort(sortBy, direction);

            string header =  direction == ListSortDirection.Ascending ? 
                "HeaderTemplateArrowUp" : "HeaderTemplateArrowDown";
            column.Column.HeaderTemplate = _listView.FindResource(header) as DataTemplate;

            // Remove arrow from previously sorted header
            if (_lastSortedColumn != null && _lastSortedColumn != column)
            {
                _lastSortedColumn.Column.HeaderTemplate = null;
            }

            _lastSortedColumn = column;
            _lastDirection = direction;
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {
            ICollectionView dataView =
              CollectionViewSource.GetDefaultView(_listView.ItemsSource);

            // Clearing first keeps a single sort key, so the newest column replaces the earlier
            // sort rather than breaking its ties.
            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }
    }
}
