using BrideMex;
using std;

// Library pieces: counted pointers, vectors, set<int> and map nodes, the queue, strings, sort.
internal partial class Module1
{
    // The container of an iterator: its +0 slot holds the container's owned aux (see alt).
    internal static unsafe _Container_base_aux* alu(_Iterator_base_aux* a)
    {
        _Container_base_aux* result = *(int*)a == 0 ? null : alq((_Aux_cont*)*(int*)a);
        return result;
    }

    internal static unsafe dd* aqy(dn* a, uint _Pos)
    {
        dd* result = WStringVector_At(a, _Pos);
        return result;
    }

    internal static unsafe cm* ara(dp* a, uint _Pos)
    {
        cm* result = ShapePtrVector_At(a, _Pos);
        return result;
    }

    internal static unsafe Guitar_chord_note* arb(cy* a)
    {
        Guitar_chord_note* result = cct(a);
        return result;
    }

    internal static unsafe Chord_predicate** art(dt* a, uint _Pos)
    {
        Chord_predicate** result = ccw(a, _Pos);
        return result;
    }

    internal static unsafe sbyte* bah(jc._Node* _Pnode)
    {
        sbyte* result = TreeNode_IsNil(_Pnode);
        return result;
    }

    internal static unsafe jc._Node** baj(jc._Node* _Pnode)
    {
        jc._Node** result = TreeNode_Left(_Pnode);
        return result;
    }

    internal static unsafe jc._Node** bak(jc._Node* _Pnode)
    {
        jc._Node** result = TreeNode_Right(_Pnode);
        return result;
    }

    internal static unsafe jc._Node** bbn(jc._Node* _Pnode)
    {
        jc._Node** result = TreeNode_Parent(_Pnode);
        return result;
    }

    internal static unsafe bool bav(ie.const_iterator* a, ie.const_iterator* _Right)
    {
        bool result = IntSetConstIterator_Equals(a, _Right);
        return result;
    }

    internal static unsafe void bbz(ji* a, jc._Node* _Ptr, uint count)
    {
        TreeNodeAllocator_Deallocate(a, _Ptr, count);
    }

