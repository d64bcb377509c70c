using System;
using System.Collections.Generic;
using System.Linq;

namespace BrideMex
{
    /// <summary>
    /// The message says what in the chord name could not be read.
    /// </summary>
    [Serializable]
    public class InvalidChordSpecException : Exception
    {
        public InvalidChordSpecException(string message) : base(message) { }
    }

    /// <summary>
    /// Finds the guitar voicings of a chord name on a guitar: the chord types (Chord_shape_mgr),
    /// the guitar, the generator and the collection of the chords found, which filters them by
    /// the rules and keeps them in the chosen order.
    /// </summary>
    public unsafe class ChordFinder
    {
        static readonly string[] pitch_names = { "C", "D♭", "D", "E♭", "E", "F", "G♭", "G", "A♭", "A", "B♭", "B" };

        Chord_shape_mgr* _shapeMgr;
        Classical_guitar* _guitar;
        Guitar_chord_coln* _chordColn;
        Chord_generator* _generator;
        string _chordSpec = "";
        List<ChordTypeInfo> _chordTypes;
        readonly ObservableCollectionEx<GuitarChord> _searchResults = new ObservableCollectionEx<GuitarChord>();

        readonly ObservableCollectionEx<ChordRule> _rules = new ObservableCollectionEx<ChordRule>();
        // The guitar that ConstructChord plays on: the one of the last finder made.
        static ChordFinder s_lastFinder;

        /// <summary>
        /// Starts with the standard guitar and one empty rule, so that the rule editor has a row.
        /// </summary>
        public ChordFinder()
        {
            _shapeMgr = Module1.Chord_shape_mgr_construct((Chord_shape_mgr*)Module1.@new(24u));
            _guitar = Module1.Classical_guitar_construct((Classical_guitar*)Module1.@new(76u));
            _chordColn = Module1.Guitar_chord_coln_construct((Guitar_chord_coln*)Module1.@new(72u));
            _generator = Module1.Chord_generator_construct((Chord_generator*)Module1.@new(8u), (Guitar*)_guitar, _chordColn);
            InsertEmptyRule(0);
            s_lastFinder = this;
        }

        /// <summary>
        /// The rules that filter the results, one native predicate slot each.
        /// </summary>
        public ObservableCollectionEx<ChordRule> Rules
        {
            get { return _rules; }
        }

        /// <summary>
        /// A copy of the rule, free of the handlers attached to the finder's own rule.
        /// </summary>
        public ChordRule GetRule(int index)
        {
            return _rules[index].Copy();
        }

        /// <summary>
        /// Inserts a rule that filters nothing (a top note of any class).
        /// </summary>
        public void InsertEmptyRule(int index)
        {
            InsertRule(index, new TopNoteClassChordRule());
            UpdateSearchResults();
        }

        /// <summary>
        /// Removes the rule; the last rule is replaced by an empty one.
        /// </summary>
        public void RemoveRule(int index)
        {
            _rules[index].PropertyChanged -= RuleChanged;
            _rules.RemoveAt(index);
            Module1.Guitar_chord_coln_remove_predicate(_chordColn, index);
            if (_rules.Count == 0)
            {
                InsertRule(0, new TopNoteClassChordRule());
            }
            UpdateSearchResults();
        }

        /// <summary>
        /// Replaces the rule by a new rule of the chosen kind with its default settings.
        /// </summary>
        public void ChangeRule(int index, ChordRuleChoice choice)
        {
            _rules[index].PropertyChanged -= RuleChanged;
            _rules[index] = ChordRule.Create(choice);
            _rules[index].PropertyChanged += RuleChanged;
            _rules[index].SetRuleInternal(index, _chordColn);
            UpdateSearchResults();
        }

        /// <summary>
        /// Takes copies of the rules (an empty list leaves one empty rule).
        /// </summary>
        public void ReplaceRules(List<ChordRule> rules)
        {
            SetRules(rules);
            UpdateSearchResults();
        }

