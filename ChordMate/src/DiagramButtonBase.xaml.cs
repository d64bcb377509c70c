/*
 * Plays or copies the GuitarChord held in the button's DataContext. Each of the three style
 * handlers stores a style code (0, 1 or 2) in the DefaultArpeggioStyle user setting and then plays
 * with the matching ArpeggioPlayer delay. PlayChord and the one-argument PlayChordInternal read
 * that setting back to choose the delay, so the last style picked becomes the default for later
 * plain plays. Every play starts its own background thread, so the UI thread returns at once and
 * playback does not keep the process alive on exit.
 */
using System.Windows;
using System.Windows.Controls;
using BrideMex;
using System.Threading;

namespace ChordMate
{
    public partial class DiagramButtonBase : System.Windows.Controls.Button
    {
        public DiagramButtonBase()
        {
            InitializeComponent();
        }

        void PlayChord(object sender, RoutedEventArgs e)
        {
            GuitarChord chord = this.DataContext as GuitarChord;
            PlayChordInternal(chord);
        }

        void SetAndPlayChordAsChord(object sender, RoutedEventArgs e)
        {
            // Saving the code here is what makes the next plain PlayChord click use the same
            // style.
            ChordMate.Properties.Settings.Default.DefaultArpeggioStyle = 0;
            GuitarChord chord = this.DataContext as GuitarChord;
            PlayChordInternal(chord, ArpeggioPlayer.NoNoteDelay);
        }

        void SetAndPlayChordAsQuickArpeggio(object sender, RoutedEventArgs e)
        {
            ChordMate.Properties.Settings.Default.DefaultArpeggioStyle = 1;
            GuitarChord chord = this.DataContext as GuitarChord;
            PlayChordInternal(chord, ArpeggioPlayer.ShortNoteDelay);
        }

        void SetAndPlayChordAsArpeggio(object sender, RoutedEventArgs e)
        {
            ChordMate.Properties.Settings.Default.DefaultArpeggioStyle = 2;
            GuitarChord chord = this.DataContext as GuitarChord;
            PlayChordInternal(chord, ArpeggioPlayer.LongNoteDelay);
        }

        /// <summary>
        /// Maps the saved style code to a delay. A code outside 0 to 2 falls through the switch and
        /// leaves the delay at 0.
        /// </summary>
        internal static void PlayChordInternal(GuitarChord chord)
        {
            int delay = 0;

            switch (ChordMate.Properties.Settings.Default.DefaultArpeggioStyle)
            {
                case 0:
                    delay = ArpeggioPlayer.NoNoteDelay;
                    break;
                case 1:
                    delay = ArpeggioPlayer.ShortNoteDelay;
                    break;
                case 2:
                    delay = ArpeggioPlayer.LongNoteDelay;
                    break;
            }

            PlayChordInternal(chord, delay);
        }

        /// <summary>
        /// Copies each note's pitch into the ArpeggioInfo queue in the order of chord.Notes. It
        /// then hands the info to ArpeggioPlayer.Play on a new thread, so playback never blocks the
        /// caller.
        /// </summary>
        private static void PlayChordInternal(GuitarChord chord, int delay)
        {
            ArpeggioInfo info = new ArpeggioInfo();

            info.NoteDelay = delay;
            for (int i = 0; i < chord.Notes.Length; i++)
            {
                info.Notes.Enqueue(chord.Notes[i].Pitch);
            }

            Thread thread = new Thread(ArpeggioPlayer.Play);
            thread.IsBackground = true;
            thread.Start(info);
        }

        public void CopyChordAsImage(object sender, RoutedEventArgs e)
        {
            GuitarChord chord = this.DataContext as GuitarChord;
            MainWindow.CopyChordAsImage(chord, this);
        }

        public void CopyChordAsText(object sender, RoutedEventArgs e)
        {
            GuitarChord chord = this.DataContext as GuitarChord;
            MainWindow.CopyChordAsText(chord);
        }
    }
}
