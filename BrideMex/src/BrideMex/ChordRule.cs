/*
 * Rule objects that each turn one user choice into a predicate in a numbered slot of a native
 * Guitar_chord_coln, raising PropertyChanged whenever a setting changes. SetRuleInternal receives
 * a slot index and the collection. It then either empties the slot for the "any" or "allow"
 * choices, stores a newly created predicate through SetPredicate, or, for the pitch and fret
 * rules, changes the slot's existing predicate of the right kind through GetPredicate. The base
 * class maps concrete rule types to ChordRuleChoice values through two parallel arrays, which
 * Choice and Create read in opposite directions. ChordTypeInfo is a separate holder of three
 * strings.
 */
using System;
using System.ComponentModel;

namespace BrideMex
{
    [Serializable]
    public class ChordRule : INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the event into a local first, so a handler removed between the null check and the
        /// call cannot leave a null delegate to invoke; with no subscribers nothing is raised.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(info));
        }
        /// <summary>
        /// Virtual, so a subclass may override how handlers are added or removed; Copy clears it on
        /// clones.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The base version writes nothing. Each rule class here overrides it, directly or through
        /// NoteClassChordRule, NotePitchChordRule or FretChordRule, to fill slot idx.
        /// </summary>
        internal virtual unsafe void SetRuleInternal(int idx,Guitar_chord_coln* chord_coln) { }

        /// <summary>
        /// Position i pairs with position i of rule_choices, so both arrays need the same length
        /// and order, or Choice and Create return the wrong kind. A class absent from this list,
        /// such as ChordRule itself or the NoteClassChordRule base, has no choice.
        /// </summary>
        static readonly Type[] rule_types =
        {
            typeof(InversionChordRule), typeof(CompleteChordRule), typeof(NumberOfNotesChordRule),
            typeof(SilentStringsChordRule), typeof(TopNoteDegreeChordRule), typeof(TopNotePitchChordRule),
            typeof(BassNotePitchChordRule), typeof(TopNoteClassChordRule), typeof(BassNoteClassChordRule),
            typeof(StartFretChordRule), typeof(EndFretChordRule), typeof(NoBarreChordRule)
        };
        static readonly ChordRuleChoice[] rule_choices =
        {
            ChordRuleChoice.Inversion, ChordRuleChoice.CompleteChord, ChordRuleChoice.NumberNotes,
            ChordRuleChoice.SilentStrings, ChordRuleChoice.TopNoteDegree, ChordRuleChoice.TopNotePitch,
            ChordRuleChoice.BassNotePitch, ChordRuleChoice.TopNote, ChordRuleChoice.BassNote,
            ChordRuleChoice.StartFret, ChordRuleChoice.EndFret, ChordRuleChoice.ExcludeBarre
        };

        /// <summary>
        /// The kind of this rule, as the rule editor offers it.
        /// </summary>
        public ChordRuleChoice Choice
        {
            // Looks up the exact runtime type, so a class not in rule_types gets index -1 and the
            // array access throws IndexOutOfRangeException. Example: a TopNoteClassChordRule sits
            // at index 7, which yields ChordRuleChoice.TopNote.
            get { return rule_choices[Array.IndexOf(rule_types, GetType())]; }
        }

        public System.Collections.Generic.List<ChordRuleChoice> Choices
        {
            // A fresh list on each call, so a caller changing it cannot change the static array.
            get { return new System.Collections.Generic.List<ChordRuleChoice>(rule_choices); }
        }

        internal static ChordRule Create(ChordRuleChoice choice)
        {
            // The reverse lookup of Choice. It builds the rule with its parameterless constructor,
            // so the rule starts with its defaults. Example: ExcludeBarre is at index 11, giving a
            // new NoBarreChordRule; a choice not in rule_choices gives -1 and an exception.
            return (ChordRule)Activator.CreateInstance(rule_types[Array.IndexOf(rule_choices, choice)]);
        }

        /// <summary>
        /// A copy of the rule that carries none of this rule's PropertyChanged handlers.
        /// </summary>
        internal ChordRule Copy()
        {
            // MemberwiseClone copies fields, including the delegate behind PropertyChanged;
            // without the next line the copy would notify the original's subscribers. Settings in
            // the shown subclasses are enums and ints, so the copy holds its own values.
            ChordRule copy = (ChordRule)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>
        /// Puts the predicate into the collection's slot idx; null leaves the slot empty.
        /// </summary>
        internal static unsafe void SetPredicate(int idx, Guitar_chord_coln* chord_coln, Chord_predicate_id id, int value1, int value2)
        {
            // Creates a new predicate from id and both values on each call, even when the slot
            // already holds one with the same id; GetPredicate, by contrast, reuses it.
            Module1.Guitar_chord_coln_set_predicate(chord_coln, idx, Module1.Chord_predicate_create(id, value1, value2));
        }

        /// <summary>
        /// The mutable predicate of the class in slot idx, to be changed in place (Guitar_chord_coln_get_mutable_predicate marks the
        /// filtered list stale); a new one when the slot holds none of that class.
        /// </summary>
        internal static unsafe Chord_predicate* GetPredicate(int idx, Guitar_chord_coln* chord_coln, Chord_predicate_id id)
        {
            // The predicate's first int is read as its id, so this relies on the id being stored
            // at the start of every predicate.
            Chord_predicate* predicate = Module1.Guitar_chord_coln_get_mutable_predicate(chord_coln, idx);
            // A null slot, or one holding another kind, gets a new predicate with both values
            // zero, which the caller then sets. Example: a slot holding a bass-pitch predicate is
            // replaced when the top-pitch id is asked for.
            if (predicate == null || *(int*)predicate != (int)id)
            {
                predicate = Module1.Chord_predicate_create(id, 0, 0);
                Module1.Guitar_chord_coln_set_predicate(chord_coln, idx, predicate);
            }
            return predicate;
        }
    }
    [Serializable]
    public class InversionChordRule : ChordRule
    {
        InversionChoice _inversion;
        public InversionChordRule(InversionChoice val)
        {
            _inversion = val;
        }
        public InversionChordRule()
        {
            _inversion = InversionChoice.Any;
        }

        public InversionChoice Inversion
        {
            get
            {
                return _inversion;
            }
            set
            {
                _inversion = value;
                OnPropertyChanged("Inversion");
            }
        }
        public override bool Equals(object obj)
        {
            InversionChordRule other = obj as InversionChordRule;
            // Matches any InversionChordRule, subclasses included, with the same Inversion.
            return other != null && other.Inversion == this.Inversion;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            // Any empties the slot so inversion does not filter; every other choice is passed as
            // its numeric value in both value arguments.
            if (Inversion == InversionChoice.Any)
                Module1.Guitar_chord_coln_set_predicate(chord_coln, idx, null);
            else
                SetPredicate(idx, chord_coln, Chord_predicate_id.Id_chord_inversion, (int)Inversion, (int)Inversion);
        }
    }

    [Serializable]
    public class CompleteChordRule : ChordRule
    {
        public override bool Equals(object obj)
        {
            CompleteChordRule other = obj as CompleteChordRule;
            // The rule has no settings, so any two CompleteChordRule objects are equal.
            return other != null;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            SetPredicate(idx, chord_coln, Chord_predicate_id.Id_complete_shape, 0, 0);
        }    
    }

    [Serializable]
    public class SilentStringsChordRule : ChordRule
    {
        SilentStringsChoice _silentStrings;
        public SilentStringsChordRule(SilentStringsChoice val)
        {
            _silentStrings = val;
        }
        public SilentStringsChordRule()
        {
            // New rules start at BetweenForefingerAndThumb, which writes a predicate; only
            // AllowSilent empties the slot.
            _silentStrings = SilentStringsChoice.BetweenForefingerAndThumb;
        }

        public SilentStringsChoice SilentStrings
        {
            get
            {
                return _silentStrings;
            }
            set
            {
                _silentStrings = value;
                OnPropertyChanged("SilentStrings");
            }
        }
        public override bool Equals(object obj)
        {
            SilentStringsChordRule other = obj as SilentStringsChordRule;
            return other != null && other.SilentStrings == this.SilentStrings;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            if (SilentStrings == SilentStringsChoice.AllowSilent)
                Module1.Guitar_chord_coln_set_predicate(chord_coln, idx, null);
            else
                SetPredicate(idx, chord_coln, Chord_predicate_id.Id_allow_silent_gstrings, (int)SilentStrings, 0);
        }
    }

    [Serializable]
    public class NumberOfNotesChordRule : ChordRule
    {
        NumberOfNotesChoice _numberOfNotes;
        public NumberOfNotesChordRule(NumberOfNotesChoice val)
        {
            _numberOfNotes = val;
        }
        public NumberOfNotesChordRule()
        {
            // New rules ask for four notes.
            _numberOfNotes = NumberOfNotesChoice.Four;
        }

        public NumberOfNotesChoice NumberOfNotes
        {
            get
            {
                return _numberOfNotes;
            }
            set
            {
                _numberOfNotes = value;
                OnPropertyChanged("NumberOfNotes");
            }
        }
        public override bool Equals(object obj)
        {
            NumberOfNotesChordRule other = obj as NumberOfNotesChordRule;
            return other != null && other.NumberOfNotes == this.NumberOfNotes;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            // Mode 0: exactly that many notes.
            SetPredicate(idx, chord_coln, Chord_predicate_id.Id_chord_num_notes, (int)NumberOfNotes, 0);
        }
    }

    [Serializable]
    public class TopNoteDegreeChordRule : ChordRule
    {
        int _degree;
        public TopNoteDegreeChordRule(int degree)
        {
            // Goes through the property, so PropertyChanged is raised, though a new object has no
            // subscribers yet.
            TopNoteDegree = degree;
        }
        public TopNoteDegreeChordRule()
        {
            _degree = 1;
        }

        public int TopNoteDegree
        {
            get
            {
                return _degree;
            }
            set
            {
                _degree = value;
                OnPropertyChanged("TopNoteDegree");
            }
        }
        public override bool Equals(object obj)
        {
            TopNoteDegreeChordRule other = obj as TopNoteDegreeChordRule;
            return other != null && other.TopNoteDegree == this.TopNoteDegree;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            // No degree value empties the slot; the degree, 1 by default, is passed without a
            // range check.
            SetPredicate(idx, chord_coln, Chord_predicate_id.Id_chord_top_note_degree, TopNoteDegree, 0);
        }
    }
    
    /// <summary>
    /// Base for the top and bass pitch rules. The runtime type picks the predicate id, and the
    /// settings are written into the slot's existing predicate. Equals is not overridden, so two of
    /// these compare by reference.
    /// </summary>
    [Serializable]
    public class NotePitchChordRule : ChordRule
    {
        PitchComparisonChoice _pitchComparison;
        int _pitch;
        public NotePitchChordRule(PitchComparisonChoice mode,int pitch)
        {
            _pitchComparison = mode;
            _pitch = pitch;
        }
        public NotePitchChordRule()
        {
            _pitchComparison = PitchComparisonChoice.NotLowerThan;
            _pitch = 12;
        }

        public PitchComparisonChoice PitchComparison
        {
            get
            {
                return _pitchComparison;
            }
            set
            {
                _pitchComparison = value;
                OnPropertyChanged("PitchComparison");
            }
        }

        public int Pitch
        {
            get
            {
                return _pitch;
            }
            set
            {
                _pitch = value;
                OnPropertyChanged("Pitch");
            }
        }
        internal unsafe void UpdateRuleInternal(Note_pitch_predicate* predicate)
        {
            // The enum is cast by number, so PitchComparisonChoice and Note_pitch_predicate.Mode
            // need matching numeric values.
            Module1.Note_pitch_predicate_set_mode(predicate, (Note_pitch_predicate.Mode)this.PitchComparison);
            Module1.Note_pitch_predicate_set_ref_pitch(predicate, this.Pitch);
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            // A TopNotePitchChordRule selects the top-note id; any other instance, the base class
            // included, selects the bass-note id. GetPredicate returns the slot's predicate when
            // its id matches, so repeated calls change it in place.
            UpdateRuleInternal((Note_pitch_predicate*)GetPredicate(idx, chord_coln, this is TopNotePitchChordRule ? Chord_predicate_id.Id_top_note_pitch_predicate : Chord_predicate_id.Id_bass_note_pitch_predicate));
        }
        
    }

    [Serializable]
    public class NoteClassChordRule : ChordRule
    {
        NoteClassChoice _note;
        public NoteClassChordRule(int val)
        {
            // Any int is cast without a range check and stored through the property.
            this.Note = (NoteClassChoice)(val);
        }
        public NoteClassChordRule()
        {
            _note = NoteClassChoice.Any;
        }

        public NoteClassChoice Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
                OnPropertyChanged("Note");
            }
        }
        public override bool Equals(object obj)
        {
            // Compares exact types, so a top-note rule and a bass-note rule with the same Note are
            // not equal.
            if (obj == null || obj.GetType() != this.GetType())
                return false;
            return ((NoteClassChordRule)obj).Note == this.Note;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            bool top = this is TopNoteClassChordRule;
            // Any empties the slot. Otherwise value1 is 0 for a top-note rule and 1 for any other,
            // and value2 is the note's numeric value.
            if (Note == NoteClassChoice.Any)
                Module1.Guitar_chord_coln_set_predicate(chord_coln, idx, null);
            else
                SetPredicate(idx, chord_coln, top ? Chord_predicate_id.Id_top_note_predicate : Chord_predicate_id.Id_bass_note_predicate, top ? 0 : 1, (int)Note);
        }
    }
    /// <summary>
    /// Adds no behavior; NoteClassChordRule tests for this type to pick the top-note predicate.
    /// </summary>
    [Serializable]
    public class TopNoteClassChordRule : NoteClassChordRule
    {
        public TopNoteClassChordRule(int val) : base(val) { }
        public TopNoteClassChordRule() : base() { }
    }

    /// <summary>
    /// This type, like every other class except TopNoteClassChordRule, takes the bass-note path in
    /// NoteClassChordRule.
    /// </summary>
    [Serializable]
    public class BassNoteClassChordRule : NoteClassChordRule
    {
        public BassNoteClassChordRule(int val) : base(val) { }
        public BassNoteClassChordRule() : base() { }
    }
	
    [Serializable]
    public class FretChordRule : ChordRule
    {
        FretComparisonChoice _fretComparison;
        int _fret;
        public FretChordRule(FretComparisonChoice mode,int fret)
        {
            // Set through the properties, raising PropertyChanged for each.
            this.FretComparison = mode;
            this.Fret = fret;
        }
        public FretChordRule()
        {
            // Default: not less than fret 0.
            _fretComparison = FretComparisonChoice.NotLessThan;
            _fret = 0;
        }

        public FretComparisonChoice FretComparison
        {
            get
            {
                return _fretComparison;
            }
            set
            {
                _fretComparison = value;
                OnPropertyChanged("FretComparison");
            }
        }

        public int Fret
        {
            get
            {
                return _fret;
            }
            set
            {
                _fret = value;
                OnPropertyChanged("Fret");
            }
        }
        internal unsafe void UpdateRuleInternal(Fret_predicate* predicate)
        {
            // Cast by number, so FretComparisonChoice must keep the numeric values of
            // Fret_predicate.Mode.
            Module1.Fret_predicate_set_mode(predicate, (Fret_predicate.Mode)this.FretComparison);
            Module1.Fret_predicate_set_ref_fret(predicate, this.Fret);
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            // StartFretChordRule selects the start-fret id; every other instance selects the
            // end-fret id.
            UpdateRuleInternal((Fret_predicate*)GetPredicate(idx, chord_coln, this is StartFretChordRule ? Chord_predicate_id.Id_start_fret_predicate : Chord_predicate_id.Id_end_fret_predicate));
        }
        
    }

    [Serializable]
    public class NoBarreChordRule : ChordRule
    {
        public override bool Equals(object obj)
        {
            NoBarreChordRule other = obj as NoBarreChordRule;
            // No settings, so any two NoBarreChordRule objects are equal.
            return other != null;
        }
        internal override unsafe void SetRuleInternal(int idx, Guitar_chord_coln* chord_coln)
        {
            SetPredicate(idx, chord_coln, Chord_predicate_id.Id_no_barre_predicate, 0, 0);
        }    
    }  

    /// <summary>
    /// Plain holder of a chord type's name, symbol and formula; unlike the rules it raises no
    /// change notifications.
    /// </summary>
    public class ChordTypeInfo
    {
        string _Name;
        string _Symbol;
        string _Formula;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Symbol
        {
            get { return _Symbol; }
            set { _Symbol = value; }
        }

        public string Formula
        {
            get { return _Formula; }
            set { _Formula = value; }
        }
    }
}