        public void SetChordOrder(ChordOrder order)
        {
            *(int*)((nint)_chordColn + 68) = (int)order;
            *(sbyte*)_chordColn = 0;
            UpdateSearchResults();
        }

        void SetRules(List<ChordRule> rules)
        {
            foreach (ChordRule rule in _rules)
            {
                rule.PropertyChanged -= RuleChanged;
            }
            for (int i = 0; i < Module1.Guitar_chord_coln_get_num_predicates(_chordColn); i++)
            {
                Module1.Guitar_chord_coln_set_predicate(_chordColn, i, null);
            }
            Module1.Guitar_chord_coln_remove_null_predicates(_chordColn);
            _rules.SuppressNotifications();
            _rules.Clear();
            foreach (ChordRule rule in rules)
            {
                InsertRule(_rules.Count, rule.Copy());
            }
            if (_rules.Count == 0)
            {
                InsertRule(0, new TopNoteClassChordRule());
            }
            _rules.ResumeNotifications();
        }

        void InsertRule(int index, ChordRule rule)
        {
            Module1.PredicateVector_Insert((std.PredicateVector*)((nint)_chordColn + 16), (uint)index, null);
            _rules.Insert(index, rule);
            rule.PropertyChanged += RuleChanged;
            rule.SetRuleInternal(index, _chordColn);
        }

        void RuleChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // By reference: equal rules may stand in several slots.
            int index = 0;
            while (!ReferenceEquals(_rules[index], sender))
            {
                index++;
            }
            _rules[index].SetRuleInternal(index, _chordColn);
            UpdateSearchResults();
        }

        public string ChordSpec
        {
            get { return _chordSpec; }
            set { _chordSpec = value ?? ""; }
        }

        public ObservableCollectionEx<GuitarChord> SearchResults
        {
            get { return _searchResults; }
        }

        /// <summary>
        /// The chord types, in the order of the table, with the formula in ♯ and ♭.
        /// </summary>
        public IList<ChordTypeInfo> ChordTypes
        {
            get
            {
                if (_chordTypes == null)
                {
                    _chordTypes = new List<ChordTypeInfo>();
                    for (int i = 0; i < Module1.Chord_shape_mgr_get_num_shapes(_shapeMgr); i++)
                    {
                        Chord_shape* shape = Module1.ShapePtr_Get(Module1.Chord_shape_mgr_get_shape(_shapeMgr, i));
                        ChordTypeInfo info = new ChordTypeInfo();
                        info.Name = new string(Module1.Chord_shape_get_shape_str(shape));
                        info.Symbol = new string(Module1.Chord_shape_get_sym_str(shape));
                        info.Formula = new string(Module1.Chord_shape_get_orig_formula_str(shape));
                        _chordTypes.Add(info);
                    }
                }
                return _chordTypes;
            }
        }

        public static List<int> GetStandardTuning()
        {
            Classical_guitar* guitar = Module1.Classical_guitar_construct((Classical_guitar*)Module1.@new(76u));
            int* tuning = null;
            Module1.Classical_guitar_get_standard_tuning(guitar, &tuning);
            List<int> result = new List<int>();
            for (int i = 0; i < Module1.Guitar_get_num_gstrings((Guitar*)guitar); i++)
            {
                result.Add(tuning[i]);
            }
            Module1.Classical_guitar_destroy(guitar);
            Module1.delete(guitar);
            return result;
        }

        /// <summary>
        /// Sets the open-string pitches, the number of frets, the capo's fret and the largest
        /// number of frets a chord may span; the chords of the current search are made again.
        /// </summary>
        public void SetGuitar(List<int> pitches, int numberOfFrets, int capoFret, int chordMaxNumberOfFrets)
        {
            int* values = stackalloc int[7];
            bool changed = pitches.Count != Module1.Guitar_get_num_gstrings((Guitar*)_guitar);
            for (int i = 0; i < pitches.Count && i < 7; i++)
            {
                changed = changed || ((int*)_guitar)[3 + i] != pitches[i];
                values[i] = pitches[i];
            }
            Module1.Guitar_set_tuning((Guitar*)_guitar, values, Math.Min(pitches.Count, 7));
            Module1.Chord_generator_set_num_frets(_generator, numberOfFrets);
            Module1.Chord_generator_set_capo(_generator, capoFret);
            Module1.Chord_generator_set_max_chord_span(_generator, chordMaxNumberOfFrets);
            if (changed)
            {
                Module1.Chord_generator_generate_chords(_generator);
            }
            UpdateSearchResults();
        }

