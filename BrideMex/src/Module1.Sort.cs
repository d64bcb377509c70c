using BrideMex;
using unsafe ChordLess = delegate*<BrideMex.Guitar_chord*, BrideMex.Guitar_chord*, bool>;

// std::sort of vector<Guitar_chord*> in the three orders.
internal partial class Module1
{
    internal static unsafe void GuitarChord_SortByMusicalScore(Guitar_chord** first, Guitar_chord** last)
    {
        ChordSort(first, last, last - first, 0);
    }

    internal static unsafe void GuitarChord_SortByPlayability(Guitar_chord** first, Guitar_chord** last)
    {
        ChordSort(first, last, last - first, 1);
    }

    internal static unsafe void GuitarChord_SortByFret(Guitar_chord** first, Guitar_chord** last)
    {
        ChordSort(first, last, last - first, 2);
    }

    // The orders by code, as at Guitar_chord_coln_filter_and_sort's +68: 0 musical (Guitar_chord_less_by_mus_score), 1 ease of play (Guitar_chord_less_by_pl_score), 2 fret (Guitar_chord_less_by_fret).
    internal static unsafe ChordLess Chord_order_less(int order)
    {
        ChordLess result = order == 0 ? &Guitar_chord_less_by_mus_score : order == 1 ? &Guitar_chord_less_by_pl_score : &Guitar_chord_less_by_fret;
        return result;
    }

    // Median of nine (of three up to 40 elements) for the ease-of-play order, as ChordMedianOfNine_ByMusicalScore.
    internal static unsafe void ChordMedianOfNine_ByPlayability(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_pl_score _Pred)
    {
        long count = _Last - _First;
        if (40 >= count) {
            ChordMedian(_First, _Mid, _Last, &Guitar_chord_less_by_pl_score);
            return;
        }
        long step = (count + 1) / 8;
        ChordMedian(_First, _First + step, _First + 2 * step, &Guitar_chord_less_by_pl_score);
        ChordMedian(_Mid - step, _Mid, _Mid + step, &Guitar_chord_less_by_pl_score);
        ChordMedian(_Last - 2 * step, _Last - step, _Last, &Guitar_chord_less_by_pl_score);
        ChordMedian(_First + step, _Mid, _Last - step, &Guitar_chord_less_by_pl_score);
    }

    // std::_Sort: quicksort while more than 32 elements remain and the budget of about
    // 1.5 log2(n) splits lasts, then heap sort; small ranges end in an insertion sort.
    internal static unsafe void ChordSort(Guitar_chord** first, Guitar_chord** last, long ideal, int order)
    {
        long count;
        while (32 < (count = last - first) && 0 < ideal) {
            ChordPartition(first, last, order, out Guitar_chord** pfirst, out Guitar_chord** plast);
            ideal /= 2;
            ideal += ideal / 2;
            if (pfirst - first < last - plast) {
                ChordSort(first, pfirst, ideal, order);
                first = plast;
            }
            else {
                ChordSort(plast, last, ideal, order);
                last = pfirst;
            }
        }
        if (32 < count) {
            if (order == 0) {
                ChordHeap_MakeByMusicalScore(first, last, default, null, null);
                ChordHeap_SortByMusicalScore(first, last, default);
            }
            else if (order == 1) {
                ChordHeap_MakeByPlayability(first, last, default, null, null);
                ChordHeap_SortByPlayability(first, last, default);
            }
            else {
                ChordHeap_MakeByFret(first, last, default, null, null);
                ChordHeap_SortByFret(first, last, default);
            }
        }
        else if (1 < count) {
            ChordInsertionSort(first, last, Chord_order_less(order));
        }
    }

    // std::_Unguarded_partition around the median at the middle: on return [pfirst, plast)
    // holds the elements equal to the pivot, the less ones before, the greater ones after.
    internal static unsafe void ChordPartition(Guitar_chord** first, Guitar_chord** last, int order, out Guitar_chord** pfirst, out Guitar_chord** plast)
    {
        ChordLess less = Chord_order_less(order);
        Guitar_chord** mid = first + (last - first) / 2;
        if (order == 0) {
            ChordMedianOfNine_ByMusicalScore(first, mid, last - 1, default);
        }
        else if (order == 1) {
            ChordMedianOfNine_ByPlayability(first, mid, last - 1, default);
        }
        else {
            ChordMedianOfNine_ByFret(first, mid, last - 1, default);
        }
        pfirst = mid;
        plast = mid + 1;
        while (first < pfirst && !less(pfirst[-1], *pfirst) && !less(*pfirst, pfirst[-1])) {
            pfirst--;
        }
        while (plast < last && !less(*plast, *pfirst) && !less(*pfirst, *plast)) {
            plast++;
        }
        Guitar_chord** gfirst = plast;
        Guitar_chord** glast = pfirst;
        for (;;) {
            for (; gfirst < last; gfirst++) {
                if (less(*pfirst, *gfirst)) {
                    continue;
                }
                if (less(*gfirst, *pfirst)) {
                    break;
                }
                ChordSwap(plast++, gfirst);
            }
            for (; first < glast; glast--) {
                if (less(glast[-1], *pfirst)) {
                    continue;
                }
                if (less(*pfirst, glast[-1])) {
                    break;
                }
                ChordSwap(--pfirst, glast - 1);
            }
            if (glast == first && gfirst == last) {
                return;
            }
            if (glast == first) {
                // No room below: rotate the equal run one slot up.
                if (plast != gfirst) {
                    ChordSwap(pfirst, plast);
                }
                plast++;
                ChordSwap(pfirst++, gfirst++);
            }
            else if (gfirst == last) {
                // No room above: rotate the equal run one slot down.
                if (--glast != --pfirst) {
                    ChordSwap(glast, pfirst);
                }
                ChordSwap(pfirst, --plast);
            }
            else {
                ChordSwap(gfirst++, --glast);
            }
        }
    }

    // std::_Insertion_sort: a new least element shifts the sorted prefix up by one with ChordCopy.
    internal static unsafe void ChordInsertionSort(Guitar_chord** first, Guitar_chord** last, ChordLess less)
    {
        for (Guitar_chord** next = first + 1; next < last; next++) {
            Guitar_chord* val = *next;
            if (less(val, *first)) {
                ChordCopy(first, next, first + 1, null, default, default);
                *first = val;
            }
            else {
                Guitar_chord** hole = next;
                for (; less(val, hole[-1]); hole--) {
                    *hole = hole[-1];
                }
                *hole = val;
            }
        }
    }
}
