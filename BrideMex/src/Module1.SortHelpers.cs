/*
 * Pointer-range helpers for native arrays of Guitar_chord pointers and NotePtr values. They cover
 * heap building and heap sorting under three orderings (playability, musical score, fret), pivot
 * choice by median of three or nine, and swap, fill and copy. A range is a pair of pointers, and
 * its element count is the byte distance divided by the pointer size. A Make routine sifts down
 * from the middle of the range to the root through the matching Adjust, and a Sort routine calls
 * the matching Pop on a range shortened by one each time. PopToEnd and PopTo move the root out and
 * sift the displaced last element back in.
 */
using BrideMex;
using std;

partial class Module1
{
    /// <summary>
    /// Returns a null pointer whatever first holds; the PopToEnd routines pass its result on as the
    /// distanceType argument.
    /// </summary>
    internal static unsafe int* ChordDistanceType(Guitar_chord** first)
    {
        int* result = null;
        return result;
    }

    /// <summary>
    /// Likewise returns a null pointer regardless of first.
    /// </summary>
    internal static unsafe Guitar_chord** ChordValueType(Guitar_chord** first)
    {
        Guitar_chord** result = null;
        return result;
    }

    /// <summary>
    /// Bottom-up heap construction: each parent position, from the last one down to the root, is
    /// sifted down with its own element as the value.
    /// </summary>
    internal static unsafe void ChordHeap_MakeByPlayability(Guitar_chord** _First, Guitar_chord** _Last, Less_by_pl_score _Pred, int* distanceType, Guitar_chord** valueType)
    {
        // The byte distance divided by the pointer size counts elements. For example, 40 bytes
        // apart gives 10 chords with 4-byte pointers.
        int count = (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*));
        // Parents are the positions below count / 2. Example: count 10 gives holes 4, 3, 2, 1, 0;
        // count 0 or 1 skips the loop and leaves the range as it is.
        int hole = count / 2;
        while (0 < hole)
        {
            hole--;
            ChordHeap_AdjustByPlayability(_First, hole, count, *(_First + hole), _Pred);
        }
    }

    internal static unsafe void ChordHeap_SortByPlayability(Guitar_chord** _First, Guitar_chord** _Last, Less_by_pl_score _Pred)
    {
        // The count is recomputed after each pop. Example: five chords give four pops, on ranges
        // of 5, 4, 3 and 2; ranges of 0 or 1 are left as they are.
        while (1 < (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)))
        {
            ChordHeap_PopByPlayability(_First, _Last, _Pred);
            _Last = _Last - 1;
        }
    }

    internal static unsafe void ChordMedianOfNine_ByMusicalScore(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        // Up to 40 elements, one median of three on the given positions is used; larger ranges
        // sample nine positions.
        if (40 >= (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)))
        {
            ChordMedianByMusicalScore(_First, _Mid, _Last, _Pred);
        }
        else
        {
            // num is (count + 1) / 8 and spaces the samples. Example: count 80 gives num 10.
            uint num = checked((uint)((int)(checked(unchecked((long)(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)) + 1L) / 8L)));
            // Each multiply by 4 and divide by 4 gives back num, so the offsets are num and 2 *
            // num. With num 10 the triples are (First, First+10, First+20), (Mid-10, Mid, Mid+10)
            // and (Last-20, Last-10, Last).
            ChordMedianByMusicalScore(_First, _First + (int)(num * 4u) / 4L, _First + (int)(num * 2u * 4u) / 4L, _Pred);
            ChordMedianByMusicalScore(_Mid - (int)(num * 4u) / 4L, _Mid, _Mid + (int)(num * 4u) / 4L, _Pred);
            ChordMedianByMusicalScore(_Last - (int)(num * 2u * 4u) / 4L, _Last - (int)(num * 4u) / 4L, _Last, _Pred);
            // The last call takes the middle position of each triple, combining the three results
            // at _Mid.
            ChordMedianByMusicalScore(_First + (int)(num * 4u) / 4L, _Mid, _Last - (int)(num * 4u) / 4L, _Pred);
        }
    }

    internal static unsafe void ChordHeap_MakeByMusicalScore(Guitar_chord** _First, Guitar_chord** _Last, Less_by_mus_score _Pred, int* distanceType, Guitar_chord** valueType)
    {
        // This builds the heap in the same way as ChordHeap_MakeByPlayability, but with the mus-score ordering.
        int count = (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*));
        int hole = count / 2;
        while (0 < hole)
        {
            hole--;
            ChordHeap_AdjustByMusicalScore(_First, hole, count, *(_First + hole), _Pred);
        }
    }

    /// <summary>
    /// Same shrinking pop loop as ChordHeap_SortByPlayability, ordered by musical score.
    /// </summary>
    internal static unsafe void ChordHeap_SortByMusicalScore(Guitar_chord** _First, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        while (1 < (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)))
        {
            ChordHeap_PopByMusicalScore(_First, _Last, _Pred);
            _Last = _Last - 1;
        }
    }

    internal static unsafe void ChordMedianOfNine_ByFret(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        // This follows the same pivot rule as ChordMedianOfNine_ByMusicalScore, but orders by fret.
        if (40 >= (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)))
        {
            ChordMedianByFret(_First, _Mid, _Last, _Pred);
        }
        else
        {
            uint num = checked((uint)((int)(checked(unchecked((long)(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)) + 1L) / 8L)));
            ChordMedianByFret(_First, _First + (int)(num * 4u) / 4L, _First + (int)(num * 2u * 4u) / 4L, _Pred);
            ChordMedianByFret(_Mid - (int)(num * 4u) / 4L, _Mid, _Mid + (int)(num * 4u) / 4L, _Pred);
            ChordMedianByFret(_Last - (int)(num * 2u * 4u) / 4L, _Last - (int)(num * 4u) / 4L, _Last, _Pred);
            ChordMedianByFret(_First + (int)(num * 4u) / 4L, _Mid, _Last - (int)(num * 4u) / 4L, _Pred);
        }
    }

    internal static unsafe void ChordHeap_MakeByFret(Guitar_chord** _First, Guitar_chord** _Last, Less_by_fret _Pred, int* distanceType, Guitar_chord** valueType)
    {
        // This builds the heap in the same way as ChordHeap_MakeByPlayability, but with the fret ordering.
        int count = (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*));
        int hole = count / 2;
        while (0 < hole)
        {
            hole--;
            ChordHeap_AdjustByFret(_First, hole, count, *(_First + hole), _Pred);
        }
    }

    internal static unsafe void ChordHeap_SortByFret(Guitar_chord** _First, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        while (1 < (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)))
        {
            ChordHeap_PopByFret(_First, _Last, _Pred);
            _Last = _Last - 1;
        }
    }

    /// <summary>
    /// Returns tag unchanged; RootShapeBlockIteratorCategory and NotePtrIteratorRandom below do the
    /// same for their element types.
    /// </summary>
    internal static unsafe random_access_iterator_tag* ChordIteratorCategory(random_access_iterator_tag* tag, Guitar_chord*** iterator)
    {
        random_access_iterator_tag* result = tag;
        return result;
    }

    internal static unsafe random_access_iterator_tag* RootShapeBlockIteratorCategory(random_access_iterator_tag* tag, std.RootShape*** iterator)
    {
        random_access_iterator_tag* result = tag;
        return result;
    }

    internal static unsafe void NotePtrMedian(NotePtr* _First, NotePtr* _Mid, NotePtr* _Last)
    {
        // Three compare-exchanges by pitch: (mid, first), (last, mid), then (mid, first) again,
        // because the second step can move a lower pitch into mid that must still be checked
        // against first.
        if (Chord_note_less_by_pitch(_Mid, _First))
        {
            NotePtr_Swap(_Mid, _First);
        }
        if (Chord_note_less_by_pitch(_Last, _Mid))
        {
            NotePtr_Swap(_Last, _Mid);
        }
        if (Chord_note_less_by_pitch(_Mid, _First))
        {
            NotePtr_Swap(_Mid, _First);
        }
    }

    internal static unsafe void ChordSwap(Guitar_chord** _Left, Guitar_chord** _Right)
    {
        // Swapping a slot with itself is skipped.
        if ((long)_Left != (long)_Right)
        {
            Guitar_chord* guitar_chord = *_Left;
            *_Left = *_Right;
            *_Right = guitar_chord;
        }
    }

    internal static unsafe void ChordFillN(Guitar_chord** _First, uint _Count, Guitar_chord** _Val, _Range_checked_iterator_tag rangeCheck)
    {
        // Writes *_Val into _Count consecutive slots; a count of 0 writes nothing.
        while (0u < _Count)
        {
            _Count -= 1u;
            *_First = *_Val;
            _First += 1L;
        }
    }

    internal static unsafe void RootShapeBlockFillN(std.RootShape** _First, uint _Count, std.RootShape** _Val, _Range_checked_iterator_tag rangeCheck)
    {
        while (0u < _Count)
        {
            _Count -= 1u;
            *_First = *_Val;
            _First += 1L;
        }
    }

    internal static unsafe Guitar_chord** ChordCopy(Guitar_chord** _First, Guitar_chord** _Last, Guitar_chord** _Dest, CopyBackwardCategoryTag* valueType, _Scalar_ptr_iterator_tag ptrCategory, _Range_checked_iterator_tag rangeCheck)
    {
        // A negative distance, with _Last before _First, fails the checked conversion to uint with
        // an OverflowException.
        uint num = checked((uint)((int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*))));
        // The end of the copied range is computed first, so it is returned even when nothing is
        // moved. Example: 3 chords with 8-byte pointers move 24 bytes and return _Dest + 3.
        Guitar_chord** result = _Dest + num;
        if (num > 0u)
        {
            // memmove_s allows source and destination to overlap; the same byte count serves as
            // destination size and as amount to move.
            memmove_s(_Dest, num * (uint)sizeof(Guitar_chord*), _First, num * (uint)sizeof(Guitar_chord*));
        }
        return result;
    }

    internal static unsafe random_access_iterator_tag* NotePtrIteratorRandom(random_access_iterator_tag* tag, NotePtr** first, NotePtr** last)
    {
        random_access_iterator_tag* result = tag;
        return result;
    }

    internal static unsafe _Nonscalar_ptr_iterator_tag NotePtrPtrCategory(NotePtr** first, NotePtr** last)
    {
        // Returns the default tag value whatever the arguments.
        _Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal static unsafe void ChordHeap_PopToEndByPlayability(Guitar_chord** _First, Guitar_chord** _Last, Less_by_pl_score _Pred, Guitar_chord** valueType)
    {
        // The last element is read into the argument before PopTo runs, since PopTo writes the
        // root into that same slot. Example: in a 5-element heap the root goes to slot 4, and the
        // old slot-4 chord is sifted in from position 0 over the first 4 slots.
        ChordHeap_PopToByPlayability(_First, _Last - 1, _Last - 1, *(_Last - 1), _Pred, ChordDistanceType(_First));
    }

    internal static unsafe void ChordHeap_PopToEndByMusicalScore(Guitar_chord** _First, Guitar_chord** _Last, Less_by_mus_score _Pred, Guitar_chord** valueType)
    {
        ChordHeap_PopToByMusicalScore(_First, _Last - 1, _Last - 1, *(_Last - 1), _Pred, ChordDistanceType(_First));
    }

    internal static unsafe void ChordHeap_PopToEndByFret(Guitar_chord** _First, Guitar_chord** _Last, Less_by_fret _Pred, Guitar_chord** valueType)
    {
        ChordHeap_PopToByFret(_First, _Last - 1, _Last - 1, *(_Last - 1), _Pred, ChordDistanceType(_First));
    }

    internal static unsafe NotePtr* NotePtrCopyBackward(NotePtr* _First, NotePtr* _Last, NotePtr* _Dest, forward_iterator_tag iteratorCategory, _Nonscalar_ptr_iterator_tag ptrCategory, _Range_checked_iterator_tag rangeCheck)
    {
        // Copies from the end toward the start, so when the destination overlaps the source on its
        // right each element is read before it is overwritten. Returns the new start of the
        // destination: copying 3 items returns _Dest - 3.
        while ((long)_First != (long)_Last)
        {
            _Dest = _Dest - 1;
            _Last = _Last - 1;
            NotePtr_Assign(_Dest, _Last);
        }
        NotePtr* result = _Dest;
        return result;
    }

    /// <summary>
    /// The root is stored at _Dest first because Adjust then works from position 0 with _Val over
    /// the _Last - _First elements.
    /// </summary>
    internal static unsafe void ChordHeap_PopToByPlayability(Guitar_chord** _First, Guitar_chord** _Last, Guitar_chord** _Dest, Guitar_chord* _Val, Less_by_pl_score _Pred, int* distanceType)
    {
        *_Dest = *_First;
        ChordHeap_AdjustByPlayability(_First, 0, (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)), _Val, _Pred);
    }

    internal static unsafe void ChordHeap_PopToByMusicalScore(Guitar_chord** _First, Guitar_chord** _Last, Guitar_chord** _Dest, Guitar_chord* _Val, Less_by_mus_score _Pred, int* distanceType)
    {
        *_Dest = *_First;
        ChordHeap_AdjustByMusicalScore(_First, 0, (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)), _Val, _Pred);
    }

    internal static unsafe void ChordHeap_PopToByFret(Guitar_chord** _First, Guitar_chord** _Last, Guitar_chord** _Dest, Guitar_chord* _Val, Less_by_fret _Pred, int* distanceType)
    {
        *_Dest = *_First;
        ChordHeap_AdjustByFret(_First, 0, (int)(checked(unchecked((long)_Last) - unchecked((long)_First)) / sizeof(Guitar_chord*)), _Val, _Pred);
    }
}
