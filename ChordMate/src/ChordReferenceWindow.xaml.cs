/*
 * Lists chord types, narrows the list as the user types by name, symbol or formula, and passes the
 * chosen type's symbol to the main window to run a search. Typing or switching the filter kind
 * refreshes the default collection view, whose filter reads the text box for each item, and then
 * the first remaining row is selected. Closing the window only hides it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using BrideMex;

namespace ChordMate
{
	/// <summary>
	/// Interaction logic for ChordReferenceWindow.xaml
	/// </summary>
	public partial class ChordReferenceWindow : Window
	{
		ListViewSortColumnImpl _sortColumnImpl;
		
		public ChordReferenceWindow()
		{
			CommandBindings.Add (new CommandBinding (App.HideWindowCommand, App.HideWindow));
			
			InitializeComponent();
			_sortColumnImpl = new ListViewSortColumnImpl (ChordTypes);
		}

		void OnLoad (object sender, RoutedEventArgs e)
		{
			FilterValue.Focus();
			ChordTypes.SelectedIndex = 0;
		}

		void Hide (object sender, CancelEventArgs e)
		{
			// Closing is cancelled so the window object survives; the hide is queued to run after
			// this handler returns.
			e.Cancel = true;
			Dispatcher.BeginInvoke (DispatcherPriority.Normal, new ThreadStart (() => Hide()));
		}

		void SetFilter (object sender, EventArgs e)
		{
			var view = CollectionViewSource.GetDefaultView (ChordTypes.ItemsSource);
			// Until this predicate is attached, refreshing the view shows every item.
			view.Filter = FilterOutChordTypes;
		}

		bool FilterOutChordTypes (object item)
		{
			// Replace certain characters with sharps and flat, when searching for the harmonic value, so that
			// the search works even if the keyboard doesn't produce the extended character.
			App.ReplaceSharpsAndFlats (FilterValue, false);
			
			
			ChordTypeInfo info = item as ChordTypeInfo;
			// Both sides are upper-cased, so matching ignores case; empty text matches every item
			// because every string contains the empty string.
			string value = FilterValue.Text.ToUpper().Trim();
			// Index 0 matches the name, 1 the symbol and 2 the formula; any other index throws.
			switch (FilterKind.SelectedIndex) {
				case 0:
					return info.Name.ToUpper().Contains (value);
				case 1:
					return info.Symbol.ToUpper().Contains (value);
				case 2:
					return info.Formula.ToUpper().Contains (value);
			}
			throw new Exception ("Unknown chord type filter");
		}
		
		void RunFilter (object sender, TextChangedEventArgs e)
		{
			RunFilterInternal();
		}
		
		void ChangeFilter (object sender, SelectionChangedEventArgs e)
		{
			RunFilterInternal();
		}
		
		void RunFilterInternal()
		{
			if (ChordTypes == null)
				return;		// Haven't been loaded yet.
			
			var view = CollectionViewSource.GetDefaultView (ChordTypes.ItemsSource);
			view.Refresh();
			
			// Select first item in the filtered result.
			if (ChordTypes.Items.Count > 0)
				ChordTypes.SelectedIndex = 0;
		}
		
		void SetChordSpecAndSearch (object sender, MouseEventArgs e)
		{
			// The row comes from the list item raising the event, not from the current selection.
			ChordTypeInfo info = (sender as ListViewItem).DataContext as ChordTypeInfo;
			SetChordSpecAndSearch (info);
		}
		
		void SetChordSpecAndSearch (object sender, RoutedEventArgs e)
		{
			if (ChordTypes.SelectedItem == null) {
				MessageBox.Show ("Please select a chord type.", "ChordMate");
				return;
			}

			ChordTypeInfo info = ChordTypes.SelectedItem as ChordTypeInfo;
			SetChordSpecAndSearch (info);
		}
		
		void SetChordSpecAndSearch (ChordTypeInfo info)
		{
			// The window is hidden before the main window receives the symbol.
			Hide();
			var window = Application.Current.MainWindow as MainWindow;
			window.SetChordSpecAndSearch (info.Symbol);
		}

		void SortByColumn (object sender, RoutedEventArgs e)
		{
			_sortColumnImpl.SortByColumn (sender, e);
		}
	}
}