        /// <summary>
        /// Searches the voicings of ChordSpec: a root note, a chord type's symbol, pitch shifts
        /// such as "+5" or "♭9", and a bass note after "/".
        /// </summary>
        public void Search()
        {
            string spec = _chordSpec.Trim();
            fixed (char* text = (spec + "\0").ToCharArray())
            {
                Module1.Chord_shape_preprocess_formula_str(text, false);
                int root, length;
                if (!Module1.Chord_shape_parse_note(&root, text, false, &length, false))
                {
                    throw new InvalidChordSpecException(string.Format("\"{0}\" does not start with a note from A to G.", spec));
                }
                char* rest = text + length;
                int best = -1;
                char* best_end = null;
                for (int i = 0; i < Module1.Chord_shape_mgr_get_num_shapes(_shapeMgr); i++)
                {
                    char* modifier;
                    if (Module1.Chord_shape_find_symbol_in_map(Module1.ShapePtr_Get(Module1.Chord_shape_mgr_get_shape(_shapeMgr, i)), rest, &modifier) && modifier > best_end)
                    {
                        best = i;
                        best_end = modifier;
                    }
                }
                byte* shape_ptr_buffer = stackalloc byte[8];
                ShapePtr* shape_ptr = (ShapePtr*)shape_ptr_buffer;
                Tetra_chord_shape* shape = Module1.Tetra_chord_shape_construct((Tetra_chord_shape*)Module1.@new(264u), Module1.chord_types[best]);
                Module1.ShapePtr_Construct(shape_ptr, (Chord_shape*)shape);
                try
                {
                    rest = best_end;
                    while (Module1.Chord_shape_is_pitch_shift_char(rest))
                    {
                        int degree, alteration;
                        char* next = Module1.Chord_shapes_parse_pitch_shift(rest, &degree, &alteration);
                        if (next == null || !Module1.Tetra_chord_shape_set_note_if_available(shape, degree, alteration, false))
                        {
                            throw new InvalidChordSpecException(string.Format("\"{0}\" cannot be applied to the {1} chord.", new string(rest, 0, next == null ? 1 : (int)(next - rest)), Module1.chord_types[best][0].ToLowerInvariant()));
                        }
                        rest = next;
                    }
                    if (*rest == '/')
                    {
                        int bass;
                        if (!Module1.Chord_shape_parse_note(&bass, rest + 1, false, &length, false))
                        {
                            throw new InvalidChordSpecException("A note from A to G must follow \"/\".");
                        }
                        Module1.Chord_shape_set_root_note((Chord_shape*)shape, bass);
                        rest += 1 + length;
                    }
                    if (*rest != 0)
                    {
                        throw new InvalidChordSpecException(string.Format("\"{0}\" is not a known chord type.", new string(rest)));
                    }
                    Module1.Guitar_chord_coln_clear(_chordColn);
                    *(int*)((nint)_chordColn + 4) = root;
                    Module1.ShapePtr_Assign((ShapePtr*)((nint)_chordColn + 8), shape_ptr);
                }
                finally
                {
                    Module1.ShapePtr_Destruct(shape_ptr);
                }
            }
            Module1.Chord_generator_generate_chords(_generator);
            UpdateSearchResults();
        }

        /// <summary>
        /// Searches again with the saved spec; rules may be null. A saved spec that is no longer
        /// a chord leaves the results empty.
        /// </summary>
        public void DoSavedSearch(string spec, List<ChordRule> rules)
        {
            if (rules != null)
            {
                SetRules(rules);
            }
            ChordSpec = spec;
            try
            {
                Search();
            }
            catch (InvalidChordSpecException)
            {
                _searchResults.Clear();
            }
        }

