/*
 * Plain data holders for one chord shape. GuitarChordNote records a string, a fret, a pitch and
 * whether the note is the root. GuitarChord gathers an array of these together with the text
 * notation, the start and capo frets, the number of frets shown and the barre's fret and string
 * range. Nothing here checks values or raises change events; setting a property only stores it.
 */
namespace BrideMex
{
    public class GuitarChordNote
    {
        int _GuitarString;
        int _Fret;
        bool _IsRoot;
        public int Fret
        {
            get { return _Fret;  }
            set { _Fret = value; }
        }

        public int GuitarString
        {
            get { return _GuitarString; }
            set { _GuitarString = value; }
        }

        int _Pitch;

        public int Pitch
        {
            get { return _Pitch; }
            set { _Pitch = value; }
        }

        public bool IsRoot
        {
            get { return _IsRoot; }
            set { _IsRoot = value; }
        }
    }

    public class GuitarChord
    {

        GuitarChordNote[] _Notes;
        string _TextNotation;
        int _NumberOfFrets;
        int _StartFret;
        int _CapoFret;
        bool _HasBarre;
        int _BarreFret;
        int _BarreStartString;
        int _BarreEndString;
        /// <summary>
        /// The getter hands out the stored array itself, so changing an element changes this chord;
        /// the setter keeps whatever array it is given, null included.
        /// </summary>
        public GuitarChordNote[] Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        public string TextNotation
        {
            get { return _TextNotation; }
            set { _TextNotation = value; }
        }

        public int NumberOfFrets
        {
            get { return _NumberOfFrets; }
            set { _NumberOfFrets = value; }
        }

        public int StartFret
        {
            get { return _StartFret; }
            set { _StartFret = value; }
        }

        public int CapoFret
        {
            get { return _CapoFret; }
            set { _CapoFret = value; }
        }

        public bool HasBarre
        {
            get { return _HasBarre; }
            set { _HasBarre = value; }
        }

        public int BarreFret
        {
            get { return _BarreFret; }
            set { _BarreFret = value; }
        }

        public int BarreStartString
        {
            get { return _BarreStartString; }
            set { _BarreStartString = value; }
        }

        public int BarreEndString
        {
            get { return _BarreEndString; }
            set { _BarreEndString = value; }
        }
        /// <summary>
        /// Gives the text notation wherever the chord is turned into a string, such as in a list;
        /// null if TextNotation was never set.
        /// </summary>
        public override string ToString()
        {
            return TextNotation;
        }
    }
}
