/*
 * Describes a guitar tuning as a name plus an ordered list of pitch numbers, one per string, and
 * derives two text forms of those pitches when it is constructed. Each constructor sets Pitches
 * first and then builds both descriptions, which are not rebuilt if Pitches changes later.
 * TuningByDelta builds a new six-string tuning from an existing one, and Play hands the pitches to
 * ArpeggioPlayer on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ChordMate
{
    [Serializable]
    public class Tuning
    {
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public List<int> Pitches { get; set; }

        /// <summary>
        /// Joins the names from GetPitchName with ", " between them, so three pitches give three
        /// names separated by two commas; an empty Pitches gives an empty string.
        /// </summary>
        private void InitLongDescription()
        {
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < Pitches.Count; i++)
            {
                if (i > 0)
                {
                    buffer.Append(", ");
                }
                buffer.Append(BrideMex.ChordFinder.GetPitchName(Pitches[i], true));
            }
            LongDescription = buffer.ToString();
        }

        /// <summary>
        /// Concatenates the names from GetPitchName with no separator; this is the form the
        /// window's short-description filter searches.
        /// </summary>
        private void InitShortDescription()
        {
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < Pitches.Count; i++)
            {
                buffer.Append(BrideMex.ChordFinder.GetPitchName(Pitches[i], false));
            }
            ShortDescription = buffer.ToString();
        }

        /// <summary>
        /// Read-only access by string index; an index outside Pitches throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int this[int gstr] { get { return Pitches[gstr]; } }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy; a null list throws when the
        /// descriptions are built.
        /// </summary>
        public Tuning(string name, List<int> pitches)
        {
            Name = name;
            Pitches = pitches;
            InitLongDescription();
            InitShortDescription();
        }

        public Tuning(string name, int s0, int s1, int s2, int s3)
        {
            Name = name;
            Pitches = new List<int>(4);
            Pitches.Add(s0);
            Pitches.Add(s1);
            Pitches.Add(s2);
            Pitches.Add(s3);
            InitLongDescription();
            InitShortDescription();
        }

        public Tuning(string name, int s0, int s1, int s2, int s3, int s4)
        {
            Name = name;
            Pitches = new List<int>(5);
            Pitches.Add(s0);
            Pitches.Add(s1);
            Pitches.Add(s2);
            Pitches.Add(s3);
            Pitches.Add(s4);
            InitLongDescription();
            InitShortDescription();
        }

        public Tuning(string name, int s0, int s1, int s2, int s3, int s4, int s5)
        {
            Name = name;
            Pitches = new List<int>(6);
            Pitches.Add(s0);
            Pitches.Add(s1);
            Pitches.Add(s2);
            Pitches.Add(s3);
            Pitches.Add(s4);
            Pitches.Add(s5);
            InitLongDescription();
            InitShortDescription();
        }

        public Tuning(string name, int s0, int s1, int s2, int s3, int s4, int s5, int s6)
        {
            Name = name;
            Pitches = new List<int>(7);
            Pitches.Add(s0);
            Pitches.Add(s1);
            Pitches.Add(s2);
            Pitches.Add(s3);
            Pitches.Add(s4);
            Pitches.Add(s5);
            Pitches.Add(s6);
            InitLongDescription();
            InitShortDescription();
        }

        /// <summary>
        /// Requires a base tuning with at least six pitches. Each delta is added to the matching
        /// pitch, so a d0 of -2 on a first pitch of 40 gives 38, while zero deltas keep the other
        /// pitches unchanged.
        /// </summary>
        public static Tuning TuningByDelta(string name, Tuning tuning, int d0, int d1, int d2, int d3, int d4, int d5)
        {
            return new Tuning(name, tuning[0] + d0, tuning[1] + d1, tuning[2] + d2, tuning[3] + d3, tuning[4] + d4, tuning[5] + d5);
        }

        static public void Play(List<int> pitches)
        {
            ArpeggioInfo info = new ArpeggioInfo();
            // The long delay gives the slow arpeggio.
            info.NoteDelay = ArpeggioPlayer.LongNoteDelay;

            // The pitches are queued in list order before the thread starts.
            for (int i = 0; i < pitches.Count; ++i)
            {
                info.Notes.Enqueue(pitches[i]);
            }
            // A background thread does not keep the process running at exit, and the caller
            // returns at once while the notes play.
            Thread thread = new Thread(new ParameterizedThreadStart(ArpeggioPlayer.Play));
            thread.IsBackground = true;
            thread.Start(info);
        }

        public void Play()
        {
            Play(Pitches);
        }
    }
}
