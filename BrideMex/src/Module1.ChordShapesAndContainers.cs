internal partial class Module1 {
    /// <summary>
    /// Reads the symbol string pointer stored at byte offset 8 of the shape note. The field is read
    /// as a 32-bit int, so this layout assumes 32-bit addresses.
    /// </summary>
    internal static unsafe char* Chord_shape_note_get_sym_str(BrideMex.Chord_shape_note* a)
    {
        char* sym = (char*)*(int*)((byte*)a + 8);
        return sym;
    }

    /// <summary>
    /// The chord note's first field holds the pointer to its shape note, read as a 32-bit value.
    /// </summary>
    internal static unsafe BrideMex.Chord_shape_note* Chord_note_get_value(BrideMex.Chord_note* a)
    {
        BrideMex.Chord_shape_note* value = (BrideMex.Chord_shape_note*)*(int*)a;
        return value;
    }

    internal static unsafe float Chord_shape_calculate_od(BrideMex.Chord_shape* a, BrideMex.Chord_note** arg_notes, int arg_num_notes)
    {
        float result = 0.0f;
        return result;
    }

    internal static unsafe bool Chord_shape_set_note(BrideMex.Chord_shape* a, int degree)
    {
        bool result = false;
        return result;
    }

    /// <summary>
    /// Byte 84 flags that a root pitch is set and offset 88 holds the pitch. Nothing here clears
    /// the flag again.
    /// </summary>
    internal static unsafe void Chord_shape_set_root_note(BrideMex.Chord_shape* a, int pitch)
    {
        *((byte*)a + 84) = 1;
        *(int*)((byte*)a + 88) = pitch;
    }

    /// <summary>
    /// Returns the character buffer of the wide string embedded at offset 4 of the shape.
    /// </summary>
    internal static unsafe char* Chord_shape_get_shape_str(BrideMex.Chord_shape* a)
    {
        char* shapeStr = WideStringCStr((std.wstring*)((byte*)a + 4));
        return shapeStr;
    }

    /// <summary>
    /// Maps a degree to a note slot; init prepares 8 slots. Odd degrees take degree/2: 1→0, 3→1,
    /// 5→2, 7→3, 9→4, 11→5, 13→6, 15→7. Even degrees take (degree+7)/2: 2→4, 4→5, 6→6, which share
    /// a slot with 9, 11 and 13, the degree seven above. Degree 17 and up gives 8 or more, which
    /// set_note_if_available rejects.
    /// </summary>
    internal static unsafe int Tetra_chord_shape_get_notes_idx_by_degree(BrideMex.Tetra_chord_shape* a, int degree)
    {
        int idx;
        if (degree % 2 != 0) {
            idx = degree / 2;
        }
        else {
            idx = (degree + 7) / 2;
        }
        return idx;
    }

    /// <summary>
    /// Hands back the address of the ordered slot-pointer list at offset 228, stored through pnotes
    /// as a 32-bit int. The entry count comes from offset 260, and entries appear in the order
    /// set_note added them.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_get_notes(BrideMex.Tetra_chord_shape* a, BrideMex.Chord_shape_note*** pnotes, int* pcount)
    {
        *(int*)pnotes = (int)((byte*)a + 228);
        *pcount = *(int*)((byte*)a + 260);
    }

    /// <summary>
    /// Tetra layout used throughout: 12-byte note slots from offset 92, a 4-byte presence flag per
    /// slot from 188, a 1-byte optional flag per slot from 220, a list of slot pointers from 228,
    /// and that list's count at 260.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_set_note(BrideMex.Tetra_chord_shape* a, int degree, int alteration, bool optional)
    {
        int idx = Tetra_chord_shape_get_notes_idx_by_degree(a, degree);
        // Marks the slot present and appends its address to the ordered list. Degrees that share a
        // slot, such as 2 and 9, append the same slot twice and raise the count by two.
        int* orderCount = (int*)((byte*)a + 260);
        *(int*)((byte*)a + 188 + idx * 4) = 1;
        *(int*)((byte*)a + 228 + *orderCount * 4) = (int)((byte*)a + 92 + idx * 12);
        *orderCount = *orderCount + 1;
        // The slot's degree, alteration and optional values are filled only after the slot has
        // been registered in the list.
        Tetra_chord_shape_fill_note_slot(a, degree, alteration, optional);
    }

    /// <summary>
    /// Init sets every optional byte to 1, so a slot that was never filled reports true here.
    /// </summary>
    internal static unsafe bool Tetra_chord_shape_get_note_optional(BrideMex.Tetra_chord_shape* a, int degree)
    {
        bool optional = *((byte*)a + 220 + Tetra_chord_shape_get_notes_idx_by_degree(a, degree)) != 0;
        return optional;
    }

    /// <summary>
    /// A tetra shape begins with a Chord_shape, so destruction goes to the base through a plain
    /// pointer cast.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_destroy(BrideMex.Tetra_chord_shape* a)
    {
        Chord_shape_destroy((BrideMex.Chord_shape*)a);
    }

    /// <summary>
    /// '!' and U+266D (9837, the flat sign) count as flat marks in every mode. 'b' counts only when
    /// gen_str is false, so generic strings keep it as a letter.
    /// </summary>
    internal static bool Chord_shape_is_pitch_shift_symbol(char ch, bool gen_str)
    {
        bool result;
        if (ch == '!' || (ch == 'b' && !gen_str) || ch == 9837) {
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Accepts both ASCII '#' and U+266F; the test above is the matching check for downward shifts.
    /// </summary>
    internal static bool Chord_shape_is_pitch_shift_up_symbol(char ch)
    {
        switch (ch) {
            case '#':
            case '♯':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Rewrites the formula in place, turning each single flat mark into U+266D (9837) and each
    /// single sharp mark into U+266F (9839). With gen_str false, "b3#5" becomes "♭3♯5". dst starts
    /// at str and advances with it, so characters that are not shift marks stay where they were.
    /// </summary>
    internal static unsafe void Chord_shape_preprocess_formula_str(char* str, bool gen_str)
    {
        char* dst = str;
        bool prev_was_pitch = false;
        while (*str != 0) {
            if (Chord_shape_is_pitch_shift_symbol(*str, gen_str)) {
                if (Chord_shape_is_pitch_shift_symbol(*(str + 1), gen_str) && prev_was_pitch) {
                    *(short*)dst = unchecked((short)53547);
                    str++;
                }
                else {
                    *(short*)dst = 9837;
                }
            }
            else if (Chord_shape_is_pitch_shift_up_symbol(*str)) {
                if (Chord_shape_is_pitch_shift_up_symbol(*(str + 1)) && prev_was_pitch) {
                    *(short*)dst = unchecked((short)53546);
                    str++;
                }
                else {
                    *(short*)dst = 9839;
                }
            }
            // Both pointers move on every pass. After a two-character pair is consumed, str is one
            // ahead of dst, which is why the terminator is written at dst.
            str++;
            dst++;
        }
        *(short*)dst = 0;
    }

    /// <summary>
    /// Builds a wide display copy of the narrow formula: '#' becomes ♯, '!' becomes ♭, and 'b'
    /// becomes ♭ unless is_generic; every other character is copied unchanged. "b7#9" gives "♭7♯9"
    /// when not generic and "b7♯9" when generic.
    /// </summary>
    internal static unsafe void Chord_shape_generate_orig_formula_str(std.wstring* @var, std.@string* val, bool is_generic)
    {
        // Clearing first makes the result replace, rather than extend, whatever the target held
        // before.
        WideStringClear(@var);
        for (int i = 0; (uint)i < StringLength(val); i++)
        {
            char ch = (char)(*StringAt(val, (uint)i));
            if (ch == '#') {
                ch = '♯';
            }
            else if (ch == '!' || (!is_generic && ch == 'b')) {
                ch = '♭';
            }
            WideStringAppend(@var, ch);
        }
    }

    /// <summary>
    /// Marks all 8 slots absent and optional and empties the ordered list. It must run before
    /// set_note, which appends at the count stored at offset 260.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_init(BrideMex.Tetra_chord_shape* a)
    {
        for (int i = 0; i < 8; i++) {
            *(int*)((byte*)a + 188 + i * 4) = 0;
            *((byte*)a + 220 + i) = 1;
        }
        *(int*)((byte*)a + 260) = 0;
    }

    /// <summary>
    /// Scans one note token from *idx and leaves *idx just past it. The order is: spaces, an
    /// optional '(', any '#' (+1 each), any '!' or 'b' (-1 each), decimal digits, then an optional
    /// ')'. "(#11)" gives optional true, alteration 1 and degree 11; "bb7" gives -2 and 7.
    /// </summary>
    internal static unsafe void Tetra_chord_shape_parse_note_part(BrideMex.Tetra_chord_shape* a, std.@string* formula_str, int* idx, int* degree, int* alteration, bool* optional)
    {
        *alteration = 0;
        *degree = 0;
        *optional = false;
        // Every loop rechecks the length, so reaching the end of the string stops the scan without
        // reading past it.
        while ((uint)(*idx) < StringLength(formula_str) && isspace(*StringAt(formula_str, (uint)(*idx))) != 0) {
            (*idx)++;
        }
        if ((uint)(*idx) < StringLength(formula_str) && *StringAt(formula_str, (uint)(*idx)) == '(') {
            *optional = true;
            (*idx)++;
        }
        // Sharps are read before flats. "#b5" nets alteration 0, but "b#5" stops at '#' with
        // alteration -1 and degree 0.
        while ((uint)(*idx) < StringLength(formula_str) && *StringAt(formula_str, (uint)(*idx)) == '#') {
            (*alteration)++;
            (*idx)++;
        }
        while ((uint)(*idx) < StringLength(formula_str) && (*StringAt(formula_str, (uint)(*idx)) == '!' || *StringAt(formula_str, (uint)(*idx)) == 'b')) {
            (*alteration)--;
            (*idx)++;
        }
        // With no digits the degree stays 0, which the index mapping sends to slot 3, the 7th's
        // slot.
        while ((uint)(*idx) < StringLength(formula_str) && isdigit(*StringAt(formula_str, (uint)(*idx))) != 0) {
            *degree = 10 * *degree + (*StringAt(formula_str, (uint)(*idx)) - '0');
            (*idx)++;
        }
        // A ')' is consumed even when no '(' opened the token.
        if ((uint)(*idx) < StringLength(formula_str) && *StringAt(formula_str, (uint)(*idx)) == ')') {
            (*idx)++;
        }
    }

    /// <summary>
    /// Only updates a note that set_note already added. It refuses an index of 8 or more, a slot
    /// whose presence flag is 0, any even degree, and degree 1. After set_note for degree 9, degree
    /// 9 maps to slot 4 and is accepted, while degree 2, also slot 4, is refused for being even.
    /// </summary>
    internal static unsafe bool Tetra_chord_shape_set_note_if_available(BrideMex.Tetra_chord_shape* a, int degree, int alteration, bool optional)
    {
        int notes_idx = Tetra_chord_shape_get_notes_idx_by_degree(a, degree);
        bool result;
        if (notes_idx >= 8 || *(int*)((byte*)a + 188 + notes_idx * 4) == 0 || degree % 2 == 0 || degree == 1) {
            result = false;
        }
        else {
            *(bool*)((byte*)a + 220 + notes_idx) = optional;
            // The alteration is changed in the existing slot in place; the ordered list and its
            // count are left as they were.
            Chord_shape_note_set_alteration((BrideMex.Chord_shape_note*)((byte*)a + 92 + notes_idx * 12), alteration);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Parses a pitch letter with optional accidental and octave. A–G map to 21, 23, 12, 14, 16,
    /// 17, 19; a following U+266F adds 1 and U+266D subtracts 1. Without octave ids the value is
    /// taken mod 12, so "A" gives 9 and "C♭" gives 11. With them, a digit 1–9 adds (octave-1)*12:
    /// "C♯4" gives 13+36=49 and "A1" gives 21. *pitch_descr_len counts every consumed character,
    /// including leading spaces.
    /// </summary>
    internal static unsafe bool Chord_shape_parse_note(int* res, char* descr, bool use_octave_id, int* pitch_descr_len, bool one_pitch_str)
    {
        *pitch_descr_len = 0;
        // Only the space character is skipped here, not tabs or other whitespace.
        while (*descr == 32) {
            descr++;
            (*pitch_descr_len)++;
        }
        if (*descr == 0) {
            return false;
        }
        // Only uppercase A–G are recognised; lowercase letters and anything else return false.
        int letter = *descr - 65;
        switch (letter) {
            case 0: *res = 21; break;
            case 1: *res = 23; break;
            case 2: *res = 12; break;
            case 3: *res = 14; break;
            case 4: *res = 16; break;
            case 5: *res = 17; break;
            case 6: *res = 19; break;
            default: return false;
        }
        (*pitch_descr_len)++;
        descr++;
        if (*descr == 9839) {
            (*res)++;
            (*pitch_descr_len)++;
            descr++;
        }
        else if (*descr == 9837) {
            (*res)--;
            (*pitch_descr_len)++;
            descr++;
        }
        if (!use_octave_id) {
            *res = *res % 12;
            return true;
        }
        // With one_pitch_str set, the octave digit must be the last character, so "C4x" fails. A
        // failure after the letter leaves partial values already written in *res and
        // *pitch_descr_len.
        if (*descr == 0 || *descr < 49 || *descr > 57 || (one_pitch_str && *(descr + 1) != 0)) {
            return false;
        }
        int octave = *descr - 48;
        *res = *res + (octave - 1) * 12;
        (*pitch_descr_len)++;
        descr++;
        return true;
    }

    /// <summary>
    /// Matches exactly the four marks Chord_shapes_parse_pitch_shift accepts: U+266F or '+' for up,
    /// U+266D or '-' for down.
    /// </summary>
    internal static unsafe bool Chord_shape_is_pitch_shift_char(char* modifier)
    {
        bool result;
        if (*modifier == 9839 || *modifier == 43 || *modifier == 9837 || *modifier == 45) {
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Reads a shift mark and then one or two digits, returning the position after them, or null.
    /// "+11x" gives alteration 1 and degree 11 and points at 'x'; "+135" takes only 13 and points
    /// at '5'. *alteration is written before the digit check, so a null return can still leave it
    /// changed.
    /// </summary>
    internal static unsafe char* Chord_shapes_parse_pitch_shift(char* modifier, int* degree, int* alteration)
    {
        if (*modifier == 9839 || *modifier == 43) {
            *alteration = 1;
        }
        else if (*modifier == 9837 || *modifier == 45) {
            *alteration = -1;
        }
        else {
            return null;
        }
        modifier++;
        if (iswdigit(*modifier) == 0) {
            return null;
        }
        *degree = *modifier - 48;
        modifier++;
        if (iswdigit(*modifier) != 0) {
            *degree = 10 * *degree + (*modifier - 48);
            modifier++;
        }
        return modifier;
    }

    /// <summary>
    /// Prefix match of sym against descr. On success *modifier becomes the first character after
    /// the symbol; on failure it is left untouched. An empty sym always matches, with *modifier
    /// equal to descr.
    /// </summary>
    internal static unsafe bool Chord_shape_parse_symbol(BrideMex.Chord_shape* a, char* descr, char* sym, char** modifier)
    {
        while (*sym != 0 && *descr == *sym) {
            descr++;
            sym++;
        }
        bool result;
        if (*sym == 0) {
            *modifier = descr;
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Tries every symbol in the wide-string list at offset 60 and keeps the match that ends
    /// furthest along descr, that is, the longest. With symbols "m" and "maj" on "maj7", the result
    /// points at '7'. Because the comparison is strict, a tie keeps the earlier symbol.
    /// </summary>
    internal static unsafe bool Chord_shape_find_symbol_in_map(BrideMex.Chord_shape* a, char* descr, char** modifier)
    {
        char* best = null;
        for (int i = 0; (uint)i < WStringVector_Size((std.WStringVector*)((byte*)a + 60)); i++)
        {
            // best starts null, so the first successful match always replaces it.
            if (Chord_shape_parse_symbol(a, descr, WideStringCStr(WStringVector_At((std.WStringVector*)((byte*)a + 60), (uint)i)), modifier) && !(*modifier <= best)) {
                best = *modifier;
            }
        }
        bool result;
        // After the loop *modifier holds the last successful match rather than the longest, so it
        // is overwritten with best.
        if (best == null) {
            result = false;
        }
        else {
            *modifier = best;
            result = true;
        }
        return result;
    }

    internal static unsafe void IntSetHolder_Destruct(std.ih* a)
    {
        azg((std.ie*)a);
    }

    internal static unsafe void Chord_shape_mgr_delete_shapes(BrideMex.Chord_shape_mgr* a)
    {
        ShapePtrVector_Tidy((std.ShapePtrVector*)a);
    }

    /// <summary>
    /// Vector layout: allocator at offset 8, and first, last and end element pointers at 12, 16 and
    /// 20. Each wstring takes 28 bytes, so element i sits at first + i*28.
    /// </summary>
    internal static unsafe std.wstring* WStringVector_At(std.WStringVector* a, uint _Pos)
    {
        if (_Pos >= WStringVector_Size(a)) {
            _invalid_parameter_noinfo();
        }
        std.wstring* item = (std.wstring*)(*(int*)((byte*)a + 12) + (int)(_Pos * 28u));
        return item;
    }

    /// <summary>
    /// Same vector layout as the wstring version, with 8-byte ShapePtr elements.
    /// </summary>
    internal static unsafe BrideMex.ShapePtr* ShapePtrVector_At(std.ShapePtrVector* a, uint _Pos)
    {
        if (_Pos >= ShapePtrVector_Size(a)) {
            _invalid_parameter_noinfo();
        }
        BrideMex.ShapePtr* item = (BrideMex.ShapePtr*)(*(int*)((byte*)a + 12) + (int)(_Pos * 8u));
        return item;
    }

    /// <summary>
    /// A ShapePtr is two 32-bit fields: the shape pointer and a pointer to a heap reference count
    /// that starts at 1. If the 4-byte allocation yields null, the count field is null while the
    /// shape pointer is still stored.
    /// </summary>
    internal static unsafe BrideMex.ShapePtr* ShapePtr_Construct(BrideMex.ShapePtr* a, BrideMex.Chord_shape* new_val)
    {
        *(int*)a = (int)new_val;
        int* allocated = (int*)@new(4u);
        int* counter;
        if (allocated != null) {
            *allocated = 1;
            counter = allocated;
        }
        else {
            counter = null;
        }
        *(int*)((byte*)a + 4) = (int)counter;
        return a;
    }

    /// <summary>
    /// The set keeps its element count at offset 28.
    /// </summary>
    internal static unsafe uint IntSet_Size(std.ie* a)
    {
        uint size = (uint)(*(int*)((byte*)a + 28));
        return size;
    }

    /// <summary>
    /// Destruction passes the same pointer down through each base layer in turn.
    /// </summary>
    internal static unsafe void VectorBase_Destruct(std.VectorValueBase* a)
    {
        VectorAuxBase_Destruct((std.VectorAuxBase*)a);
    }

    internal static unsafe void IntSetBase_Destruct(std.iw* a)
    {
        baf((std.jh*)a);
    }

    internal static unsafe void TreeHolder_Destruct(std.ja* a)
    {
        TreeBase_Destruct((std.jb*)a);
    }

    internal static unsafe void TreeBase_Destruct(std.jb* a)
    {
        TreeNodes_Destruct((std.jc*)a);
    }

    internal static unsafe void TreeNodes_Destruct(std.jc* a)
    {
        TreeValue_Destruct((std.jd*)a);
    }

    internal static unsafe void TreeValue_Destruct(std.jd* a)
    {
        asq((std.ff*)a);
    }

    /// <summary>
    /// Capacity is (end - first) / 28, or 0 when no buffer exists; 84 reserved bytes give 3.
    /// </summary>
    internal static unsafe uint WStringVector_Capacity(std.WStringVector* a)
    {
        int capacity;
        if (*(int*)((byte*)a + 12) == 0) {
            capacity = 0;
        }
        else {
            capacity = (*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)) / 28;
        }
        return (uint)capacity;
    }

    internal static unsafe std.WStringVectorConstIterator* WStringVector_Begin(std.WStringVector* a, std.WStringVectorConstIterator* b)
    {
        // Begin wraps the first-element pointer at offset 12; the End overloads wrap the last
        // pointer at offset 16.
        WStringVectorConstIterator_Construct(b, (std.wstring*)*(int*)((byte*)a + 12), (std._Container_base_aux*)a);
        return b;
    }

    internal static unsafe std.WStringVectorIterator* WStringVector_End(std.WStringVector* a, std.WStringVectorIterator* b)
    {
        WStringVectorIterator_Construct(b, (std.wstring*)*(int*)((byte*)a + 16), (std._Container_base_aux*)a);
        return b;
    }

    internal static unsafe std.WStringVectorConstIterator* WStringVector_End(std.WStringVector* a, std.WStringVectorConstIterator* b)
    {
        WStringVectorConstIterator_Construct(b, (std.wstring*)*(int*)((byte*)a + 16), (std._Container_base_aux*)a);
        return b;
    }

    /// <summary>
    /// All three pointers are reset first, so a zero request leaves an empty vector; false is
    /// returned only for zero capacity. A capacity of 3 sets end to first + 84 bytes.
    /// </summary>
    internal static unsafe bool WStringVector_Buy(std.WStringVector* a, uint _Capacity)
    {
        int* first = (int*)((byte*)a + 12);
        int* last = (int*)((byte*)a + 16);
        int* end = (int*)((byte*)a + 20);
        *first = 0;
        *last = 0;
        *end = 0;
        if (_Capacity == 0u) {
            return false;
        }
        // When the request exceeds MaxSize, Vector_Xlen is called instead of allocating, and the pointers
        // stay null.
        if (WStringVector_MaxSize(a) < _Capacity) {
            Vector_Xlen();
        }
        else {
            *first = (int)WStringAllocator_Allocate((std.WStringAllocator*)((byte*)a + 8), _Capacity);
            *last = *first;
            *end = *first + (int)_Capacity * 28;
        }
        return true;
    }

    /// <summary>
    /// Destroys the live elements [first, last) before freeing the buffer, passing the capacity
    /// (end - first)/28. Because the pointers are nulled afterwards, a second call finds first == 0
    /// and only resets them.
    /// </summary>
    internal static unsafe void WStringVector_Tidy(std.WStringVector* a)
    {
        int* first = (int*)((byte*)a + 12);
        int* last = (int*)((byte*)a + 16);
        int* end = (int*)((byte*)a + 20);
        if (*first != 0) {
            WStringVector_Destroy(a, (std.wstring*)*first, (std.wstring*)*last);
            WStringAllocator_Deallocate((std.WStringAllocator*)((byte*)a + 8), (std.wstring*)*first, (uint)((*end - *first) / 28));
        }
        *first = 0;
        *last = 0;
        *end = 0;
    }

    /// <summary>
    /// Copy-constructs _Count copies of _Val into raw storage and returns the address just past
    /// them; 3 copies from p return p + 84 bytes.
    /// </summary>
    internal static unsafe std.wstring* WStringVector_FillN(std.WStringVector* a, std.wstring* _Ptr, uint _Count, std.wstring* _Val)
    {
        WString_UninitFillN(_Ptr, _Count, _Val, (std.WStringAllocator*)((byte*)a + 8));
        std.wstring* next = (std.wstring*)((byte*)_Ptr + (int)(_Count * 28u));
        return next;
    }

    internal static unsafe std.WStringAllocator* WStringAllocator_Identity(std.WStringAllocator* a)
    {
        return a;
    }

    /// <summary>
    /// Same as the wstring version, but the 8-byte element size becomes a shift by 3: 24 reserved
    /// bytes give 3.
    /// </summary>
    internal static unsafe uint ShapePtrVector_Capacity(std.ShapePtrVector* a)
    {
        int capacity;
        if (*(int*)((byte*)a + 12) == 0) {
            capacity = 0;
        }
        else {
            capacity = (*(int*)((byte*)a + 20) - *(int*)((byte*)a + 12)) >> 3;
        }
        return (uint)capacity;
    }

    internal static unsafe std.ShapePtrVectorIterator* ShapePtrVector_End(std.ShapePtrVector* a, std.ShapePtrVectorIterator* b)
    {
        ShapePtrVectorIterator_Construct(b, (BrideMex.ShapePtr*)*(int*)((byte*)a + 16), (std._Container_base_aux*)a);
        return b;
    }

    /// <summary>
    /// Mirrors WStringVector_Buy with 8-byte elements, so capacity 3 sets end to first + 24.
    /// </summary>
    internal static unsafe bool ShapePtrVector_Buy(std.ShapePtrVector* a, uint _Capacity)
    {
        int* first = (int*)((byte*)a + 12);
        int* last = (int*)((byte*)a + 16);
        int* end = (int*)((byte*)a + 20);
        *first = 0;
        *last = 0;
        *end = 0;
        if (_Capacity == 0u) {
            return false;
        }
        if (ShapePtrVector_MaxSize(a) < _Capacity) {
            Vector_Xlen();
        }
        else {
            *first = (int)ShapePtrAllocator_Allocate((std.ShapePtrAllocator*)((byte*)a + 8), _Capacity);
            *last = *first;
            *end = *first + (int)_Capacity * 8;
        }
        return true;
    }

    /// <summary>
    /// Mirrors WStringVector_Tidy; the capacity passed to the deallocator is (end - first) &gt;&gt;
    /// 3.
    /// </summary>
    internal static unsafe void ShapePtrVector_Tidy(std.ShapePtrVector* a)
    {
        int* first = (int*)((byte*)a + 12);
        int* last = (int*)((byte*)a + 16);
        int* end = (int*)((byte*)a + 20);
        if (*first != 0) {
            ShapePtrVector_Destroy(a, (BrideMex.ShapePtr*)*first, (BrideMex.ShapePtr*)*last);
            ShapePtrAllocator_Deallocate((std.ShapePtrAllocator*)((byte*)a + 8), (BrideMex.ShapePtr*)*first, (uint)((*end - *first) >> 3));
        }
        *first = 0;
        *last = 0;
        *end = 0;
    }

    internal static unsafe BrideMex.ShapePtr* ShapePtrVector_FillN(std.ShapePtrVector* a, BrideMex.ShapePtr* _Ptr, uint _Count, BrideMex.ShapePtr* _Val)
    {
        ShapePtr_UninitFillN(_Ptr, _Count, _Val, (std.ShapePtrAllocator*)((byte*)a + 8));
        BrideMex.ShapePtr* next = (BrideMex.ShapePtr*)((byte*)_Ptr + (int)(_Count * 8u));
        return next;
    }

    internal static unsafe std.ShapePtrAllocator* ShapePtrAllocator_Identity(std.ShapePtrAllocator* a)
    {
        return a;
    }

    /// <summary>
    /// Returns a without reading b.
    /// </summary>
    internal static unsafe std.ShapePtrAllocator* ShapePtrAllocator_Assign(std.ShapePtrAllocator* a, std.ShapePtrAllocator* b)
    {
        return a;
    }

    internal static unsafe std.ef* TreeAllocator_Identity(std.ef* a)
    {
        return a;
    }

    /// <summary>
    /// Tree node layout: left link at 0, parent at 4, right at 8, the int value at 12, a color byte
    /// at 16 and a nil flag byte at 17.
    /// </summary>
    internal static unsafe sbyte* TreeNode_IsNil(std.jc._Node* _Pnode)
    {
        sbyte* isNil = (sbyte*)((byte*)_Pnode + 17);
        return isNil;
    }

    /// <summary>
    /// In this set the stored int is itself the key, so KeyOf hands back the value pointer
    /// unchanged.
    /// </summary>
    internal static unsafe int* TreeNode_Key(std.jc._Node* _Pnode)
    {
        int* key = IntSet_KeyOf(TreeNode_Value(_Pnode));
        return key;
    }

    internal static unsafe std.jc._Node** TreeNode_Left(std.jc._Node* _Pnode)
    {
        std.jc._Node** left = (std.jc._Node**)_Pnode;
        return left;
    }

    internal static unsafe std.jc._Node** TreeNode_Right(std.jc._Node* _Pnode)
    {
        std.jc._Node** right = (std.jc._Node**)((byte*)_Pnode + 8);
        return right;
    }

    /// <summary>
    /// Begin starts from the head's left link, which the set keeps pointing at its leftmost node.
    /// </summary>
    internal static unsafe std.ie.iterator* IntSet_Begin(std.ie* a, std.ie.iterator* b)
    {
        IntSetIterator_Construct(b, *IntSet_Leftmost(a), a);
        return b;
    }

    /// <summary>
    /// The head node pointer lives at offset 24 of the set, and the head's parent link holds the
    /// root.
    /// </summary>
    internal static unsafe std.jc._Node** IntSet_Root(std.ie* a)
    {
        std.jc._Node** root = TreeNode_Parent(*(std.jc._Node**)((byte*)a + 24));
        return root;
    }

    internal static unsafe int* IntSet_KeyOf(int* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Strict less-than on ints; two equal keys give false in both orders.
    /// </summary>
    internal static unsafe bool IntLess(std.ig* a, int* _Left, int* _Right)
    {
        bool result;
        if (*_Left < *_Right) {
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    internal static unsafe std.ie.iterator* IntSetIterator_Construct(std.ie.iterator* a, std.jc._Node* _Pnode, std.ie* _Plist)
    {
        IntSetConstIterator_Construct((std.ie.const_iterator*)a, _Pnode, _Plist);
        return a;
    }

    internal static unsafe std.ie.iterator* IntSetIterator_Increment(std.ie.iterator* a)
    {
        IntSetConstIterator_Increment((std.ie.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// Both iterators must belong to the same set; equality then compares only the node pointers
    /// stored at offset 4.
    /// </summary>
    internal static unsafe bool IntSetConstIterator_Equals(std.ie.const_iterator* a, std.ie.const_iterator* _Right)
    {
        if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)a) || !IteratorBaseAux_SameContainer((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        bool result;
        if (*(int*)((byte*)a + 4) == *(int*)((byte*)_Right + 4)) {
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    internal static unsafe std.jc._Node* IntSetConstIterator_Node(std.ie.const_iterator* a)
    {
        std.jc._Node* node = *(std.jc._Node**)((byte*)a + 4);
        return node;
    }

    internal static unsafe std.WStringVectorIterator* WStringVector_Begin(std.WStringVector* a, std.WStringVectorIterator* b)
    {
        WStringVectorIterator_Construct(b, (std.wstring*)*(int*)((byte*)a + 12), (std._Container_base_aux*)a);
        return b;
    }

    internal static unsafe uint WStringVector_MaxSize(std.WStringVector* a)
    {
        uint maxSize = WStringAllocator_MaxSize((std.WStringAllocator*)((byte*)a + 8));
        return maxSize;
    }

    internal static unsafe void WStringVector_Destroy(std.WStringVector* a, std.wstring* _First, std.wstring* _Last)
    {
        WString_DestroyRange(_First, _Last, (std.WStringAllocator*)((byte*)a + 8));
    }

    /// <summary>
    /// The count is not used; the whole buffer is freed at once.
    /// </summary>
    internal static unsafe void WStringAllocator_Deallocate(std.WStringAllocator* a, std.wstring* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.wstring* WStringAllocator_Allocate(std.WStringAllocator* a, uint _Count)
    {
        std.wstring* allocated = WString_Allocate(_Count, 0);
        return allocated;
    }

    internal static unsafe std.ShapePtrVectorIterator* ShapePtrVector_Begin(std.ShapePtrVector* a, std.ShapePtrVectorIterator* b)
    {
        ShapePtrVectorIterator_Construct(b, (BrideMex.ShapePtr*)*(int*)((byte*)a + 12), (std._Container_base_aux*)a);
        return b;
    }

    internal static unsafe uint ShapePtrVector_MaxSize(std.ShapePtrVector* a)
    {
        uint maxSize = ShapePtrAllocator_MaxSize((std.ShapePtrAllocator*)((byte*)a + 8));
        return maxSize;
    }

    internal static unsafe void ShapePtrVector_Destroy(std.ShapePtrVector* a, BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last)
    {
        ShapePtr_DestroyRange(_First, _Last, (std.ShapePtrAllocator*)((byte*)a + 8));
    }

    internal static unsafe void ShapePtrAllocator_Deallocate(std.ShapePtrAllocator* a, BrideMex.ShapePtr* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe BrideMex.ShapePtr* ShapePtrAllocator_Allocate(std.ShapePtrAllocator* a, uint _Count)
    {
        BrideMex.ShapePtr* allocated = ShapePtr_Allocate(_Count, 0);
        return allocated;
    }

    internal static unsafe sbyte* TreeNode_Color(std.jc._Node* _Pnode)
    {
        sbyte* color = (sbyte*)((byte*)_Pnode + 16);
        return color;
    }

    internal static unsafe std.jc._Node** TreeNode_Parent(std.jc._Node* _Pnode)
    {
        std.jc._Node** parent = (std.jc._Node**)((byte*)_Pnode + 4);
        return parent;
    }

    internal static unsafe int* TreeNode_Value(std.jc._Node* _Pnode)
    {
        int* value = (int*)((byte*)_Pnode + 12);
        return value;
    }

    /// <summary>
    /// End is the head node itself, not a null pointer.
    /// </summary>
    internal static unsafe std.ie.iterator* IntSet_End(std.ie* a, std.ie.iterator* b)
    {
        IntSetIterator_Construct(b, *(std.jc._Node**)((byte*)a + 24), a);
        return b;
    }

    internal static unsafe uint IntSet_MaxSize(std.ie* a)
    {
        uint maxSize = ava((std.ef*)((byte*)a + 20));
        return maxSize;
    }

    /// <summary>
    /// Obtains the head node from bbx, flags it nil, and points its root, leftmost and rightmost
    /// links back at itself. An empty set's begin therefore equals its end, and the size starts at
    /// 0.
    /// </summary>
    internal static unsafe void IntSet_Init(std.ie* a)
    {
        std.jc._Node** head = (std.jc._Node**)((byte*)a + 24);
        *head = bbx(a);
        *TreeNode_IsNil(*head) = 1;
        *IntSet_Root(a) = *head;
        *IntSet_Leftmost(a) = *head;
        *IntSet_Rightmost(a) = *head;
        *(int*)((byte*)a + 28) = 0;
    }

    internal static unsafe std.jc._Node** IntSet_Leftmost(std.ie* a)
    {
        std.jc._Node** leftmost = TreeNode_Left(*(std.jc._Node**)((byte*)a + 24));
        return leftmost;
    }

    /// <summary>
    /// Left rotation: the right child becomes the subtree's top, its left subtree moves under
    /// _Wherenode, and the parent link (or the set's root link) is redirected to the pivot. The
    /// in-order sequence of keys is unchanged.
    /// </summary>
    internal static unsafe void IntSet_RotateLeft(std.ie* a, std.jc._Node* _Wherenode)
    {
        std.jc._Node* pivot = *TreeNode_Right(_Wherenode);
        *TreeNode_Right(_Wherenode) = *TreeNode_Left(pivot);
        // A child flagged nil is not a real node. Skipping it keeps that node's parent field
        // untouched, and for the head node that field holds the root.
        if (*TreeNode_IsNil(*TreeNode_Left(pivot)) == 0)
        {
            *TreeNode_Parent(*TreeNode_Left(pivot)) = _Wherenode;
        }
        *TreeNode_Parent(pivot) = *TreeNode_Parent(_Wherenode);
        // The root test comes first because the root's parent is the head, whose child links hold
        // leftmost and rightmost rather than real children.
        if (_Wherenode == *IntSet_Root(a))
        {
            *IntSet_Root(a) = pivot;
        }
        else if (_Wherenode == *TreeNode_Left(*TreeNode_Parent(_Wherenode)))
        {
            *TreeNode_Left(*TreeNode_Parent(_Wherenode)) = pivot;
        }
        else
        {
            *TreeNode_Right(*TreeNode_Parent(_Wherenode)) = pivot;
        }
        *TreeNode_Left(pivot) = _Wherenode;
        *TreeNode_Parent(_Wherenode) = pivot;
    }

    internal static unsafe std.jc._Node** IntSet_Rightmost(std.ie* a)
    {
        std.jc._Node** rightmost = TreeNode_Right(*(std.jc._Node**)((byte*)a + 24));
        return rightmost;
    }

    /// <summary>
    /// Mirror image of IntSet_RotateLeft, with the left child as pivot.
    /// </summary>
    internal static unsafe void IntSet_RotateRight(std.ie* a, std.jc._Node* _Wherenode)
    {
        std.jc._Node* pivot = *TreeNode_Left(_Wherenode);
        *TreeNode_Left(_Wherenode) = *TreeNode_Right(pivot);
        if (*TreeNode_IsNil(*TreeNode_Right(pivot)) == 0)
        {
            *TreeNode_Parent(*TreeNode_Right(pivot)) = _Wherenode;
        }
        *TreeNode_Parent(pivot) = *TreeNode_Parent(_Wherenode);
        if (_Wherenode == *IntSet_Root(a))
        {
            *IntSet_Root(a) = pivot;
        }
        else if (_Wherenode == *TreeNode_Right(*TreeNode_Parent(_Wherenode)))
        {
            *TreeNode_Right(*TreeNode_Parent(_Wherenode)) = pivot;
        }
        else
        {
            *TreeNode_Left(*TreeNode_Parent(_Wherenode)) = pivot;
        }
        *TreeNode_Right(pivot) = _Wherenode;
        *TreeNode_Parent(_Wherenode) = pivot;
    }

    /// <summary>
    /// Frees the node storage; the count is not used.
    /// </summary>
    internal static unsafe void TreeNodeAllocator_Deallocate(std.ji* a, std.jc._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void TreeNodePtrAllocator_Destroy(std.jj* a, std.jc._Node** _Ptr)
    {
        bed(_Ptr);
    }

    /// <summary>
    /// Stores the node at offset 4, then requires a non-null owning set before attaching it.
    /// </summary>
    internal static unsafe std.ie.const_iterator* IntSetConstIterator_Construct(std.ie.const_iterator* a, std.jc._Node* _Pnode, std.ie* _Plist)
    {
        TreeIteratorBase_Construct((std.jl*)a);
        *(std.jc._Node**)((byte*)a + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        IteratorBaseAux_SetContainer((std._Iterator_base_aux*)a, (std._Container_base_aux*)_Plist);
        return a;
    }

    internal static unsafe std.ie.const_iterator* IntSetConstIterator_Increment(std.ie.const_iterator* a)
    {
        bcu(a);
        return a;
    }

    /// <summary>
    /// _Ptr must lie between the vector's first and last pointers inclusive, so an end position is
    /// accepted but anything beyond it is not.
    /// </summary>
    internal static unsafe std.WStringVectorConstIterator* WStringVectorConstIterator_Construct(std.WStringVectorConstIterator* a, std.wstring* _Ptr, std._Container_base_aux* _Pvector)
    {
        VectorIteratorBase_Construct((std.WStringVectorIteratorBase*)a);
        if (_Pvector == null || (uint)(*(int*)((byte*)_Pvector + 12)) > (uint)_Ptr || !((uint)_Ptr <= (uint)(*(int*)((byte*)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        IteratorBaseAux_SetContainer((std._Iterator_base_aux*)a, _Pvector);
        *(std.wstring**)((byte*)a + 4) = _Ptr;
        return a;
    }

    /// <summary>
    /// Subtracts the stored pointers and divides by the 28-byte element size; a being 56 bytes
    /// after _Right gives 2.
    /// </summary>
    internal static unsafe int WStringVectorConstIterator_Difference(std.WStringVectorConstIterator* a, std.WStringVectorConstIterator* _Right)
    {
        if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)a) || !IteratorBaseAux_SameContainer((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        int difference = (*(int*)((byte*)a + 4) - *(int*)((byte*)_Right + 4)) / 28;
        return difference;
    }

    internal static unsafe std.WStringVectorIterator* WStringVectorIterator_Construct(std.WStringVectorIterator* a, std.wstring* _Ptr, std._Container_base_aux* _Pvector)
    {
        WStringVectorConstIterator_Construct((std.WStringVectorConstIterator*)a, _Ptr, _Pvector);
        return a;
    }

    internal static unsafe std.ShapePtrVectorIterator* ShapePtrVectorIterator_Construct(std.ShapePtrVectorIterator* a, BrideMex.ShapePtr* _Ptr, std._Container_base_aux* _Pvector)
    {
        ShapePtrVectorConstIterator_Construct((std.ShapePtrVectorConstIterator*)a, _Ptr, _Pvector);
        return a;
    }

    /// <summary>
    /// Same as the wstring version with 8-byte elements via a shift; a gap of 40 bytes gives 5.
    /// </summary>
    internal static unsafe int ShapePtrVectorConstIterator_Difference(std.ShapePtrVectorConstIterator* a, std.ShapePtrVectorConstIterator* _Right)
    {
        if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)a) || !IteratorBaseAux_SameContainer((std._Iterator_base_aux*)a, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        int difference = (*(int*)((byte*)a + 4) - *(int*)((byte*)_Right + 4)) >> 3;
        return difference;
    }

    internal static unsafe std.jl* TreeIteratorBase_Construct(std.jl* a)
    {
        TreeIteratorBase0_Construct((std.jm*)a);
        return a;
    }

    internal static unsafe std.WStringVectorIteratorBase* VectorIteratorBase_Construct(std.WStringVectorIteratorBase* a)
    {
        VectorIteratorBase0_Construct((std.WStringVectorIteratorAuxBase*)a);
        return a;
    }

    internal static unsafe std.jm* TreeIteratorBase0_Construct(std.jm* a)
    {
        IteratorBaseAux_Construct((std._Iterator_base_aux*)a);
        return a;
    }

    internal static unsafe std.WStringVectorIteratorAuxBase* VectorIteratorBase0_Construct(std.WStringVectorIteratorAuxBase* a)
    {
        IteratorBaseAux_Construct((std._Iterator_base_aux*)a);
        return a;
    }

    /// <summary>
    /// The limit is a fixed positive constant, so the fallback to 1 is never taken;
    /// WStringVector_Buy compares each request against it.
    /// </summary>
    internal static unsafe uint WStringAllocator_MaxSize(std.WStringAllocator* a)
    {
        uint maxCount = 153391689u;
        uint result;
        if (0u < maxCount) {
            result = maxCount;
        }
        else {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// A fixed positive limit as well, checked by ShapePtrVector_Buy.
    /// </summary>
    internal static unsafe uint ShapePtrAllocator_MaxSize(std.ShapePtrAllocator* a)
    {
        uint maxCount = 536870911u;
        uint result;
        if (0u < maxCount) {
            result = maxCount;
        }
        else {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// Captures the head before erasing the tree from the root with bdd. It then points root,
    /// leftmost and rightmost back at the head with size 0, the same state IntSet_Init produces.
    /// </summary>
    internal static unsafe void IntSet_Clear(std.ie* a)
    {
        std.jc._Node* head = *(std.jc._Node**)((byte*)a + 24);
        bdd(a, *IntSet_Root(a));
        *IntSet_Root(a) = head;
        *(int*)((byte*)a + 28) = 0;
        *IntSet_Leftmost(a) = head;
        *IntSet_Rightmost(a) = head;
    }

    /// <summary>
    /// Node allocation is passed to beg with the requested count.
    /// </summary>
    internal static unsafe std.jc._Node* TreeNodeAllocator_Allocate(std.ji* a, uint _Count)
    {
        std.jc._Node* allocated = beg(_Count, 0);
        return allocated;
    }
}