    // Sizes from the first/last slots at +12/+16.
    internal static unsafe uint aqz(dp* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 3);
        return result;
    }

    internal static unsafe uint arn(cz* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / sizeof(Guitar_chord*));
        return result;
    }

    internal static unsafe uint ars(dt* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 2);
        return result;
    }

    internal static unsafe uint ash(dn* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / 28);
        return result;
    }

    internal static unsafe uint asm(dc* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 2);
        return result;
    }

    // cm: +0 Chord_shape*, +4 int* count.
    internal static unsafe cm* arh(cm* a, cm* b)
    {
        *(int*)a = *(int*)b;
        int* count = (int*)*(int*)((nint)b + 4);
        *(int*)((nint)a + 4) = (int)count;
        if (count != null) {
            (*count)++;
        }
        return a;
    }

    internal static unsafe cm* ari(cm* a, cm* b)
    {
        if (a != b) {
            arj(a);
            arh(a, b);
        }
        return a;
    }

    // The last owner destroys the shape.
    internal static unsafe void arj(cm* a)
    {
        int* count = (int*)*(int*)((nint)a + 4);
        if (count != null && --(*count) == 0) {
            Tetra_chord_shape* shape = (Tetra_chord_shape*)*(int*)a;
            if (shape != null) {
                Tetra_chord_shape_destroy(shape);
                delete(shape);
            }
            delete(count);
        }
    }

    internal static unsafe Chord_shape* ark(cm* a)
    {
        Chord_shape* result = (Chord_shape*)*(int*)a;
        return result;
    }

    // cy: +0 Guitar_chord_note*, +4 int* count (null in an empty handle).
    internal static unsafe void atu(cy* a)
    {
        int* count = (int*)*(int*)((nint)a + 4);
        if (count != null && --(*count) == 0) {
            delete((void*)*(int*)a);
            delete(count);
        }
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
    }

    internal static unsafe void bpv(cy* a, cy* b)
    {
        *(int*)a = *(int*)b;
        int* count = (int*)*(int*)((nint)b + 4);
        *(int*)((nint)a + 4) = (int)count;
        if (count != null) {
            (*count)++;
        }
    }

    // vector<Guitar_chord*> dtor: the chords belong to others.
    internal static unsafe void arm(cz* a)
    {
        int* v = (int*)((nint)a + 12);
        if (v[0] != 0) {
            delete((void*)v[0]);
        }
        v[0] = v[1] = v[2] = 0;
    }

    internal static unsafe void azd(dp* a)
    {
        ShapePtrVector_Tidy(a);
    }

    internal static unsafe void azg(ie* a)
    {
        IntSet_Clear(a);
        TreeNodeAllocator_Deallocate((ji*)((nint)a + 12), (jc._Node*)*(int*)((nint)a + 24), 1u);
        *(int*)((nint)a + 24) = 0;
    }

    // Base dtors: drop the owned aux link at +0 (VectorInit makes a container its own aux).
    internal static unsafe void asq(ff* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void azx(fd* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void baf(jh* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void bqr(fn* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void brc(fo* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe uint ava(ef* a)
    {
        uint result = 1073741823u;
        return result;
    }

    internal static void bba()
    {
        throw new System.InvalidOperationException("vector<T> too long");
    }

    internal static void bbi()
    {
        bba();
    }

    // The head node: no links, black, not nil (IntSet_Init marks it nil).
    internal static unsafe jc._Node* bbx(ie* a)
    {
        int value = 0;
        return bda(TreeNodeAllocator_Allocate((ji*)((nint)a + 12), 1u), null, null, null, &value, 1);
    }

    internal static unsafe dd* bdw(uint _Count, int _Unused)
    {
        dd* result = (dd*)@new(_Count * 28u);
        return result;
    }

    internal static unsafe cm* bec(uint _Count, int _Unused)
    {
        cm* result = (cm*)@new(_Count * 8u);
        return result;
    }

    internal static unsafe jc._Node* beg(uint _Count, int _Unused)
    {
        jc._Node* result = (jc._Node*)@new(_Count * 20u);
        return result;
    }

    internal static unsafe void bdr(dd* _First, dd* _Last, eb* _Al)
    {
        bdr(_First, _Last, _Al, bel(&_First, &_Last));
    }

    internal static unsafe void bdx(cm* _First, cm* _Last, it* _Al)
    {
        bdx(_First, _Last, _Al, ben(&_First, &_Last));
    }

    // Uninitialized fill and copy: copy-construct into raw memory.
    internal static unsafe void bdp(dd* _Ptr, uint _Count, dd* _Val, eb* _Al)
    {
        for (; _Count > 0u; _Count--, _Ptr = (dd*)((nint)_Ptr + 28)) {
            bfb(_Al, _Ptr, _Val);
        }
    }

    internal static unsafe void bdq(cm* _Ptr, uint _Count, cm* _Val, it* _Al)
    {
        for (; _Count > 0u; _Count--, _Ptr = (cm*)((nint)_Ptr + 8)) {
            bfd(_Al, _Ptr, _Val);
        }
    }

    internal static unsafe dd* bek(cq _First, cq _Last, dd* _Ptr, eb* _Al)
    {
        dd* result = bep(bff(&_First), bff(&_Last), _Ptr, _Al);
        return result;
    }

    internal static unsafe dd* bep(dd* _First, dd* _Last, dd* _Ptr, eb* _Al)
    {
        for (; _First != _Last; _First = (dd*)((nint)_First + 28), _Ptr = (dd*)((nint)_Ptr + 28)) {
            bfb(_Al, _Ptr, _First);
        }
        return _Ptr;
    }

    internal static unsafe cm* bev(cm* _First, cm* _Last, cm* _Ptr, it* _Al)
    {
        for (; _First != _Last; _First = (cm*)((nint)_First + 8), _Ptr = (cm*)((nint)_Ptr + 8)) {
            bfd(_Al, _Ptr, _First);
        }
        return _Ptr;
    }

    internal static unsafe cm* bfu(cm* _First, cm* _Last, cm* _Dest, it* _Al)
    {
        cm* result = bev(_First, _Last, _Dest, _Al);
        return result;
    }

    internal static unsafe void bfm(dd* _Ptr, dd* _Val)
    {
        WideStringConstruct(_Ptr, _Val);
    }

    internal static unsafe void bfo(cm* _Ptr, cm* _Val)
    {
        arh(_Ptr, _Val);
    }

    // map<ga, vector<Guitar_chord*>*>: head +24, size +28, nodes as std.ex._Node.
    internal static unsafe ex._Node* MapNode_Link(ex._Node** slot)
    {
        ex._Node* result = (ex._Node*)*(int*)slot;
        return result;
    }

    internal static unsafe ex._Node** bqm(ct* a)
    {
        ex._Node** result = bqc((ex._Node*)*(int*)((nint)a + 24));
        return result;
    }

    internal static unsafe ex._Node** bqn(ct* a)
    {
        ex._Node** result = bqb((ex._Node*)*(int*)((nint)a + 24));
        return result;
    }

    internal static unsafe ga* bqq(ds* a)
    {
        ga* result = (ga*)a;
        return result;
    }

    internal static unsafe ds* bro(ex._Node* _Pnode)
    {
        ds* result = (ds*)((nint)_Pnode + 12);
        return result;
    }

    internal static unsafe void bqt(fy* a, ex._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    internal static unsafe void bqu(fy* a, ex._Node* _Ptr)
    {
        boc(bro(_Ptr));
    }

    internal static unsafe ds* bre(ct.iterator* a)
    {
        ds* result = bro((ex._Node*)*(int*)((nint)a + 4));
        return result;
    }

    internal static unsafe void bot(ct* a)
    {
        boy(a);
        bqt((fy*)((nint)a + 12), (ex._Node*)*(int*)((nint)a + 24), 1u);
        *(int*)((nint)a + 24) = 0;
    }

    internal static unsafe ct.iterator* brd(ct.iterator* a, ex._Node* _Pnode, ct* _Tree)
    {
        als((_Iterator_base_aux*)a);
        alt((_Iterator_base_aux*)a, (_Container_base_aux*)_Tree);
        *(int*)((nint)a + 4) = (int)_Pnode;
        return a;
    }

    // ++: the leftmost node of the right subtree, else the first ancestor reached from its left.
    internal static unsafe ct.const_iterator* brg(ct.const_iterator* a)
    {
        ex._Node* node = (ex._Node*)*(int*)((nint)a + 4);
        ex._Node* next;
        if (*bpy(node) != 0) {
            _invalid_parameter_noinfo();
            return a;
        }
        if (*bpy(next = MapNode_Link(bqc(node))) == 0) {
            while (*bpy(MapNode_Link(bqa(next))) == 0) {
                next = MapNode_Link(bqa(next));
            }
        }
        else {
            while (*bpy(next = MapNode_Link(bqb(node))) == 0 && node == MapNode_Link(bqc(next))) {
                node = next;
            }
        }
        *(int*)((nint)a + 4) = (int)next;
        return a;
    }

    // ga order: root pitch, then shape address.
    internal static unsafe bool GaLess(ga* a, ga* b)
    {
        bool result = *(int*)a != *(int*)b ? *(int*)a < *(int*)b : (uint)*(int*)((nint)a + 4) < (uint)*(int*)((nint)b + 4);
        return result;
    }

    // Lower bound: the first node whose key is not less than _Keyval, or the head.
    internal static unsafe ex._Node* brr(ct* a, ga* _Keyval)
    {
        ex._Node* where = (ex._Node*)*(int*)((nint)a + 24);
        ex._Node* node = MapNode_Link(bqn(a));
        while (*bpy(node) == 0) {
            if (GaLess(bpz(node), _Keyval)) {
                node = MapNode_Link(bqc(node));
            }
            else {
                where = node;
                node = MapNode_Link(bqa(node));
            }
        }
        return where;
    }

    // deque<ga> as a ring of 12-byte elements: +4 size, +12 buffer, +16 capacity, +20 first index.
    internal static unsafe void bqv(dr* a)
    {
        VectorInit(a);
    }

    internal static unsafe uint bqw(dr* a)
    {
        uint result = (uint)((int*)a)[1];
        return result;
    }

    internal static unsafe bool bqx(dr* a)
    {
        bool result = ((int*)a)[1] == 0;
        return result;
    }

    internal static unsafe ga* bqy(dr* a)
    {
        ga* result = (ga*)(((int*)a)[3] + ((int*)a)[5] * 12);
        return result;
    }

    internal static unsafe void bra(dr* a, ga* _Val)
    {
        int* d = (int*)a;
        if (d[1] == d[4]) {
            int cap = d[4] == 0 ? 4 : 2 * d[4];
            int buf = (int)@new((uint)cap * 12u);
            for (int i = 0; i < d[1] * 3; i++) {
                ((int*)buf)[i] = ((int*)(d[3] + (d[5] + i / 3) % d[4] * 12))[i % 3];
            }
            if (d[3] != 0) {
                delete((void*)d[3]);
            }
            d[3] = buf;
            d[4] = cap;
            d[5] = 0;
        }
        boa((ga*)(d[3] + (d[5] + d[1]) % d[4] * 12), _Val);
        d[1]++;
    }

    internal static unsafe void bqz(dr* a)
    {
        int* d = (int*)a;
        bnz(bqy(a));
        d[5] = (d[5] + 1) % d[4];
        d[1]--;
    }

    internal static unsafe void bpg(dr* a)
    {
        while (!bqx(a)) {
            bqz(a);
        }
        if (((int*)a)[3] != 0) {
            delete((void*)((int*)a)[3]);
        }
        ((int*)a)[3] = ((int*)a)[4] = 0;
    }

    // vector<Guitar_chord*> iterator (kd): +0 aux, +4 pointer.
    internal static unsafe kd* brn(kd* a, Guitar_chord** _Ptr, _Container_base_aux* _Pvector)
    {
        als((_Iterator_base_aux*)a);
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > (uint)*(int*)((nint)_Pvector + 16)) {
            _invalid_parameter_noinfo();
        }
        alt((_Iterator_base_aux*)a, _Pvector);
        *(int*)((nint)a + 4) = (int)_Ptr;
        return a;
    }

    // std::string / std::wstring over the library imports.
    internal static unsafe ag* cac(ag* a, ag* b)
    {
        ag* result = StringConstruct(a, b);
        return result;
    }

    internal static unsafe void cad(ag* a)
    {
        StringDestroy(a);
    }

    internal static unsafe sbyte* cae(ag* a)
    {
        sbyte* result = StringCStr(a);
        return result;
    }

    internal static unsafe void cal(dd* a)
    {
        WideStringDestroy(a);
    }

    internal static unsafe char* cam(dd* a)
    {
        char* result = WideStringCStr(a);
        return result;
    }

    internal static unsafe ag* cat(ag* a, sbyte ch)
    {
        ag* result = StringAppend(a, ch);
        return result;
    }

    internal static unsafe sbyte* cau(ag* a, uint _Off)
    {
        sbyte* result = StringAt(a, _Off);
        return result;
    }

    internal static unsafe uint cav(ag* a)
    {
        uint result = StringLength(a);
        return result;
    }

    internal static unsafe dd* caw(dd* a, char ch)
    {
        dd* result = WideStringAppend(a, ch);
        return result;
    }

    internal static unsafe void cax(dd* a)
    {
        WideStringClear(a);
    }

    internal static unsafe dd* caz(dd* a, dd* b)
    {
        dd* result = WideStringAssign(a, b);
        return result;
    }

    internal static unsafe void cba(dd* a, dd* b)
    {
        WideStringSwap(a, b);
    }

    // Sorting vector<Guitar_chord*>.
    internal static unsafe void bxb(cy* _Left, cy* _Right)
    {
        long temp = *(long*)_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = temp;
    }

    // std::_Adjust_heap: sift the hole down to the bottom, then push _Val up from there.
    internal static unsafe void ChordHeap_Adjust(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, delegate*<Guitar_chord*, Guitar_chord*, bool> less)
    {
        int top = _Hole;
        int idx = 2 * _Hole + 2;
        for (; idx < _Bottom; idx = 2 * idx + 2) {
            if (less(_First[idx], _First[idx - 1])) {
                idx--;
            }
            _First[_Hole] = _First[idx];
            _Hole = idx;
        }
        if (idx == _Bottom) {
            _First[_Hole] = _First[_Bottom - 1];
            _Hole = _Bottom - 1;
        }
        for (idx = (_Hole - 1) / 2; top < _Hole && less(_First[idx], _Val); idx = (_Hole - 1) / 2) {
            _First[_Hole] = _First[idx];
            _Hole = idx;
        }
        _First[_Hole] = _Val;
    }

    // Median of three into _Mid; _Last points at the last element.
    internal static unsafe void ChordMedian(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, delegate*<Guitar_chord*, Guitar_chord*, bool> less)
    {
        if (less(*_Mid, *_First)) {
            byo(_Mid, _First);
        }
        if (less(*_Last, *_Mid)) {
            byo(_Last, _Mid);
        }
        if (less(*_Mid, *_First)) {
            byo(_Mid, _First);
        }
    }

    internal static unsafe void byp(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_pl_score _Pred)
    {
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &bgu);
    }

    internal static unsafe void byt(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_mus_score _Pred)
    {
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &bgv);
    }

    internal static unsafe void byw(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_fret _Pred)
    {
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &bgw);
    }

    internal static unsafe void byq(Guitar_chord** _First, Guitar_chord** _Last, Less_by_pl_score _Pred)
    {
        bzh(_First, _Last, _Pred, bxo(_First));
    }

    internal static unsafe void byu(Guitar_chord** _First, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        bzj(_First, _Last, _Pred, bxo(_First));
    }

    internal static unsafe void byx(Guitar_chord** _First, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        bzl(_First, _Last, _Pred, bxo(_First));
    }

    internal static unsafe void bys(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        ChordMedian(_First, _Mid, _Last, &bgv);
    }

    internal static unsafe void byv(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        ChordMedian(_First, _Mid, _Last, &bgw);
    }

    // Insertions. An empty vector is 24 zero bytes with +0 pointing at itself, its own aux.
    internal static unsafe void VectorInit(void* a)
    {
        int* v = (int*)a;
        v[1] = v[2] = v[3] = v[4] = v[5] = 0;
        v[0] = (int)a;
    }

    // Appends room for one size-byte plain element, doubling the buffer when full; returns its address.
    internal static unsafe int VectorAppend(void* a, int size)
    {
        int* v = (int*)((nint)a + 12);
        if (v[1] == v[2]) {
            int used = v[1] - v[0];
            int cap = used == 0 ? size : 2 * used;
            int buf = (int)@new((uint)cap);
            for (int i = 0; i < used; i += 4) {
                *(int*)(buf + i) = *(int*)(v[0] + i);
            }
            if (v[0] != 0) {
                delete((void*)v[0]);
            }
            v[0] = buf;
            v[1] = buf + used;
            v[2] = buf + cap;
        }
        v[1] += size;
        return v[1] - size;
    }

    internal static unsafe void WStringVector_PushBack(dn* a, dd* val)
    {
        int* v = (int*)((nint)a + 12);
        if (v[1] == v[2]) {
            dd* first = (dd*)v[0];
            dd* last = (dd*)v[1];
            uint count = ash(a);
            WStringVector_Buy(a, count == 0u ? 1u : 2u * count);
            v[1] = (int)bds(a, first, last, (dd*)v[0]);
            if (first != null) {
                WStringVector_Destroy(a, first, last);
                delete(first);
            }
        }
        bfm((dd*)v[1], val);
        v[1] += 28;
    }

    internal static unsafe void ShapePtrVector_PushBack(dp* a, cm* val)
    {
        arh((cm*)VectorAppend(a, 8), val);
    }

    internal static unsafe void GuitarChordVector_PushBack(cz* a, Guitar_chord* val)
    {
        *(Guitar_chord**)VectorAppend(a, sizeof(Guitar_chord*)) = val;
    }

    internal static unsafe void GuitarChordVector_Clear(cz* a)
    {
        *(int*)((nint)a + 16) = *(int*)((nint)a + 12);
    }

    internal static unsafe void PredicateVector_Insert(dt* a, uint pos, Chord_predicate* val)
    {
        int slot = VectorAppend(a, 4);
        int at = *(int*)((nint)a + 12) + (int)pos * 4;
        for (; slot > at; slot -= 4) {
            *(int*)slot = *(int*)(slot - 4);
        }
        *(int*)at = (int)val;
    }

    internal static unsafe void PredicateVector_Erase(dt* a, uint pos)
    {
        int* v = (int*)((nint)a + 12);
        v[1] -= 4;
        for (int at = v[0] + (int)pos * 4; at < v[1]; at += 4) {
            *(int*)at = *(int*)(at + 4);
        }
    }
}
