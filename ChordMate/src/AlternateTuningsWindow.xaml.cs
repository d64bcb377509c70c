/*
 * Lets the user browse, filter, preview, add and remove guitar tunings, and pick one for the
 * owning GuitarSettingsWindow. The Tunings list is driven by the default collection view of its
 * item source. The filter, removal and ShowNewTuning all refresh that one view and then set the
 * selection again. Adding goes through a single NewTuningWindow that is created on first use,
 * owned by this window, and closed or hidden along with it. The CancelEventArgs handler turns a
 * close request into a hide, so the window can be shown again with its state intact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Automation.Peers;

namespace ChordMate
{
    /// <summary>
    /// Interaction logic for AlternateTuningsWindow.xaml
    /// </summary>
    public partial class AlternateTuningsWindow : Window
    {
        /// <summary>
        /// Shared by every instance and replaced whenever a window is constructed, because
        /// InitCommands assigns new command objects here.
        /// </summary>
        public static RoutedUICommand DeleteTuningCommand;
        public static RoutedUICommand AddTuningCommand;

        private NewTuningWindow _newTuningWindow;

        public AlternateTuningsWindow()
        {
            InitializeComponent();
            InitCommands();
        }

        private void InitCommands()
        {
            InputGestureCollection inputs;
            
            // Delete and the minus key both remove a tuning; Insert and the plus key below both
            // add one.
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Delete));
            inputs.Add(new KeyGesture(Key.OemMinus));

            DeleteTuningCommand = new RoutedUICommand("Delete Tuning", "DeleteTuningCommand", typeof(AlternateTuningsWindow), inputs);
            // The bindings are added to this window, so the commands and their keys act only while
            // focus is inside it.
            this.CommandBindings.Add(new CommandBinding(DeleteTuningCommand, RemoveSelectedTuning));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Insert));
            inputs.Add(new KeyGesture(Key.OemPlus));

            AddTuningCommand = new RoutedUICommand("Add Tuning", "AddTuningCommand", typeof(AlternateTuningsWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(AddTuningCommand, ShowNewTuningWindow));
        }

        /// <summary>
        /// Cancels the close and queues Hide on the dispatcher instead, so the window is hidden
        /// after the closing event has finished rather than during it.
        /// </summary>
        private void Hide(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
            {
                Hide();
            });
        }

        /// <summary>
        /// Hides the base Close so the child new-tuning window is closed too; because of the new
        /// modifier, this runs only through a reference typed as AlternateTuningsWindow.
        /// </summary>
        public new void Close()
        {
            if (_newTuningWindow != null)
            {
                _newTuningWindow.Close();
            }
            base.Close();
        }

        public new void Hide()
        {
            if (_newTuningWindow != null)
            {
                _newTuningWindow.Hide();
            }
            base.Hide();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            this.FilterValue.Focus();
            // Selects the first tuning so that commands acting on the selection have a target
            // straight away.
            this.Tunings.SelectedIndex = 0;
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        private void SetFilter(object sender, EventArgs e)
        {
            // Installs the filter on the shared default view; the later Refresh calls in this
            // class run it again.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.Tunings.ItemsSource);
            view.Filter = FilterOutTunings;
        }

        /// <summary>
        /// Keeps an item when the filter text, upper-cased and trimmed, appears in the field chosen
        /// by FilterKind: 0 is the name, 1 the short description, 2 the long description. An empty
        /// filter keeps every item, since any string contains the empty string. For example, typing
        /// "dr" with kind 0 keeps a tuning named "Drop D".
        /// </summary>
        private bool FilterOutTunings(Object item)
        {
            // Normalises the typed text before it is read; this runs once for each item on every
            // refresh.
            App.ReplaceSharpsAndFlats(this.FilterValue, false);
            
            Tuning tuning = item as Tuning;

            string filter = FilterValue.Text.ToUpper().Trim();

            switch (FilterKind.SelectedIndex)
            {
                case 0: return tuning.Name.ToUpper().Contains(filter);
                case 1: return tuning.ShortDescription.ToUpper().Contains(filter);
                case 2: return tuning.LongDescription.ToUpper().Contains(filter);
                default: throw new Exception("Unknown chord type filter");
            }
        }

        private void RunFilter(object sender, TextChangedEventArgs e)
        {
            RunFilterInternal();
        }

        private void ChangeFilter(object sender, SelectionChangedEventArgs e)
        {
            RunFilterInternal();
        }

        private void RunFilterInternal()
        {
            // Selection and text events can arrive before the Tunings control field is set, for
            // example while InitializeComponent is running.
            if (this.Tunings == null)
            {
                return;
            }
            ICollectionView view = CollectionViewSource.GetDefaultView(this.Tunings.ItemsSource);
            view.Refresh();
            // Selects the top match only when at least one tuning passes the filter.
            if (this.Tunings.Items.Count > 0)
            {
                this.Tunings.SelectedIndex = 0;
            }
        }

        private void SetTuningField(object sender, RoutedEventArgs e)
        {
            // Assumes the owner is a GuitarSettingsWindow; the chosen tuning is handed to it, and
            // then this window hides.
            GuitarSettingsWindow window = this.Owner as GuitarSettingsWindow;
            window.CurrentTuning = this.Tunings.SelectedItem as Tuning;
            Hide();
        }

        private void ShowNewTuningWindow(object sender, RoutedEventArgs e)
        {
            CreateNewTuningWindow();

            // Prefills the form from the selected tuning, or from the in-use "Tuning" resource
            // when nothing is selected, so a new tuning starts as a copy to edit.
            Tuning tuning = (this.Tunings.SelectedItem ?? this.FindResource("Tuning")) as Tuning;
            _newTuningWindow.NameField.Text = tuning.Name;
            _newTuningWindow.DescriptionField.Text = tuning.LongDescription;

            // Calling Focus on a box that already has focus raises no new focus, so in that case
            // the name text is selected directly.
            if (_newTuningWindow.NameField.IsFocused)
            {
                _newTuningWindow.NameField.SelectAll();
            }
            else
            {
                _newTuningWindow.NameField.Focus();
            }
        }

        private void CreateNewTuningWindow()
        {
            // Created once and then reused; being owned keeps it above this window, and Close and
            // Hide here pass on to it.
            if (_newTuningWindow == null)
            {
                _newTuningWindow = new NewTuningWindow();
                _newTuningWindow.Owner = this;
            }
            _newTuningWindow.Show();
        }

        private void RemoveSelectedTuning(object sender, RoutedEventArgs e)
        {
            if (this.Tunings.SelectedItem == null)
            {
                MessageBox.Show("Please select the tuning you would like to remove.", "Cannot Remove Tuning", MessageBoxButton.OK);
                return;
            }

            // The tuning in use is the "Tuning" resource. The comparison is by reference, so only
            // that exact object is protected from removal.
            Tuning current = this.FindResource("Tuning") as Tuning;
            Tuning tuning = this.Tunings.SelectedItem as Tuning;
            if (current == tuning)
            {
                MessageBox.Show("Cannot remove the selected tuning because the tuning is in use. Use the Guitar Properties window to change the tuning before trying to remove it.", "Cannot Remove Tuning", MessageBoxButton.OK);
                return;
            }

            MessageBoxResult result = MessageBox.Show(string.Format("Are you sure that you want to remove tuning \"{0}\"?", tuning.Name), "Remove Tuning Confirmation", MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // Index is captured before removal so selection can stay at the same position, clamped
            // to the new last shown item (for example, removing the last of five selects index 3).
            // With an empty list this gives -1, which clears the selection.
            int index = this.Tunings.SelectedIndex;
            Properties.Settings.Default.GuitarTunings.Remove(tuning);

            ICollectionView view = CollectionViewSource.GetDefaultView(this.Tunings.ItemsSource);
            view.Refresh();

            if (index >= this.Tunings.Items.Count)
            {
                index = this.Tunings.Items.Count - 1;
            }
            this.Tunings.SelectedIndex = index;
        }

        internal void ShowNewTuning(Tuning tuning)
        {
            // Refilters the view so it includes the new tuning before selecting it and scrolling
            // it into view.
            ICollectionView view = CollectionViewSource.GetDefaultView(this.Tunings.ItemsSource);
            view.Refresh();

            this.Tunings.SelectedItem = tuning;
            this.Tunings.ScrollIntoView(tuning);
        }

        private void Play(object sender, RoutedEventArgs e)
        {
            // Does nothing when no tuning is selected.
            Tuning tuning = this.Tunings.SelectedItem as Tuning;
            if (tuning == null)
            {
                return;
            }
            tuning.Play();
        }
    }
}
