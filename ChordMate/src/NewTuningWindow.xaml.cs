/*
 * Collects a tuning name and a description of six string pitches, checks them, and stores the
 * result in the saved guitar tunings, replacing an entry with the same name only after the user
 * confirms. Every edit of the description is reparsed: the pitch list is cached on the play
 * button's Tag and any parse error is shown as the field's tooltip, so Play uses the latest parse
 * without parsing again. Closing the window is turned into hiding it, so the same instance can be
 * shown again. After a successful add, the window hides and passes the new tuning to its owner,
 * which must be an AlternateTuningsWindow.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using BrideMex;

namespace ChordMate
{
    public partial class NewTuningWindow : Window
    {
        public NewTuningWindow()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Cancels the close and queues Hide on the dispatcher instead of hiding inside the Closing
        /// event, so the window object stays usable for later reuse.
        /// </summary>
        private void Hide(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
            {
                Hide();
            });
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Checks run in this order: empty name, a name reserved by a default tuning, empty
        /// description, then a parse error; each failure shows a message, focuses the offending
        /// field or selects its text if it already has focus, and returns without saving.
        /// </summary>
        private void AddTuning(object sender, RoutedEventArgs e)
        {
            if (NameField.Text.Length == 0)
            {
                MessageBox.Show("Cannot add tuning. Please enter a tuning name.", "Cannot Add Tuning", MessageBoxButton.OK);

                if (NameField.IsFocused == false)
                    NameField.Focus();
                else
                    NameField.SelectAll();

                return;
            }

            if ((Application.Current as App).IsDefaultGuitarTuning(NameField.Text))
            {
                MessageBox.Show("The tuning name \"" + NameField.Text + "\" is reserved for a default tuning.", "Cannot Add Tuning", MessageBoxButton.OK);

                if (NameField.IsFocused == false)
                    NameField.Focus();
                else
                    NameField.SelectAll();

                return;
            }
            
            if (DescriptionField.Text.Length == 0)
            {
                MessageBox.Show("Cannot add tuning. Please enter the tuning description.", 
                                "Cannot Add Tuning", MessageBoxButton.OK);

                if (DescriptionField.IsFocused == false)
                    DescriptionField.Focus();
                else
                    DescriptionField.SelectAll();
                
                return;
            }

            string error;
            List<int> pitches = ParseTuning(out error);

            if (error != null)
            {
                MessageBox.Show(error, "Cannot Add Tuning", MessageBoxButton.OK);

                if (DescriptionField.IsFocused == false)
                    DescriptionField.Focus();
                else
                    DescriptionField.SelectAll();
                
                return;
            }

            int duplicateIndex = -1;

            // Stops at the first entry whose name matches exactly, using case-sensitive string
            // equality.
            for (int i = 0; duplicateIndex == -1 && i < Properties.Settings.Default.GuitarTunings.Count; i++)
            {
                if (Properties.Settings.Default.GuitarTunings[i].Name == NameField.Text)
                    duplicateIndex = i;
            }

            if (duplicateIndex != -1)
            {
                MessageBoxResult result = MessageBox.Show("A tuning with this name already exists. Would you like to replace it?", 
                                                          "Replace Tuning", MessageBoxButton.YesNo);

                // Any answer other than Yes leaves the saved tunings unchanged.
                if (result != MessageBoxResult.Yes)
                    return;
            }

            Tuning tuning = new Tuning(NameField.Text, pitches);

            if (duplicateIndex == -1)
            {
                Properties.Settings.Default.GuitarTunings.Add(tuning);
            }
            else
            {
                // Replacing at the found index keeps the tuning's place in the list.
                Properties.Settings.Default.GuitarTunings[duplicateIndex] = tuning;
            }
            
           Hide();
           ((AlternateTuningsWindow)Owner).ShowNewTuning(tuning);
        }

        /// <summary>
        /// Reads pitches left to right through ChordFinder.ParsePitch, which returns -1 on failure
        /// and gives the index where reading should continue; after each pitch, spaces and then at
        /// most one comma are skipped. An empty description yields no pitches and fails the
        /// six-string check.
        /// </summary>
        private List<int> ParseTuning(out string error)
        {
            int readIndex = 0;
            List<int> tuning = new List<int>();
            string description = DescriptionField.Text;
            
            while (readIndex < description.Length)
            {
                int nextReadIndex;
                int readPitch = ChordFinder.ParsePitch(description, readIndex, out nextReadIndex);

                if (readPitch != -1)
                {
                    tuning.Add(readPitch);
                    readIndex = nextReadIndex;

                    for (; readIndex < description.Length && description[readIndex] == ' '; readIndex++) ;

                    if (readIndex < description.Length && description[readIndex] == ',')
                        readIndex++;
                }
                else
                {
                    // The message quotes all remaining text from the point where parsing failed.
                    error = string.Format("Cannot read the string pitch starting from {0}.", description.Substring(readIndex));
                    return null;
                }
            }

            // Only exactly six pitches pass; for example, five pitches give the message about
            // guitars with 5 strings.
            if (tuning.Count != 6)
            {
                error = string.Format("ChordMate doesn't support guitars with {0} strings", tuning.Count);
                return null;
            }

            error = null;
            return tuning;
        }
       
        private void ParseTuning(object sender, TextChangedEventArgs e)
        {
            // The text is rewritten before parsing so the parse works on the replaced sharp and
            // flat signs.
            App.ReplaceSharpsAndFlats(DescriptionField, /*replace_b=*/ true);

            string error;
            // On error the parse returns null, so Tag becomes null and Play does nothing.
            PlayButton.Tag = ParseTuning(out error);

            if (error == null)
            {
                PlayButton.IsEnabled = true;
                DescriptionField.ToolTip = null;
            }
            else
            {
                PlayButton.IsEnabled = false;
                DescriptionField.ToolTip = error;
            }
        }

        private void Play(object sender, RoutedEventArgs e)
        {
            // Tag is null until the description has parsed successfully.
            if (PlayButton.Tag == null)
                return;

            Tuning.Play(PlayButton.Tag as List<int>);
        }
    }
}