        /// <summary>
        /// Frees the engine's native objects; the finder cannot be used afterwards.
        /// </summary>
        public void Terminate()
        {
            if (_generator == null)
            {
                return;
            }
            Module1.Guitar_chord_coln_destroy(_chordColn);
            Module1.delete(_chordColn);
            Module1.delete(_generator);
            Module1.Classical_guitar_destroy(_guitar);
            Module1.delete(_guitar);
            Module1.Chord_shape_mgr_delete_shapes(_shapeMgr);
            Module1.delete(_shapeMgr);
            _generator = null;
            if (s_lastFinder == this)
            {
                s_lastFinder = null;
            }
        }

        void UpdateSearchResults()
        {
            std.GuitarChordVector* chords = Module1.Guitar_chord_coln_get_chords(_chordColn);
            _searchResults.SuppressNotifications();
            _searchResults.Clear();
            for (uint i = 0; i < Module1.GuitarChordVector_Size(chords); i++)
            {
                _searchResults.Add(MakeGuitarChord(*Module1.GuitarChordVector_At(chords, i)));
            }
            _searchResults.ResumeNotifications();
        }

        /// <summary>
        /// The chord written as one fret or X per string, low string first ("X32010"); when a
        /// fret has two digits the strings are separated by '-' ("X-10-12-12-12-10"). On text
        /// that is no chord the result is null and error says why.
        /// </summary>
        public static GuitarChord ConstructChord(string text, out string error)
        {
            ChordFinder finder = s_lastFinder ?? new ChordFinder();
            Guitar* guitar = (Guitar*)finder._guitar;
            int num_strings = Module1.Guitar_get_num_gstrings(guitar);
            string chord_text = text.Trim();
            string[] frets = chord_text.Contains("-") ? chord_text.Split('-') : chord_text.Select(ch => ch.ToString()).ToArray();
            error = null;
            if (frets.Length != num_strings)
            {
                error = string.Format("\"{0}\" has {1} strings: write one fret or X for each of the {2} strings.", chord_text, frets.Length, num_strings);
                return null;
            }
            byte* notes_buffer = stackalloc byte[7 * 8];
            NotePtr* notes = (NotePtr*)notes_buffer;
            int num_notes = 0;
            for (int s = 0; s < num_strings && error == null; s++)
            {
                if (frets[s].ToUpperInvariant() == "X")
                {
                    continue;
                }
                // -1 once a character is not a digit.
                int fret = frets[s].Length == 0 ? -1 : 0;
                foreach (char ch in frets[s])
                {
                    fret = fret >= 0 && ch < 128 && Module1.Is_digit_char((sbyte)ch) ? fret * 10 + Module1.Digit_char_value((sbyte)ch) : -1;
                }
                if (fret < 0)
                {
                    error = string.Format("\"{0}\" is neither a fret nor X.", frets[s]);
                    break;
                }
                Guitar_chord_note* note = Module1.Guitar_chord_note_construct((Guitar_chord_note*)Module1.@new(20u), null, Module1.Guitar_get_pitch(guitar, fret, s), fret, s);
                Module1.NotePtr_Construct((NotePtr*)((nint)notes + num_notes++ * 8), note);
            }
            if (error == null && num_notes == 0)
            {
                error = "The chord has no sounding string.";
            }
            GuitarChord result = null;
            if (error == null)
            {
                Guitar_chord* chord = Module1.Guitar_chord_create(guitar, null, 0, notes, num_notes, false);
                if (chord == null)
                {
                    error = string.Format("\"{0}\" cannot be fingered.", chord_text);
                }
                else
                {
                    // The lowest note is taken for the root.
                    Module1.Guitar_chord_note_set_is_root(Module1.NotePtr_Get(Module1.Basic_guitar_chord_get_bass_note((Basic_guitar_chord*)chord)));
                    result = finder.MakeGuitarChord(chord);
                    Module1.Guitar_chord_destroy(chord);
                    Module1.delete(chord);
                }
            }
            for (int i = 0; i < num_notes; i++)
            {
                Module1.NotePtr_Release((NotePtr*)((nint)notes + i * 8));
            }
            return result;
        }

