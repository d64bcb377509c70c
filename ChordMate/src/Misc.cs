/*
 * Holds small data types for guitar layouts and diagram captions, plus winmm return codes.
 */
using System.Windows;

using BrideMex;

namespace ChordMate
{
    class GuitarTemplate
    {
        public int NumberOfFrets { get; set; }
        public int NumberOfStrings { get; set; }
    }

    class ChordDiagramData
    {
        public string Title { get; set; }
        public string Label { get; set; }
    }

    static class Constants
    {
        /// <summary>
        /// Return codes of the winmm functions.
        /// </summary>
        public enum Error
        {
            /// <summary>
            /// Zero means success; no other code is named here.
            /// </summary>
            MMSYSERR_NOERROR = 0
        }
    }
}
