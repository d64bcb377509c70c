/*
 * Edits guitar settings in a dialog and commits them to Settings.Default only when the user
 * confirms. Reset loads every field from the saved settings, both on load and on Cancel.
 * UpdateGuitarSettings first validates the fret count and then the capo, which depends on the fret
 * count. It then writes each setting, hides the window, passes the guitar to the app's shared
 * chord finder and has the main window recompute its chords. The sound and tuning child windows
 * are created on first use, owned by this window, and hidden or closed along with it. Closing is
 * turned into hiding, so this instance persists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using System.Threading;
using ChordMate.Properties;

namespace ChordMate
{
    public partial class GuitarSettingsWindow : Window
    {
        /// <summary>
        /// Both child windows start null, are created on first request and are reused after that.
        /// </summary>
        CustomSoundWindow _customSoundWindow = null;
        AlternateTuningsWindow _alternateTuningsWindow = null;
        Tuning _tuning;

        public Tuning CurrentTuning
        {
            get { return _tuning; } 
            // Also refreshes TuningField, so the label always matches the tuning held here.
            set
            {
                _tuning = value;
                TuningField.Content = _tuning.ShortDescription;
            }
        }

        public GuitarSettingsWindow()
        {
            InitializeComponent();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            Reset();
        }

        private void Hide(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate() { Hide(); }));
        }

        /// <summary>
        /// Because this member hides the base with `new`, a caller using a Window-typed reference
        /// reaches base.Close and leaves the child windows open.
        /// </summary>
        public new void Close()
        {
            if (_customSoundWindow != null) { _customSoundWindow.Close(); }

            if (_alternateTuningsWindow != null) { _alternateTuningsWindow.Close(); }

            base.Close();
        }

        /// <summary>
        /// Calls to Hide() inside this class, such as those in the Closing handler, Update and
        /// Cancel, bind to this version, so the child windows hide too.
        /// </summary>
        public new void Hide()
        {
            if (_customSoundWindow != null) { _customSoundWindow.Hide(); }

            if (_alternateTuningsWindow != null) { _alternateTuningsWindow.Hide(); }

            base.Hide();
        }

        private void UpdateGuitarSettings(object sender, RoutedEventArgs e)
        {
            // Frets must be validated first: ValidateCapoFret calls int.Parse on
            // NumberOfFretsField, which would throw on bad text. The || short-circuit ensures that
            // order.
            if (!ValidateNumberOfFrets() ||
                !ValidateCapoFret())
            {
                return;
            }

            UpdateNumberOfFrets();

            UpdateCapoFret();

            UpdateTuning();

            UpdateSound();

            UpdateChordMaxNumberOfFrets();

            UpdateLeftHandedGuitar();

            Hide();

            // The fields are re-read after validation, so these parses cannot fail.
            int numberOfFrets = int.Parse(NumberOfFretsField.Text);
            int capoFret = int.Parse(CapoFretField.Text);
            int maxNumberOfFrets = Settings.Default.ChordMaxNumberOfFrets;

            (Application.Current as App).SharedChordFinder.SetGuitar(CurrentTuning.Pitches, numberOfFrets, capoFret, maxNumberOfFrets);

            // Runs only after the chord finder holds the new guitar, so the recomputed chords use
            // the new settings.
            MainWindow owner = (Application.Current as App).MainWindow as MainWindow;
            owner.FindChords();
            owner.RedrawCustomChordWindow();
        }

        /// <summary>
        /// Discards unsaved edits. Setting SoundField and calling SetInstrument also undoes any
        /// preview made from the sound window.
        /// </summary>
        private void Reset()
        {
            InitTuning();
            SoundField.Content = Settings.Default.Instrument;
            Sound.SetInstrument(SoundField.Content as string);
            NumberOfFretsField.Text = Settings.Default.NumberOfFrets.ToString();
            CapoFretField.Text = Settings.Default.CapoFret.ToString();
            // The init handlers are called with null args because they ignore them.
            InitChordMaxNumberOfFretsField(this, null);
            InitLeftHandedGuitar(this, null);
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Hide();
            Reset();
        }

        private bool ValidateNumberOfFrets()
        {
            bool success = true;
            string text = NumberOfFretsField.Text.Trim();

            int value;
            success = int.TryParse(text, out value);

            // The bounds are inclusive, so 5 and 25 pass, while "4", "26" or non-numeric text
            // fail.
            if (success &&
                (value >= 5) &&
                (value <= 25))
            {
                return true;
            }

            string message = string.Format("The number of frets must be an integer between {0} and {1}.", 5, 25);
            MessageBox.Show(message, "Invalid Number of Frets");

            // If the field already has focus, its text is selected for retyping; otherwise focus
            // moves to the field.
            if (NumberOfFretsField.IsFocused)
            {
                NumberOfFretsField.SelectAll();
            }
            else
            {
                NumberOfFretsField.Focus();
            }

            return false;
        }

        private void UpdateNumberOfFrets()
        {
            string text = NumberOfFretsField.Text.Trim();
            int value = int.Parse(text);
            Settings.Default.NumberOfFrets = value;
            // Writes the trimmed text back so the field shows the stored form.
            NumberOfFretsField.Text = text;
        }

        private bool ValidateCapoFret()
        {
            bool success = true;
            string capoText = CapoFretField.Text.Trim();

            int capoValue;
            success = int.TryParse(capoText, out capoValue);

            // The fret field has already passed validation here. The capo may be 0 to fretCount-1,
            // so 12 frets allow 0 through 11.
            int fretCount = int.Parse(NumberOfFretsField.Text.Trim());

            if (success &&
                (capoValue >= 0) &&
                (capoValue < fretCount))
            {
                return true;
            }

            string message = string.Format("The capo must be a fret between 0 and {0}.", fretCount - 1);
            MessageBox.Show(message, "Invalid Capo Fret");

            if (CapoFretField.IsFocused)
            {
                CapoFretField.SelectAll();
            }
            else
            {
                CapoFretField.Focus();
            }

            return false;
        }

        private void UpdateCapoFret()
        {
            string text = CapoFretField.Text.Trim();
            int value = int.Parse(text);
            Settings.Default.CapoFret = value;
            CapoFretField.Text = text;
        }

        private void UpdateTuning()
        {
            Settings.Default.Tuning = CurrentTuning.Name;
            (Application.Current as App).SetCurrentTuning();
        }

        private void UpdateSound()
        {
            // Saves whatever SoundField shows, which CustomSoundWindow updates on each selection.
            Settings.Default.Instrument = SoundField.Content as string;
            Sound.SetInstrument(Settings.Default.Instrument);
        }

        private void UpdateChordMaxNumberOfFrets()
        {
            // The chosen span is stored and also applied to the shared ChordDiagram resource as
            // its MinNumberOfFrets.
            Settings.Default.ChordMaxNumberOfFrets = int.Parse(ChordMaxNumberOfFretsField.Text);
            (Application.Current.Resources["ChordDiagram"] as GuitarChordDiagram).MinNumberOfFrets = Settings.Default.ChordMaxNumberOfFrets;
        }

        private void ShowCustomSoundWindow(object sender, RoutedEventArgs e)
        {
            CreateCustomSoundWindow();
        }

        private void CreateCustomSoundWindow()
        {
            // Owner is set so that CustomSoundWindow.SetSound can reach this window's SoundField.
            if (_customSoundWindow == null)
            {
                _customSoundWindow = new CustomSoundWindow();
                _customSoundWindow.Owner = this;
            }

            _customSoundWindow.Show();
            // Runs after Show so the list's current selection is previewed and copied into
            // SoundField.
            _customSoundWindow.SetSelectedSound();
        }

        private void UpdateLeftHandedGuitar()
        {
            // Index 1 means left-handed, the same mapping InitLeftHandedGuitar reverses.
            Settings.Default.LeftHandedGuitar = (LeftHandedGuitarField.SelectedIndex == 1);
            (Application.Current.Resources["ChordDiagram"] as GuitarChordDiagram).LeftHanded = Settings.Default.LeftHandedGuitar;
        }

        private void ShowAlternateTuningsWindow(object sender, RoutedEventArgs e)
        {
            CreateAlternateTuningsWindow();
        }

        private void CreateAlternateTuningsWindow()
        {
            if (_alternateTuningsWindow == null)
            {
                _alternateTuningsWindow = new AlternateTuningsWindow();
                _alternateTuningsWindow.Owner = this;
            }

            _alternateTuningsWindow.Show();
        }

        private void InitChordMaxNumberOfFretsField(object sender, EventArgs e)
        {
            // The list index is the stored value minus 3, so the default of 4 selects index 1.
            ChordMaxNumberOfFretsField.SelectedIndex = Settings.Default.ChordMaxNumberOfFrets - 3;
        }

        private void InitLeftHandedGuitar(object sender, EventArgs e)
        {
            LeftHandedGuitarField.SelectedIndex = Settings.Default.LeftHandedGuitar ? 1 : 0;
        }

        private void InitTuning()
        {
            string tuningName = Settings.Default.Tuning;
            // The saved tuning name is turned into an index in Settings.Default.GuitarTunings, and
            // that entry becomes CurrentTuning.
            int index = (Application.Current as App).FindGuitarTuning(tuningName);
            CurrentTuning = Settings.Default.GuitarTunings[index];
        }
    }
}
