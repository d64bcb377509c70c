/*
 * Provides low-level container support and chord filtering for a guitar chord program, working on
 * raw memory at fixed byte offsets with pointers stored and read as 32-bit values. Vector
 * iterators keep their element pointer at offset 4 and a registered container whose begin and end
 * pointers sit at offsets 12 and 16. Each checked move compares the target against those bounds
 * and calls _invalid_parameter_noinfo when it falls outside. A node tree is walked through the
 * flag read by bah and the links read by bak, baj and bbn: bdm and bcw step an iterator in
 * mirrored directions, and bdd frees a subtree. Range helpers for 28-byte wide strings and 8-byte
 * shape pointers construct, fill, copy, swap and destroy elements one at a time. The chord code
 * compares notes by pitch, orders chords by three keys in different priorities, and implements
 * predicates whose check methods filter chords, whose check_shape methods pre-filter shapes and
 * whose get_id methods build an id.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Returns true exactly when bav returns false for the same two iterators; the int flag is only
  /// an intermediate 0 or 1.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bcv(std.ie.const_iterator* self, std.ie.const_iterator* _Right)
  {
    int flag;
    if (!bav(self, _Right))
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  /// <summary>
  /// Steps the tree iterator whose node pointer sits at offset 4 by one node. It mirrors bdm with
  /// the roles of the bak and baj links exchanged. The iterator must be bound to a container,
  /// otherwise _invalid_parameter_noinfo is called.
  /// </summary>
  internal static unsafe void bcw(std.ie.const_iterator* self)
  {
    if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // From a flagged node, the iterator moves to the node linked through bak; if that node is
    // flagged as well, the step is rejected.
    if (*bah((std.jc._Node*)*(int*)((nint)self + 4)) != 0)
    {
      *(int*)((nint)self + 4) = *(int*)bak((std.jc._Node*)*(int*)((nint)self + 4));
      if (*bah((std.jc._Node*)*(int*)((nint)self + 4)) != 0)
      {
        _invalid_parameter_noinfo();
      }
    }
    else if (*bah((std.jc._Node*)*(int*)baj((std.jc._Node*)*(int*)((nint)self + 4))) == 0)
    {
      *(int*)((nint)self + 4) = (int)bde((std.jc._Node*)*(int*)baj((std.jc._Node*)*(int*)((nint)self + 4)));
    }
    else
    {
      // When the current node has an unflagged baj child, the branch above moves to the extreme
      // node of that subtree through bde. Without one, the loop climbs through bbn links while the
      // node is the baj child of an unflagged parent, and stops at the first parent that is
      // flagged or reached some other way.
      std.jc._Node* parent;
      while (true)
      {
        parent = (std.jc._Node*)*(int*)bbn((std.jc._Node*)*(int*)((nint)self + 4));
        if (*bah(parent) != 0 || *(int*)((nint)self + 4) != *(int*)baj(parent))
        {
          break;
        }
        *(int*)((nint)self + 4) = (int)parent;
      }
      // A flagged current node after the climb makes the step invalid; otherwise the last parent
      // read becomes the new position.
      if (*bah((std.jc._Node*)*(int*)((nint)self + 4)) != 0)
      {
        _invalid_parameter_noinfo();
      }
      else
      {
        *(int*)((nint)self + 4) = (int)parent;
      }
    }
  }
  /// <summary>
  /// Moves by _Off elements through the const iterator's bounds-checked arithmetic, then returns
  /// self so calls can be chained.
  /// </summary>
  internal static unsafe std.WStringVectorIterator* WStringVectorIterator_AddAssign(std.WStringVectorIterator* self, int _Off)
  {
    WStringVectorConstIterator_AddAssign((std.WStringVectorConstIterator*)self, _Off);
    std.WStringVectorIterator* result = self;
    return result;
  }
  /// <summary>
  /// Same delegation as WStringVectorIterator_AddAssign, for shape-pointer vectors with an 8-byte
  /// stride.
  /// </summary>
  internal static unsafe std.ShapePtrVectorIterator* ShapePtrVectorIterator_AddAssign(std.ShapePtrVectorIterator* self, int _Off)
  {
    ShapePtrVectorConstIterator_AddAssign((std.ShapePtrVectorConstIterator*)self, _Off);
    std.ShapePtrVectorIterator* result = self;
    return result;
  }
  /// <summary>
  /// Binds a new iterator to _Ptr inside the vector _Pvector. _Ptr must lie between the begin
  /// pointer at offset 12 and the end pointer at offset 16, both ends inclusive, so
  /// one-past-the-end is accepted. For example, with begin 1000 and end 1016, _Ptr 1016 passes and
  /// 1024 fails; a null _Pvector fails too.
  /// </summary>
  internal static unsafe std.ShapePtrVectorConstIterator* ShapePtrVectorConstIterator_Construct(std.ShapePtrVectorConstIterator* self, BrideMex.ShapePtr* _Ptr, std._Container_base_aux* _Pvector)
  {
    ShapePtrVectorIteratorBase_Construct((std.ShapePtrVectorIteratorBase*)self);
    if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
    {
      _invalid_parameter_noinfo();
    }
    IteratorBaseAux_SetContainer((std._Iterator_base_aux*)self, _Pvector);
    *(int*)((nint)self + 4) = (int)_Ptr;
    return self;
  }
  /// <summary>
  /// Fills a tree node in place: the _Larg, _Parg and _Rarg links go to offsets 0, 4 and 8, the int
  /// copied from *_Val to 12, _Carg to 16, and the byte at 17 is cleared. Returns self.
  /// </summary>
  internal static unsafe std.jc._Node* bda(std.jc._Node* self, std.jc._Node* _Larg, std.jc._Node* _Parg, std.jc._Node* _Rarg, int* _Val, sbyte _Carg)
  {
    *(int*)self = (int)_Larg;
    *(int*)((nint)self + 4) = (int)_Parg;
    *(int*)((nint)self + 8) = (int)_Rarg;
    *(int*)((nint)self + 12) = *_Val;
    *(sbyte*)((nint)self + 16) = _Carg;
    *(sbyte*)((nint)self + 17) = 0;
    return self;
  }
  /// <summary>
  /// Construction passes down through ShapePtrVectorIteratorBase0_Construct to
  /// IteratorBaseAux_Construct; neither level writes fields of its own.
  /// </summary>
  internal static unsafe std.ShapePtrVectorIteratorBase* ShapePtrVectorIteratorBase_Construct(std.ShapePtrVectorIteratorBase* self)
  {
    ShapePtrVectorIteratorBase0_Construct((std.ShapePtrVectorIteratorAuxBase*)self);
    return self;
  }
  internal static unsafe std.ShapePtrVectorIteratorAuxBase* ShapePtrVectorIteratorBase0_Construct(std.ShapePtrVectorIteratorAuxBase* self)
  {
    IteratorBaseAux_Construct((std._Iterator_base_aux*)self);
    return self;
  }
  /// <summary>
  /// Frees every node of the subtree under _Rootnode, stopping at flagged nodes. The bak side is
  /// handled by recursion and the baj side by the loop, so recursion depth follows only the length
  /// of bak chains.
  /// </summary>
  internal static unsafe void bdd(std.ie* self, std.jc._Node* _Rootnode)
  {
    std.jc._Node* node = _Rootnode;
    while (*bah(node) == 0)
    {
      bdd(self, (std.jc._Node*)*(int*)bak(node));
      // The baj link is read while the node is still intact, before bdh and bbz are called on it.
      node = (std.jc._Node*)*(int*)baj(node);
      // bdh destroys the node's contents through bei, which does nothing; bbz then releases the
      // single node, count 1, through the allocator at offset 12 of self.
      bdh((std.ji*)((nint)self + 12), _Rootnode);
      bbz((std.ji*)((nint)self + 12), _Rootnode, 1u);
      _Rootnode = node;
    }
  }
  /// <summary>
  /// Follows bak links from _Pnode for as long as the next link leads to an unflagged node, and
  /// returns the last unflagged node. _Pnode comes back unchanged when its own bak link is already
  /// flagged.
  /// </summary>
  internal static unsafe std.jc._Node* bde(std.jc._Node* _Pnode)
  {
    while (*bah((std.jc._Node*)*(int*)bak(_Pnode)) == 0)
    {
      _Pnode = (std.jc._Node*)*(int*)bak(_Pnode);
    }
    std.jc._Node* result = _Pnode;
    return result;
  }
  /// <summary>
  /// Mirror of bde along baj links.
  /// </summary>
  internal static unsafe std.jc._Node* bdf(std.jc._Node* _Pnode)
  {
    while (*bah((std.jc._Node*)*(int*)baj(_Pnode)) == 0)
    {
      _Pnode = (std.jc._Node*)*(int*)baj(_Pnode);
    }
    std.jc._Node* result = _Pnode;
    return result;
  }
  /// <summary>
  /// The node contents need no destruction work: bei has an empty body.
  /// </summary>
  internal static unsafe void bdh(std.ji* self, std.jc._Node* _Ptr)
  {
    bei(_Ptr);
  }
  /// <summary>
  /// Writes the node pointer *_Val into the slot at _Ptr through bej's placement construction.
  /// </summary>
  internal static unsafe void bdi(std.jj* self, std.jc._Node** _Ptr, std.jc._Node** _Val)
  {
    bej(_Ptr, _Val);
  }
  /// <summary>
  /// Steps the iterator with bdm and returns self, so the caller receives the moved iterator.
  /// </summary>
  internal static unsafe std.ie.const_iterator* bcu(std.ie.const_iterator* self)
  {
    bdm(self);
    std.ie.const_iterator* result = self;
    return result;
  }
  /// <summary>
  /// Moves the element pointer at offset 4 by _Off elements of 28 bytes, after checking that the
  /// result stays between the container's begin (offset 12) and end (offset 16), both inclusive.
  /// For example, with begin 1000, end 1084 and current 1028, _Off 2 gives 1084, which passes,
  /// while _Off 3 gives 1112 and _Off -2 gives 972, both rejected. The pointer is written only
  /// after the check.
  /// </summary>
  internal static unsafe std.WStringVectorConstIterator* WStringVectorConstIterator_AddAssign(std.WStringVectorConstIterator* self, int _Off)
  {
    if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    if ((uint)(*(int*)((nint)self + 4) + _Off * 28) > (uint)(*(int*)((nint)IteratorBaseAux_GetContainer((std._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((nint)self + 4) + _Off * 28) < (uint)(*(int*)((nint)IteratorBaseAux_GetContainer((std._Iterator_base_aux*)self) + 12)))
    {
      _invalid_parameter_noinfo();
    }
    *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + _Off * 28;
    std.WStringVectorConstIterator* result = self;
    return result;
  }
  internal static unsafe std.ShapePtrVectorConstIterator* ShapePtrVectorConstIterator_AddAssign(std.ShapePtrVectorConstIterator* self, int _Off)
  {
    if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // Same bounds check as WStringVectorConstIterator_AddAssign, but for 8-byte elements.
    if ((uint)(*(int*)((nint)self + 4) + _Off * 8) > (uint)(*(int*)((nint)IteratorBaseAux_GetContainer((std._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((nint)self + 4) + _Off * 8) < (uint)(*(int*)((nint)IteratorBaseAux_GetContainer((std._Iterator_base_aux*)self) + 12)))
    {
      _invalid_parameter_noinfo();
    }
    *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + _Off * 8;
    std.ShapePtrVectorConstIterator* result = self;
    return result;
  }
  /// <summary>
  /// Steps the tree iterator at offset 4 by one node. If the bak child is unflagged, it moves to
  /// the extreme node of that subtree found by bdf; otherwise it climbs through bbn links. A step
  /// that starts from a flagged node is rejected.
  /// </summary>
  internal static unsafe void bdm(std.ie.const_iterator* self)
  {
    if (!IteratorBaseAux_HasContainer((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    if (*bah((std.jc._Node*)*(int*)((nint)self + 4)) != 0)
    {
      _invalid_parameter_noinfo();
    }
    else if (*bah((std.jc._Node*)*(int*)bak((std.jc._Node*)*(int*)((nint)self + 4))) == 0)
    {
      *(int*)((nint)self + 4) = (int)bdf((std.jc._Node*)*(int*)bak((std.jc._Node*)*(int*)((nint)self + 4)));
    }
    else
    {
      // The climb continues while the current node is the bak child of an unflagged parent. Unlike
      // bcw, the parent reached is taken without a further check, so the result can be a flagged
      // node.
      std.jc._Node* parent;
      while (true)
      {
        parent = (std.jc._Node*)*(int*)bbn((std.jc._Node*)*(int*)((nint)self + 4));
        if (*bah(parent) != 0 || *(int*)((nint)self + 4) != *(int*)bak(parent))
        {
          break;
        }
        *(int*)((nint)self + 4) = (int)parent;
      }
      *(int*)((nint)self + 4) = (int)parent;
    }
  }
  /// <summary>
  /// Copies the range between two checked vector iterators into raw storage at _Ptr, using the
  /// element allocator at offset 8 of the vector, and returns whatever WString_UninitializedCopy
  /// returns.
  /// </summary>
  internal static unsafe std.wstring* WStringVector_UninitializedCopyFromIterators(std.WStringVector* self, std.WStringVectorConstIterator _First, std.WStringVectorConstIterator _Last, std.wstring* _Ptr)
  {
    std.wstring* result = WString_UninitializedCopy(_First, _Last, _Ptr, (std.WStringAllocator*)((nint)self + 8));
    return result;
  }
  /// <summary>
  /// Same as WStringVector_UninitializedCopyFromIterators but over raw element pointers, through
  /// WString_UninitCopy.
  /// </summary>
  internal static unsafe std.wstring* WStringVector_UninitializedCopy(std.WStringVector* self, std.wstring* _First, std.wstring* _Last, std.wstring* _Ptr)
  {
    std.wstring* result = WString_UninitCopy(_First, _Last, _Ptr, (std.WStringAllocator*)((nint)self + 8));
    return result;
  }
  /// <summary>
  /// Converting from an element allocator keeps no state, so only self is returned and allocator is
  /// not read.
  /// </summary>
  internal static unsafe std.AuxContAllocator* AuxContAllocator_ConstructFromWStringAllocator(std.AuxContAllocator* self, std.WStringAllocator* allocator)
  {
    return self;
  }
  /// <summary>
  /// Copies [_First, _Last) into uninitialized storage at _Ptr with the allocator at offset 8 of
  /// the vector.
  /// </summary>
  internal static unsafe BrideMex.ShapePtr* ShapePtrVector_UninitializedCopy(std.ShapePtrVector* self, BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last, BrideMex.ShapePtr* _Ptr)
  {
    BrideMex.ShapePtr* result = ShapePtr_UninitCopy(_First, _Last, _Ptr, (std.ShapePtrAllocator*)((nint)self + 8));
    return result;
  }
  /// <summary>
  /// Stateless conversion, like AuxContAllocator_ConstructFromWStringAllocator.
  /// </summary>
  internal static unsafe std.AuxContAllocator* AuxContAllocator_ConstructFromShapePtrAllocator(std.AuxContAllocator* self, std.ShapePtrAllocator* allocator)
  {
    return self;
  }
  /// <summary>
  /// Destroying a node-pointer slot needs no work, so the body is empty.
  /// </summary>
  internal static unsafe void bed(std.jc._Node** _Ptr)
  {
  }
  /// <summary>
  /// Exchanges two bytes through a temporary; when both pointers are the same address, nothing is
  /// written.
  /// </summary>
  internal static unsafe void Char_Swap(sbyte* _Left, sbyte* _Right)
  {
    if ((nint)_Left != (nint)_Right)
    {
      sbyte temp = *_Left;
      *_Left = *_Right;
      *_Right = temp;
    }
  }
  /// <summary>
  /// Stateless conversion: returns self without reading other.
  /// </summary>
  internal static unsafe std.jj* bef(std.jj* self, std.ef* other)
  {
    return self;
  }
  /// <summary>
  /// Same stateless conversion as bef.
  /// </summary>
  internal static unsafe std.ji* beh(std.ji* self, std.ef* other)
  {
    return self;
  }
  internal static unsafe void bei(std.jc._Node* _Ptr)
  {
  }
  internal static unsafe void bej(std.jc._Node** _Ptr, std.jc._Node** _Val)
  {
    std.jc._Node** slot;
    void* place = (void*)_Ptr;
    slot = (std.jc._Node**)@new(4u, place);
    if (slot != null)
    {
      *(int*)slot = *(int*)_Val;
    }
  }
  /// <summary>
  /// Returns an empty tag value whose only role is its type, which picks the non-scalar overloads
  /// of the range helpers.
  /// </summary>
  internal static unsafe std._Nonscalar_ptr_iterator_tag WString_PtrCategory(std.wstring** first, std.wstring** last)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  /// <summary>
  /// Same empty non-scalar tag, for shape-pointer ranges.
  /// </summary>
  internal static unsafe std._Nonscalar_ptr_iterator_tag ShapePtr_PtrCategory(BrideMex.ShapePtr** first, BrideMex.ShapePtr** last)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  /// <summary>
  /// Destroys each 28-byte element in [_First, _Last) through the allocator; no memory is freed
  /// here. An empty range does nothing, and _Last must be reachable from _First in 28-byte steps
  /// for the loop to end.
  /// </summary>
  internal static unsafe void WString_DestroyRange(std.wstring* _First, std.wstring* _Last, std.WStringAllocator* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
  {
    while ((nint)_First != (nint)_Last)
    {
      WStringAllocator_Destroy(_Al, _First);
      _First = (std.wstring*)((nint)_First + 28);
    }
  }
  /// <summary>
  /// Unwraps a plain pointer iterator by delegating to the tagged overload, which returns the
  /// stored pointer unchanged.
  /// </summary>
  internal static unsafe std.wstring* WString_CheckedBase(std.wstring** _It)
  {
    std.wstring* result;
    result = WString_CheckedBase(_It, new std._Unchanged_checked_iterator_base_type_tag());
    return result;
  }
  /// <summary>
  /// Assigns *_Val to every element in [_First, _Last) with WideStringAssign, stepping 28 bytes at
  /// a time; an empty range does nothing.
  /// </summary>
  internal static unsafe void WString_Fill(std.wstring* _First, std.wstring* _Last, std.wstring* _Val)
  {
    while ((nint)_First != (nint)_Last)
    {
      WideStringAssign(_First, _Val);
      _First = (std.wstring*)((nint)_First + 28);
    }
  }
  /// <summary>
  /// Pointers are random-access, so the caller's tag object is handed back unchanged and first and
  /// last are not read.
  /// </summary>
  internal static unsafe std.random_access_iterator_tag* WString_IterCategory(std.random_access_iterator_tag* tag, std.wstring** first, std.wstring** last)
  {
    std.random_access_iterator_tag* result = tag;
    return result;
  }
  /// <summary>
  /// The swap-move tag matches the overload of WString_MoveBackward that exchanges elements instead
  /// of copying them.
  /// </summary>
  internal static unsafe std._Swap_move_tag WString_MoveCategory(std.wstring** iterator)
  {
    std._Swap_move_tag tag;
    tag = default;
    return tag;
  }
  /// <summary>
  /// Same loop as WString_DestroyRange, with an 8-byte stride and ShapePtrAllocator_Destroy.
  /// </summary>
  internal static unsafe void ShapePtr_DestroyRange(BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last, std.ShapePtrAllocator* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
  {
    while ((nint)_First != (nint)_Last)
    {
      ShapePtrAllocator_Destroy(_Al, _First);
      _First = (BrideMex.ShapePtr*)((nint)_First + 8);
    }
  }
  /// <summary>
  /// Same unwrapping as WString_CheckedBase, for shape pointers.
  /// </summary>
  internal static unsafe BrideMex.ShapePtr* ShapePtr_CheckedBase(BrideMex.ShapePtr** _It)
  {
    BrideMex.ShapePtr* result;
    result = ShapePtr_CheckedBase(_It, new std._Unchanged_checked_iterator_base_type_tag());
    return result;
  }
  /// <summary>
  /// Assigns *_Val to each 8-byte element in [_First, _Last) with ShapePtr_Assign.
  /// </summary>
  internal static unsafe void ShapePtr_Fill(BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last, BrideMex.ShapePtr* _Val)
  {
    while ((nint)_First != (nint)_Last)
    {
      ShapePtr_Assign(_First, _Val);
      _First = (BrideMex.ShapePtr*)((nint)_First + 8);
    }
  }
  /// <summary>
  /// Returns the caller's tag unchanged, as WString_IterCategory does.
  /// </summary>
  internal static unsafe std.random_access_iterator_tag* ShapePtr_IterCategory(std.random_access_iterator_tag* tag, BrideMex.ShapePtr** first, BrideMex.ShapePtr** last)
  {
    std.random_access_iterator_tag* result = tag;
    return result;
  }
  /// <summary>
  /// The undefined-move tag leads to ShapePtr_UninitializedMove, which copies instead of moving.
  /// </summary>
  internal static unsafe std._Undefined_move_tag ShapePtr_MoveCategory(BrideMex.ShapePtr** iterator)
  {
    std._Undefined_move_tag tag;
    tag = default;
    return tag;
  }
  /// <summary>
  /// Copy-constructs *_Val in place at _Ptr through WideStringConstruct; the allocator holds no
  /// state and is not read.
  /// </summary>
  internal static unsafe void WStringAllocator_Construct(std.WStringAllocator* self, std.wstring* _Ptr, std.wstring* _Val)
  {
    WideStringConstruct(_Ptr, _Val);
  }
  /// <summary>
  /// Destroys the string at _Ptr in place through WString_Destroy, without releasing its storage.
  /// </summary>
  internal static unsafe void WStringAllocator_Destroy(std.WStringAllocator* self, std.wstring* _Ptr)
  {
    WString_Destroy(_Ptr);
  }
  /// <summary>
  /// Copy-constructs a shape pointer in place at _Ptr from *_Val.
  /// </summary>
  internal static unsafe void ShapePtrAllocator_Construct(std.ShapePtrAllocator* self, BrideMex.ShapePtr* _Ptr, BrideMex.ShapePtr* _Val)
  {
    ShapePtr_CopyConstruct(_Ptr, _Val);
  }
  /// <summary>
  /// Destroys the shape pointer at _Ptr in place, without releasing its storage.
  /// </summary>
  internal static unsafe void ShapePtrAllocator_Destroy(std.ShapePtrAllocator* self, BrideMex.ShapePtr* _Ptr)
  {
    ShapePtr_DestroyAt(_Ptr);
  }
  /// <summary>
  /// Gets the raw element pointer from a checked vector iterator along the different-base tag path,
  /// which ends in WStringVectorConstIterator_Ptr reading offset 4.
  /// </summary>
  internal static unsafe std.wstring* WStringVectorConstIterator_CheckedBase(std.WStringVectorConstIterator* _It)
  {
    std.wstring* result;
    result = WStringVectorConstIterator_CheckedBaseImpl(_It, new std._Different_checked_iterator_base_type_tag());
    return result;
  }
  /// <summary>
  /// Empty tag value that selects the non-scalar overloads when copying from a vector iterator into
  /// raw pointers.
  /// </summary>
  internal static unsafe std._Nonscalar_ptr_iterator_tag WStringVectorConstIterator_PtrCategory(std.WStringVectorConstIterator* source, std.wstring** dest)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  /// <summary>
  /// Reads the pointer held in *_It as a 32-bit value; the tag only selects this overload.
  /// </summary>
  internal static unsafe std.wstring* WString_CheckedBase(std.wstring** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
  {
    std.wstring* result = (std.wstring*)*(int*)_It;
    return result;
  }
  /// <summary>
  /// Walks both ends backwards in 28-byte steps and swaps each source element into the destination,
  /// so on return the source slots hold the destination's previous contents. It returns the new
  /// start of the destination range; for example, moving 2 elements with _Dest at 2000 returns
  /// 1944. Working from the back lets the destination overlap the source further to the right.
  /// </summary>
  internal static unsafe std.wstring* WString_MoveBackward(std.wstring* _First, std.wstring* _Last, std.wstring* _Dest, std.forward_iterator_tag iteratorTag, std._Swap_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
  {
    while ((nint)_First != (nint)_Last)
    {
      _Last = (std.wstring*)((nint)_Last - 28);
      _Dest = (std.wstring*)((nint)_Dest - 28);
      WString_SwapAdl(_Dest, _Last);
    }
    std.wstring* result = _Dest;
    return result;
  }
  /// <summary>
  /// With the undefined-move tag, a move is a plain copy into uninitialized storage through
  /// ShapePtr_UninitCopy, so the source elements are left as they were.
  /// </summary>
  internal static unsafe BrideMex.ShapePtr* ShapePtr_UninitializedMove(BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last, BrideMex.ShapePtr* _Dest, std.ShapePtrAllocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
  {
    BrideMex.ShapePtr* result = ShapePtr_UninitCopy(_First, _Last, _Dest, _Al);
    return result;
  }
  /// <summary>
  /// Reads the pointer held in *_It as a 32-bit value, like the wide-string overload.
  /// </summary>
  internal static unsafe BrideMex.ShapePtr* ShapePtr_CheckedBase(BrideMex.ShapePtr** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
  {
    BrideMex.ShapePtr* result = (BrideMex.ShapePtr*)*(int*)_It;
    return result;
  }
  /// <summary>
  /// Flag 0 runs the destructor only; the storage at _Ptr is not released.
  /// </summary>
  internal static unsafe void WString_Destroy(std.wstring* _Ptr)
  {
    WString_DeletingDestructor(_Ptr, 0u);
  }
  internal static unsafe void ShapePtr_DestroyAt(BrideMex.ShapePtr* _Ptr)
  {
    ShapePtr_DeletingDestructor(_Ptr, 0u);
  }
  /// <summary>
  /// Runs WideStringDestroy, then frees the object with delete only when bit 0 of flags is set. For
  /// example, flags 1 destroys and frees, while flags 0 destroys only. Returns self either way.
  /// </summary>
  internal static unsafe void* WString_DeletingDestructor(std.wstring* self, uint flags)
  {
    WideStringDestroy(self);
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  /// <summary>
  /// Same two-step pattern as WString_DeletingDestructor, with ShapePtr_Destruct.
  /// </summary>
  internal static unsafe void* ShapePtr_DeletingDestructor(BrideMex.ShapePtr* self, uint flags)
  {
    ShapePtr_Destruct(self);
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  /// <summary>
  /// The tag only selects this path; the pointer comes from offset 4 of the iterator.
  /// </summary>
  internal static unsafe std.wstring* WStringVectorConstIterator_CheckedBaseImpl(std.WStringVectorConstIterator* _It, std._Different_checked_iterator_base_type_tag baseTag)
  {
    std.wstring* result = WStringVectorConstIterator_Ptr(_It);
    return result;
  }
  /// <summary>
  /// Exchanges the contents of two strings through WideStringSwap.
  /// </summary>
  internal static unsafe void WString_SwapAdl(std.wstring* _Left, std.wstring* _Right)
  {
    WideStringSwap(_Left, _Right);
  }
  internal static unsafe BrideMex.ShapePtr* ShapePtr_CopyBackward(BrideMex.ShapePtr* _First, BrideMex.ShapePtr* _Last, BrideMex.ShapePtr* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
  {
    // Backward copy as in WString_MoveBackward, for 8-byte elements.
    while ((nint)_First != (nint)_Last)
    {
      _Last = (BrideMex.ShapePtr*)((nint)_Last - 8);
      _Dest = (BrideMex.ShapePtr*)((nint)_Dest - 8);
      // Assignment, not swap, so the source keeps its values; the returned _Dest is the start of
      // the written range.
      ShapePtr_Assign(_Dest, _Last);
    }
    BrideMex.ShapePtr* result = _Dest;
    return result;
  }
  /// <summary>
  /// Reads the element pointer at offset 4 as a 32-bit value, with no container or bounds check.
  /// </summary>
  internal static unsafe std.wstring* WStringVectorConstIterator_Ptr(std.WStringVectorConstIterator* self)
  {
    std.wstring* result = (std.wstring*)*(int*)((nint)self + 4);
    return result;
  }
  /// <summary>
  /// True when the C runtime isdigit returns nonzero for ch.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool Is_digit_char(sbyte ch)
  {
    int flag;
    if (isdigit(ch) != 0)
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  internal static int Digit_char_value(sbyte ch)
  {
    // Assumes a decimal digit character that has already passed Is_digit_char. For example, '7' (code 55)
    // gives 7. Other characters give values outside 0..9.
    int digit = (int)ch - 48;
    return digit;
  }
  /// <summary>
  /// True when the two pitches differ by a multiple of 12 in either direction. For example, 60 and
  /// 72 give 12 % 12 = 0, so true; 60 and 67 give 7, so false; equal pitches give 0, so true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool Is_same_pitch_class(int p1, int p2)
  {
    int flag;
    if (abs(p1 - p2) % 12 == 0)
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  /// <summary>
  /// Default construction writes neither the shape-note pointer nor the pitch.
  /// </summary>
  internal static unsafe BrideMex.Chord_note* Chord_note_construct(BrideMex.Chord_note* self)
  {
    return self;
  }
  /// <summary>
  /// Stores the shape-note pointer at offset 0 and the pitch at offset 4, as the constructor
  /// overload does, but returns nothing.
  /// </summary>
  internal static unsafe void Chord_note_init(BrideMex.Chord_note* self, BrideMex.Chord_shape_note* chord_info_val, int pitch_val)
  {
    *(int*)self = (int)chord_info_val;
    *(int*)((nint)self + 4) = pitch_val;
  }
  internal static unsafe BrideMex.Chord_note* Chord_note_construct(BrideMex.Chord_note* self, BrideMex.Chord_shape_note* chord_info_val, int pitch_val)
  {
    *(int*)self = (int)chord_info_val;
    *(int*)((nint)self + 4) = pitch_val;
    return self;
  }
  /// <summary>
  /// Strict order by Chord_note_get_pitch: equal pitches give false in both directions, which
  /// sorting needs.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_note_less_by_pitch(BrideMex.Chord_note* note1, BrideMex.Chord_note* note2)
  {
    int flag;
    if (Chord_note_get_pitch(note1) < Chord_note_get_pitch(note2))
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  /// <summary>
  /// Returns the int at offset 88 of the shape.
  /// </summary>
  internal static unsafe int Chord_shape_get_root_note(BrideMex.Chord_shape* self)
  {
    int result = *(int*)((nint)self + 88);
    return result;
  }
  /// <summary>
  /// The message string is built at the start of the object, so the error's first member is its
  /// string.
  /// </summary>
  internal static unsafe BrideMex.Internal_error* Internal_error_construct(BrideMex.Internal_error* self, std.@string* err_msg)
  {
    StringConstruct((std.@string*)self, err_msg);
    return self;
  }
  /// <summary>
  /// Builds the base Chord_note part first (shape note and pitch), then stores the fret at offset 8
  /// and the string at offset 12.
  /// </summary>
  internal static unsafe BrideMex.Guitar_chord_note* Guitar_chord_note_construct(BrideMex.Guitar_chord_note* self, BrideMex.Chord_shape_note* shape_note, int pitch_val, int fret_val, int gstr_val)
  {
    Chord_note_construct((BrideMex.Chord_note*)self, shape_note, pitch_val);
    *(int*)((nint)self + 8) = fret_val;
    *(int*)((nint)self + 12) = gstr_val;
    // Without a shape note, the flag at offset 16 is 0. Otherwise it is set when Chord_shape_note_get_degree returns 1.
    if (shape_note == null)
    {
      *(sbyte*)((nint)self + 16) = 0;
    }
    else
    {
      int flag;
      if (Chord_shape_note_get_degree(shape_note) == 1)
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      *((sbyte*)self + 16) = (sbyte)flag;
    }
    return self;
  }
  /// <summary>
  /// Forces the flag at offset 16 on, whatever the shape note's Chord_shape_note_get_degree value was.
  /// </summary>
  internal static unsafe void Guitar_chord_note_set_is_root(BrideMex.Guitar_chord_note* self)
  {
    *(sbyte*)((nint)self + 16) = 1;
  }
  /// <summary>
  /// Overload for NotePtr values: dereferences each one with NotePtr_Dereference and compares the
  /// notes by pitch.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_note_less_by_pitch(BrideMex.NotePtr* note1, BrideMex.NotePtr* note2)
  {
    bool result = Chord_note_less_by_pitch((BrideMex.Chord_note*)NotePtr_Dereference(note1), (BrideMex.Chord_note*)NotePtr_Dereference(note2));
    return result;
  }
  /// <summary>
  /// Stores the fret at offset 88 and the string at offset 92 without checking either value.
  /// </summary>
  internal static unsafe void Basic_guitar_chord_set_barre(BrideMex.Basic_guitar_chord* self, int fret, int gstring)
  {
    *(int*)((nint)self + 88) = fret;
    *(int*)((nint)self + 92) = gstring;
  }
  /// <summary>
  /// Returns the int at offset 80.
  /// </summary>
  internal static unsafe int bgo(BrideMex.Basic_guitar_chord* self)
  {
    int result = *(int*)((nint)self + 80);
    return result;
  }
  /// <summary>
  /// The three silent-string counts are read directly from offsets 136, 140 and 144.
  /// </summary>
  internal static unsafe int Guitar_chord_get_num_silent_gstrings(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 136);
    return result;
  }
  internal static unsafe int Guitar_chord_get_num_silent_gstrings_above_bass(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 140);
    return result;
  }
  internal static unsafe int Guitar_chord_get_num_outer_silent_gstrings(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 144);
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Guitar_chord_less_by_pl_score(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Score order: a lower value at offset 152 sorts first; on a tie, the larger Chord_get_musical_score value wins,
    // then the smaller Basic_guitar_chord_get_start_fret value. Equal on all three gives false, so the order stays strict.
    if ((double)(*(float*)((nint)chord1 + 152)) != (double)(*(float*)((nint)chord2 + 152)))
    {
      // Values are widened to double, which keeps their order. If either value is NaN, the
      // inequality holds but the less-than fails, so the result is false.
      int flag;
      if ((double)(*(float*)((nint)chord1 + 152)) < (double)(*(float*)((nint)chord2 + 152)))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) != (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
    {
      int flag;
      if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) > (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else
    {
      int flag;
      // Last key: equal start frets give false, so two chords equal on every key never precede
      // each other.
      if (Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord1) < Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Guitar_chord_less_by_mus_score(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Musical-score order: the larger Chord_get_musical_score value sorts first, then the lower value at offset 152,
    // then the smaller Basic_guitar_chord_get_start_fret value. The order of these keys decides which chord leads a sorted list.
    if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) != (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
    {
      int flag;
      if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) > (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else if ((double)(*(float*)((nint)chord1 + 152)) != (double)(*(float*)((nint)chord2 + 152)))
    {
      int flag;
      if ((double)(*(float*)((nint)chord1 + 152)) < (double)(*(float*)((nint)chord2 + 152)))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else
    {
      int flag;
      // Final tie-break: identical start frets make the result false, which keeps the order
      // strict.
      if (Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord1) < Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Guitar_chord_less_by_fret(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Position order: the smaller Basic_guitar_chord_get_start_fret value sorts first, then the larger Chord_get_musical_score, then the lower value
    // at offset 152.
    if (Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord1) != Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord2))
    {
      int flag;
      if (Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord1) < Basic_guitar_chord_get_start_fret((BrideMex.Basic_guitar_chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) != (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
    {
      int flag;
      if ((double)Chord_get_musical_score((BrideMex.Chord*)chord1) > (double)Chord_get_musical_score((BrideMex.Chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else
    {
      int flag;
      // The last key compares offset 152 with less-than, so chords equal on all three keys compare
      // false.
      if ((double)(*(float*)((nint)chord1 + 152)) < (double)(*(float*)((nint)chord2 + 152)))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    return result;
  }
  /// <summary>
  /// Keeps only the low 8 bits of cls_id; for example, 10 gives 10 and 266 also gives 10. self is
  /// not read.
  /// </summary>
  internal static unsafe int Chord_predicate_make_id(BrideMex.Chord_predicate* self, int cls_id)
  {
    int result = cls_id & 255;
    return result;
  }
  /// <summary>
  /// Passes exactly when Guitar_chord_has_required_degrees holds for the chord; the predicate
  /// itself keeps no settings.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Complete_shape_check(BrideMex.Complete_shape* self, BrideMex.Guitar_chord* chord)
  {
    bool result = Guitar_chord_has_required_degrees(chord);
    return result;
  }
  /// <summary>
  /// Id built from class 0 with no parameters.
  /// </summary>
  internal static unsafe int Complete_shape_get_id(BrideMex.Complete_shape* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 0);
    return result;
  }
  /// <summary>
  /// Id for class 1, combined with the ints at offsets 4 and 8 by the three-argument overload of
  /// Chord_predicate_make_id.
  /// </summary>
  internal static unsafe int Chord_num_notes_get_id(BrideMex.Chord_num_notes* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 1, *(int*)((nint)self + 4), *(int*)((nint)self + 8));
    return result;
  }
  /// <summary>
  /// Destruction passes straight to the Chord_predicate base, as in the other predicates' destroy
  /// methods.
  /// </summary>
  internal static unsafe void Chord_num_notes_destroy(BrideMex.Chord_num_notes* self)
  {
    Chord_predicate_destroy((BrideMex.Chord_predicate*)self);
  }
  /// <summary>
  /// Id for class 2, combined with the int at offset 4.
  /// </summary>
  internal static unsafe int Allow_silent_gstrings_get_id(BrideMex.Allow_silent_gstrings* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 2, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void Allow_silent_gstrings_destroy(BrideMex.Allow_silent_gstrings* self)
  {
    Chord_predicate_destroy((BrideMex.Chord_predicate*)self);
  }
  /// <summary>
  /// A negative requested degree at offset 8 turns the filter off, so every chord passes.
  /// Otherwise, a shape for which Chord_shape_has_root_note reports true rejects the chord before
  /// the bass note is examined.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_inversion_check(BrideMex.Chord_inversion* self, BrideMex.Guitar_chord* chord)
  {
    bool result;
    if (*(int*)((nint)self + 8) < 0)
    {
      result = true;
    }
    else if (Chord_shape_has_root_note(Chord_get_shape((BrideMex.Chord*)chord)))
    {
      result = false;
    }
    else
    {
      int flag;
      // Passes only when the degree of the note taken through Basic_guitar_chord_get_bass_note equals the requested inversion.
      if (Chord_shape_note_get_degree(Chord_note_get_value((BrideMex.Chord_note*)NotePtr_Get(Basic_guitar_chord_get_bass_note((BrideMex.Basic_guitar_chord*)chord)))) == *(int*)((nint)self + 8))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_inversion_check_shape(BrideMex.Chord_inversion* self, BrideMex.ShapePtr* chord_shape)
  {
    bool result;
    // A shape for which Chord_shape_has_root_note reports true can never satisfy an inversion. Otherwise the shape
    // passes when Chord_shape_index_of_degree finds the requested degree, meaning it returns anything other than -1.
    if (Chord_shape_has_root_note(ShapePtr_Get(chord_shape)))
    {
      result = false;
    }
    else
    {
      int flag;
      if (Chord_shape_index_of_degree(ShapePtr_Get(chord_shape), *(int*)((nint)self + 8)) != -1)
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    return result;
  }
  /// <summary>
  /// The id uses the int at offset 4, while both checks read the requested degree at offset 8.
  /// </summary>
  internal static unsafe int Chord_inversion_get_id(BrideMex.Chord_inversion* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 3, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void Chord_inversion_destroy(BrideMex.Chord_inversion* self)
  {
    Chord_predicate_destroy((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_top_note_degree_check(BrideMex.Chord_top_note_degree* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Passes when the degree of the note taken through Basic_guitar_chord_get_top_note matches the stored top-note degree.
    if (Chord_shape_note_get_degree(Chord_note_get_value((BrideMex.Chord_note*)NotePtr_Get(Basic_guitar_chord_get_top_note((BrideMex.Basic_guitar_chord*)chord)))) == *(int*)((nint)self + 4))
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Chord_top_note_degree_check_shape(BrideMex.Chord_top_note_degree* self, BrideMex.ShapePtr* chord_shape)
  {
    int flag;
    // At shape level, it is enough that the degree occurs anywhere in the shape. The exact top
    // note is checked per chord in Chord_top_note_degree_check.
    if (Chord_shape_index_of_degree(ShapePtr_Get(chord_shape), *(int*)((nint)self + 4)) != -1)
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  /// <summary>
  /// Id for class 4, built from the stored degree at offset 4, the same field both checks compare.
  /// </summary>
  internal static unsafe int Chord_top_note_degree_get_id(BrideMex.Chord_top_note_degree* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 4, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void Chord_top_note_degree_destroy(BrideMex.Chord_top_note_degree* self)
  {
    Chord_predicate_destroy((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Ignore_gstring_predicate_check(BrideMex.Ignore_gstring_predicate* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Rejects any chord for which Basic_guitar_chord_has_note_on_gstring reports true for the string stored at offset 4.
    if (!Basic_guitar_chord_has_note_on_gstring((BrideMex.Basic_guitar_chord*)chord, *(int*)((nint)self + 4)))
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Ignore_gstring_predicate_check_shape(BrideMex.Ignore_gstring_predicate* self, BrideMex.ShapePtr* chord_shape)
  {
    // This filter cannot be decided from a shape alone, so every shape passes and the check
    // happens per chord in Ignore_gstring_predicate_check.
    bool result = true;
    return result;
  }
  /// <summary>
  /// Id for class 9, combined with the string number at offset 4 that the check tests.
  /// </summary>
  internal static unsafe int Ignore_gstring_predicate_get_id(BrideMex.Ignore_gstring_predicate* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 9, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void Ignore_gstring_predicate_destroy(BrideMex.Ignore_gstring_predicate* self)
  {
    Chord_predicate_destroy((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool No_barre_predicate_check(BrideMex.No_barre_predicate* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Rejects any chord for which Basic_guitar_chord_has_barre reports true.
    if (!Basic_guitar_chord_has_barre((BrideMex.Basic_guitar_chord*)chord))
    {
      flag = 1;
    }
    else
    {
      flag = 0;
    }
    bool result = flag != 0;
    return result;
  }
  /// <summary>
  /// Shapes are not filtered here: every one passes, and barres are judged per chord in
  /// No_barre_predicate_check.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool No_barre_predicate_check_shape(BrideMex.No_barre_predicate* self, BrideMex.ShapePtr* chord_shape)
  {
    bool result = true;
    return result;
  }
  /// <summary>
  /// Id for class 10 with no parameters.
  /// </summary>
  internal static unsafe int No_barre_predicate_get_id(BrideMex.No_barre_predicate* self)
  {
    int result = Chord_predicate_make_id((BrideMex.Chord_predicate*)self, 10);
    return result;
  }
  /// <summary>
  /// Returns the int at offset 8 of the guitar.
  /// </summary>
  internal static unsafe int Guitar_get_max_chord_span(BrideMex.Guitar* self)
  {
    int result = *(int*)((nint)self + 8);
    return result;
  }
  /// <summary>
  /// Destruction chains upward: Jazz to Acoustic to Classical to Guitar, and Electric to Classical
  /// to Guitar; no level does work of its own.
  /// </summary>
  internal static unsafe void Classical_guitar_destroy(BrideMex.Classical_guitar* self)
  {
    Guitar_destroy((BrideMex.Guitar*)self);
  }
  internal static unsafe void Acoustic_guitar_destroy(BrideMex.Acoustic_guitar* self)
  {
    Classical_guitar_destroy((BrideMex.Classical_guitar*)self);
  }
  internal static unsafe void Jazz_guitar_destroy(BrideMex.Jazz_guitar* self)
  {
    Acoustic_guitar_destroy((BrideMex.Acoustic_guitar*)self);
  }
  internal static unsafe void Electric_guitar_destroy(BrideMex.Electric_guitar* self)
  {
    Classical_guitar_destroy((BrideMex.Classical_guitar*)self);
  }
  /// <summary>
  /// Stores the guitar pointer at offset 0 before calling Chord_generator_generate_chords, so any
  /// read of that field during generation sees the new guitar.
  /// </summary>
  internal static unsafe void Chord_generator_set_guitar(BrideMex.Chord_generator* self, BrideMex.Guitar* val)
  {
    *(int*)self = (int)val;
    Chord_generator_generate_chords(self);
  }
  /// <summary>
  /// Clears the vector's contents with GuitarChordVector_Tidy, then frees the vector object itself
  /// only when bit 0 of flags is set. Returns self.
  /// </summary>
  internal static unsafe void* GuitarChordVector_DeletingDestructor(std.GuitarChordVector* self, uint flags)
  {
    GuitarChordVector_Tidy(self);
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  /// <summary>
  /// Releases the map's contents through RootShapeMap_Tidy, treating the holder's start as the map
  /// itself.
  /// </summary>
  internal static unsafe void RootShapeMapHolder_Destruct(std.RootShapeMapHolder* self)
  {
    RootShapeMap_Tidy((std.RootShapeMap*)self);
  }
  /// <summary>
  /// Releases the queue's contents through RootShapeDeque_Tidy, treating the queue's start as its
  /// deque.
  /// </summary>
  internal static unsafe void RootShapeQueue_Destruct(std.RootShapeQueue* self)
  {
    RootShapeDeque_Tidy((std.RootShapeDeque*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool Less_by_mus_score_compare(BrideMex.Less_by_mus_score* self, BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    // Less_by_mus_score delegates to Guitar_chord_less_by_mus_score, so it uses Chord_get_musical_score as the primary key.
    bool result = Guitar_chord_less_by_mus_score(chord1, chord2);
    return result;
  }
}
