/*
 * Lets the user pick an instrument sound from a filterable list and hear each choice at once.
 * Typing in FilterValue refreshes the default collection view over Instruments, which uses a
 * case-insensitive substring filter on each entry's key, and then the first match is selected.
 * Each selection change sets the sound through Sound.SetInstrument and writes the entry's name
 * into the owning GuitarSettingsWindow's SoundField. Cancel restores both from
 * Settings.Default.Instrument. Closing only hides the window, so the owner can keep reusing the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using ChordMate.Properties;

namespace ChordMate
{
    public partial class CustomSoundWindow : Window
    {
        public CustomSoundWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The close is cancelled and Hide is posted to the dispatcher, so visibility is not
        /// changed while the window is still closing. The window object survives for the owner to
        /// show again.
        /// </summary>
        private void Hide(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate() { Hide(); }));
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            FilterValue.Focus();
        }

        private void RunFilter(object sender, TextChangedEventArgs e)
        {
            // Refresh re-runs the filter that SetFilterInternal installed, using the current text.
            // If that filter was never set, the view shows every item.
            ICollectionView itemsView = CollectionViewSource.GetDefaultView(Instruments.ItemsSource);
            itemsView.Refresh();

            // Setting index 0 raises SelectionChanged, so SetSound previews the first match right
            // away. When nothing matches, no selection is forced.
            if (Instruments.Items.Count > 0)
            {
                Instruments.SelectedIndex = 0;
            }
        }

        private void SetFilter(object sender, EventArgs e)
        {
            SetFilterInternal();
        }

        private void SetFilter(object sender, DataTransferEventArgs e)
        {
            SetFilterInternal();
        }

        /// <summary>
        /// Both SetFilter overloads end here, so the filter gets attached whichever of those events
        /// fires.
        /// </summary>
        private void SetFilterInternal()
        {
            ICollectionView itemsView = CollectionViewSource.GetDefaultView(Instruments.ItemsSource);
            itemsView.Filter = FilterOutInstruments;

            if (Instruments.Items.Count > 0)
            {
                Instruments.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each item must be a KeyValuePair&lt;string, int&gt; or the cast throws. For example, the
        /// text " nylon " becomes "NYLON" and matches "Acoustic Guitar (nylon)". Empty text keeps
        /// every item, since every string contains "".
        /// </summary>
        private bool FilterOutInstruments(object item)
        {
            KeyValuePair<string, int> inst = (KeyValuePair<string, int>)item;
            string filterValue = FilterValue.Text.ToUpper().Trim();
            return inst.Key.ToUpper().Contains(filterValue);
        }

        /// <summary>
        /// Undoes any live preview by reapplying the saved instrument to the owner's field and to
        /// Sound.
        /// </summary>
        private void Cancel(object sender, RoutedEventArgs e)
        {
            (Owner as GuitarSettingsWindow).SoundField.Content = Settings.Default.Instrument;
            Sound.SetInstrument(Settings.Default.Instrument);
            Hide();
        }

        private void SetSoundField(object sender, RoutedEventArgs e)
        {
            SetSelectedSound();
            Hide();
        }

        private void SetSound(object sender, SelectionChangedEventArgs e)
        {
            // Skips selections raised before an owner is assigned, or when the filter leaves
            // nothing selected.
            if ((Owner == null) || (Instruments.SelectedItem == null))
            {
                return;
            }

            KeyValuePair<string, int> inst = (KeyValuePair<string, int>)Instruments.SelectedItem;
            // The entry's int value is narrowed to byte for SetInstrument.
            Sound.SetInstrument((byte)inst.Value);
            (Owner as GuitarSettingsWindow).SoundField.Content = inst.Key;
        }

        /// <summary>
        /// Reuses SetSound with null event args, which it never reads, so a caller can push the
        /// current selection to the owner on demand.
        /// </summary>
        public void SetSelectedSound()
        {
            SetSound(this, null);
        }

        private void PlayDemoChord(object sender, RoutedEventArgs e)
        {
            ArpeggioInfo info = new ArpeggioInfo();
            info.NoteDelay = ArpeggioPlayer.ShortNoteDelay;

            // The notes come out as 48, 55 (48+7), 59 (55+4) and 64 (59+5), queued in that order
            // for the arpeggio.
            int start = 48;
            int interval1 = 7;
            int interval2 = 4;
            int interval3 = 5;

            int n1 = start;
            int n2 = n1 + interval1;
            int n3 = n2 + interval2;
            int n4 = n3 + interval3;
            info.Notes.Enqueue(n1);
            info.Notes.Enqueue(n2);
            info.Notes.Enqueue(n3);
            info.Notes.Enqueue(n4);

            // The notes play on a background thread so the UI stays responsive, and the thread
            // does not keep the process alive at exit.
            Thread thread = new Thread(ArpeggioPlayer.Play);
            thread.IsBackground = true;
            thread.Start(info);
        }
    }
}
