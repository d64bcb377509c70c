/*
 * Adds an "Edit as Custom Chord" entry to the diagram button's context menu. Its handler takes the
 * chord from the button's DataContext and the title and label from a ChordDiagramData resource,
 * then hands all three to the main window's custom chord editor.
 */
using System.Windows;
using System.Windows.Controls;

using BrideMex;

namespace ChordMate
{
    public class DiagramButton : DiagramButtonBase
    {
        public DiagramButton()
        {
            // custom chord item
            MenuItem copyAsCustomChordItem = new MenuItem();
            copyAsCustomChordItem.Header = "Edit as Custom Chord";
            copyAsCustomChordItem.Click += new RoutedEventHandler(CopyAsCustomChord);
            // Relies on ContextMenu already being set when this constructor runs, after the base
            // constructor.
            this.ContextMenu.Items.Add(copyAsCustomChordItem);
        }

        void CopyAsCustomChord(object sender, RoutedEventArgs e)
        {
            GuitarChord guitarChord = this.DataContext as GuitarChord;
            // FindResource searches this element's resources and then those of its ancestors for
            // the key.
            ChordDiagramData diagramData = this.FindResource("ChordDiagramData") as ChordDiagramData;

            (Application.Current.MainWindow as MainWindow).OpenCustomChordWindow(guitarChord,
                diagramData.Title, diagramData.Label);
        }
    }
}
