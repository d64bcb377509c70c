/*
 * Implements the chord-filtering predicates, a fingering evaluator for guitar chords, and the
 * handle, vector, map and queue helpers they use. The predicates read their parameters from fixed
 * offsets in their own objects and return a yes/no verdict for one chord or note list. The
 * evaluator functions share one Chord_evaluator block. Notes sit at offset 4 with their count at
 * 124, derived string counts at 128–140, barre data at 184–216, a finger list at 144 with its
 * count at 176, and the score at 224. Because each step reads fields the earlier one writes, the
 * calls must run in this order: Chord_evaluator_count_open_and_silent,
 * Chord_evaluator_check_fingering, Chord_evaluator_calculate_penalty, then
 * Chord_evaluator_copy_to_chord. NotePtr is an 8-byte handle holding a note pointer and a shared
 * reference-count pointer, which Chord_init uses to share notes.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Comparer-object adapter that returns Guitar_chord_less_by_pl_score's verdict on whether
    /// chord1 orders before chord2.
    /// </summary>
    internal static unsafe bool Less_by_pl_score_compare(BrideMex.Less_by_pl_score* comparer, BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
    {
        bool result = Guitar_chord_less_by_pl_score(chord1, chord2);
        return result;
    }
    /// <summary>
    /// Comparer-object adapter that returns Guitar_chord_less_by_fret's verdict on whether chord1
    /// orders before chord2.
    /// </summary>
    internal static unsafe bool Less_by_fret_compare(BrideMex.Less_by_fret* comparer, BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
    {
        bool result = Guitar_chord_less_by_fret(chord1, chord2);
        return result;
    }
    /// <summary>
    /// Drops every zero predicate pointer from the predicate vector that starts 16 bytes into the
    /// collection, so later passes over the vector never call through an empty slot.
    /// </summary>
    internal static unsafe void Guitar_chord_coln_remove_null_predicates(BrideMex.Guitar_chord_coln* collection)
    {
        int index = 0;
        // The size is reread on every pass because Guitar_chord_coln_remove_predicate removes the entry at index, so the next
        // entry slides into the same slot and index must stay put.
        while ((uint)index < PredicateVector_Size((std.PredicateVector*)((nint)collection + 16)))
        {
            // Each slot is read as a 32-bit pointer value, and zero marks the entry to remove.
            if (*(int*)PredicateVector_At((std.PredicateVector*)((nint)collection + 16), (uint)index) == 0)
            {
                Guitar_chord_coln_remove_predicate(collection, index);
            }
            else
            {
                // Moves on only when nothing was removed at this position.
                index = index + 1;
            }
        }
    }
    /// <summary>
    /// Unpacks serial_val byte by byte. The low byte goes to offset 8, the next byte to offset 12,
    /// and the third byte is the shape-note number. For example, 0x010305 gives 5 and 3, and shape
    /// note 1, so the first-note flag is set. The base Chord_note must be constructed before these
    /// fields are written, and Chord_note_init runs last so it receives both the shape note and the
    /// pitch.
    /// </summary>
    internal static unsafe BrideMex.Guitar_chord_note* Guitar_chord_note_construct(BrideMex.Guitar_chord_note* note, BrideMex.Guitar* guitar, BrideMex.Chord_shape* chord_shape, int serial_val)
    {
        Chord_note_construct((BrideMex.Chord_note*)note);
        *(int*)((nint)note + 8) = (int)(serial_val & 255);
        *(int*)((nint)note + 12) = (int)(serial_val >> 8 & 255);
        int shape_note_num = serial_val >> 16 & 255;
        sbyte is_first;
        BrideMex.Chord_shape_note* shape_note = null;
        // A shape note number of 0 means no shape note, so Chord_note_init receives null.
        if (chord_shape != null && shape_note_num != 0)
        {
            // The shape note is found by its degree number, which is then turned into an index
            // within the shape.
            int shape_index = Chord_shape_index_of_degree(chord_shape, shape_note_num);
            shape_note = Chord_shape_get_note(chord_shape, shape_index);
        }
        // The first-note flag depends only on the unpacked number being 1, so it is set even when
        // chord_shape is null.
        if (shape_note_num == 1)
        {
            is_first = 1;
        }
        else
        {
            is_first = 0;
        }
        *(sbyte*)((nint)note + 16) = (sbyte)is_first;
        // The pitch comes from the two bytes just stored at offsets 8 and 12, so those writes must
        // come first.
        int pitch = Guitar_get_pitch(guitar, *(int*)((nint)note + 8), *(int*)((nint)note + 12));
        Chord_note_init((BrideMex.Chord_note*)note, shape_note, pitch);
        return note;
    }
    /// <summary>
    /// Rejects a note list that does not suit the chord shape. After the root test and
    /// Ok_shape_has_root_and_enough_notes, three spacing rules follow. Notes are NotePtr handles 8
    /// bytes apart, in ascending pitch. For example, pitches 40, 47, 52, 56 give steps 7, 5, 4 and
    /// no 13-semitone pair, so the list passes.
    /// </summary>
    internal static unsafe bool Ok_shape_check(BrideMex.Ok_shape* pred, int root_note, BrideMex.Chord_shape* chord_shape, BrideMex.NotePtr* notes, int num_notes)
    {
        // The root check runs only for a non-empty note list and when Chord_shape_has_root_note accepts the shape; it
        // offsets root_note by the root shape note's value before testing it.
        if (num_notes > 0 && Chord_shape_has_root_note(chord_shape))
        {
            BrideMex.Chord_shape_note* root_shape_note = Chord_note_get_value((BrideMex.Chord_note*)NotePtr_Get(notes));
            if (root_shape_note != null && !Is_same_pitch_class(root_note + (int)Chord_shape_note_get_interval(root_shape_note), Chord_shape_get_root_note(chord_shape)))
            {
                return false;
            }
        }
        if (!Ok_shape_has_root_and_enough_notes(pred, chord_shape, notes, num_notes))
        {
            return false;
        }
        // Starts at 2, so the step between the first two notes is never range-checked.
        int position = 2;
        while (position < num_notes)
        {
            // The difference is cast to uint, so a falling pitch becomes a huge value and fails
            // the 2..12 range check below.
            uint interval = (uint)(Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + position * 8))) - Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + (position - 1) * 8))));
            if (interval < 2u || interval > 12u)
            {
                return false;
            }
            position = position + 1;
        }
        // The two highest notes may not be exactly an octave (12 semitones) apart, even though 12
        // is allowed between other neighbours.
        uint top_interval = (uint)(Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + (num_notes - 1) * 8))) - Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + (num_notes - 2) * 8))));
        if (top_interval == 12u)
        {
            return false;
        }
        // Every pair of notes is compared, not just neighbours. Two notes 13 semitones apart are
        // allowed only when the lower one is shape degree 1.
        int lower = 0;
        while (lower < num_notes - 1)
        {
            int upper = lower + 1;
            while (upper < num_notes)
            {
                if (Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + upper * 8))) - Chord_note_get_pitch((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + lower * 8))) == 13)
                {
                    if (Chord_shape_note_get_degree(Chord_note_get_value((BrideMex.Chord_note*)NotePtr_Get((BrideMex.NotePtr*)((nint)notes + lower * 8)))) != 1)
                    {
                        return false;
                    }
                }
                upper = upper + 1;
            }
            lower = lower + 1;
        }
        return true;
    }
    /// <summary>
    /// Compares the chord's note count with the target stored at offset 4, using the mode at offset
    /// 8. Mode 0 needs an exact match and mode 1 needs at least that many, so a target of 4 passes
    /// 4 notes in mode 0 and 4, 5 or 6 notes in mode 1. Any other mode fails every chord.
    /// </summary>
    internal static unsafe bool Chord_num_notes_check(BrideMex.Chord_num_notes* pred, BrideMex.Guitar_chord* chord)
    {
        bool result;
        switch (*(int*)((nint)pred + 8))
        {
        case 0:
            sbyte equal;
            if (Basic_guitar_chord_get_num_notes((BrideMex.Basic_guitar_chord*)chord) == *(int*)((nint)pred + 4))
            {
                equal = 1;
            }
            else
            {
                equal = 0;
            }
            result = equal != 0;
            break;
        case 1:
            sbyte at_least;
            if (Basic_guitar_chord_get_num_notes((BrideMex.Basic_guitar_chord*)chord) >= *(int*)((nint)pred + 4))
            {
                at_least = 1;
            }
            else
            {
                at_least = 0;
            }
            result = at_least != 0;
            break;
        default:
            result = false;
            break;
        }
        return result;
    }
    /// <summary>
    /// Tests where a chord's silent strings lie, using the mode stored at offset 4. Any mode other
    /// than 0 or 1 fails every chord.
    /// </summary>
    internal static unsafe bool Allow_silent_gstrings_check(BrideMex.Allow_silent_gstrings* pred, BrideMex.Guitar_chord* chord)
    {
        bool result;
        // Mode 0 allows no silent strings. Mode 1 lets the count at Guitar_chord_get_num_silent_gstrings_above_bass fill the gap.
        switch (*(int*)((nint)pred + 4))
        {
        case 0:
            sbyte no_silent;
            // Passes only when every silent string is counted as outer. For example, 2 silent and
            // 2 outer passes, but 3 silent with 2 outer fails.
            if (Guitar_chord_get_num_silent_gstrings(chord) == Guitar_chord_get_num_outer_silent_gstrings(chord))
            {
                no_silent = 1;
            }
            else
            {
                no_silent = 0;
            }
            result = no_silent != 0;
            break;
        case 1:
            sbyte with_silent;
            // With 3 silent strings, 2 outer and 1 counted above the bass, this mode passes, where
            // mode 0 would fail.
            if (Guitar_chord_get_num_silent_gstrings(chord) == Guitar_chord_get_num_outer_silent_gstrings(chord) + Guitar_chord_get_num_silent_gstrings_above_bass(chord))
            {
                with_silent = 1;
            }
            else
            {
                with_silent = 0;
            }
            result = with_silent != 0;
            break;
        default:
            result = false;
            break;
        }
        return result;
    }
    /// <summary>
    /// Complete_shape has no cleanup of its own and hands its whole teardown to the base predicate.
    /// </summary>
    internal static unsafe void Complete_shape_destroy(BrideMex.Complete_shape* pred)
    {
        Chord_predicate_destroy((BrideMex.Chord_predicate*)pred);
    }
    /// <summary>
    /// No_barre_predicate has no cleanup of its own and hands its whole teardown to the base
    /// predicate.
    /// </summary>
    internal static unsafe void No_barre_predicate_destroy(BrideMex.No_barre_predicate* pred)
    {
        Chord_predicate_destroy((BrideMex.Chord_predicate*)pred);
    }
    /// <summary>
    /// Adds 48, so 0 to 9 map to the ASCII digit characters. The value is not range-checked.
    /// </summary>
    internal static sbyte DigitToChar(int digit)
    {
        sbyte ch = (sbyte)(digit + 48);
        return ch;
    }
    /// <summary>
    /// Appends one fret as text. The value -1 becomes the single character with code 88. A fret
    /// above 9 becomes two digits, tens then units, so 12 appends 1 then 2. Any other value appends
    /// only its units digit.
    /// </summary>
    internal static unsafe void AppendFretText(std.@string* str, int fret)
    {
        if (fret == -1)
        {
            StringAppend(str, (sbyte)88);
        }
        else if (fret > 9)
        {
            StringAppend(str, DigitToChar(fret / 10));
            StringAppend(str, DigitToChar(fret % 10));
        }
        else
        {
            StringAppend(str, DigitToChar(fret % 10));
        }
    }
    /// <summary>
    /// The error object begins with a string, and that string is the only part torn down.
    /// </summary>
    internal static unsafe void Internal_error_destroy(BrideMex.Internal_error* error)
    {
        StringDestroy((std.@string*)error);
    }
    /// <summary>
    /// Copying an Internal_error copies only its leading string, from source into target.
    /// </summary>
    internal static unsafe BrideMex.Internal_error* Internal_error_construct(BrideMex.Internal_error* target, BrideMex.Internal_error* source)
    {
        StringConstruct((std.@string*)target, (std.@string*)source);
        return target;
    }
    /// <summary>
    /// Advances cur_vec like an odometer over only the positions listed in idxs, with the first
    /// listed position changing fastest. Listed positions already at end-1 carry to the next level.
    /// The first one that is not at end-1 goes up by one, and every lower level resets to its start
    /// value. For example, idxs {0,1}, start {0,0}, end {2,3} and cur {1,0} give {0,1}. The carry
    /// test uses equality, so each listed value must stay within start..end-1.
    /// </summary>
    internal static unsafe bool NextCombination(int* start_vec, int* end_vec, int* cur_vec, int* idxs, int num_idxs)
    {
        int level = 0;
        while (level < num_idxs && *(int*)((nint)cur_vec + *(int*)((nint)idxs + level * 4) * 4) == *(int*)((nint)end_vec + *(int*)((nint)idxs + level * 4) * 4) - 1)
        {
            level = level + 1;
        }
        // Every listed position is at its last value, so the combinations are used up. It returns
        // false and leaves cur_vec unchanged.
        if (level == num_idxs)
        {
            return false;
        }
        *(int*)((nint)cur_vec + *(int*)((nint)idxs + level * 4) * 4) = *(int*)((nint)cur_vec + *(int*)((nint)idxs + level * 4) * 4) + 1;
        int lower = 0;
        while (lower < level)
        {
            *(int*)((nint)cur_vec + *(int*)((nint)idxs + lower * 4) * 4) = *(int*)((nint)start_vec + *(int*)((nint)idxs + lower * 4) * 4);
            lower = lower + 1;
        }
        return true;
    }
    /// <summary>
    /// Fills the evaluator's string counts. Offset 128 is the length of the leading run of notes
    /// whose fret equals the value at offset 0. Only a leading run is counted, so such notes must
    /// come first in the list. The seven bytes at 116 are per-string sounding flags. For example,
    /// flags 0,1,1,0,1,1,0 give last 5 and first 1, so offset 132 = 1 + (6 − 5) = 2. The next
    /// sounding string is 2, so offset 136 = 0, and with 4 notes offset 140 = 3.
    /// </summary>
    internal static unsafe void Chord_evaluator_count_open_and_silent(BrideMex.Chord_evaluator* evaluator)
    {
        *(int*)((nint)evaluator + 128) = 0;
        while (*(int*)((nint)evaluator + 128) < *(int*)((nint)evaluator + 124) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + *(int*)((nint)evaluator + 128) * 8))) == *(int*)((nint)evaluator))
        {
            *(int*)((nint)evaluator + 128) = *(int*)((nint)evaluator + 128) + 1;
        }
        int last_sounding = 6;
        // Ends at −1 when no flag is set. The first-string loop then does not run, and offset 132
        // becomes 7.
        while (last_sounding >= 0 && *(byte*)((nint)evaluator + 116 + last_sounding) == 0)
        {
            last_sounding = last_sounding - 1;
        }
        int first_sounding = 0;
        while (first_sounding < last_sounding && *(byte*)((nint)evaluator + 116 + first_sounding) == 0)
        {
            first_sounding = first_sounding + 1;
        }
        *(int*)((nint)evaluator + 132) = first_sounding + (6 - last_sounding);
        // Counts only the gap between the first sounding string and the next one, not gaps further
        // up.
        int next_sounding = first_sounding + 1;
        while (next_sounding < last_sounding && *(byte*)((nint)evaluator + 116 + next_sounding) == 0)
        {
            next_sounding = next_sounding + 1;
        }
        *(int*)((nint)evaluator + 136) = next_sounding - first_sounding - 1;
        *(int*)((nint)evaluator + 140) = 7 - *(int*)((nint)evaluator + 124);
    }
    /// <summary>
    /// Offset 180 counts the notes left after the leading run from offset 128.
    /// Chord_evaluator_check_barres reads it, so it must be set before that call.
    /// </summary>
    internal static unsafe bool Chord_evaluator_check_fingering(BrideMex.Chord_evaluator* evaluator)
    {
        *(int*)((nint)evaluator + 180) = *(int*)((nint)evaluator + 124) - *(int*)((nint)evaluator + 128);
        if (!Chord_evaluator_check_barres(evaluator))
        {
            return false;
        }
        if (!Chord_evaluator_check_fingers(evaluator))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Both barre flags are cleared first, so stale results from an earlier chord cannot leak into
    /// this one.
    /// </summary>
    internal static unsafe bool Chord_evaluator_check_barres(BrideMex.Chord_evaluator* evaluator)
    {
        *(sbyte*)((nint)evaluator + 200) = 0;
        *(sbyte*)((nint)evaluator + 184) = 0;
        // At most four notes outside the leading run pass with no barre search at all.
        if (*(int*)((nint)evaluator + 180) <= 4)
        {
            return true;
        }
        Chord_evaluator_find_low_barre(evaluator);
        // A high barre is searched for only when more than three notes lie outside the low barre's
        // run.
        if (*(int*)((nint)evaluator + 124) - *(int*)((nint)evaluator + 196) > 3)
        {
            Chord_evaluator_find_high_barre(evaluator);
        }
        // A high barre is refused unless the allow_high_barre flag allows it.
        if (*(byte*)((nint)evaluator + 200) != 0 && !allow_high_barre)
        {
            return false;
        }
        return Chord_evaluator_check_barre_layout(evaluator);
    }
    /// <summary>
    /// Takes the first note after the leading run, storing its fret at offset 188 and its string at
    /// 192. It then extends forward while frets stay equal and stores the run length at 196. For
    /// example, with one leading note and frets 0,3,3,3,5,5, the run covers three notes and the
    /// low-barre flag is set. A run of one leaves the flag clear.
    /// </summary>
    internal static unsafe void Chord_evaluator_find_low_barre(BrideMex.Chord_evaluator* evaluator)
    {
        int index = *(int*)((nint)evaluator + 128);
        *(int*)((nint)evaluator + 188) = Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8)));
        *(int*)((nint)evaluator + 192) = Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8)));
        index = index + 1;
        while (index < *(int*)((nint)evaluator + 124) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) == *(int*)((nint)evaluator + 188))
        {
            index = index + 1;
        }
        *(int*)((nint)evaluator + 196) = index - *(int*)((nint)evaluator + 128);
        sbyte has_barre;
        if (*(int*)((nint)evaluator + 196) > 1)
        {
            has_barre = 1;
        }
        else
        {
            has_barre = 0;
        }
        *(sbyte*)((nint)evaluator + 184) = has_barre;
    }
    /// <summary>
    /// Takes the last note's fret as the high-barre fret, then walks backward over equal frets. It
    /// never enters the low barre's run, and because the distance test is below 2 it stops after
    /// one step, so the run covers at most the top two notes. For example, frets 3,3,3,5,5 with a
    /// low run of 3 give a start index of 3 at offset 216 and a length of 2 at 212, so the flag is
    /// set.
    /// </summary>
    internal static unsafe void Chord_evaluator_find_high_barre(BrideMex.Chord_evaluator* evaluator)
    {
        int index = *(int*)((nint)evaluator + 124) - 2;
        *(int*)((nint)evaluator + 204) = Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + (*(int*)((nint)evaluator + 124) - 1) * 8)));
        while (index >= *(int*)((nint)evaluator + 128) + *(int*)((nint)evaluator + 196) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) == *(int*)((nint)evaluator + 204) && *(int*)((nint)evaluator + 124) - 1 - index < 2)
        {
            index = index - 1;
        }
        *(int*)((nint)evaluator + 216) = index + 1;
        *(int*)((nint)evaluator + 208) = Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + *(int*)((nint)evaluator + 216) * 8)));
        *(int*)((nint)evaluator + 212) = *(int*)((nint)evaluator + 124) - 1 - index;
        sbyte has_barre;
        if (*(int*)((nint)evaluator + 212) > 1)
        {
            has_barre = 1;
        }
        else
        {
            has_barre = 0;
        }
        *(sbyte*)((nint)evaluator + 200) = has_barre;
    }
    /// <summary>
    /// The first test rejects any layout that leaves too many notes outside the barres: more than 3
    /// with only one barre, more than 2 with both, and any layout with no barre at all.
    /// </summary>
    internal static unsafe bool Chord_evaluator_check_barre_layout(BrideMex.Chord_evaluator* evaluator)
    {
        if (*(byte*)((nint)evaluator + 184) != 0 && *(byte*)((nint)evaluator + 200) == 0 && *(int*)((nint)evaluator + 124) - *(int*)((nint)evaluator + 196) > 3 || (*(byte*)((nint)evaluator + 200) != 0 && *(byte*)((nint)evaluator + 184) == 0 && *(int*)((nint)evaluator + 124) - *(int*)((nint)evaluator + 212) > 3 || (*(byte*)((nint)evaluator + 184) != 0 && *(byte*)((nint)evaluator + 200) != 0 && *(int*)((nint)evaluator + 124) - *(int*)((nint)evaluator + 196) - *(int*)((nint)evaluator + 212) > 2 || *(byte*)((nint)evaluator + 184) == 0 && *(byte*)((nint)evaluator + 200) == 0)))
        {
            return false;
        }
        int index = 0;
        while (index < *(int*)((nint)evaluator + 124))
        {
            // No note may sit on a higher-numbered string than a barre's string at a lower fret
            // than that barre. For example, with a low barre at fret 3 from string 1, a note at
            // string 4 fret 2 fails.
            if (*(byte*)((nint)evaluator + 184) != 0 && Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) > *(int*)((nint)evaluator + 192) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) < *(int*)((nint)evaluator + 188) || *(byte*)((nint)evaluator + 200) != 0 && Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) > *(int*)((nint)evaluator + 208) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) < *(int*)((nint)evaluator + 204))
            {
                return false;
            }
            index = index + 1;
        }
        return true;
    }
    internal static unsafe bool Chord_evaluator_check_fingers(BrideMex.Chord_evaluator* evaluator)
    {
        // First tries the current barres. If that fails and one barre is missing, it retries after
        // adding that barre, low before high, and each retry must also pass Chord_evaluator_check_barre_layout.
        Chord_evaluator_collect_fingers(evaluator);
        if (Chord_evaluator_check_finger_spread(evaluator))
        {
            return true;
        }
        // Both barres are already in use, so no retry can add one.
        if (*(byte*)((nint)evaluator + 184) != 0 && *(byte*)((nint)evaluator + 200) != 0)
        {
            return false;
        }
        if (*(byte*)((nint)evaluator + 184) == 0)
        {
            Chord_evaluator_find_low_barre(evaluator);
            if (*(byte*)((nint)evaluator + 184) != 0 && Chord_evaluator_check_barre_layout(evaluator))
            {
                Chord_evaluator_collect_fingers(evaluator);
                if (Chord_evaluator_check_finger_spread(evaluator))
                {
                    return true;
                }
                // Adding the low barre leaves the high flag unchanged, so this fails only when a
                // high barre was already present.
                if (*(byte*)((nint)evaluator + 184) != 0 && *(byte*)((nint)evaluator + 200) != 0)
                {
                    return false;
                }
            }
        }
        if (*(byte*)((nint)evaluator + 200) == 0)
        {
            Chord_evaluator_find_high_barre(evaluator);
            if (*(byte*)((nint)evaluator + 200) != 0 && Chord_evaluator_check_barre_layout(evaluator))
            {
                Chord_evaluator_collect_fingers(evaluator);
                if (Chord_evaluator_check_finger_spread(evaluator))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Builds a list of at most four notes at offset 144, which has room for exactly four 8-byte
    /// handles before the count at 176. Leading notes matching the offset-0 fret are skipped first.
    /// A low barre's run takes one entry, and collection stops once the high barre's first note is
    /// added. For example, with frets 0,2,2,2,4,5 and a low run of 3, the entries are at indexes 1,
    /// 4 and 5.
    /// </summary>
    internal static unsafe void Chord_evaluator_collect_fingers(BrideMex.Chord_evaluator* evaluator)
    {
        *(int*)((nint)evaluator + 176) = 0;
        int index = 0;
        while (index < *(int*)((nint)evaluator + 124) && Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8))) == *(int*)((nint)evaluator))
        {
            index = index + 1;
        }
        if (index >= *(int*)((nint)evaluator + 124))
        {
            return;
        }
        NotePtr_Assign((BrideMex.NotePtr*)((nint)evaluator + 144 + *(int*)((nint)evaluator + 176) * 8), (BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8));
        *(int*)((nint)evaluator + 176) = *(int*)((nint)evaluator + 176) + 1;
        if (*(byte*)((nint)evaluator + 184) != 0)
        {
            // All the notes in the low barre share its single entry, so the whole run is skipped
            // at once.
            index = index + *(int*)((nint)evaluator + 196);
        }
        else
        {
            index = index + 1;
        }
        if (index >= *(int*)((nint)evaluator + 124))
        {
            return;
        }
        NotePtr_Assign((BrideMex.NotePtr*)((nint)evaluator + 144 + *(int*)((nint)evaluator + 176) * 8), (BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8));
        *(int*)((nint)evaluator + 176) = *(int*)((nint)evaluator + 176) + 1;
        int count = 0;
        while (count < 2)
        {
            index = index + 1;
            if (index >= *(int*)((nint)evaluator + 124))
            {
                return;
            }
            NotePtr_Assign((BrideMex.NotePtr*)((nint)evaluator + 144 + *(int*)((nint)evaluator + 176) * 8), (BrideMex.NotePtr*)((nint)evaluator + 4 + index * 8));
            *(int*)((nint)evaluator + 176) = *(int*)((nint)evaluator + 176) + 1;
            if (*(byte*)((nint)evaluator + 200) != 0 && index >= *(int*)((nint)evaluator + 216))
            {
                return;
            }
            count = count + 1;
        }
    }
    /// <summary>
    /// Lists with fewer than four entries always pass. From the third entry on, each fret may rise
    /// by at most one over the previous entry, so frets 3,5,5,7 fail on the 5 to 7 step. The step
    /// from the first entry to the second is never tested, and falling frets pass.
    /// </summary>
    internal static unsafe bool Chord_evaluator_check_finger_spread(BrideMex.Chord_evaluator* evaluator)
    {
        if (*(int*)((nint)evaluator + 176) < 4)
        {
            return true;
        }
        int index = 2;
        while (index < *(int*)((nint)evaluator + 176))
        {
            if (Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + index * 8))) - Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + (index - 1) * 8))) > 1)
            {
                return false;
            }
            index = index + 1;
        }
        return true;
    }
    /// <summary>
    /// Only when the flag at offset 220 is set does this write a score; otherwise it returns false
    /// and leaves offset 224 untouched. The score adds 10000 for a low barre and 50000 for a high
    /// barre. It adds 100 per note counted at offset 180, and 20 for each silent string not counted
    /// as outer (offset 140 minus 132). Finally it adds the finger distance. For example, a low
    /// barre, 5 notes, 2 silent strings with 1 outer, and a distance of 400 give 10920.
    /// </summary>
    internal static unsafe bool Chord_evaluator_calculate_penalty(BrideMex.Chord_evaluator* evaluator)
    {
        float low_barre_penalty = 10000F;
        float high_barre_penalty = 50000F;
        float note_penalty = 100F;
        float string_penalty = 20F;
        if (*(byte*)((nint)evaluator + 220) == 0)
        {
            return false;
        }
        *(float*)((nint)evaluator + 224) = 0F;
        if (*(byte*)((nint)evaluator + 184) != 0)
        {
            *(float*)((nint)evaluator + 224) = *(float*)((nint)evaluator + 224) + low_barre_penalty;
        }
        if (*(byte*)((nint)evaluator + 200) != 0)
        {
            *(float*)((nint)evaluator + 224) = *(float*)((nint)evaluator + 224) + high_barre_penalty;
        }
        *(float*)((nint)evaluator + 224) = *(float*)((nint)evaluator + 224) + (float)*(int*)((nint)evaluator + 180) * note_penalty;
        *(float*)((nint)evaluator + 224) = *(float*)((nint)evaluator + 224) + (float)(*(int*)((nint)evaluator + 140) - *(int*)((nint)evaluator + 132)) * string_penalty;
        *(float*)((nint)evaluator + 224) = *(float*)((nint)evaluator + 224) + Chord_evaluator_calculate_finger_distance(evaluator);
        return *(byte*)((nint)evaluator + 220) != 0;
    }
    /// <summary>
    /// Each neighbouring pair in the finger list adds twice its fret distance plus its string
    /// distance, and the total is scaled by 50. For example, fingers at fret 3 string 1 and fret 5
    /// string 3 give 2·2 + 2 = 6, so the result is 300.
    /// </summary>
    internal static unsafe float Chord_evaluator_calculate_finger_distance(BrideMex.Chord_evaluator* evaluator)
    {
        float total = 0F;
        int index = 1;
        while (index < *(int*)((nint)evaluator + 176))
        {
            int fret_step = Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + index * 8))) - Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + (index - 1) * 8)));
            if (fret_step < 0)
            {
                fret_step = -fret_step;
            }
            int string_step = Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + index * 8))) - Guitar_chord_note_get_gstring(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 144 + (index - 1) * 8)));
            if (string_step < 0)
            {
                string_step = -string_step;
            }
            total = total + (float)(fret_step * 2 + string_step);
            index = index + 1;
        }
        float scale = 50F;
        total = total * scale;
        // Compute the penalty only after Chord_evaluator_collect_fingers has filled the finger list; an empty list or one with
        // a single finger gives 0.
        return total;
    }
    /// <summary>
    /// Stores the evaluator's results in the chord. It copies the first and last note frets, which
    /// needs at least one note, and each barre's fret and string, zeroed when that barre is absent.
    /// It also copies the note count, the three string counts and the score. The string counts
    /// change slots on the way: evaluator offset 140 goes to chord 136, 136 goes to 140, and 132
    /// goes to 144.
    /// </summary>
    internal static unsafe void Chord_evaluator_copy_to_chord(BrideMex.Chord_evaluator* evaluator, BrideMex.Guitar_chord* chord)
    {
        *(int*)((nint)chord + 72) = Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4)));
        *(int*)((nint)chord + 76) = Guitar_chord_note_get_fret(NotePtr_Get((BrideMex.NotePtr*)((nint)evaluator + 4 + (*(int*)((nint)evaluator + 124) - 1) * 8)));
        if (*(byte*)((nint)evaluator + 184) != 0)
        {
            *(int*)((nint)chord + 88) = *(int*)((nint)evaluator + 188);
            *(int*)((nint)chord + 92) = *(int*)((nint)evaluator + 192);
        }
        else
        {
            *(int*)((nint)chord + 88) = 0;
            *(int*)((nint)chord + 92) = 0;
        }
        if (*(byte*)((nint)evaluator + 200) != 0)
        {
            *(int*)((nint)chord + 96) = *(int*)((nint)evaluator + 204);
            *(int*)((nint)chord + 100) = *(int*)((nint)evaluator + 208);
        }
        else
        {
            *(int*)((nint)chord + 96) = 0;
            *(int*)((nint)chord + 100) = 0;
        }
        *(int*)((nint)chord + 104) = *(int*)((nint)evaluator + 124);
        *(int*)((nint)chord + 136) = *(int*)((nint)evaluator + 140);
        *(int*)((nint)chord + 140) = *(int*)((nint)evaluator + 136);
        *(int*)((nint)chord + 144) = *(int*)((nint)evaluator + 132);
        *(float*)((nint)chord + 152) = *(float*)((nint)evaluator + 224);
    }
    /// <summary>
    /// A RootShape is an int at offset 0 followed by a ShapePtr at 4, and the ShapePtr is the only
    /// part that needs teardown.
    /// </summary>
    internal static unsafe void RootShape_Destroy(std.RootShape* entry)
    {
        ShapePtr_Destruct((BrideMex.ShapePtr*)((nint)entry + 4));
    }
    /// <summary>
    /// The int is copied as is, while the ShapePtr goes through its own copy constructor.
    /// </summary>
    internal static unsafe std.RootShape* RootShape_CopyConstruct(std.RootShape* target, std.RootShape* source)
    {
        *(int*)((nint)target) = *(int*)((nint)source);
        ShapePtr_CopyConstruct((BrideMex.ShapePtr*)((nint)target + 4), (BrideMex.ShapePtr*)((nint)source + 4));
        return target;
    }
    /// <summary>
    /// The pair starts with a RootShape, so destroying the pair means destroying that leading
    /// RootShape.
    /// </summary>
    internal static unsafe void RootShapePair_Destroy(std.RootShapeChordsPair* entry)
    {
        RootShape_Destroy((std.RootShape*)entry);
    }
    /// <summary>
    /// The map entry starts with a RootShape, so destroying the entry means destroying that leading
    /// RootShape.
    /// </summary>
    internal static unsafe void RootShapeMapValue_Destroy(std.RootShapeMapEntry* entry)
    {
        RootShape_Destroy((std.RootShape*)entry);
    }
    /// <summary>
    /// An empty handle has both its note pointer and its count pointer set to zero.
    /// </summary>
    internal static unsafe BrideMex.NotePtr* NotePtr_Construct(BrideMex.NotePtr* handle)
    {
        *(int*)((nint)handle) = 0;
        *(int*)((nint)handle + 4) = 0;
        return handle;
    }
    /// <summary>
    /// Stores the note at offset 0 and a freshly allocated reference count of 1 at offset 4. If the
    /// allocation returns null, the count slot is left at zero.
    /// </summary>
    internal static unsafe BrideMex.NotePtr* NotePtr_Construct(BrideMex.NotePtr* handle, BrideMex.Guitar_chord_note* new_val)
    {
        *(int*)((nint)handle) = (int)new_val;
        int* ref_count = (int*)@new(4u);
        if (ref_count != null)
        {
            *ref_count = 1;
            *(int*)((nint)handle + 4) = (int)ref_count;
        }
        else
        {
            *(int*)((nint)handle + 4) = 0;
        }
        return handle;
    }
    /// <summary>
    /// The target's old reference is released first, and then it takes a share of the handle's
    /// reference.
    /// </summary>
    internal static unsafe BrideMex.NotePtr* NotePtr_Assign(BrideMex.NotePtr* target, BrideMex.NotePtr* handle)
    {
        // Assigning a handle that already holds the same pointer returns early, so NotePtr_Release never
        // releases the object that is about to be shared again.
        if (*(int*)((nint)target) == *(int*)((nint)handle))
        {
            return target;
        }
        NotePtr_Release(target);
        NotePtr_Acquire(target, handle);
        return target;
    }
    /// <summary>
    /// Returns the raw note pointer without any null check or count change, so an empty handle
    /// gives null.
    /// </summary>
    internal static unsafe BrideMex.Guitar_chord_note* NotePtr_Get(BrideMex.NotePtr* handle)
    {
        BrideMex.Guitar_chord_note* note = (BrideMex.Guitar_chord_note*)*(int*)((nint)handle);
        return note;
    }
    /// <summary>
    /// Behaves exactly like NotePtr_Get, returning the stored note pointer unchanged.
    /// </summary>
    internal static unsafe BrideMex.Guitar_chord_note* NotePtr_Dereference(BrideMex.NotePtr* handle)
    {
        BrideMex.Guitar_chord_note* note = (BrideMex.Guitar_chord_note*)*(int*)((nint)handle);
        return note;
    }
    /// <summary>
    /// Stores the shape at offset 4 and the count at 64. Each note handle is copied into the array
    /// at offset 8 through NotePtr_Assign, so the chord shares the caller's notes. Only seven
    /// 8-byte handles fit before the count at offset 64.
    /// </summary>
    internal static unsafe void Chord_init(BrideMex.Chord* candidate, BrideMex.Chord_shape* shape_val, BrideMex.NotePtr* notes_val, int num_notes_val)
    {
        *(int*)((nint)candidate + 4) = (int)shape_val;
        *(int*)((nint)candidate + 64) = num_notes_val;
        int index = 0;
        while (index < *(int*)((nint)candidate + 64))
        {
            NotePtr_Assign((BrideMex.NotePtr*)((nint)candidate + 8 + index * 8), (BrideMex.NotePtr*)((nint)notes_val + index * 8));
            index = index + 1;
        }
        // Chord_calculate_musical_score runs after all notes are copied in, so it sees the complete set.
        Chord_calculate_musical_score(candidate);
    }
    internal static unsafe BrideMex.Chord_shape* Chord_get_shape(BrideMex.Chord* candidate)
    {
        BrideMex.Chord_shape* shape = (BrideMex.Chord_shape*)*(int*)((nint)candidate + 4);
        return shape;
    }
    /// <summary>
    /// Returns the score Chord_calculate_musical_score stored at offset 68 during Chord_init.
    /// </summary>
    internal static unsafe float Chord_get_musical_score(BrideMex.Chord* candidate)
    {
        float score = *(float*)((nint)candidate + 68);
        return score;
    }
    /// <summary>
    /// The element address is the data pointer at offset 12 plus four bytes per position.
    /// Out-of-range positions are first sent to _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe int* IntVector_At(std.IntVector* vec, uint _Pos)
    {
        if (_Pos >= IntVector_Size(vec))
        {
            _invalid_parameter_noinfo();
        }
        int* element = (int*)(*(int*)((nint)vec + 12) + (int)(_Pos * 4u));
        return element;
    }
    /// <summary>
    /// Starts iteration at the leftmost node, which is the smallest key in the tree.
    /// </summary>
    internal static unsafe std.RootShapeMap.iterator* RootShapeMap_Begin(std.RootShapeMap* tree, std.RootShapeMap.iterator* result)
    {
        RootShapeMapIterator_Construct(result, *RootShapeMap_Leftmost(tree), tree);
        std.RootShapeMap.iterator* iterator = result;
        return iterator;
    }
    /// <summary>
    /// The end iterator points at the head node stored at offset 24, not at a real entry.
    /// </summary>
    internal static unsafe std.RootShapeMap.iterator* RootShapeMap_End(std.RootShapeMap* tree, std.RootShapeMap.iterator* result)
    {
        RootShapeMapIterator_Construct(result, *(std.RootShapeTree._Node**)((nint)tree + 24), tree);
        std.RootShapeMap.iterator* iterator = result;
        return iterator;
    }
    /// <summary>
    /// Frees every node, then points the root, leftmost and rightmost links back at the head node
    /// and sets the size at offset 28 to zero, leaving the map empty.
    /// </summary>
    internal static unsafe void RootShapeMap_Clear(std.RootShapeMap* tree)
    {
        RootShapeMap_EraseSubtree(tree, *(std.RootShapeTree._Node**)RootShapeMap_Root(tree));
        *(int*)RootShapeMap_Root(tree) = *(int*)((nint)tree + 24);
        *(int*)((nint)tree + 28) = 0;
        *(int*)RootShapeMap_Leftmost(tree) = *(int*)((nint)tree + 24);
        *(int*)RootShapeMap_Rightmost(tree) = *(int*)((nint)tree + 24);
    }
    /// <summary>
    /// The queue is a thin wrapper over a deque: pushes go to the back and pops take the front, so
    /// it is first-in first-out.
    /// </summary>
    internal static unsafe std.RootShapeQueue* RootShapeQueue_Construct(std.RootShapeQueue* queue)
    {
        RootShapeDeque_Construct((std.RootShapeDeque*)queue);
        return queue;
    }
    internal static unsafe bool RootShapeQueue_Empty(std.RootShapeQueue* queue)
    {
        bool empty = RootShapeDeque_Empty((std.RootShapeDeque*)queue);
        return empty;
    }
    internal static unsafe uint RootShapeQueue_Size(std.RootShapeQueue* queue)
    {
        uint size = RootShapeDeque_Size((std.RootShapeDeque*)queue);
        return size;
    }
    internal static unsafe std.RootShape* RootShapeQueue_Front(std.RootShapeQueue* queue)
    {
        std.RootShape* front = RootShapeDeque_Front((std.RootShapeDeque*)queue);
        return front;
    }
    internal static unsafe void RootShapeQueue_Push(std.RootShapeQueue* queue, std.RootShape* _Val)
    {
        RootShapeDeque_PushBack((std.RootShapeDeque*)queue, _Val);
    }
    internal static unsafe void RootShapeQueue_Pop(std.RootShapeQueue* queue)
    {
        RootShapeDeque_PopFront((std.RootShapeDeque*)queue);
    }
    /// <summary>
    /// Forwards to RootShapeMapIterator_Deref and returns the map entry the iterator currently
    /// points at.
    /// </summary>
    internal static unsafe std.RootShapeMapEntry* RootShapeMapIterator_Dereference(std.RootShapeMap.iterator* iterator)
    {
        std.RootShapeMapEntry* value = RootShapeMapIterator_Deref(iterator);
        return value;
    }
    /// <summary>
    /// Forwards to RootShapeMapConstIterator_Increment, which moves the iterator in place, then
    /// returns that same iterator.
    /// </summary>
    internal static unsafe std.RootShapeMap.iterator* RootShapeMapIterator_Increment(std.RootShapeMap.iterator* iterator)
    {
        RootShapeMapConstIterator_Increment((std.RootShapeMap.const_iterator*)iterator);
        std.RootShapeMap.iterator* result = iterator;
        return result;
    }
    /// <summary>
    /// An iterator with no container, or one tied to a different container than _Right, goes to
    /// _invalid_parameter_noinfo. Equality then compares the node pointers at offset 4.
    /// </summary>
    internal static unsafe bool RootShapeMapConstIterator_Equals(std.RootShapeMap.const_iterator* iterator, std.RootShapeMap.const_iterator* _Right)
    {
        if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)iterator) || !IteratorBaseAux_SameContainer((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
    }
    /// <summary>
    /// Returns the negation of RootShapeMapConstIterator_Equals, so the same container checks
    /// apply.
    /// </summary>
    internal static unsafe bool RootShapeMapConstIterator_NotEquals(std.RootShapeMap.const_iterator* iterator, std.RootShapeMap.const_iterator* _Right)
    {
        return !RootShapeMapConstIterator_Equals(iterator, _Right);
    }
    /// <summary>
    /// The data pointer at offset 12 marks the first element and the pointer at 16 marks one past
    /// the last.
    /// </summary>
    internal static unsafe std.GuitarChordVectorIterator* GuitarChordVector_Begin(std.GuitarChordVector* vec, std.GuitarChordVectorIterator* result)
    {
        GuitarChordVectorIterator_Construct(result, (BrideMex.Guitar_chord**)*(int*)((nint)vec + 12), (std._Container_base_aux*)vec);
        std.GuitarChordVectorIterator* iterator = result;
        return iterator;
    }
    internal static unsafe std.GuitarChordVectorIterator* GuitarChordVector_End(std.GuitarChordVector* vec, std.GuitarChordVectorIterator* result)
    {
        GuitarChordVectorIterator_Construct(result, (BrideMex.Guitar_chord**)*(int*)((nint)vec + 16), (std._Container_base_aux*)vec);
        std.GuitarChordVectorIterator* iterator = result;
        return iterator;
    }
    /// <summary>
    /// Elements are chord pointers at the data pointer at offset 12. Out-of-range positions first
    /// go to _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe BrideMex.Guitar_chord** GuitarChordVector_At(std.GuitarChordVector* vec, uint _Pos)
    {
        if (_Pos >= GuitarChordVector_Size(vec))
        {
            _invalid_parameter_noinfo();
        }
        BrideMex.Guitar_chord** element = (BrideMex.Guitar_chord**)(*(int*)((nint)vec + 12) + (int)(_Pos * (uint)sizeof(BrideMex.Guitar_chord*)));
        return element;
    }
    /// <summary>
    /// Elements are 4-byte predicate pointers at the data pointer at offset 12, with the same
    /// bounds handling as the other vector accessors.
    /// </summary>
    internal static unsafe BrideMex.Chord_predicate** PredicateVector_At(std.PredicateVector* vec, uint _Pos)
    {
        if (_Pos >= PredicateVector_Size(vec))
        {
            _invalid_parameter_noinfo();
        }
        BrideMex.Chord_predicate** element = (BrideMex.Chord_predicate**)(*(int*)((nint)vec + 12) + (int)(_Pos * 4u));
        return element;
    }
    /// <summary>
    /// This forwards through the tree's layered base types one step per function, down to
    /// RootShapeTreeAuxBase_Destruct.
    /// </summary>
    internal static unsafe void RootShapeTreeHolder_Destruct(std.RootShapeTreeValueBase* container)
    {
        RootShapeTreeBase_Destruct((std.RootShapeTreeNodePtrBase*)container);
    }
    /// <summary>
    /// This forwards through the deque's layered base types, down to
    /// RootShapeDequeAuxBase_Destruct.
    /// </summary>
    internal static unsafe void RootShapeDequeBase_Destruct(std.RootShapeDequeValueBase* container)
    {
        RootShapeDequeContainerBase_Destruct((std.RootShapeDequeMapBase*)container);
    }
    internal static unsafe void RootShapeTreeBase_Destruct(std.RootShapeTreeNodePtrBase* container)
    {
        RootShapeTree_Destruct((std.RootShapeTree*)container);
    }
    internal static unsafe void RootShapeDequeContainerBase_Destruct(std.RootShapeDequeMapBase* container)
    {
        RootShapeDequeAuxBase_Destruct((std.RootShapeDequeAuxBase*)container);
    }
    internal static unsafe void RootShapeTree_Destruct(std.RootShapeTree* container)
    {
        RootShapeTreeValue_Destruct((std.RootShapeMapTraits*)container);
    }
    internal static unsafe void RootShapeTreeValue_Destruct(std.RootShapeMapTraits* container)
    {
        RootShapeTreeAuxBase_Destruct((std.RootShapeMapAuxBase*)container);
    }
    /// <summary>
    /// Tree nodes keep their left child at offset 0, parent at 4, right child at 8, color byte at
    /// 28 and nil marker at 29.
    /// </summary>
    internal static unsafe sbyte* RootShapeTreeNode_Color(std.RootShapeTree._Node* _Pnode)
    {
        sbyte* color = (sbyte*)((nint)_Pnode + 28);
        return color;
    }
    internal static unsafe sbyte* RootShapeTreeNode_IsNil(std.RootShapeTree._Node* _Pnode)
    {
        sbyte* is_nil = (sbyte*)((nint)_Pnode + 29);
        return is_nil;
    }
    internal static unsafe std.RootShape* RootShapeTreeNode_Key(std.RootShapeTree._Node* _Pnode)
    {
        std.RootShape* key = RootShapeMap_KeyOf(MapNode_Value(_Pnode));
        return key;
    }
    internal static unsafe std.RootShapeTree._Node** RootShapeTreeNode_Left(std.RootShapeTree._Node* _Pnode)
    {
        std.RootShapeTree._Node** left = (std.RootShapeTree._Node**)((nint)_Pnode);
        return left;
    }
    internal static unsafe std.RootShapeTree._Node** RootShapeTreeNode_Parent(std.RootShapeTree._Node* _Pnode)
    {
        std.RootShapeTree._Node** parent = (std.RootShapeTree._Node**)((nint)_Pnode + 4);
        return parent;
    }
    internal static unsafe std.RootShapeTree._Node** RootShapeTreeNode_Right(std.RootShapeTree._Node* _Pnode)
    {
        std.RootShapeTree._Node** right = (std.RootShapeTree._Node**)((nint)_Pnode + 8);
        return right;
    }
    /// <summary>
    /// Wraps RootShapeTree_LBound's node in an iterator for this map.
    /// </summary>
    internal static unsafe std.RootShapeMap.iterator* RootShapeMap_LowerBound(std.RootShapeMap* tree, std.RootShapeMap.iterator* result, std.RootShape* _Keyval)
    {
        RootShapeMapIterator_Construct(result, RootShapeTree_LBound(tree, _Keyval), tree);
        std.RootShapeMap.iterator* iterator = result;
        return iterator;
    }
    /// <summary>
    /// Frees a subtree by recursing into each right child and looping down the left children. Each
    /// node is destroyed, then deallocated through the allocator at offset 12. Nil nodes end the
    /// walk and are never freed.
    /// </summary>
    internal static unsafe void RootShapeMap_EraseSubtree(std.RootShapeMap* tree, std.RootShapeTree._Node* _Rootnode)
    {
        std.RootShapeTree._Node* node = _Rootnode;
        while (*RootShapeTreeNode_IsNil(node) == 0)
        {
            RootShapeMap_EraseSubtree(tree, *RootShapeTreeNode_Right(node));
            node = *RootShapeTreeNode_Left(node);
            MapNodeAllocator_Destroy((std.MapNodeAllocator*)((nint)tree + 12), _Rootnode);
            MapNodeAllocator_Deallocate((std.MapNodeAllocator*)((nint)tree + 12), _Rootnode, 1u);
            _Rootnode = node;
        }
    }
    /// <summary>
    /// The head node's left link holds the leftmost node.
    /// </summary>
    internal static unsafe std.RootShapeTree._Node** RootShapeMap_Leftmost(std.RootShapeMap* tree)
    {
        std.RootShapeTree._Node** head = RootShapeTreeNode_Left(*(std.RootShapeTree._Node**)((nint)tree + 24));
        return head;
    }
}