        GuitarChord MakeGuitarChord(Guitar_chord* chord)
        {
            Basic_guitar_chord* basic = (Basic_guitar_chord*)chord;
            GuitarChord result = new GuitarChord();
            result.Notes = new GuitarChordNote[Module1.Basic_guitar_chord_get_num_notes(basic)];
            for (int i = 0; i < result.Notes.Length; i++)
            {
                Guitar_chord_note* note = Module1.NotePtr_Get((NotePtr*)((nint)chord + 8 + i * 8));
                result.Notes[i] = new GuitarChordNote();
                result.Notes[i].GuitarString = Module1.Guitar_chord_note_get_gstring(note);
                result.Notes[i].Fret = Module1.Guitar_chord_note_get_fret(note);
                result.Notes[i].Pitch = Module1.Chord_note_get_pitch((Chord_note*)note);
                result.Notes[i].IsRoot = Module1.Guitar_chord_note_is_root(note);
            }
            std.@string* text = (std.@string*)((nint)chord + 108);
            result.TextNotation = new string(Module1.StringCStr(text), 0, (int)Module1.StringLength(text));
            result.CapoFret = Module1.Chord_generator_get_capo(_generator);
            result.StartFret = Module1.Basic_guitar_chord_get_start_fret(basic);
            // A chord above the capo is drawn from the fret below its start fret.
            result.NumberOfFrets = Module1.Basic_guitar_chord_get_end_fret(basic) - result.StartFret + (result.StartFret > result.CapoFret ? 1 : 0);
            result.HasBarre = Module1.Basic_guitar_chord_has_barre(basic);
            result.BarreFret = Module1.Basic_guitar_chord_get_barre_fret(basic);
            result.BarreStartString = Module1.Basic_guitar_chord_get_barre_gstring(basic);
            result.BarreEndString = Module1.Guitar_get_num_gstrings((Guitar*)_guitar) - 1;
            return result;
        }

        /// <summary>
        /// The root note at the start of the chord name as it is written there, or "".
        /// </summary>
        public static string GetRootNote(string spec)
        {
            fixed (char* text = (spec + "\0").ToCharArray())
            {
                Module1.Chord_shape_preprocess_formula_str(text, false);
                int root, length;
                if (!Module1.Chord_shape_parse_note(&root, text, false, &length, false))
                {
                    return "";
                }
                return spec.Substring(0, length).TrimStart();
            }
        }

        /// <summary>
        /// Reads the note name with its octave at start ("E3" is 40, C1 is 12); -1 when there is
        /// none, else next is the index after it.
        /// </summary>
        public static int ParsePitch(string text, int start, out int next)
        {
            fixed (char* chars = (text.Substring(start) + "\0").ToCharArray())
            {
                Module1.Chord_shape_preprocess_formula_str(chars, false);
                int pitch, length;
                next = start;
                if (!Module1.Chord_shape_parse_note(&pitch, chars, true, &length, false))
                {
                    return -1;
                }
                next = start + length;
                return pitch;
            }
        }

        /// <summary>
        /// The pitch of a note name with its octave, such as "E3" or "B♭2"; FormatException when
        /// the text is not one.
        /// </summary>
        public static int GetPitch(string text)
        {
            fixed (char* chars = (text + "\0").ToCharArray())
            {
                Module1.Chord_shape_preprocess_formula_str(chars, false);
                int pitch, length;
                if (!Module1.Chord_shape_parse_note(&pitch, chars, true, &length, true))
                {
                    throw new FormatException(string.Format("\"{0}\" is not a note name with its octave, such as E3.", text));
                }
                return pitch;
            }
        }

        /// <summary>
        /// The name of the pitch, with its octave ("E3") or without ("E").
        /// </summary>
        public static string GetPitchName(int pitch, bool withOctave)
        {
            string name = pitch_names[pitch % 12];
            return withOctave ? name + (pitch / 12) : name;
        }
    }
}
