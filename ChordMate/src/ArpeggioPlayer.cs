/*
 * Plays a queue of MIDI note numbers through Sound one at a time, then holds and silences the
 * chord. Every ArpeggioInfo draws a fresh ID from a shared, locked counter when it is created,
 * which makes any earlier info stale. Play, whose single object parameter fits a thread callback,
 * checks IsLatestID before starting, before every note and before the closing silence, so a newer
 * arpeggio cuts off an older one that is still sleeping.
 */
using System.Collections.Generic;
using System.Windows;
using System.Threading;
using System.Collections;

namespace ChordMate
{
    public class ArpeggioInfo
    {
        public Queue<int> Notes
        {
            get
            {
                return _notes;
            }
        }

        public int ArpeggioID
        {
            get
            {
                return _arpeggioID;
            }
        }
        
        public int NoteDelay { get; set; }
        public int ChordDelay { get { return ArpeggioPlayer.LongNoteDelay; } }

        Queue<int> _notes = new Queue<int>();
        int _arpeggioID = ArpeggioPlayer.GetNextID();
    }
    
    public class ArpeggioPlayer
    {
        #region Constants

        public enum ArpegioStyle { Instant, Quick, Slow }

        public const int ShortNoteDelay = 80;
        public const int LongNoteDelay = 1200;
        public const int MediumNoteDelay = 600;
        public const int NoNoteDelay = 0;

        #endregion

        #region Thread Variables

        private static readonly object _sync = new object();
        private static int _arpeggioID = 0;

        #endregion

        #region Thread Entry

        public static int GetNextID()
        {
            int nextID;

            lock (_sync)
            {
                // Pre-increment, so the first ID is 1 and the counter's starting 0 matches no
                // info.
                nextID = ++_arpeggioID;
            }

            return nextID;
        }

        public static bool IsLatestID(int arpeggioID)
        {
            bool isLatest;

            lock (_sync)
            {
                isLatest = _arpeggioID == arpeggioID;
            }

            return isLatest;
        }

        public static void Play(object state)
        {
            var arpeggioInfo = state as ArpeggioInfo;

            if (!IsLatestID(arpeggioInfo.ArpeggioID))
            {
                return;
            }

            Sound.SilenceAllNotes();

            while (arpeggioInfo.Notes.Count > 0)
            {
                if (!IsLatestID(arpeggioInfo.ArpeggioID))
                {
                    return;
                }

                Sound.PlayNote(arpeggioInfo.Notes.Dequeue());
                
                // A delay of 0, such as NoNoteDelay, sounds all the notes together as a chord.
                if (arpeggioInfo.NoteDelay > 0) 
                {
                    Thread.Sleep(arpeggioInfo.NoteDelay);
                }
            }

            Thread.Sleep(arpeggioInfo.ChordDelay);
            
            // The chord is held for 1200 ms; silencing only if still latest keeps this from
            // cutting off an arpeggio started during that wait.
            if (IsLatestID(arpeggioInfo.ArpeggioID))
            {
                Sound.SilenceAllNotes();
            }
        }

        #endregion
    }
}
