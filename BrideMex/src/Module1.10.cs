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

    // The orders by code, as at boh's +68: 0 musical (bgv), 1 ease of play (bgu), 2 fret (bgw).
    internal static unsafe ChordLess Chord_order_less(int order)
    {
        ChordLess result = order == 0 ? &bgv : order == 1 ? &bgu : &bgw;
        return result;
    }

    // Median of nine (of three up to 40 elements) for the ease-of-play order, as bxs.
    internal static unsafe void bxr(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_pl_score _Pred)
    {
        long count = _Last - _First;
        if (40 >= count) {
            ChordMedian(_First, _Mid, _Last, &bgu);
            return;
        }
        long step = (count + 1) / 8;
        ChordMedian(_First, _First + step, _First + 2 * step, &bgu);
        ChordMedian(_Mid - step, _Mid, _Mid + step, &bgu);
        ChordMedian(_Last - 2 * step, _Last - step, _Last, &bgu);
        ChordMedian(_First + step, _Mid, _Last - step, &bgu);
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
                bxt(first, last, default, null, null);
                bxu(first, last, default);
            }
            else if (order == 1) {
                bxp(first, last, default, null, null);
                bxq(first, last, default);
            }
            else {
                bxx(first, last, default, null, null);
                bxy(first, last, default);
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
            bxs(first, mid, last - 1, default);
        }
        else if (order == 1) {
            bxr(first, mid, last - 1, default);
        }
        else {
            bxw(first, mid, last - 1, default);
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
                byo(plast++, gfirst);
            }
            for (; first < glast; glast--) {
                if (less(glast[-1], *pfirst)) {
                    continue;
                }
                if (less(*pfirst, glast[-1])) {
                    break;
                }
                byo(--pfirst, glast - 1);
            }
            if (glast == first && gfirst == last) {
                return;
            }
            if (glast == first) {
                // No room below: rotate the equal run one slot up.
                if (plast != gfirst) {
                    byo(pfirst, plast);
                }
                plast++;
                byo(pfirst++, gfirst++);
            }
            else if (gfirst == last) {
                // No room above: rotate the equal run one slot down.
                if (--glast != --pfirst) {
                    byo(glast, pfirst);
                }
                byo(pfirst, --plast);
            }
            else {
                byo(gfirst++, --glast);
            }
        }
    }

    // std::_Insertion_sort: a new least element shifts the sorted prefix up by one with byy.
    internal static unsafe void ChordInsertionSort(Guitar_chord** first, Guitar_chord** last, ChordLess less)
    {
        for (Guitar_chord** next = first + 1; next < last; next++) {
            Guitar_chord* val = *next;
            if (less(val, *first)) {
                byy(first, next, first + 1, null, default, default);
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
