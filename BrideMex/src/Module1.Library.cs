/*
 * Supplies the raw-memory building blocks that the rest of Module1 uses as C++ containers. These
 * are reference-counted shape and note handles, growable vectors whose first/last/end pointers sit
 * at +12/+16/+20, red-black tree node accessors and a map iterator, a ring-buffer deque of
 * RootShape, and heap and median helpers for sorting Guitar_chord pointers. Most helpers read
 * fields by byte offset from 32-bit addresses, so the offsets given in the comments are what
 * caller and callee must agree on. A vector must be set up by VectorInit before VectorAppend or a
 * push grows it. Tree helpers expect a head node at +24 whose parent link is the root.
 */
using BrideMex;
using std;

// Library pieces: counted pointers, vectors, set<int> and map nodes, the queue, strings, sort.
internal partial class Module1
{
    // The container of an iterator: its +0 slot holds the container's owned aux (see IteratorBaseAux_SetContainer).
    internal static unsafe _Container_base_aux* IteratorBaseAux_GetContainer(_Iterator_base_aux* a)
    {
        // A zero +0 slot means the iterator was never attached, so null is returned instead of
        // passing address 0 to AuxCont_GetCont.
        _Container_base_aux* result = *(int*)a == 0 ? null : AuxCont_GetCont((_Aux_cont*)*(int*)a);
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
    internal static unsafe uint ShapePtrVector_Size(ShapePtrVector* a)
    {
        // Each ShapePtr is 8 bytes, so the byte span is shifted right by 3; for example, first
        // 0x100 and last 0x118 give 24 >> 3 = 3 elements.
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 3);
        return result;
    }

