/*
 * Lets the user type a chord description, title and label and renders them as a diagram bound to
 * diagramButton. GenerateDiagram parses the text with ChordFinder.ConstructChord; on error it
 * shows a message box and refocuses the chord field, otherwise it writes title and label into the
 * shared ChordDiagramData resource and makes the parsed chord the button's DataContext. Redraws
 * come from the owner's diagram size control, and closing only hides the window so it can be
 * reused after Reset.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WPF = System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using BrideMex;
using System.Windows.Controls.Primitives;

namespace ChordMate
{
    public partial class CustomChordWindow : Window
    {
        #region Constructor

        public CustomChordWindow()
        {
            CommandBindings.Add(new CommandBinding(App.HideWindowCommand, App.HideWindow));

            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Owner must be a MainWindow by the time the window loads.
        /// </summary>
        void WindowLoaded(object sender, RoutedEventArgs e)
        {
            (this.Owner as MainWindow).DiagramSizeControl.ValueChanged += RedrawDiagram;
        }

        void RedrawDiagram(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            RedrawDiagram();
        }

        void RedrawDiagram(object sender, RoutedEventArgs e)
        {
            RedrawDiagram();
        }

        public void RedrawDiagram()
        {
            var temp = diagramButton.DataContext;
            // Going through null makes the binding see a change, since assigning the same object
            // again would not refresh the diagram.
            diagramButton.DataContext = null;
            diagramButton.DataContext = temp;
        }

        void Hide(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            // Hide is deferred to the dispatcher because WPF does not allow changing a window's
            // visibility while it is closing.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new ThreadStart(() => Hide()));
        }

        void GenerateDiagram(object sender, RoutedEventArgs e)
        {
            GenerateDiagram();
        }

        public void GenerateDiagram()
        {
            string error;
            var guitarChord = ChordFinder.ConstructChord(ChordField.Text, out error);

            if (error != null)
            {
                ShowChordFieldError(error);
                ChordField.Focus();
            }
            else
            {
                var chordDiagramData = FindResource("ChordDiagramData") as ChordDiagramData;
                // Label and title go into the resource before the DataContext changes, so the new
                // diagram picks them up.
                chordDiagramData.Label = LabelField.Text;
                chordDiagramData.Title = TitleField.Text;

                diagramButton.DataContext = guitarChord;
            }
        }

        void ShowChordFieldError(string error)
        {
            MessageBox.Show(error, "Invalid Chord Description");
        }

        void TitleChanged(object sender, TextChangedEventArgs e)
        {
            App.ReplaceSharpsAndFlats(TitleField, false);
        }

        void LabelChanged(object sender, TextChangedEventArgs e)
        {
            App.ReplaceSharpsAndFlats(LabelField, false);
        }

        internal void Reset()
        {
            ChordField.Text = "";
            TitleField.Text = "";
            LabelField.Text = "";

            diagramButton.DataContext = null;
        }

        #endregion
    }
}
