/*
 * Builds the chord shapes listed in chord_types, a classical guitar, and the voicings of one shape
 * at one root on that guitar, then scores them, filters them and sorts them. Objects are raw
 * memory reached by byte offsets, with pointers kept as 4-byte ints. Chord_shape_mgr_construct
 * makes one Tetra_chord_shape per table row. Chord_generator_generate_chords lists candidate notes
 * per string and hands each combination to Guitar_chord_create, which sorts the notes, checks the
 * shape, runs a Chord_evaluator and stores the chord in the collection's vector at +40.
 * Guitar_chord_coln_filter_and_sort then copies the chords that pass every predicate into the
 * vector at +44 and sorts them; clearing the collection deletes the chords, so the filter has to
 * run again after that.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BrideMex;
using std;

internal partial class Module1
{
    /// <summary>
    /// Allows a fingering with a second, high barre; while it is false the evaluator refuses
    /// every such chord.
    /// </summary>
    [FixedAddressValueType]
    internal static bool allow_high_barre;

    /// <summary>
    /// The chord types: name, formula in the syntax of Tetra_chord_shape_parse_note_part (b or !
    /// flat, # sharp, an optional note in parentheses), then the symbols that name the type in a
    /// chord name; the first symbol is the one shown.
    /// </summary>
    internal static readonly string[][] chord_types =
    {
        new[] { "Major", "1 3 5", "", "maj", "M" },
        new[] { "Minor", "1 b3 5", "m", "min" },
        new[] { "Dominant Seventh", "1 3 5 b7", "7", "dom7" },
        new[] { "Major Seventh", "1 3 5 7", "maj7", "M7", "Δ7" },
        new[] { "Minor Seventh", "1 b3 5 b7", "m7", "min7" },
        new[] { "Minor Major Seventh", "1 b3 5 7", "m(maj7)", "mM7", "mmaj7" },
        new[] { "Diminished", "1 b3 b5", "dim", "°" },
        new[] { "Diminished Seventh", "1 b3 b5 bb7", "dim7", "°7" },
        new[] { "Half-Diminished Seventh", "1 b3 b5 b7", "m7♭5", "ø", "ø7" },
        new[] { "Augmented", "1 3 #5", "aug", "+" },
        new[] { "Augmented Seventh", "1 3 #5 b7", "7♯5", "aug7", "+7" },
        new[] { "Seventh Flat Five", "1 3 b5 b7", "7♭5" },
        new[] { "Suspended Second", "1 2 5", "sus2" },
        new[] { "Suspended Fourth", "1 4 5", "sus4", "sus" },
        new[] { "Seventh Suspended Fourth", "1 4 5 b7", "7sus4", "7sus" },
        new[] { "Power Chord", "1 5", "5" },
        new[] { "Sixth", "1 3 5 6", "6", "maj6" },
        new[] { "Minor Sixth", "1 b3 5 6", "m6", "min6" },
        new[] { "Six Nine", "1 3 (5) 6 9", "6/9", "69" },
        new[] { "Added Ninth", "1 3 5 9", "add9", "add2" },
        new[] { "Minor Added Ninth", "1 b3 5 9", "madd9" },
        new[] { "Ninth", "1 3 (5) b7 9", "9" },
        new[] { "Minor Ninth", "1 b3 (5) b7 9", "m9", "min9" },
        new[] { "Major Ninth", "1 3 (5) 7 9", "maj9", "M9" },
        new[] { "Seventh Flat Nine", "1 3 (5) b7 b9", "7♭9" },
        new[] { "Seventh Sharp Nine", "1 3 (5) b7 #9", "7♯9" },
        new[] { "Eleventh", "1 (3) (5) b7 (9) 11", "11" },
        new[] { "Minor Eleventh", "1 b3 (5) b7 (9) 11", "m11" },
        new[] { "Thirteenth", "1 3 (5) b7 (9) 13", "13" },
        new[] { "Minor Thirteenth", "1 b3 (5) b7 (9) 13", "m13" },
        new[] { "Major Thirteenth", "1 3 (5) 7 (9) 13", "maj13", "M13" },
    };

    /// <summary>
    /// Semitones above the root for degrees 1 to 7. Chord_shape_note_set_alteration indexes this
    /// table with (degree - 1) % 7 and adds an octave for each further 7 degrees.
    /// </summary>
    static readonly int[] major_scale_steps = { 0, 2, 4, 5, 7, 9, 11 };

    /// <summary>
    /// Starts with an empty wide string and appends val. The fixed block pins the managed string
    /// for the append; a pinned C# string ends in a null char, so the append sees a terminated
    /// buffer.
    /// </summary>
    internal static unsafe void WideString_Construct(wstring* a, string val)
    {
        WideStringConstruct(a);
        fixed (char* chars = val)
        {
            WideStringAppend(a, chars);
        }
    }

    /// <summary>
    /// Makes a narrow string from val by truncating each UTF-16 char to one signed byte. Only chars
    /// below 128 keep their value, which is why the formulas passed here use plain digits, b, #,
    /// spaces and parentheses.
    /// </summary>
    internal static unsafe void String_Construct(@string* a, string val)
    {
        // One extra byte holds the terminating zero that StringConstruct reads up to.
        sbyte* chars = stackalloc sbyte[val.Length + 1];
        for (int i = 0; i < val.Length; i++)
        {
            // The cast keeps the low byte, so 'b' stays 98.
            chars[i] = (sbyte)val[i];
        }
        chars[val.Length] = 0;
        StringConstruct(a, chars);
    }

    /// <summary>
    /// Fills the note record for a degree. Records are 12 bytes long and start at +92, and the
    /// optional flags are one byte each from +220, both indexed by the degree's slot.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_fill_note_slot(Tetra_chord_shape* a, int degree, int alteration, bool optional)
    {
        // The slot comes from the degree, so a degree that is set a second time reuses its slot.
        int idx = Tetra_chord_shape_get_notes_idx_by_degree(a, degree);
        // Within a record, +0 holds the semitone interval, +4 the degree and +8 an int that is
        // zeroed here.
        Chord_shape_note* note = (Chord_shape_note*)((nint)a + 92 + idx * 12);
        *(int*)((nint)note + 4) = degree;
        *(int*)((nint)note + 8) = 0;
        // This call reads the degree stored just above to work out the interval at +0, so the
        // degree has to be written first.
        Chord_shape_note_set_alteration(note, alteration);
        *(sbyte*)((nint)a + 220 + idx) = (sbyte)(optional ? 1 : 0);
    }

    /// <summary>
    /// The note lies its degree's major-scale step above the root, moved by the alteration:
    /// b3 gives 3, 9 gives 14.
    /// </summary>
    internal static unsafe void Chord_shape_note_set_alteration(Chord_shape_note* a, int alteration)
    {
        // Worked examples: degree 13 with alteration 0 gives step 9 plus 12, so 21; bb7 gives 11 -
        // 2 = 9. The degree must be at least 1, because C# gives (0 - 1) % 7 = -1 and the table
        // lookup then throws.
        int degree = Chord_shape_note_get_degree(a);
        *(int*)a = major_scale_steps[(degree - 1) % 7] + 12 * ((degree - 1) / 7) + alteration;
    }

    /// <summary>
    /// Destroys the three members that Tetra_chord_shape_construct builds (name at +4, formula text
    /// at +32, symbol vector at +60). It does not free the block itself.
    /// </summary>
    internal static unsafe void Chord_shape_destroy(Chord_shape* a)
    {
        WideStringDestroy((wstring*)((nint)a + 4));
        WideStringDestroy((wstring*)((nint)a + 32));
        WStringVector_Tidy((WStringVector*)((nint)a + 60));
    }

    /// <summary>
    /// The class id at +0 is 1 for a Tetra_chord_shape (0 for a plain Chord_shape), so that
    /// Chord_calculate_musical_score reaches the override of calculate_od.
    /// </summary>
    internal static unsafe Tetra_chord_shape* Tetra_chord_shape_construct(Tetra_chord_shape* a, string[] chord_type)
    {
        *(int*)a = 1;
        // The name (column 0) goes into the wide string at +4.
        WideString_Construct((wstring*)((nint)a + 4), chord_type[0]);
        // A 28-byte stack buffer holds the narrow formula string. It is needed only while the
        // shape is built and is destroyed before return.
        byte* formula_buffer = stackalloc byte[28];
        @string* formula = (@string*)formula_buffer;
        // Column 1 is the formula; it is parsed into notes below.
        String_Construct(formula, chord_type[1]);
        WideStringConstruct((wstring*)((nint)a + 32));
        // The formula text kept at +32 is generated from the narrow formula, so the shape keeps no
        // copy of column 1 itself.
        Chord_shape_generate_orig_formula_str((wstring*)((nint)a + 32), formula, false);
        // The symbol vector at +60 receives columns 2 onward in table order, so the symbol shown
        // first stays at index 0.
        VectorInit((void*)((nint)a + 60));
        // One stack buffer is reused as the temporary wide string for every symbol.
        byte* symbol_buffer = stackalloc byte[28];
        wstring* symbol = (wstring*)symbol_buffer;
        // Rows with only a name and a formula leave the symbol vector empty; the Major row adds
        // "", "maj" and "M".
        for (int i = 2; i < chord_type.Length; i++)
        {
            // Each round constructs, pushes and destroys the temporary, so the buffer is free
            // again for the next symbol.
            WideString_Construct(symbol, chord_type[i]);
            WStringVector_PushBack((WStringVector*)((nint)a + 60), symbol);
            WideStringDestroy(symbol);
        }
        *(sbyte*)((nint)a + 84) = 0;
        *(int*)((nint)a + 88) = 0;
        // The init runs after the fields at +84 and +88 are zeroed and before any note is set.
        Tetra_chord_shape_init(a);
        // idx is the read position in the formula; Tetra_chord_shape_parse_note_part advances it
        // past each part it reads.
        int idx = 0;
        int degree, alteration;
        bool optional;
        // For "1 b3 5" the parts give (1, 0), (3, -1) and (5, 0) as degree and alteration. "(5)"
        // in a formula gives degree 5 marked optional.
        while ((uint)idx < StringLength(formula))
        {
            Tetra_chord_shape_parse_note_part(a, formula, &idx, &degree, &alteration, &optional);
            // A degree of 0 means no note part was read, which ends the loop even before the end
            // of the text.
            if (degree == 0)
            {
                break;
            }
            Tetra_chord_shape_set_note(a, degree, alteration, optional);
        }
        // Only the parsed notes and the text at +32 stay with the shape once the narrow formula is
        // destroyed.
        StringDestroy(formula);
        return a;
    }

    /// <summary>
    /// The musical score of the notes as a voicing of this shape: each degree sounded counts
    /// (10 a required one, 3 an optional one), a missing required degree costs 15, each note
    /// adds 2 for a fuller sound, but a doubled note other than the root or fifth costs 3, and
    /// the root in the bass earns 5.
    /// </summary>
    internal static unsafe float Tetra_chord_shape_calculate_od(Tetra_chord_shape* a, Chord_note** arg_notes, int arg_num_notes)
    {
        // Worked example for Major (1 3 5, all required) with notes root, 3, 5, root and the root
        // in the bass: degree 1 sounds twice (10 + 4 = 14, no doubling cost), 3 gives 12, 5 gives
        // 12, and the bass root adds 5, for 43. Without the 5 the total is 14 + 12 - 15 + 5 = 16.
        float od = 0F;
        Chord_shape_note** notes = null;
        int count;
        // Only the count is used here; each shape note is then fetched by position through
        // Chord_shape_get_note.
        Tetra_chord_shape_get_notes(a, &notes, &count);
        for (int k = 0; k < count; k++)
        {
            Chord_shape_note* shape_note = Chord_shape_get_note((Chord_shape*)a, k);
            int degree = Chord_shape_note_get_degree(shape_note);
            bool optional = Tetra_chord_shape_get_note_optional(a, degree);
            int times = 0;
            for (int i = 0; i < arg_num_notes; i++)
            {
                // This compares pointers: a chord note counts only if its value is this very
                // shape-note record, so notes tied to another shape's records never match.
                if (Chord_note_get_value(arg_notes[i]) == shape_note)
                {
                    times++;
                }
            }
            if (times > 0)
            {
                od += (optional ? 3F : 10F) + 2F * times;
                // The doubling cost applies to every copy after the first. A third sounded three
                // times scores 10 + 6 - 6 = 10.
                od -= (degree == 1 || degree == 5 ? 0F : 3F) * (times - 1);
            }
            else if (!optional)
            {
                od -= 15F;
            }
        }
        // The first entry is treated as the bass. A null value there skips the bonus rather than
        // reading a degree.
        if (arg_num_notes > 0 && Chord_note_get_value(arg_notes[0]) != null && Chord_shape_note_get_degree(Chord_note_get_value(arg_notes[0])) == 1)
        {
            od += 5F;
        }
        return od;
    }

    /// <summary>
    /// Position of the degree in the shape's notes (in the order they were set), or -1.
    /// </summary>
    internal static unsafe int Chord_shape_index_of_degree(Chord_shape* a, int degree)
    {
        // Linear scan in the order the notes were set; the first match wins.
        Chord_shape_note** notes = null;
        int count;
        Tetra_chord_shape_get_notes((Tetra_chord_shape*)a, &notes, &count);
        for (int i = 0; i < count; i++)
        {
            if (Chord_shape_note_get_degree(Chord_shape_get_note(a, i)) == degree)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the idx-th note of the shape. Callers keep idx below the count from
    /// Tetra_chord_shape_get_notes, because only a negative idx is checked.
    /// </summary>
    internal static unsafe Chord_shape_note* Chord_shape_get_note(Chord_shape* a, int idx)
    {
        // A negative index gives null, so the -1 from Chord_shape_index_of_degree passes through
        // as "no note".
        if (idx < 0)
        {
            return null;
        }
        // The list holds 4-byte slots; notes is only set in its low 4 bytes.
        Chord_shape_note** notes = null;
        int count;
        Tetra_chord_shape_get_notes((Tetra_chord_shape*)a, &notes, &count);
        // The 4-byte slot is widened back to a pointer.
        return (Chord_shape_note*)((int*)notes)[idx];
    }

    internal static unsafe Chord_shape_mgr* Chord_shape_mgr_construct(Chord_shape_mgr* a)
    {
        VectorInit(a);
        // One 8-byte ShapePtr on the stack is reused for every row; it is destructed after each
        // push.
        byte* shape_ptr_buffer = stackalloc byte[8];
        ShapePtr* shape_ptr = (ShapePtr*)shape_ptr_buffer;
        for (int i = 0; i < chord_types.Length; i++)
        {
            ShapePtr_Construct(shape_ptr, (Chord_shape*)Tetra_chord_shape_construct((Tetra_chord_shape*)@new(264u), chord_types[i]));
            ShapePtrVector_PushBack((ShapePtrVector*)a, shape_ptr);
            ShapePtr_Destruct(shape_ptr);
        }
        return a;
    }

    /// <summary>
    /// Adds the fret to the int at slot 3 + gstring (byte 12 + 4 * gstring). With 40 in that slot,
    /// fret 3 gives 43. gstring is not range-checked here.
    /// </summary>
    internal static unsafe int Guitar_get_pitch(Guitar* guitar, int fret, int gstring)
    {
        return ((int*)guitar)[3 + gstring] + fret;
    }

    /// <summary>
    /// A classical guitar: 12 frets, no capo, chords of at most 4 frets, in standard tuning
    /// (E A D G B E as MIDI pitches, kept at +48).
    /// </summary>
    internal static unsafe Classical_guitar* Classical_guitar_construct(Classical_guitar* a)
    {
        *(int*)a = 0;
        // The fret count is the guitar's default, read through the guitar itself.
        Guitar_set_num_frets((Guitar*)a, Guitar_get_default_num_frets((Guitar*)a));
        Guitar_set_capo((Guitar*)a, 0);
        Guitar_set_max_chord_span((Guitar*)a, 4);
        // The tuning is assembled at +48 and handed to Guitar_set_tuning with an explicit count of
        // 6.
        int* standard = (int*)((nint)a + 48);
        standard[0] = 40;
        standard[1] = 45;
        standard[2] = 50;
        standard[3] = 55;
        standard[4] = 59;
        standard[5] = 64;
        // The seventh entry is set to 0 even though only six strings are passed.
        standard[6] = 0;
        Guitar_set_tuning((Guitar*)a, standard, 6);
        return a;
    }

    /// <summary>
    /// Only the int at +0 is reset; nothing else is released.
    /// </summary>
    internal static unsafe void Guitar_destroy(Guitar* a)
    {
        *(int*)a = 0;
    }

    /// <summary>
    /// Scans the note slots (8 bytes each from +8, count at +64) for one on the given string; a
    /// chord with no notes gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Basic_guitar_chord_has_note_on_gstring(Basic_guitar_chord* a, int gstring)
    {
        for (int i = 0; i < *(int*)((nint)a + 64); i++)
        {
            if (Guitar_chord_note_get_gstring(NotePtr_Get((NotePtr*)((nint)a + 8 + i * 8))) == gstring)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first note slot itself, not the note, so the caller can read it with
    /// NotePtr_Get.
    /// </summary>
    internal static unsafe NotePtr* Basic_guitar_chord_get_bass_note(Basic_guitar_chord* a)
    {
        return (NotePtr*)((nint)a + 8);
    }

    /// <summary>
    /// The slot is worked out from the count minus 1, so it refers to a note only when the chord
    /// holds at least one.
    /// </summary>
    internal static unsafe NotePtr* Basic_guitar_chord_get_top_note(Basic_guitar_chord* a)
    {
        return (NotePtr*)((nint)a + 8 + (*(int*)((nint)a + 64) - 1) * 8);
    }

    /// <summary>
    /// Zeroes all 156 bytes, the size Guitar_chord_create allocates, so the note slots, count and
    /// score start empty before Chord_init. Only then is the text string at +108 constructed.
    /// </summary>
    internal static unsafe Guitar_chord* Guitar_chord_construct(Guitar_chord* a)
    {
        for (int i = 0; i < 156; i += 4)
        {
            *(int*)((nint)a + i) = 0;
        }
        StringConstruct((@string*)((nint)a + 108));
        return a;
    }

    /// <summary>
    /// Releases all seven note slots, used or not, then destroys the text string; the block itself
    /// is not freed.
    /// </summary>
    internal static unsafe void Basic_guitar_chord_destroy(Basic_guitar_chord* a)
    {
        for (int i = 0; i < 7; i++)
        {
            NotePtr_Release((NotePtr*)((nint)a + 8 + i * 8));
        }
        StringDestroy((@string*)((nint)a + 108));
    }

    /// <summary>
    /// Every degree that the chord's shape requires (not optional) is sounded.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Guitar_chord_has_required_degrees(Guitar_chord* chord)
    {
        // The shape's notes are compared by pointer with the values of the chord's notes, as in
        // Tetra_chord_shape_calculate_od.
        Tetra_chord_shape* shape = (Tetra_chord_shape*)Chord_get_shape((Chord*)chord);
        Chord_shape_note** notes = null;
        int count;
        Tetra_chord_shape_get_notes(shape, &notes, &count);
        for (int k = 0; k < count; k++)
        {
            Chord_shape_note* shape_note = Chord_shape_get_note((Chord_shape*)shape, k);
            // Optional degrees, such as the (5) of Ninth, are never required.
            if (Tetra_chord_shape_get_note_optional(shape, Chord_shape_note_get_degree(shape_note)))
            {
                continue;
            }
            bool found = false;
            for (int i = 0; i < *(int*)((nint)chord + 64); i++)
            {
                // found is OR-accumulated over every note, with no early exit. A shape with no
                // required note gives true.
                found = found || Chord_note_get_value((Chord_note*)NotePtr_Get((NotePtr*)((nint)chord + 8 + i * 8))) == shape_note;
            }
            if (!found)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The notes (by pitch) make a voicing of the shape: at least three notes (all of them for a
    /// shape of fewer), the root among them.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Ok_shape_has_root_and_enough_notes(Ok_shape* pred, Chord_shape* chord_shape, NotePtr* notes, int num_notes)
    {
        // The number of notes needed is the smaller of the shape's note count and 3. A Power Chord
        // (1 5) needs 2, and Ninth (five notes) needs 3.
        Chord_shape_note** shape_notes = null;
        int shape_count;
        Tetra_chord_shape_get_notes((Tetra_chord_shape*)chord_shape, &shape_notes, &shape_count);
        if (num_notes < (shape_count < 3 ? shape_count : 3))
        {
            return false;
        }
        for (int i = 0; i < num_notes; i++)
        {
            // A note is the root when its shape note has degree 1; the first such note returns
            // true.
            if (Chord_shape_note_get_degree(Chord_note_get_value((Chord_note*)NotePtr_Get((NotePtr*)((nint)notes + i * 8)))) == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Zeroes the 228-byte evaluator. It then stores the open fret at +0, the note count at +124,
    /// the note slots from +4 (8 bytes each) and a one-byte "string used" flag at +116 + gstring.
    /// </summary>
    internal static unsafe Chord_evaluator* Chord_evaluator_construct(Chord_evaluator* a, NotePtr* notes, int num_notes, int open_fret)
    {
        for (int i = 0; i < 228; i += 4)
        {
            *(int*)((nint)a + i) = 0;
        }
        *(int*)a = open_fret;
        *(int*)((nint)a + 124) = num_notes;
        // Each new note is assigned to the next slot and then sifted down, so the slots stay
        // sorted after every insertion.
        for (int i = 0; i < num_notes; i++)
        {
            NotePtr_Assign((NotePtr*)((nint)a + 4 + i * 8), (NotePtr*)((nint)notes + i * 8));
            *(sbyte*)((nint)a + 116 + Guitar_chord_note_get_gstring(NotePtr_Get((NotePtr*)((nint)notes + i * 8)))) = 1;
            // The notes are kept by fret, then by string.
            for (int j = i; j > 0; j--)
            {
                Guitar_chord_note* lower = NotePtr_Get((NotePtr*)((nint)a + 4 + (j - 1) * 8));
                Guitar_chord_note* upper = NotePtr_Get((NotePtr*)((nint)a + 4 + j * 8));
                // Worked example: slots (fret 2, string 3) then (fret 0, string 5); 2 is not less
                // than 0, so they swap to (0, 5), (2, 3). Equal frets are ordered by ascending
                // string.
                if (Guitar_chord_note_get_fret(lower) < Guitar_chord_note_get_fret(upper) || (Guitar_chord_note_get_fret(lower) == Guitar_chord_note_get_fret(upper) && Guitar_chord_note_get_gstring(lower) < Guitar_chord_note_get_gstring(upper)))
                {
                    break;
                }
                NotePtr_Swap((NotePtr*)((nint)a + 4 + (j - 1) * 8), (NotePtr*)((nint)a + 4 + j * 8));
            }
        }
        // These three steps run only after all notes are placed and sorted. The fingering result
        // is kept as a byte at +220, which Guitar_chord_create reads.
        Chord_evaluator_count_open_and_silent(a);
        *(sbyte*)((nint)a + 220) = (sbyte)(Chord_evaluator_check_fingering(a) ? 1 : 0);
        Chord_evaluator_calculate_penalty(a);
        return a;
    }

    /// <summary>
    /// Releases the seven note slots from +4 and the four further slots from +144; the 228-byte
    /// block itself is not freed.
    /// </summary>
    internal static unsafe void Chord_evaluator_destroy(Chord_evaluator* a)
    {
        for (int i = 0; i < 7; i++)
        {
            NotePtr_Release((NotePtr*)((nint)a + 4 + i * 8));
        }
        for (int i = 0; i < 4; i++)
        {
            NotePtr_Release((NotePtr*)((nint)a + 144 + i * 8));
        }
    }

    /// <summary>
    /// Writes the score as a float at +68 of the chord.
    /// </summary>
    internal static unsafe void Chord_calculate_musical_score(Chord* a)
    {
        Chord_shape* shape = Chord_get_shape(a);
        int num_notes = *(int*)((nint)a + 64);
        // Room for seven note pointers, so the count at +64 must not exceed 7.
        Chord_note** notes = stackalloc Chord_note*[7];
        for (int i = 0; i < num_notes; i++)
        {
            // The notes are passed in the order they are stored in the chord.
            notes[i] = (Chord_note*)NotePtr_Get((NotePtr*)((nint)a + 8 + i * 8));
        }
        *(float*)((nint)a + 68) = (shape != null && *(int*)shape == 1) ? Tetra_chord_shape_calculate_od((Tetra_chord_shape*)shape, notes, num_notes) : Chord_shape_calculate_od(shape, notes, num_notes);
    }

    /// <summary>
    /// The text of the chord, string by string: X for a silent string, else the fret; when a fret
    /// has two digits, the strings are separated by '-' so that the text reads back.
    /// </summary>
    internal static unsafe void Guitar_chord_make_text(Guitar_chord* chord, int num_strings)
    {
        // One fret per string, with -1 for a string that has no note.
        int* frets = stackalloc int[7];
        bool two_digits = false;
        for (int s = 0; s < num_strings; s++)
        {
            frets[s] = -1;
        }
        for (int i = 0; i < *(int*)((nint)chord + 64); i++)
        {
            Guitar_chord_note* note = NotePtr_Get((NotePtr*)((nint)chord + 8 + i * 8));
            frets[Guitar_chord_note_get_gstring(note)] = Guitar_chord_note_get_fret(note);
            // A single fret above 9 switches on separators for the whole chord.
            two_digits = two_digits || Guitar_chord_note_get_fret(note) > 9;
        }
        for (int s = 0; s < num_strings; s++)
        {
            // Worked example: frets 0 2 2 1 0 0 give "022100"; frets 10 12 12 11 10 10 give
            // "10-12-12-11-10-10", with a '-' before every string after the first.
            if (s > 0 && two_digits)
            {
                // Text is appended to the string at +108, which Guitar_chord_construct left empty.
                StringAppend((@string*)((nint)chord + 108), (sbyte)'-');
            }
            AppendFretText((@string*)((nint)chord + 108), frets[s]);
        }
    }

    /// <summary>
    /// Builds the chord of the notes (any order) if they pass the shape check and the evaluator
    /// finds a fingering; returns null otherwise. The notes are sorted by pitch in place.
    /// </summary>
    internal static unsafe Guitar_chord* Guitar_chord_create(Guitar* guitar, Chord_shape* shape, int root_note, NotePtr* notes, int num_notes, bool check_shape)
    {
        // Stable insertion sort by pitch: a note moves down only while strictly lower, so equal
        // pitches keep their order. It sorts the caller's array.
        for (int i = 1; i < num_notes; i++)
        {
            for (int j = i; j > 0 && Chord_note_less_by_pitch((NotePtr*)((nint)notes + j * 8), (NotePtr*)((nint)notes + (j - 1) * 8)); j--)
            {
                NotePtr_Swap((NotePtr*)((nint)notes + j * 8), (NotePtr*)((nint)notes + (j - 1) * 8));
            }
        }
        // With check_shape, fewer than 2 notes are refused before Ok_shape_check is called; the
        // all-silent combination from the generator ends here.
        if (check_shape && (num_notes < 2 || !Ok_shape_check(null, root_note, shape, notes, num_notes)))
        {
            return null;
        }
        // The evaluator lives on this stack frame and takes the capo as its open fret.
        byte* evaluator_buffer = stackalloc byte[228];
        Chord_evaluator* evaluator = (Chord_evaluator*)evaluator_buffer;
        Chord_evaluator_construct(evaluator, notes, num_notes, Guitar_get_capo(guitar));
        Guitar_chord* chord = null;
        // The byte at +220 is the fingering result stored by Chord_evaluator_construct.
        if (*(sbyte*)((nint)evaluator + 220) != 0)
        {
            // The chord is heap-allocated at its full 156 bytes and owned by the caller.
            // Chord_init runs before the evaluator's results are copied in, and the text is made
            // last from the stored notes.
            chord = Guitar_chord_construct((Guitar_chord*)@new(156u));
            Chord_init((Chord*)chord, shape, notes, num_notes);
            Chord_evaluator_copy_to_chord(evaluator, chord);
            Guitar_chord_make_text(chord, Guitar_get_num_gstrings(guitar));
        }
        // The evaluator is destroyed on both paths. The caller keeps its own references in notes
        // and releases them itself.
        Chord_evaluator_destroy(evaluator);
        return chord;
    }

    /// <summary>
    /// The serial (fret | string &lt;&lt; 8 | degree &lt;&lt; 16) of the note at the fret and
    /// string if it is a tone of the shape at the root, else -1.
    /// </summary>
    internal static unsafe int Chord_generator_serial(Guitar* guitar, Chord_shape* shape, int root_note, int fret, int gstring)
    {
        // The pitch is compared with each chord tone by pitch class, so any octave of a tone
        // matches.
        int pitch = Guitar_get_pitch(guitar, fret, gstring);
        Chord_shape_note** notes = null;
        int count;
        Tetra_chord_shape_get_notes((Tetra_chord_shape*)shape, &notes, &count);
        for (int k = 0; k < count; k++)
        {
            Chord_shape_note* shape_note = Chord_shape_get_note(shape, k);
            // The first shape note in the shape's order that matches wins.
            if (Is_same_pitch_class(pitch, root_note + (int)Chord_shape_note_get_interval(shape_note)))
            {
                // Worked example: fret 3, string 1, degree 5 packs to 3 + 256 + 327680 = 327939.
                // The fret and string each need to fit in 8 bits, since the generator unpacks the
                // fret with & 255.
                return fret | gstring << 8 | Chord_shape_note_get_degree(shape_note) << 16;
            }
        }
        return -1;
    }

    /// <summary>
    /// The collection pointer is kept as a 4-byte value at +4, which
    /// Chord_generator_generate_chords reads back.
    /// </summary>
    internal static unsafe Chord_generator* Chord_generator_construct(Chord_generator* a, Guitar* guitar, Guitar_chord_coln* chord_coln)
    {
        *(int*)((nint)a + 4) = (int)chord_coln;
        Chord_generator_set_guitar(a, guitar);
        return a;
    }

    /// <summary>
    /// Regenerates every voicing of the collection's shape at its root on the guitar: each string
    /// is silent, open (at the capo) or fretted within a window of the maximum chord span, and
    /// each window keeps the chords whose lowest fretted note lies on its first fret.
    /// </summary>
    internal static unsafe void Chord_generator_generate_chords(Chord_generator* a)
    {
        // The collection is cleared before the checks, so a missing guitar or shape leaves it
        // empty rather than stale.
        Guitar* guitar = Chord_generator_get_guitar(a);
        Guitar_chord_coln* chord_coln = (Guitar_chord_coln*)*(int*)((nint)a + 4);
        Guitar_chord_coln_clear(chord_coln);
        Chord_shape* shape = ShapePtr_Get((ShapePtr*)((nint)chord_coln + 8));
        if (guitar == null || shape == null)
        {
            return;
        }
        // The root note is read from +4 of the collection and the shape from its ShapePtr at +8.
        int root_note = *(int*)((nint)chord_coln + 4);
        int num_strings = Guitar_get_num_gstrings(guitar);
        int capo = Guitar_get_capo(guitar);
        // Up to 32 candidate serials per string, for at most 7 strings.
        int* serials = stackalloc int[7 * 32];
        int* start_vec = stackalloc int[7];
        int* end_vec = stackalloc int[7];
        int* cur_vec = stackalloc int[7];
        int* idxs = stackalloc int[7];
        byte* notes_buffer = stackalloc byte[7 * 8];
        NotePtr* notes = (NotePtr*)notes_buffer;
        // Windows start one fret above the capo. With capo 0 and 12 frets, the windows start at
        // frets 1 to 12.
        for (int window = capo + 1; window <= Guitar_get_num_frets(guitar); window++)
        {
            // Worked example: window 5 with span 4 ends at fret 8; window 11 would end at 14 and
            // is cut to 12.
            int last_fret = Math.Min(window + Guitar_get_max_chord_span(guitar) - 1, Guitar_get_num_frets(guitar));
            for (int s = 0; s < num_strings; s++)
            {
                int count = 0;
                // Fret capo - 1 stands for a silent string and fret capo for the open string, so
                // every string gets a silent candidate first.
                for (int fret = capo - 1; fret <= last_fret; fret++)
                {
                    // Frets between the open fret and the window are skipped.
                    if (fret > capo && fret < window)
                    {
                        continue;
                    }
                    int serial = (fret < capo) ? -1 : Chord_generator_serial(guitar, shape, root_note, fret, s);
                    // Silent candidates are always kept, and the others only when they are chord
                    // tones. With span 4 a string has at most six candidates.
                    if (serial != -1 || fret < capo)
                    {
                        serials[s * 32 + count++] = serial;
                    }
                }
                // Each string's index runs from 0 up to its count; the count is at least 1 because
                // of the silent candidate.
                start_vec[s] = 0;
                end_vec[s] = count;
                cur_vec[s] = 0;
                idxs[s] = s;
            }
            // The first combination takes index 0 on every string, which is all silent. It reaches
            // Guitar_chord_create with no notes and is refused there.
            do
            {
                int num_notes = 0;
                int lowest_fretted = int.MaxValue;
                for (int s = 0; s < num_strings; s++)
                {
                    int serial = serials[s * 32 + cur_vec[s]];
                    // Open and silent strings do not count as fretted.
                    if (serial != -1 && (serial & 255) > capo)
                    {
                        lowest_fretted = Math.Min(lowest_fretted, serial & 255);
                    }
                }
                // Only combinations whose lowest fretted note lies on the window's first fret are
                // kept. Combinations with no fretted note are kept only in the first window, so an
                // all-open voicing is generated once and not once per window.
                if (lowest_fretted != window && (lowest_fretted != int.MaxValue || window != capo + 1))
                {
                    // In a do-while, continue jumps to the condition, so the combination still
                    // advances.
                    continue;
                }
                for (int s = 0; s < num_strings; s++)
                {
                    int serial = serials[s * 32 + cur_vec[s]];
                    if (serial != -1)
                    {
                        // Each note is a new 20-byte block built from the serial and wrapped in a
                        // NotePtr slot.
                        NotePtr_Construct((NotePtr*)((nint)notes + num_notes * 8), Guitar_chord_note_construct((Guitar_chord_note*)@new(20u), guitar, shape, serial));
                        num_notes++;
                    }
                }
                // The shape check is always on here, so each stored chord has passed
                // Ok_shape_check.
                Guitar_chord* chord = Guitar_chord_create(guitar, shape, root_note, notes, num_notes, true);
                if (chord != null)
                {
                    // Chords go into the vector whose pointer is kept at +40 of the collection.
                    GuitarChordVector_PushBack((GuitarChordVector*)*(int*)((nint)chord_coln + 40), chord);
                }
                for (int i = 0; i < num_notes; i++)
                {
                    // The generator's references are released whether or not a chord was made.
                    NotePtr_Release((NotePtr*)((nint)notes + i * 8));
                }
            }
            while (NextCombination(start_vec, end_vec, cur_vec, idxs, num_strings));
        }
    }

    /// <summary>
    /// The fields are: a byte at +0 that clear and remove_predicate reset, the root at +4, a
    /// ShapePtr at +8, the predicate vector at +16, the pointer to the generated-chord vector at
    /// +40, the filtered vector at +44 and the sort mode at +68.
    /// </summary>
    internal static unsafe Guitar_chord_coln* Guitar_chord_coln_construct(Guitar_chord_coln* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        VectorInit((void*)((nint)a + 16));
        // The generated-chord vector is a separate 24-byte heap block. Its pointer is stored as a
        // 4-byte value, like every pointer field here.
        void* chords = @new(24u);
        VectorInit(chords);
        *(int*)((nint)a + 40) = (int)chords;
        VectorInit((void*)((nint)a + 44));
        *(int*)((nint)a + 68) = 0;
        return a;
    }

    /// <summary>
    /// Deletes the generated chords; the filtered list must be made again.
    /// </summary>
    internal static unsafe void Guitar_chord_coln_clear(Guitar_chord_coln* a)
    {
        // The collection owns the generated chords: each is destroyed and deleted before the
        // vector is cleared.
        GuitarChordVector* chords = (GuitarChordVector*)*(int*)((nint)a + 40);
        for (uint i = 0; i < GuitarChordVector_Size(chords); i++)
        {
            Guitar_chord_destroy(*GuitarChordVector_At(chords, i));
            delete(*GuitarChordVector_At(chords, i));
        }
        GuitarChordVector_Clear(chords);
        // The filtered vector holds the same chord pointers without owning them, so it is cleared
        // together with the generated one to avoid keeping deleted chords.
        GuitarChordVector_Clear((GuitarChordVector*)((nint)a + 44));
        *(sbyte*)a = 0;
    }

    internal static unsafe void Guitar_chord_coln_destroy(Guitar_chord_coln* a)
    {
        // Clearing first deletes the chords while their vector still exists.
        Guitar_chord_coln_clear(a);
        // Each predicate is destroyed and deleted in place; the slots are not erased, so the count
        // stays the same during the loop.
        for (int i = 0; i < Guitar_chord_coln_get_num_predicates(a); i++)
        {
            Guitar_chord_coln_delete_predicate(a, i);
        }
        // +28 is the predicate vector's field at +12, the same field that filter_and_sort reads as
        // a vector's first element; its storage is deleted directly.
        delete((void*)*(int*)((nint)a + 28));
        GuitarChordVector_Tidy((GuitarChordVector*)*(int*)((nint)a + 40));
        // The generated-chord vector is tidied and then its heap block is deleted, matching its
        // allocation in Guitar_chord_coln_construct.
        delete((void*)*(int*)((nint)a + 40));
        GuitarChordVector_Tidy((GuitarChordVector*)((nint)a + 44));
        ShapePtr_Destruct((ShapePtr*)((nint)a + 8));
    }

    /// <summary>
    /// Keeps, in the order chosen at +68, the chords that pass every predicate; a shape that
    /// fails a predicate's shape check keeps none.
    /// </summary>
    internal static unsafe void Guitar_chord_coln_filter_and_sort(Guitar_chord_coln* a)
    {
        // The filtered vector is cleared first, so every early return leaves it empty.
        GuitarChordVector* filtered = (GuitarChordVector*)((nint)a + 44);
        GuitarChordVector* chords = (GuitarChordVector*)*(int*)((nint)a + 40);
        GuitarChordVector_Clear(filtered);
        if (ShapePtr_Get((ShapePtr*)((nint)a + 8)) == null)
        {
            return;
        }
        for (int k = 0; k < Guitar_chord_coln_get_num_predicates(a); k++)
        {
            // A slot holding null counts as no predicate, both here and in the per-chord loop
            // below.
            Chord_predicate* predicate = (Chord_predicate*)*(int*)PredicateVector_At((PredicateVector*)((nint)a + 16), (uint)k);
            if (predicate != null && !Chord_predicate_check_shape(predicate, (ShapePtr*)((nint)a + 8)))
            {
                return;
            }
        }
        for (uint i = 0; i < GuitarChordVector_Size(chords); i++)
        {
            bool passes = true;
            // The loop stops at the first predicate that fails, because passes gates the
            // condition.
            for (int k = 0; k < Guitar_chord_coln_get_num_predicates(a) && passes; k++)
            {
                Chord_predicate* predicate = (Chord_predicate*)*(int*)PredicateVector_At((PredicateVector*)((nint)a + 16), (uint)k);
                passes = predicate == null || Chord_predicate_check(predicate, *GuitarChordVector_At(chords, i));
            }
            if (passes)
            {
                GuitarChordVector_PushBack(filtered, *GuitarChordVector_At(chords, i));
            }
        }
        // The sort works on the filtered vector's first and last pointers, read from its fields at
        // +12 and +16.
        Guitar_chord** first = (Guitar_chord**)*(int*)((nint)filtered + 12);
        Guitar_chord** last = (Guitar_chord**)*(int*)((nint)filtered + 16);
        // Mode 0 sorts by musical score, mode 1 by playability and any other value by fret.
        switch (*(int*)((nint)a + 68))
        {
            case 0:
                GuitarChord_SortByMusicalScore(first, last);
                break;
            case 1:
                GuitarChord_SortByPlayability(first, last);
                break;
            default:
                GuitarChord_SortByFret(first, last);
                break;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Note_pitch_predicate_compare(Note_pitch_predicate* a, int pitch)
    {
        // Worked example with reference pitch 60: Higher accepts 61 but not 60, Not_higher accepts
        // 60, and any other mode accepts 60 and above.
        switch (Note_pitch_predicate_get_mode(a))
        {
            case Note_pitch_predicate.Mode.Higher: return pitch > Note_pitch_predicate_get_ref_pitch(a);
            case Note_pitch_predicate.Mode.Lower: return pitch < Note_pitch_predicate_get_ref_pitch(a);
            case Note_pitch_predicate.Mode.Not_higher: return pitch <= Note_pitch_predicate_get_ref_pitch(a);
            default: return pitch >= Note_pitch_predicate_get_ref_pitch(a);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Fret_predicate_compare(Fret_predicate* a, int fret)
    {
        // Same four comparisons as Note_pitch_predicate_compare, applied to frets; any mode not
        // listed means "at least".
        switch (Fret_predicate_get_mode(a))
        {
            case Fret_predicate.Mode.Greater: return fret > Fret_predicate_get_ref_fret(a);
            case Fret_predicate.Mode.Less: return fret < Fret_predicate_get_ref_fret(a);
            case Fret_predicate.Mode.Not_greater: return fret <= Fret_predicate_get_ref_fret(a);
            default: return fret >= Fret_predicate_get_ref_fret(a);
        }
    }

    /// <summary>
    /// The predicate's check of a chord, chosen by the class id at +0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Chord_predicate_check(Chord_predicate* a, Guitar_chord* chord)
    {
        // Any id not listed here, including Id_top_note_predicate, is checked by
        // Note_predicate_check.
        switch ((Chord_predicate_id)(*(int*)a))
        {
            case Chord_predicate_id.Id_complete_shape: return Complete_shape_check((Complete_shape*)a, chord);
            case Chord_predicate_id.Id_chord_num_notes: return Chord_num_notes_check((Chord_num_notes*)a, chord);
            case Chord_predicate_id.Id_allow_silent_gstrings: return Allow_silent_gstrings_check((Allow_silent_gstrings*)a, chord);
            case Chord_predicate_id.Id_chord_inversion: return Chord_inversion_check((Chord_inversion*)a, chord);
            case Chord_predicate_id.Id_chord_top_note_degree: return Chord_top_note_degree_check((Chord_top_note_degree*)a, chord);
            // The pitch predicates compare the pitch of the chord's top or bass note, found
            // through the predicate's own accessor.
            case Chord_predicate_id.Id_top_note_pitch_predicate: return Note_pitch_predicate_compare((Note_pitch_predicate*)a, Chord_note_get_pitch((Chord_note*)NotePtr_Get(Top_note_pitch_predicate_get_chord_note((Top_note_pitch_predicate*)a, chord))));
            case Chord_predicate_id.Id_bass_note_pitch_predicate: return Note_pitch_predicate_compare((Note_pitch_predicate*)a, Chord_note_get_pitch((Chord_note*)NotePtr_Get(Bass_note_pitch_predicate_get_chord_note((Bass_note_pitch_predicate*)a, chord))));
            case Chord_predicate_id.Id_start_fret_predicate: return Fret_predicate_compare((Fret_predicate*)a, Start_fret_predicate_get_chord_fret((Start_fret_predicate*)a, chord));
            case Chord_predicate_id.Id_end_fret_predicate: return Fret_predicate_compare((Fret_predicate*)a, End_fret_predicate_get_chord_fret((End_fret_predicate*)a, chord));
            case Chord_predicate_id.Id_ignore_gstring_predicate: return Ignore_gstring_predicate_check((Ignore_gstring_predicate*)a, chord);
            case Chord_predicate_id.Id_no_barre_predicate: return No_barre_predicate_check((No_barre_predicate*)a, chord);
            default: return Note_predicate_check((Note_predicate*)a, chord);
        }
    }

    /// <summary>
    /// The predicate's check of a shape, chosen by the class id at +0; the others accept every
    /// shape (Chord_predicate_check_shape_default).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Chord_predicate_check_shape(Chord_predicate* a, ShapePtr* chord_shape)
    {
        // Only four predicate classes check the shape itself.
        switch ((Chord_predicate_id)(*(int*)a))
        {
            case Chord_predicate_id.Id_chord_inversion: return Chord_inversion_check_shape((Chord_inversion*)a, chord_shape);
            case Chord_predicate_id.Id_chord_top_note_degree: return Chord_top_note_degree_check_shape((Chord_top_note_degree*)a, chord_shape);
            case Chord_predicate_id.Id_ignore_gstring_predicate: return Ignore_gstring_predicate_check_shape((Ignore_gstring_predicate*)a, chord_shape);
            case Chord_predicate_id.Id_no_barre_predicate: return No_barre_predicate_check_shape((No_barre_predicate*)a, chord_shape);
            default: return Chord_predicate_check_shape_default(a, chord_shape);
        }
    }

    /// <summary>
    /// A predicate of the class: the class id at +0, then its two fields at +4 and +8 (every
    /// predicate fits in 12 bytes).
    /// </summary>
    internal static unsafe Chord_predicate* Chord_predicate_create(Chord_predicate_id id, int value1, int value2)
    {
        // The 12-byte block is later destroyed and deleted through
        // Guitar_chord_coln_delete_predicate.
        Chord_predicate* predicate = (Chord_predicate*)@new(12u);
        *(int*)predicate = (int)id;
        *(int*)((nint)predicate + 4) = value1;
        *(int*)((nint)predicate + 8) = value2;
        return predicate;
    }

    /// <summary>
    /// Nothing is released here; the block itself is freed by delete.
    /// </summary>
    internal static unsafe void Chord_predicate_destroy(Chord_predicate* a)
    {
    }

    /// <summary>
    /// Destroys (by the class id at +0) and deletes the predicate in the slot, leaving the slot
    /// as it is.
    /// </summary>
    internal static unsafe void Guitar_chord_coln_delete_predicate(Guitar_chord_coln* a, int idx)
    {
        // An empty slot is left alone, so deleting it twice in a row is harmless only when it
        // holds null.
        Chord_predicate* predicate = (Chord_predicate*)*(int*)PredicateVector_At((PredicateVector*)((nint)a + 16), (uint)idx);
        if (predicate == null)
        {
            return;
        }
        // Any id not listed here is destroyed as a Bass_note_predicate.
        switch ((Chord_predicate_id)(*(int*)predicate))
        {
            case Chord_predicate_id.Id_complete_shape: Complete_shape_destroy((Complete_shape*)predicate); break;
            case Chord_predicate_id.Id_chord_num_notes: Chord_num_notes_destroy((Chord_num_notes*)predicate); break;
            case Chord_predicate_id.Id_allow_silent_gstrings: Allow_silent_gstrings_destroy((Allow_silent_gstrings*)predicate); break;
            case Chord_predicate_id.Id_chord_inversion: Chord_inversion_destroy((Chord_inversion*)predicate); break;
            case Chord_predicate_id.Id_chord_top_note_degree: Chord_top_note_degree_destroy((Chord_top_note_degree*)predicate); break;
            case Chord_predicate_id.Id_top_note_pitch_predicate: Top_note_pitch_predicate_destroy((Top_note_pitch_predicate*)predicate); break;
            case Chord_predicate_id.Id_bass_note_pitch_predicate: Bass_note_pitch_predicate_destroy((Bass_note_pitch_predicate*)predicate); break;
            case Chord_predicate_id.Id_start_fret_predicate: Start_fret_predicate_destroy((Start_fret_predicate*)predicate); break;
            case Chord_predicate_id.Id_end_fret_predicate: End_fret_predicate_destroy((End_fret_predicate*)predicate); break;
            case Chord_predicate_id.Id_ignore_gstring_predicate: Ignore_gstring_predicate_destroy((Ignore_gstring_predicate*)predicate); break;
            case Chord_predicate_id.Id_no_barre_predicate: No_barre_predicate_destroy((No_barre_predicate*)predicate); break;
            case Chord_predicate_id.Id_top_note_predicate: Top_note_predicate_destroy((Top_note_predicate*)predicate); break;
            default: Bass_note_predicate_destroy((Bass_note_predicate*)predicate); break;
        }
        delete(predicate);
    }

    /// <summary>
    /// Removes the predicate and its slot.
    /// </summary>
    internal static unsafe void Guitar_chord_coln_remove_predicate(Guitar_chord_coln* a, int idx)
    {
        // The predicate is deleted before the slot is erased, because the deletion looks it up by
        // index.
        Guitar_chord_coln_delete_predicate(a, idx);
        PredicateVector_Erase((PredicateVector*)((nint)a + 16), (uint)idx);
        *(sbyte*)a = 0;
    }
}
