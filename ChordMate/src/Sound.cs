/*
 * Sends General MIDI short messages to the default Windows MIDI output through winmm. Open stores
 * a device handle in a static field that every other call reuses, so it must run before any
 * playback, and Close releases it. Each public operation builds a status byte for channel 0 from a
 * MidiMessage type and passes it, with up to two data bytes, to a private overload that packs them
 * into one integer. The static constructor fills named instrument groups with 1-based General MIDI
 * program numbers, merges them into AllInstruments, and indexes every group by name in
 * InstrumentCollections.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections.Generic;

namespace ChordMate
{
    public class Sound
    {
        /// <summary>
        /// Volumes are MIDI data bytes, 0 to 127, sent as the value of a volume control change.
        /// </summary>
        public const int MinVolume = 0;
        public const int MaxVolume = 127;

        /// <summary>
        /// Note numbers follow MIDI, 12 semitones per octave, so the next C is 24.
        /// </summary>
        public const int C1 = 12;

        /// <summary>
        /// Forms the low nibble of every status byte sent.
        /// </summary>
        private const int _midiChannel = 0;
        /// <summary>
        /// Velocity sent with each note-on, from the same 0 to 127 range.
        /// </summary>
        private const int _noteVelocity = 90;

        /// <summary>
        /// Filled by midiOutOpen and passed with every message; it holds 0 before Open runs.
        /// </summary>
        private static int _handle;

        #region MIDI Wrapper Functions

        /// <summary>
        /// Matches the callback slot of midiOutOpen; Open passes null with flags 0, so no callback
        /// is used.
        /// </summary>
        private delegate void MidiOutProc(int handle, int msg, int instance, int param1, int param2);

        [DllImport("winmm.dll")]
        private static extern int midiOutOpen(ref int handle, int deviceID, MidiOutProc proc, int instance, int flags);

        [DllImport("winmm.dll")]
        private static extern int midiOutClose(int handle);

        [DllImport("winmm.dll")]
        private static extern int midiOutShortMsg(int handle, int message);

        #endregion

        /// <summary>
        /// Two kinds of value share this enum: ControlChange, ProgramChange, NoteOn and NoteOff are
        /// message types shifted into a status byte's high nibble, while BankMSBControl,
        /// BankLSBControl and VolumeChange are controller numbers sent as the first data byte of a
        /// control change.
        /// </summary>
        private enum MidiMessage : byte
        {
            ControlChange = 0x0B,
            ProgramChange = 0x0C,
            BankMSBControl = 0x00,
            BankLSBControl = 0x20,
            NoteOn = 0x09,
            NoteOff = 0x08,
            VolumeChange = 0x07
        }

        #region General MIDI Sound Collections

        /// <summary>
        /// Each group maps an instrument's display name to its 1-based General MIDI program number.
        /// </summary>
        public static Dictionary<string, int> Piano { get; set; }
        public static Dictionary<string, int> ChromaticPercussion { get; set; }
        public static Dictionary<string, int> Organ { get; set; }
        public static Dictionary<string, int> Guitar { get; set; }
        public static Dictionary<string, int> Bass { get; set; }
        public static Dictionary<string, int> Strings { get; set; }
        public static Dictionary<string, int> Ensemble { get; set; }
        public static Dictionary<string, int> Brass { get; set; }
        public static Dictionary<string, int> Reed { get; set; }
        public static Dictionary<string, int> Pipe { get; set; }
        public static Dictionary<string, int> Ethnic { get; set; }
        public static Dictionary<string, int> AllInstruments { get; set; }
        public static Dictionary<string, Dictionary<string, int>> InstrumentCollections { get; set; }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each instrument name must be unique across
        /// all groups or building AllInstruments fails and the type cannot initialize.
        /// </summary>
        static Sound()
        {
            Piano = new Dictionary<string, int>();
            Piano.Add("Acoustic Grand", 1);
            Piano.Add("Bright Acoustic", 2);
            Piano.Add("Electric Grand", 3);
            Piano.Add("Honky-Tonk", 4);
            Piano.Add("Electric Piano 1", 5);
            Piano.Add("Electric Piano 2", 6);
            Piano.Add("Harpsichord", 7);
            Piano.Add("Clav", 8);

            ChromaticPercussion = new Dictionary<string, int>();
            ChromaticPercussion.Add("Celesta", 9);
            ChromaticPercussion.Add("Glockenspiel", 10);
            ChromaticPercussion.Add("Music Box", 11);
            ChromaticPercussion.Add("Vibraphone", 12);
            ChromaticPercussion.Add("Marimba", 13);
            ChromaticPercussion.Add("Xylophone", 14);
            ChromaticPercussion.Add("Tubular Bells", 15);
            ChromaticPercussion.Add("Dulcimer", 16);

            Organ = new Dictionary<string, int>();
            Organ.Add("Drawbar Organ", 17);
            Organ.Add("Percussive Organ", 18);
            Organ.Add("Rock Organ", 19);
            Organ.Add("Church Organ", 20);
            Organ.Add("Reed Organ", 21);
            Organ.Add("Accoridan", 22);
            Organ.Add("Harmonica", 23);
            Organ.Add("Tango Accordian", 24);

            Guitar = new Dictionary<string, int>();
            Guitar.Add("Acoustic Guitar (nylon)", 25);
            Guitar.Add("Acoustic Guitar (steel)", 26);
            Guitar.Add("Electric Guitar (jazz)", 27);
            Guitar.Add("Electric Guitar (clean)", 28);
            Guitar.Add("Electric Guitar (muted)", 29);
            Guitar.Add("Overdriven Guitar", 30);
            Guitar.Add("Distortion Guitar", 31);
            Guitar.Add("Guitar Harmonics", 32);

            Bass = new Dictionary<string, int>();
            Bass.Add("Acoustic Bass", 33);
            Bass.Add("Electric Bass(finger)", 34);
            Bass.Add("Electric Bass(pick)", 35);
            Bass.Add("Fretless Bass", 36);
            Bass.Add("Slap Bass 1", 37);
            Bass.Add("Slap Bass 2", 38);
            Bass.Add("Synth Bass 1", 39);
            Bass.Add("Synth Bass 2", 40);

            Strings = new Dictionary<string, int>();
            Strings.Add("Violin", 41);
            Strings.Add("Viola", 42);
            Strings.Add("Cello", 43);
            Strings.Add("Contrabass", 44);
            Strings.Add("Tremolo Strings", 45);
            Strings.Add("Pizzicato Strings", 46);
            Strings.Add("Orchestral Strings", 47);
            Strings.Add("Timpani", 48);

            Ensemble = new Dictionary<string, int>();
            Ensemble.Add("String Ensemble 1", 49);
            Ensemble.Add("String Ensemble 2", 50);
            Ensemble.Add("SynthStrings 1", 51);
            Ensemble.Add("SynthStrings 2", 52);
            Ensemble.Add("Choir Aahs", 53);
            Ensemble.Add("Voice Oohs", 54);
            Ensemble.Add("Synth Voice", 55);
            Ensemble.Add("Orchestra Hit", 56);

            Brass = new Dictionary<string, int>();
            Brass.Add("Trumpet", 57);
            Brass.Add("Trombone", 58);
            Brass.Add("Tuba", 59);
            Brass.Add("Muted Trumpet", 60);
            Brass.Add("French Horn", 61);
            Brass.Add("Brass Section", 62);
            Brass.Add("SynthBrass 1", 63);
            Brass.Add("SynthBrass 2", 64);

            Reed = new Dictionary<string, int>();
            Reed.Add("Soprano Sax", 65);
            Reed.Add("Alto Sax", 66);
            Reed.Add("Tenor Sax", 67);
            Reed.Add("Baritone Sax", 68);
            Reed.Add("Oboe", 69);
            Reed.Add("English Horn", 70);
            Reed.Add("Bassoon", 71);
            Reed.Add("Clarinet", 72);

            Pipe = new Dictionary<string, int>();
            Pipe.Add("Piccolo", 73);
            Pipe.Add("Flute", 74);
            Pipe.Add("Recorder", 75);
            Pipe.Add("Pan Flute", 76);
            Pipe.Add("Blown Bottle", 77);
            Pipe.Add("Shakuhachi", 78);
            Pipe.Add("Whistle", 79);
            Pipe.Add("Ocarina", 80);

            Ethnic = new Dictionary<string, int>();
            Ethnic.Add("Sitar", 105);
            Ethnic.Add("Banjo", 106);
            Ethnic.Add("Shamisen", 107);
            Ethnic.Add("Koto", 108);
            Ethnic.Add("Kalimba", 109);
            Ethnic.Add("Bagpipe", 110);
            Ethnic.Add("Fiddle", 111);
            Ethnic.Add("Shanai", 112);

            // AllInstruments gets its own copy of each name and number, so later changes to a
            // group dictionary do not reach it.
            AllInstruments = new Dictionary<string, int>();
            foreach (var instrument in Piano) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in ChromaticPercussion) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Organ) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Guitar) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Bass) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Strings) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Ensemble) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Brass) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Reed) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Pipe) AllInstruments.Add(instrument.Key, instrument.Value);
            foreach (var instrument in Ethnic) AllInstruments.Add(instrument.Key, instrument.Value);

            // Maps each group name, plus "All" for the merged list, to its dictionary for lookup
            // by group name.
            InstrumentCollections = new Dictionary<string, Dictionary<string, int>>();
            InstrumentCollections.Add("All", AllInstruments);
            InstrumentCollections.Add("Piano", Piano);
            InstrumentCollections.Add("Chromatic Percussion", ChromaticPercussion);
            InstrumentCollections.Add("Organ", Organ);
            InstrumentCollections.Add("Guitar", Guitar);
            InstrumentCollections.Add("Bass", Bass);
            InstrumentCollections.Add("Strings", Strings);
            InstrumentCollections.Add("Ensemble", Ensemble);
            InstrumentCollections.Add("Brass", Brass);
            InstrumentCollections.Add("Reed", Reed);
            InstrumentCollections.Add("Pipe", Pipe);
            InstrumentCollections.Add("Ethnic", Ethnic);

        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Packs the status byte into bits 0 to 7, data1 into 8 to 15 and data2 into 16 to 23; note
        /// 60 at velocity 90 on channel 0 gives 0x90 | 0x3C00 | 0x5A0000 = 0x5A3C90.
        /// </summary>
        private static int midiOutShortMsg(int handle, byte status, byte data1, byte data2)
        {
            int message = status | data1 << 8 | data2 << 16;

            return midiOutShortMsg(handle, message);
        }

        /// <summary>
        /// The status byte is the message type in the high nibble and the channel in the low
        /// nibble, so ProgramChange on channel 0 gives 0xC0. The instrument lists hold General
        /// MIDI's 1-based numbers; the message takes them 0-based.
        /// </summary>
        public static void SetInstrument(byte instrumentID)
        {
            Sound.midiOutShortMsg(_handle, (byte)((int)MidiMessage.ProgramChange << 4 | _midiChannel),
                (byte)(instrumentID - 1), 0);
        }

        public static void SetInstrument(string instrument)
        {
            // The name must be a key in AllInstruments or the indexer throws KeyNotFoundException;
            // for example "Acoustic Grand" gives 1, sent as program 0.
            var instrumentID = (byte) Sound.AllInstruments[instrument];
            Sound.SetInstrument(instrumentID);
        }

        public static void SetVolume(int volume)
        {
            // Control change with controller 7 as data1 and the volume as data2; volume 100 gives
            // status 0xB0, then 0x07 and 0x64.
            Sound.midiOutShortMsg(_handle, (byte)((int)MidiMessage.ControlChange << 4 | _midiChannel),
                (byte)MidiMessage.VolumeChange, (byte)volume);
        }

        public static void PlayNote(int note)
        {
            // Status 0x90 is note-on for channel 0; the note goes in data1 and the fixed velocity
            // in data2.
            Sound.midiOutShortMsg(_handle, (byte)((int)MidiMessage.NoteOn << 4 | _midiChannel), 
                (byte)note, (byte)_noteVelocity);
        }

        public static void SilenceAllNotes() 
        {
            // A control change on channel 0 (status 0xB0) with controller 123 and value 0;
            // ArpeggioPlayer calls this to end notes rather than sending note-offs.
            Sound.midiOutShortMsg(_handle, (byte)((int)MidiMessage.ControlChange << 4 | _midiChannel),
                123, 0);
        }

        #endregion

        #region Open/Close MIDI Interface

        public static void Open()
        {
            // Device ID -1 selects the MIDI mapper; on success the handle is written into _handle
            // through the ref parameter.
            int result = Sound.midiOutOpen(ref _handle, -1, null, 0, 0);

            // Any result other than MMSYSERR_NOERROR is reported in a message box.
            if (result != (int)Constants.Error.MMSYSERR_NOERROR)
            {
                MessageBox.Show("ChordMate encountered an error while opening the MIDI device. Please contact support@vendor.example.", "ChordMate");
            }

            // Bank select MSB is set to 0 once after opening, so later program changes choose from
            // bank 0.
            Sound.midiOutShortMsg(_handle, (byte)((int)MidiMessage.ControlChange << 4 | _midiChannel), 
                (byte)MidiMessage.BankMSBControl, 0);
        }

        public static void Close()
        {
            // Releases the handle obtained by Open; a failure code is reported the same way.
            int result = Sound.midiOutClose(_handle);

            if (result != (int)Constants.Error.MMSYSERR_NOERROR)
            {
                MessageBox.Show("ChordMate encountered an error while closing the MIDI device. Please contact support@vendor.example.", "ChordMate");
            }
        }

        #endregion
    }
}