    internal static unsafe uint GuitarChordVector_Size(GuitarChordVector* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / sizeof(Guitar_chord*));
        return result;
    }

    internal static unsafe uint PredicateVector_Size(PredicateVector* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 2);
        return result;
    }

    internal static unsafe uint WStringVector_Size(WStringVector* a)
    {
        // A wstring element takes 28 bytes here, the same stride used by WString_Allocate and the
        // fill and copy loops below.
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / 28);
        return result;
    }

    internal static unsafe uint IntVector_Size(IntVector* a)
    {
        uint result = (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) >> 2);
        return result;
    }

    // ShapePtr: +0 Chord_shape*, +4 int* count.
    internal static unsafe ShapePtr* ShapePtr_CopyConstruct(ShapePtr* a, ShapePtr* b)
    {
        *(int*)a = *(int*)b;
        // The count is shared rather than copied: both handles point at the same int, and the
        // increment records the new owner; an empty source (null count) stays empty.
        int* count = (int*)*(int*)((nint)b + 4);
        *(int*)((nint)a + 4) = (int)count;
        if (count != null) {
            (*count)++;
        }
        return a;
    }

    internal static unsafe ShapePtr* ShapePtr_Assign(ShapePtr* a, ShapePtr* b)
    {
        // Without the self check, assigning a handle to itself as the sole owner would let
        // ShapePtr_Destruct free the shape and count before ShapePtr_CopyConstruct reads them
        // back.
        if (a != b) {
            ShapePtr_Destruct(a);
            ShapePtr_CopyConstruct(a, b);
        }
        return a;
    }

    // The last owner destroys the shape.
    internal static unsafe void ShapePtr_Destruct(ShapePtr* a)
    {
        int* count = (int*)*(int*)((nint)a + 4);
        // Only the owner that takes the count to zero frees anything; a null shape with a live
        // count still has its count freed. The fields are left as they were, so ShapePtr_Assign
        // overwrites them at once.
        if (count != null && --(*count) == 0) {
            Tetra_chord_shape* shape = (Tetra_chord_shape*)*(int*)a;
            if (shape != null) {
                Tetra_chord_shape_destroy(shape);
                delete(shape);
            }
            delete(count);
        }
    }

    internal static unsafe Chord_shape* ShapePtr_Get(ShapePtr* a)
    {
        Chord_shape* result = (Chord_shape*)*(int*)a;
        return result;
    }

    // cy: +0 Guitar_chord_note*, +4 int* count (null in an empty handle).
    internal static unsafe void NotePtr_Release(NotePtr* a)
    {
        // Unlike ShapePtr_Destruct, both fields are zeroed afterwards, so a released handle reads
        // as empty and a second release does nothing.
        int* count = (int*)*(int*)((nint)a + 4);
        if (count != null && --(*count) == 0) {
            delete((void*)*(int*)a);
            delete(count);
        }
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
    }

    /// <summary>
    /// Whatever a held before is overwritten without being released, so a must be empty or released
    /// first, or its old count never reaches zero.
    /// </summary>
    internal static unsafe void NotePtr_Acquire(NotePtr* a, NotePtr* b)
    {
        *(int*)a = *(int*)b;
        int* count = (int*)*(int*)((nint)b + 4);
        *(int*)((nint)a + 4) = (int)count;
        if (count != null) {
            (*count)++;
        }
    }

    // vector<Guitar_chord*> dtor: the chords belong to others.
    internal static unsafe void GuitarChordVector_Tidy(GuitarChordVector* a)
    {
        // v[0], v[1] and v[2] are the first, last and end pointers; zeroing all three makes the
        // size read 0 and lets a later append start a fresh buffer.
        int* v = (int*)((nint)a + 12);
        if (v[0] != 0) {
            delete((void*)v[0]);
        }
        v[0] = v[1] = v[2] = 0;
    }

    internal static unsafe void azg(ie* a)
    {
        // The nodes are cleared before the head at +24 is freed; zeroing the slot afterwards keeps
        // a stale head address from being used again.
        IntSet_Clear(a);
        TreeNodeAllocator_Deallocate((ji*)((nint)a + 12), (jc._Node*)*(int*)((nint)a + 24), 1u);
        *(int*)((nint)a + 24) = 0;
    }

    // Base dtors: drop the owned aux link at +0 (VectorInit makes a container its own aux).
    internal static unsafe void asq(ff* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void VectorAuxBase_Destruct(VectorAuxBase* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void baf(jh* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void RootShapeTreeAuxBase_Destruct(RootShapeMapAuxBase* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe void RootShapeDequeAuxBase_Destruct(RootShapeDequeAuxBase* a)
    {
        *(int*)a = 0;
    }

    internal static unsafe uint ava(ef* a)
    {
        uint result = 1073741823u;
        return result;
    }

    internal static void Vector_Xlen()
    {
        throw new System.InvalidOperationException("vector<T> too long");
    }

    // The head node: no links, black, not nil (IntSet_Init marks it nil).
    internal static unsafe jc._Node* bbx(ie* a)
    {
        int value = 0;
        return bda(TreeNodeAllocator_Allocate((ji*)((nint)a + 12), 1u), null, null, null, &value, 1);
    }

    internal static unsafe wstring* WString_Allocate(uint _Count, int _Unused)
    {
        // The byte count is _Count * 28, one wstring per element; the second argument is not read.
        wstring* result = (wstring*)@new(_Count * 28u);
        return result;
    }

    internal static unsafe ShapePtr* ShapePtr_Allocate(uint _Count, int _Unused)
    {
        ShapePtr* result = (ShapePtr*)@new(_Count * 8u);
        return result;
    }

    internal static unsafe jc._Node* beg(uint _Count, int _Unused)
    {
        jc._Node* result = (jc._Node*)@new(_Count * 20u);
        return result;
    }

    internal static unsafe void WString_DestroyRange(wstring* _First, wstring* _Last, WStringAllocator* _Al)
    {
        // Forwards to the overload picked by the pointer category of the range, which decides how
        // each element is destroyed.
        WString_DestroyRange(_First, _Last, _Al, WString_PtrCategory(&_First, &_Last));
    }

    internal static unsafe void ShapePtr_DestroyRange(ShapePtr* _First, ShapePtr* _Last, ShapePtrAllocator* _Al)
    {
        ShapePtr_DestroyRange(_First, _Last, _Al, ShapePtr_PtrCategory(&_First, &_Last));
    }

    // Uninitialized fill and copy: copy-construct into raw memory.
    internal static unsafe void WString_UninitFillN(wstring* _Ptr, uint _Count, wstring* _Val, WStringAllocator* _Al)
    {
        // The target advances 28 bytes per copy; a zero _Count constructs nothing.
        for (; _Count > 0u; _Count--, _Ptr = (wstring*)((nint)_Ptr + 28)) {
            WStringAllocator_Construct(_Al, _Ptr, _Val);
        }
    }

    internal static unsafe void ShapePtr_UninitFillN(ShapePtr* _Ptr, uint _Count, ShapePtr* _Val, ShapePtrAllocator* _Al)
    {
        for (; _Count > 0u; _Count--, _Ptr = (ShapePtr*)((nint)_Ptr + 8)) {
            ShapePtrAllocator_Construct(_Al, _Ptr, _Val);
        }
    }

    internal static unsafe wstring* WString_UninitializedCopy(WStringVectorConstIterator _First, WStringVectorConstIterator _Last, wstring* _Ptr, WStringAllocator* _Al)
    {
        wstring* result = WString_UninitCopy(WStringVectorConstIterator_CheckedBase(&_First), WStringVectorConstIterator_CheckedBase(&_Last), _Ptr, _Al);
        return result;
    }

    internal static unsafe wstring* WString_UninitCopy(wstring* _First, wstring* _Last, wstring* _Ptr, WStringAllocator* _Al)
    {
        // Returns one past the last constructed element: copying 2 strings into a buffer at 0x200
        // returns 0x238, which callers store as the new last pointer.
        for (; _First != _Last; _First = (wstring*)((nint)_First + 28), _Ptr = (wstring*)((nint)_Ptr + 28)) {
            WStringAllocator_Construct(_Al, _Ptr, _First);
        }
        return _Ptr;
    }

    internal static unsafe ShapePtr* ShapePtr_UninitCopy(ShapePtr* _First, ShapePtr* _Last, ShapePtr* _Ptr, ShapePtrAllocator* _Al)
    {
        for (; _First != _Last; _First = (ShapePtr*)((nint)_First + 8), _Ptr = (ShapePtr*)((nint)_Ptr + 8)) {
            ShapePtrAllocator_Construct(_Al, _Ptr, _First);
        }
        return _Ptr;
    }

    // map<RootShape, vector<Guitar_chord*>*>: head +24, size +28, nodes as std.RootShapeTree._Node.
    internal static unsafe RootShapeTree._Node* MapNode_Link(RootShapeTree._Node** slot)
    {
        // A link slot holds a 32-bit node address; this reads that address back as a node pointer.
        RootShapeTree._Node* result = (RootShapeTree._Node*)*(int*)slot;
        return result;
    }

    internal static unsafe RootShapeTree._Node** RootShapeMap_Rightmost(RootShapeMap* a)
    {
        // The head's right link is used as the rightmost (largest) node of the map.
        RootShapeTree._Node** result = RootShapeTreeNode_Right((RootShapeTree._Node*)*(int*)((nint)a + 24));
        return result;
    }

    internal static unsafe RootShapeTree._Node** RootShapeMap_Root(RootShapeMap* a)
    {
        // The head's parent link holds the root, so every search starts from this slot.
        RootShapeTree._Node** result = RootShapeTreeNode_Parent((RootShapeTree._Node*)*(int*)((nint)a + 24));
        return result;
    }

    internal static unsafe RootShape* RootShapeMap_KeyOf(RootShapeMapEntry* a)
    {
        RootShape* result = (RootShape*)a;
        return result;
    }

    internal static unsafe RootShapeMapEntry* MapNode_Value(RootShapeTree._Node* _Pnode)
    {
        // The entry starts 12 bytes into the node, past its link words; RootShapeMap_KeyOf then
        // takes the key from the entry's first bytes.
        RootShapeMapEntry* result = (RootShapeMapEntry*)((nint)_Pnode + 12);
        return result;
    }

    internal static unsafe void MapNodeAllocator_Deallocate(MapNodeAllocator* a, RootShapeTree._Node* _Ptr, uint count)
    {
        // The count is not read: every call frees exactly the one node given.
        delete(_Ptr);
    }

    internal static unsafe void MapNodeAllocator_Destroy(MapNodeAllocator* a, RootShapeTree._Node* _Ptr)
    {
        // Only the entry's contents are destroyed; the node memory is released separately by
        // MapNodeAllocator_Deallocate.
        RootShapeMapValue_Destroy(MapNode_Value(_Ptr));
    }

    internal static unsafe RootShapeMapEntry* RootShapeMapIterator_Deref(RootShapeMap.iterator* a)
    {
        // The iterator keeps its node at +4, after the aux link at +0.
        RootShapeMapEntry* result = MapNode_Value((RootShapeTree._Node*)*(int*)((nint)a + 4));
        return result;
    }

    internal static unsafe void RootShapeMap_Tidy(RootShapeMap* a)
    {
        // Clearing must come first because it walks the nodes from the head; the head is freed
        // last and its slot zeroed.
        RootShapeMap_Clear(a);
        MapNodeAllocator_Deallocate((MapNodeAllocator*)((nint)a + 12), (RootShapeTree._Node*)*(int*)((nint)a + 24), 1u);
        *(int*)((nint)a + 24) = 0;
    }

    internal static unsafe RootShapeMap.iterator* RootShapeMapIterator_Construct(RootShapeMap.iterator* a, RootShapeTree._Node* _Pnode, RootShapeMap* _Tree)
    {
        // The iterator is registered with the tree as its container before the node is stored, so
        // checked operations can tell which tree it belongs to.
        IteratorBaseAux_Construct((_Iterator_base_aux*)a);
        IteratorBaseAux_SetContainer((_Iterator_base_aux*)a, (_Container_base_aux*)_Tree);
        *(int*)((nint)a + 4) = (int)_Pnode;
        return a;
    }

    // ++: the leftmost node of the right subtree, else the first ancestor reached from its left.
    internal static unsafe RootShapeMap.const_iterator* RootShapeMapConstIterator_Increment(RootShapeMap.const_iterator* a)
    {
        RootShapeTree._Node* node = (RootShapeTree._Node*)*(int*)((nint)a + 4);
        RootShapeTree._Node* next;
        // Incrementing the end (head) iterator is reported through _invalid_parameter_noinfo and
        // leaves the iterator where it was.
        if (*RootShapeTreeNode_IsNil(node) != 0) {
            _invalid_parameter_noinfo();
            return a;
        }
        // With a right subtree, the successor is that subtree's leftmost node, found by following
        // left links until the next one is nil.
        if (*RootShapeTreeNode_IsNil(next = MapNode_Link(RootShapeTreeNode_Right(node))) == 0) {
            while (*RootShapeTreeNode_IsNil(MapNode_Link(RootShapeTreeNode_Left(next))) == 0) {
                next = MapNode_Link(RootShapeTreeNode_Left(next));
            }
        }
        else {
            // Without one, the code climbs while the node is its parent's right child; the first
            // parent reached from a left child is the successor. Climbing past the root reaches
            // the head, so the last node steps to end.
            while (*RootShapeTreeNode_IsNil(next = MapNode_Link(RootShapeTreeNode_Parent(node))) == 0 && node == MapNode_Link(RootShapeTreeNode_Right(next))) {
                node = next;
            }
        }
        *(int*)((nint)a + 4) = (int)next;
        return a;
    }

    // RootShape order: root pitch, then shape address.
    internal static unsafe bool RootShapeLess(RootShape* a, RootShape* b)
    {
        // The pitch at +0 is compared as a signed int and the address at +4 as unsigned: (3,
        // 0x200) against (3, 0x100) is not less, but (2, 0x900) against (3, 0x100) is.
        bool result = *(int*)a != *(int*)b ? *(int*)a < *(int*)b : (uint)*(int*)((nint)a + 4) < (uint)*(int*)((nint)b + 4);
        return result;
    }

    // Lower bound: the first node whose key is not less than _Keyval, or the head.
    internal static unsafe RootShapeTree._Node* RootShapeTree_LBound(RootShapeMap* a, RootShape* _Keyval)
    {
        // The head stands for "no such key"; it is returned unchanged when every key is less than
        // _Keyval.
        RootShapeTree._Node* where = (RootShapeTree._Node*)*(int*)((nint)a + 24);
        RootShapeTree._Node* node = MapNode_Link(RootShapeMap_Root(a));
        while (*RootShapeTreeNode_IsNil(node) == 0) {
            // Smaller keys send the search right; otherwise the node is a candidate and the search
            // goes left. With keys 2, 5, 8, looking up 5 yields node 5, 6 yields node 8, and 9
            // yields the head.
            if (RootShapeLess(RootShapeTreeNode_Key(node), _Keyval)) {
                node = MapNode_Link(RootShapeTreeNode_Right(node));
            }
            else {
                where = node;
                node = MapNode_Link(RootShapeTreeNode_Left(node));
            }
        }
        return where;
    }

    // deque<RootShape> as a ring of 12-byte elements: +4 size, +12 buffer, +16 capacity, +20 first index.
    internal static unsafe void RootShapeDeque_Construct(RootShapeDeque* a)
    {
        VectorInit(a);
    }

    internal static unsafe uint RootShapeDeque_Size(RootShapeDeque* a)
    {
        uint result = (uint)((int*)a)[1];
        return result;
    }

    internal static unsafe bool RootShapeDeque_Empty(RootShapeDeque* a)
    {
        bool result = ((int*)a)[1] == 0;
        return result;
    }

    internal static unsafe RootShape* RootShapeDeque_Front(RootShapeDeque* a)
    {
        // The front element's address is buffer + first index * 12, with the 32-bit fields read as
        // int slots 3 and 5.
        RootShape* result = (RootShape*)(((int*)a)[3] + ((int*)a)[5] * 12);
        return result;
    }

    internal static unsafe void RootShapeDeque_PushBack(RootShapeDeque* a, RootShape* _Val)
    {
        int* d = (int*)a;
        // The buffer is full when size equals capacity, which includes the initial empty state of
        // 0 and 0; it grows to 4 and then doubles.
        if (d[1] == d[4]) {
            int cap = d[4] == 0 ? 4 : 2 * d[4];
            int buf = (int)@new((uint)cap * 12u);
            // The ring is unwrapped into the new buffer one int at a time, three per element: with
            // capacity 4, first index 2 and size 4, old slots 2, 3, 0, 1 become new slots 0 to 3,
            // so the first index resets to 0.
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
        // The new element goes at (first + size) mod capacity, the slot just past the back,
        // wrapping to the start of the buffer when needed.
        RootShape_CopyConstruct((RootShape*)(d[3] + (d[5] + d[1]) % d[4] * 12), _Val);
        d[1]++;
    }

    internal static unsafe void RootShapeDeque_PopFront(RootShapeDeque* a)
    {
        int* d = (int*)a;
        // Call only on a non-empty deque: the front is destroyed and the first index moves on
        // modulo the capacity.
        RootShape_Destroy(RootShapeDeque_Front(a));
        d[5] = (d[5] + 1) % d[4];
        d[1]--;
    }

    internal static unsafe void RootShapeDeque_Tidy(RootShapeDeque* a)
    {
        // Popping one by one destroys each RootShape before the buffer is freed.
        while (!RootShapeDeque_Empty(a)) {
            RootShapeDeque_PopFront(a);
        }
        if (((int*)a)[3] != 0) {
            delete((void*)((int*)a)[3]);
        }
        ((int*)a)[3] = ((int*)a)[4] = 0;
    }

    // vector<Guitar_chord*> iterator: +0 aux, +4 pointer.
    internal static unsafe GuitarChordVectorIterator* GuitarChordVectorIterator_Construct(GuitarChordVectorIterator* a, Guitar_chord** _Ptr, _Container_base_aux* _Pvector)
    {
        IteratorBaseAux_Construct((_Iterator_base_aux*)a);
        // The pointer must lie between the container's first (+12) and last (+16), inclusive, so
        // an end iterator is accepted; a failure is reported, but the iterator is still built.
        if (_Pvector == null || (uint)*(int*)((nint)_Pvector + 12) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > (uint)*(int*)((nint)_Pvector + 16)) {
            _invalid_parameter_noinfo();
        }
        IteratorBaseAux_SetContainer((_Iterator_base_aux*)a, _Pvector);
        *(int*)((nint)a + 4) = (int)_Ptr;
        return a;
    }

    // Sorting vector<Guitar_chord*>.
    internal static unsafe void NotePtr_Swap(NotePtr* _Left, NotePtr* _Right)
    {
        // Both 8-byte handles are swapped as one long, so the reference counts stay the same.
        long temp = *(long*)_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = temp;
    }

    // std::_Adjust_heap: sift the hole down to the bottom, then push _Val up from there.
    internal static unsafe void ChordHeap_Adjust(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, delegate*<Guitar_chord*, Guitar_chord*, bool> less)
    {
        int top = _Hole;
        // The right child of a hole h is at 2h + 2, and its left sibling is at idx - 1.
        int idx = 2 * _Hole + 2;
        for (; idx < _Bottom; idx = 2 * idx + 2) {
            // The right child is taken unless it is less than the left, so the hole moves toward
            // the larger child under less.
            if (less(_First[idx], _First[idx - 1])) {
                idx--;
            }
            _First[_Hole] = _First[idx];
            _Hole = idx;
        }
        // When idx lands exactly on _Bottom, the hole has a left child but no right one; with
        // _Hole 0 and _Bottom 2, element 1 moves into slot 0.
        if (idx == _Bottom) {
            _First[_Hole] = _First[_Bottom - 1];
            _Hole = _Bottom - 1;
        }
        // _Val is then pushed up while its parent is less than it, never above the starting hole
        // top, and written into the final hole.
        for (idx = (_Hole - 1) / 2; top < _Hole && less(_First[idx], _Val); idx = (_Hole - 1) / 2) {
            _First[_Hole] = _First[idx];
            _Hole = idx;
        }
        _First[_Hole] = _Val;
    }

    // Median of three into _Mid; _Last points at the last element.
    internal static unsafe void ChordMedian(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, delegate*<Guitar_chord*, Guitar_chord*, bool> less)
    {
        // After these three compare-and-swaps, *_First, *_Mid, *_Last are in order: values 5, 1, 3
        // become 1, 5, 3, then 1, 3, 5, and the third test leaves them as they are.
        if (less(*_Mid, *_First)) {
            ChordSwap(_Mid, _First);
        }
        if (less(*_Last, *_Mid)) {
            ChordSwap(_Last, _Mid);
        }
        if (less(*_Mid, *_First)) {
            ChordSwap(_Mid, _First);
        }
    }

    internal static unsafe void ChordHeap_AdjustByPlayability(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_pl_score _Pred)
    {
        // _Pred is not read; the order is fixed by the function pointer passed to
        // ChordHeap_Adjust.
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &Guitar_chord_less_by_pl_score);
    }

    internal static unsafe void ChordHeap_AdjustByMusicalScore(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_mus_score _Pred)
    {
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &Guitar_chord_less_by_mus_score);
    }

    internal static unsafe void ChordHeap_AdjustByFret(Guitar_chord** _First, int _Hole, int _Bottom, Guitar_chord* _Val, Less_by_fret _Pred)
    {
        ChordHeap_Adjust(_First, _Hole, _Bottom, _Val, &Guitar_chord_less_by_fret);
    }

    internal static unsafe void ChordHeap_PopByPlayability(Guitar_chord** _First, Guitar_chord** _Last, Less_by_pl_score _Pred)
    {
        ChordHeap_PopToEndByPlayability(_First, _Last, _Pred, ChordValueType(_First));
    }

    internal static unsafe void ChordHeap_PopByMusicalScore(Guitar_chord** _First, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        ChordHeap_PopToEndByMusicalScore(_First, _Last, _Pred, ChordValueType(_First));
    }

    internal static unsafe void ChordHeap_PopByFret(Guitar_chord** _First, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        ChordHeap_PopToEndByFret(_First, _Last, _Pred, ChordValueType(_First));
    }

    internal static unsafe void ChordMedianByMusicalScore(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_mus_score _Pred)
    {
        ChordMedian(_First, _Mid, _Last, &Guitar_chord_less_by_mus_score);
    }

    internal static unsafe void ChordMedianByFret(Guitar_chord** _First, Guitar_chord** _Mid, Guitar_chord** _Last, Less_by_fret _Pred)
    {
        ChordMedian(_First, _Mid, _Last, &Guitar_chord_less_by_fret);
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
            // The buffer grows from one element to twice the bytes in use: appending 8-byte items
            // gives capacities of 8, 16, 32 bytes.
            int used = v[1] - v[0];
            int cap = used == 0 ? size : 2 * used;
            int buf = (int)@new((uint)cap);
            // Elements are copied 4 bytes at a time, so element sizes must be multiples of 4; the
            // old buffer is freed only after the copy.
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
        // Returns the address of the new slot, left unconstructed for the caller to fill.
        v[1] += size;
        return v[1] - size;
    }

    internal static unsafe void WStringVector_PushBack(WStringVector* a, wstring* val)
    {
        int* v = (int*)((nint)a + 12);
        // first and last are read before WStringVector_Buy because the copy needs the old buffer,
        // while v[0] afterwards names the new one.
        if (v[1] == v[2]) {
            wstring* first = (wstring*)v[0];
            wstring* last = (wstring*)v[1];
            uint count = WStringVector_Size(a);
            // Capacity becomes 1 element for an empty vector and twice the count otherwise.
            WStringVector_Buy(a, count == 0u ? 1u : 2u * count);
            v[1] = (int)WStringVector_UninitializedCopy(a, first, last, (wstring*)v[0]);
            if (first != null) {
                WStringVector_Destroy(a, first, last);
                delete(first);
            }
        }
        // The new string is constructed at the last pointer only after any growth, so it never
        // lands in a buffer that is about to be freed.
        WideStringConstruct((wstring*)v[1], val);
        v[1] += 28;
    }

    internal static unsafe void ShapePtrVector_PushBack(ShapePtrVector* a, ShapePtr* val)
    {
        // Copy-constructing into the new slot raises the shared count, so the vector becomes one
        // more owner of the shape.
        ShapePtr_CopyConstruct((ShapePtr*)VectorAppend(a, 8), val);
    }

    /// <summary>
    /// The pointer is stored as it is; the vector does not take ownership of the chord.
    /// </summary>
    internal static unsafe void GuitarChordVector_PushBack(GuitarChordVector* a, Guitar_chord* val)
    {
        *(Guitar_chord**)VectorAppend(a, sizeof(Guitar_chord*)) = val;
    }

    /// <summary>
    /// Only the last pointer is reset, so the buffer and its capacity are kept for reuse.
    /// </summary>
    internal static unsafe void GuitarChordVector_Clear(GuitarChordVector* a)
    {
        *(int*)((nint)a + 16) = *(int*)((nint)a + 12);
    }

    internal static unsafe void PredicateVector_Insert(PredicateVector* a, uint pos, Chord_predicate* val)
    {
        // The slot is appended first and the insertion address computed afterwards, because
        // VectorAppend may move the buffer. pos must not exceed the old size.
        int slot = VectorAppend(a, 4);
        int at = *(int*)((nint)a + 12) + (int)pos * 4;
        // Elements from pos up are shifted one slot toward the end: inserting X at 1 into A, B, C
        // moves C then B, giving A, X, B, C.
        for (; slot > at; slot -= 4) {
            *(int*)slot = *(int*)(slot - 4);
        }
        *(int*)at = (int)val;
    }

    internal static unsafe void PredicateVector_Erase(PredicateVector* a, uint pos)
    {
        int* v = (int*)((nint)a + 12);
        // pos must be less than the size; last is moved back first so that the shift loop stops
        // before the old final slot.
        v[1] -= 4;
        for (int at = v[0] + (int)pos * 4; at < v[1]; at += 4) {
            *(int*)at = *(int*)(at + 4);
        }
    }
}
