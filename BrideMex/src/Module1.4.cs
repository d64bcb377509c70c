using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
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
  internal static unsafe void bcw(std.ie.const_iterator* self)
  {
    if (!alw((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // Steps backward: from the end sentinel it moves to the node returned by bak. From a node with
    // a non-sentinel left subtree, it takes that subtree's rightmost node. Otherwise it climbs
    // while it is its parent's left child. Stepping before the first element is rejected.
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
  internal static unsafe std.fc* bcx(std.fc* self, int _Off)
  {
    bdj((std.cq*)self, _Off);
    std.fc* result = self;
    return result;
  }
  internal static unsafe std.jg* bcy(std.jg* self, int _Off)
  {
    bdk((std.ib*)self, _Off);
    std.jg* result = self;
    return result;
  }
  internal static unsafe std.ib* bcz(std.ib* self, BrideMex.cm* _Ptr, std._Container_base_aux* _Pvector)
  {
    bdb((std.jp*)self);
    // The pointer must lie inside the container range at offsets 12..16, with the end included. A
    // null container is rejected.
    if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
    {
      _invalid_parameter_noinfo();
    }
    alt((std._Iterator_base_aux*)self, _Pvector);
    *(int*)((nint)self + 4) = (int)_Ptr;
    return self;
  }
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
  internal static unsafe std.jp* bdb(std.jp* self)
  {
    bdc((std.jq*)self);
    return self;
  }
  internal static unsafe std.jq* bdc(std.jq* self)
  {
    als((std._Iterator_base_aux*)self);
    return self;
  }
  internal static unsafe void bdd(std.ie* self, std.jc._Node* _Rootnode)
  {
    std.jc._Node* node = _Rootnode;
    // Recurses only into the right subtree and loops down the left, which keeps recursion depth
    // bounded by right-spine height. Each node is released after its children are read.
    while (*bah(node) == 0)
    {
      bdd(self, (std.jc._Node*)*(int*)bak(node));
      node = (std.jc._Node*)*(int*)baj(node);
      bdh((std.ji*)((nint)self + 12), _Rootnode);
      bbz((std.ji*)((nint)self + 12), _Rootnode, 1u);
      _Rootnode = node;
    }
  }
  internal static unsafe std.jc._Node* bde(std.jc._Node* _Pnode)
  {
    // Descends right to the subtree maximum.
    while (*bah((std.jc._Node*)*(int*)bak(_Pnode)) == 0)
    {
      _Pnode = (std.jc._Node*)*(int*)bak(_Pnode);
    }
    std.jc._Node* result = _Pnode;
    return result;
  }
  internal static unsafe std.jc._Node* bdf(std.jc._Node* _Pnode)
  {
    // Descends left until the next left link is a sentinel; this yields the minimum of the
    // subtree.
    while (*bah((std.jc._Node*)*(int*)baj(_Pnode)) == 0)
    {
      _Pnode = (std.jc._Node*)*(int*)baj(_Pnode);
    }
    std.jc._Node* result = _Pnode;
    return result;
  }
  internal static unsafe void bdh(std.ji* self, std.jc._Node* _Ptr)
  {
    bei(_Ptr);
  }
  internal static unsafe void bdi(std.jj* self, std.jc._Node** _Ptr, std.jc._Node** _Val)
  {
    bej(_Ptr, _Val);
  }
  internal static unsafe std.ie.const_iterator* bcu(std.ie.const_iterator* self)
  {
    bdm(self);
    std.ie.const_iterator* result = self;
    return result;
  }
  internal static unsafe std.cq* bdj(std.cq* self, int _Off)
  {
    if (!alw((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // Moves by _Off elements of 28 bytes. The result must stay between the container bounds held
    // at offsets 12 and 16; one past the last element is allowed.
    if ((uint)(*(int*)((nint)self + 4) + _Off * 28) > (uint)(*(int*)((nint)alu((std._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((nint)self + 4) + _Off * 28) < (uint)(*(int*)((nint)alu((std._Iterator_base_aux*)self) + 12)))
    {
      _invalid_parameter_noinfo();
    }
    *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + _Off * 28;
    std.cq* result = self;
    return result;
  }
  internal static unsafe std.ib* bdk(std.ib* self, int _Off)
  {
    if (!alw((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // Same bounds check as bdj, but for 8-byte elements.
    if ((uint)(*(int*)((nint)self + 4) + _Off * 8) > (uint)(*(int*)((nint)alu((std._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((nint)self + 4) + _Off * 8) < (uint)(*(int*)((nint)alu((std._Iterator_base_aux*)self) + 12)))
    {
      _invalid_parameter_noinfo();
    }
    *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + _Off * 8;
    std.ib* result = self;
    return result;
  }
  internal static unsafe void bdm(std.ie.const_iterator* self)
  {
    if (!alw((std._Iterator_base_aux*)self))
    {
      _invalid_parameter_noinfo();
    }
    // Steps forward: the end sentinel cannot be advanced. A right subtree yields its leftmost
    // node; otherwise it climbs while it is its parent's right child.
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
  internal static unsafe std.dd* bdo(std.dn* self, std.cq _First, std.cq _Last, std.dd* _Ptr)
  {
    std.dd* result = bek(_First, _Last, _Ptr, (std.eb*)((nint)self + 8));
    return result;
  }
  internal static unsafe std.dd* bds(std.dn* self, std.dd* _First, std.dd* _Last, std.dd* _Ptr)
  {
    std.dd* result = bep(_First, _Last, _Ptr, (std.eb*)((nint)self + 8));
    return result;
  }
  internal static unsafe std.fx* bdv(std.fx* self, std.eb* allocator)
  {
    return self;
  }
  internal static unsafe BrideMex.cm* bdy(std.dp* self, BrideMex.cm* _First, BrideMex.cm* _Last, BrideMex.cm* _Ptr)
  {
    BrideMex.cm* result = bev(_First, _Last, _Ptr, (std.it*)((nint)self + 8));
    return result;
  }
  internal static unsafe std.fx* beb(std.fx* self, std.it* allocator)
  {
    return self;
  }
  internal static unsafe void bed(std.jc._Node** _Ptr)
  {
  }
  internal static unsafe void bee(sbyte* _Left, sbyte* _Right)
  {
    // Swapping a byte with itself is skipped.
    if ((nint)_Left != (nint)_Right)
    {
      sbyte temp = *_Left;
      *_Left = *_Right;
      *_Right = temp;
    }
  }
  internal static unsafe std.jj* bef(std.jj* self, std.ef* other)
  {
    return self;
  }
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
    // Placement new into _Ptr; the value is stored only when the returned slot is non-null.
    if (slot != null)
    {
      *(int*)slot = *(int*)_Val;
    }
  }
  internal static unsafe std._Nonscalar_ptr_iterator_tag bel(std.dd** first, std.dd** last)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  internal static unsafe std._Nonscalar_ptr_iterator_tag ben(BrideMex.cm** first, BrideMex.cm** last)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  internal static unsafe void bdr(std.dd* _First, std.dd* _Last, std.eb* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
  {
    while ((nint)_First != (nint)_Last)
    {
      bfc(_Al, _First);
      _First = (std.dd*)((nint)_First + 28);
    }
  }
  internal static unsafe std.dd* beq(std.dd** _It)
  {
    std.dd* result;
    result = beq(_It, new std._Unchanged_checked_iterator_base_type_tag());
    return result;
  }
  internal static unsafe void ber(std.dd* _First, std.dd* _Last, std.dd* _Val)
  {
    while ((nint)_First != (nint)_Last)
    {
      caz(_First, _Val);
      _First = (std.dd*)((nint)_First + 28);
    }
  }
  internal static unsafe std.random_access_iterator_tag* bes(std.random_access_iterator_tag* tag, std.dd** first, std.dd** last)
  {
    std.random_access_iterator_tag* result = tag;
    return result;
  }
  internal static unsafe std._Swap_move_tag bet(std.dd** iterator)
  {
    std._Swap_move_tag tag;
    tag = default;
    return tag;
  }
  internal static unsafe void bdx(BrideMex.cm* _First, BrideMex.cm* _Last, std.it* _Al, std._Nonscalar_ptr_iterator_tag pointerTag)
  {
    while ((nint)_First != (nint)_Last)
    {
      bfe(_Al, _First);
      _First = (BrideMex.cm*)((nint)_First + 8);
    }
  }
  internal static unsafe BrideMex.cm* bew(BrideMex.cm** _It)
  {
    BrideMex.cm* result;
    result = bew(_It, new std._Unchanged_checked_iterator_base_type_tag());
    return result;
  }
  internal static unsafe void bex(BrideMex.cm* _First, BrideMex.cm* _Last, BrideMex.cm* _Val)
  {
    while ((nint)_First != (nint)_Last)
    {
      ari(_First, _Val);
      _First = (BrideMex.cm*)((nint)_First + 8);
    }
  }
  internal static unsafe std.random_access_iterator_tag* bey(std.random_access_iterator_tag* tag, BrideMex.cm** first, BrideMex.cm** last)
  {
    std.random_access_iterator_tag* result = tag;
    return result;
  }
  internal static unsafe std._Undefined_move_tag bez(BrideMex.cm** iterator)
  {
    std._Undefined_move_tag tag;
    tag = default;
    return tag;
  }
  internal static unsafe void bfb(std.eb* self, std.dd* _Ptr, std.dd* _Val)
  {
    bfm(_Ptr, _Val);
  }
  internal static unsafe void bfc(std.eb* self, std.dd* _Ptr)
  {
    bfn(_Ptr);
  }
  internal static unsafe void bfd(std.it* self, BrideMex.cm* _Ptr, BrideMex.cm* _Val)
  {
    bfo(_Ptr, _Val);
  }
  internal static unsafe void bfe(std.it* self, BrideMex.cm* _Ptr)
  {
    bfp(_Ptr);
  }
  internal static unsafe std.dd* bff(std.cq* _It)
  {
    std.dd* result;
    result = bfs(_It, new std._Different_checked_iterator_base_type_tag());
    return result;
  }
  internal static unsafe std._Nonscalar_ptr_iterator_tag bfg(std.cq* source, std.dd** dest)
  {
    std._Nonscalar_ptr_iterator_tag tag;
    tag = default;
    return tag;
  }
  internal static unsafe std.dd* beq(std.dd** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
  {
    std.dd* result = (std.dd*)*(int*)_It;
    return result;
  }
  internal static unsafe std.dd* bfj(std.dd* _First, std.dd* _Last, std.dd* _Dest, std.forward_iterator_tag iteratorTag, std._Swap_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
  {
    // Copies backward from the end of the range, so overlapping ranges that shift to higher
    // addresses are not overwritten before they are read. Returns the new start of the
    // destination.
    while ((nint)_First != (nint)_Last)
    {
      _Last = (std.dd*)((nint)_Last - 28);
      _Dest = (std.dd*)((nint)_Dest - 28);
      bft(_Dest, _Last);
    }
    std.dd* result = _Dest;
    return result;
  }
  internal static unsafe BrideMex.cm* bfk(BrideMex.cm* _First, BrideMex.cm* _Last, BrideMex.cm* _Dest, std.it* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
  {
    BrideMex.cm* result = bfu(_First, _Last, _Dest, _Al);
    return result;
  }
  internal static unsafe BrideMex.cm* bew(BrideMex.cm** _It, std._Unchanged_checked_iterator_base_type_tag baseTag)
  {
    BrideMex.cm* result = (BrideMex.cm*)*(int*)_It;
    return result;
  }
  internal static unsafe void bfn(std.dd* _Ptr)
  {
    bfq(_Ptr, 0u);
  }
  internal static unsafe void bfp(BrideMex.cm* _Ptr)
  {
    bfr(_Ptr, 0u);
  }
  internal static unsafe void* bfq(std.dd* self, uint flags)
  {
    cal(self);
    // Bit 0 of flags also frees the storage after the destructor runs; with 0, only the destructor
    // runs.
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  internal static unsafe void* bfr(BrideMex.cm* self, uint flags)
  {
    arj(self);
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  internal static unsafe std.dd* bfs(std.cq* _It, std._Different_checked_iterator_base_type_tag baseTag)
  {
    std.dd* result = bfw(_It);
    return result;
  }
  internal static unsafe void bft(std.dd* _Left, std.dd* _Right)
  {
    cba(_Left, _Right);
  }
  internal static unsafe BrideMex.cm* bfv(BrideMex.cm* _First, BrideMex.cm* _Last, BrideMex.cm* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
  {
    // Backward copy as in bfj, for 8-byte elements.
    while ((nint)_First != (nint)_Last)
    {
      _Last = (BrideMex.cm*)((nint)_Last - 8);
      _Dest = (BrideMex.cm*)((nint)_Dest - 8);
      ari(_Dest, _Last);
    }
    BrideMex.cm* result = _Dest;
    return result;
  }
  internal static unsafe std.dd* bfw(std.cq* self)
  {
    std.dd* result = (std.dd*)*(int*)((nint)self + 4);
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool bfy(sbyte ch)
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
  internal static int bfz(sbyte ch)
  {
    // Assumes a decimal digit character that has already passed bfy. For example, '7' (code 55)
    // gives 7. Other characters give values outside 0..9.
    int digit = (int)ch - 48;
    return digit;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool bga(int p1, int p2)
  {
    int flag;
    // Two pitches are treated as the same note class when they differ by a whole number of
    // octaves. For example, 40 and 52 differ by 12, so this returns true. Equal pitches also
    // match, since 0 % 12 is 0.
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
  internal static unsafe BrideMex.Chord_note* bgb(BrideMex.Chord_note* self)
  {
    return self;
  }
  internal static unsafe void bgc(BrideMex.Chord_note* self, BrideMex.Chord_shape_note* chord_info_val, int pitch_val)
  {
    *(int*)self = (int)chord_info_val;
    *(int*)((nint)self + 4) = pitch_val;
  }
  internal static unsafe BrideMex.Chord_note* bgb(BrideMex.Chord_note* self, BrideMex.Chord_shape_note* chord_info_val, int pitch_val)
  {
    *(int*)self = (int)chord_info_val;
    *(int*)((nint)self + 4) = pitch_val;
    return self;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bgd(BrideMex.Chord_note* note1, BrideMex.Chord_note* note2)
  {
    int flag;
    if (amc(note1) < amc(note2))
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
  internal static unsafe int bgg(BrideMex.Chord_shape* self)
  {
    int result = *(int*)((nint)self + 88);
    return result;
  }
  internal static unsafe BrideMex.Internal_error* bgi(BrideMex.Internal_error* self, std.ag* err_msg)
  {
    cac((std.ag*)self, err_msg);
    return self;
  }
  internal static unsafe BrideMex.Guitar_chord_note* bgj(BrideMex.Guitar_chord_note* self, BrideMex.Chord_shape_note* shape_note, int pitch_val, int fret_val, int gstr_val)
  {
    bgb((BrideMex.Chord_note*)self, shape_note, pitch_val);
    *(int*)((nint)self + 8) = fret_val;
    *(int*)((nint)self + 12) = gstr_val;
    // Without a shape note, the flag at offset 16 is 0. Otherwise it is set when amb returns 1.
    if (shape_note == null)
    {
      *(sbyte*)((nint)self + 16) = 0;
    }
    else
    {
      int flag;
      if (amb(shape_note) == 1)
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
  /// Forces the flag at offset 16 on, whatever the shape note's amb value was.
  /// </summary>
  internal static unsafe void bgk(BrideMex.Guitar_chord_note* self)
  {
    *(sbyte*)((nint)self + 16) = 1;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bgd(BrideMex.cy* note1, BrideMex.cy* note2)
  {
    bool result = bgd((BrideMex.Chord_note*)bom(note1), (BrideMex.Chord_note*)bom(note2));
    return result;
  }
  internal static unsafe void bgn(BrideMex.Basic_guitar_chord* self, int fret, int gstring)
  {
    *(int*)((nint)self + 88) = fret;
    *(int*)((nint)self + 92) = gstring;
  }
  internal static unsafe int bgo(BrideMex.Basic_guitar_chord* self)
  {
    int result = *(int*)((nint)self + 80);
    return result;
  }
  internal static unsafe int bgr(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 136);
    return result;
  }
  internal static unsafe int bgs(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 140);
    return result;
  }
  internal static unsafe int bgt(BrideMex.Guitar_chord* self)
  {
    int result = *(int*)((nint)self + 144);
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bgu(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Score order: a lower value at offset 152 sorts first; on a tie, the larger boq value wins,
    // then the smaller amr value. Equal on all three gives false, so the order stays strict.
    if ((double)(*(float*)((nint)chord1 + 152)) != (double)(*(float*)((nint)chord2 + 152)))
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
    else if ((double)boq((BrideMex.dq*)chord1) != (double)boq((BrideMex.dq*)chord2))
    {
      int flag;
      if ((double)boq((BrideMex.dq*)chord1) > (double)boq((BrideMex.dq*)chord2))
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
      if (amr((BrideMex.Basic_guitar_chord*)chord1) < amr((BrideMex.Basic_guitar_chord*)chord2))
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
  internal static unsafe bool bgv(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Musical-score order: the larger boq value sorts first, then the lower value at offset 152,
    // then the smaller amr value. The order of these keys decides which chord leads a sorted list.
    if ((double)boq((BrideMex.dq*)chord1) != (double)boq((BrideMex.dq*)chord2))
    {
      int flag;
      if ((double)boq((BrideMex.dq*)chord1) > (double)boq((BrideMex.dq*)chord2))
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
      if (amr((BrideMex.Basic_guitar_chord*)chord1) < amr((BrideMex.Basic_guitar_chord*)chord2))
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
  internal static unsafe bool bgw(BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    bool result;
    // Position order: the smaller amr value sorts first, then the larger boq, then the lower value
    // at offset 152.
    if (amr((BrideMex.Basic_guitar_chord*)chord1) != amr((BrideMex.Basic_guitar_chord*)chord2))
    {
      int flag;
      if (amr((BrideMex.Basic_guitar_chord*)chord1) < amr((BrideMex.Basic_guitar_chord*)chord2))
      {
        flag = 1;
      }
      else
      {
        flag = 0;
      }
      result = flag != 0;
    }
    else if ((double)boq((BrideMex.dq*)chord1) != (double)boq((BrideMex.dq*)chord2))
    {
      int flag;
      if ((double)boq((BrideMex.dq*)chord1) > (double)boq((BrideMex.dq*)chord2))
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
  internal static unsafe int amw(BrideMex.Chord_predicate* self, int cls_id)
  {
    // Only the low 8 bits of the class id are kept. For example, 0x10A gives 10, the value used by
    // No_barre_predicate.
    int result = cls_id & 255;
    return result;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bgy(BrideMex.Complete_shape* self, BrideMex.Guitar_chord* chord)
  {
    bool result = bmr(chord);
    return result;
  }
  internal static unsafe int bgz(BrideMex.Complete_shape* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 0);
    return result;
  }
  internal static unsafe int bhb(BrideMex.Chord_num_notes* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 1, *(int*)((nint)self + 4), *(int*)((nint)self + 8));
    return result;
  }
  internal static unsafe void bhd(BrideMex.Chord_num_notes* self)
  {
    amx((BrideMex.Chord_predicate*)self);
  }
  internal static unsafe int bhf(BrideMex.Allow_silent_gstrings* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 2, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void bhh(BrideMex.Allow_silent_gstrings* self)
  {
    amx((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bhj(BrideMex.Chord_inversion* self, BrideMex.Guitar_chord* chord)
  {
    bool result;
    // A negative inversion value disables this filter, so every chord passes.
    if (*(int*)((nint)self + 8) < 0)
    {
      result = true;
    }
    else if (ame(bop((BrideMex.dq*)chord)))
    {
      result = false;
    }
    else
    {
      int flag;
      // Passes only when the degree of the note taken through amm equals the requested inversion.
      if (amb(axh((BrideMex.Chord_note*)arb(amm((BrideMex.Basic_guitar_chord*)chord)))) == *(int*)((nint)self + 8))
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
  internal static unsafe bool bhk(BrideMex.Chord_inversion* self, BrideMex.cm* chord_shape)
  {
    bool result;
    // A shape for which ame reports true can never satisfy an inversion. Otherwise the shape
    // passes when bgf finds the requested degree, meaning it returns anything other than -1.
    if (ame(ark(chord_shape)))
    {
      result = false;
    }
    else
    {
      int flag;
      if (bgf(ark(chord_shape), *(int*)((nint)self + 8)) != -1)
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
  internal static unsafe int bhl(BrideMex.Chord_inversion* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 3, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void bhn(BrideMex.Chord_inversion* self)
  {
    amx((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bhp(BrideMex.Chord_top_note_degree* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Passes when the degree of the note taken through amn matches the stored top-note degree.
    if (amb(axh((BrideMex.Chord_note*)arb(amn((BrideMex.Basic_guitar_chord*)chord)))) == *(int*)((nint)self + 4))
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
  internal static unsafe bool bhq(BrideMex.Chord_top_note_degree* self, BrideMex.cm* chord_shape)
  {
    int flag;
    // At shape level, it is enough that the degree occurs anywhere in the shape. The exact top
    // note is checked per chord in bhp.
    if (bgf(ark(chord_shape), *(int*)((nint)self + 4)) != -1)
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
  internal static unsafe int bhr(BrideMex.Chord_top_note_degree* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 4, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void bht(BrideMex.Chord_top_note_degree* self)
  {
    amx((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bhv(BrideMex.Ignore_gstring_predicate* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Rejects any chord for which bgm reports true for the string stored at offset 4.
    if (!bgm((BrideMex.Basic_guitar_chord*)chord, *(int*)((nint)self + 4)))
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
  internal static unsafe bool bhw(BrideMex.Ignore_gstring_predicate* self, BrideMex.cm* chord_shape)
  {
    // This filter cannot be decided from a shape alone, so every shape passes and the check
    // happens per chord in bhv.
    bool result = true;
    return result;
  }
  internal static unsafe int bhx(BrideMex.Ignore_gstring_predicate* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 9, *(int*)((nint)self + 4));
    return result;
  }
  internal static unsafe void bhz(BrideMex.Ignore_gstring_predicate* self)
  {
    amx((BrideMex.Chord_predicate*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool bia(BrideMex.No_barre_predicate* self, BrideMex.Guitar_chord* chord)
  {
    int flag;
    // Rejects any chord for which amo reports true.
    if (!amo((BrideMex.Basic_guitar_chord*)chord))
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
  internal static unsafe bool bib(BrideMex.No_barre_predicate* self, BrideMex.cm* chord_shape)
  {
    // Barre use depends on the fingering, so shapes always pass here.
    bool result = true;
    return result;
  }
  internal static unsafe int bic(BrideMex.No_barre_predicate* self)
  {
    int result = amw((BrideMex.Chord_predicate*)self, 10);
    return result;
  }
  internal static unsafe int bif(BrideMex.Guitar* self)
  {
    int result = *(int*)((nint)self + 8);
    return result;
  }
  internal static unsafe void bij(BrideMex.Classical_guitar* self)
  {
    bie((BrideMex.Guitar*)self);
  }
  internal static unsafe void bik(BrideMex.Acoustic_guitar* self)
  {
    bij((BrideMex.Classical_guitar*)self);
  }
  internal static unsafe void bin(BrideMex.Jazz_guitar* self)
  {
    bik((BrideMex.Acoustic_guitar*)self);
  }
  internal static unsafe void biq(BrideMex.Electric_guitar* self)
  {
    bij((BrideMex.Classical_guitar*)self);
  }
  internal static unsafe void biu(BrideMex.Chord_generator* self, BrideMex.Guitar* val)
  {
    *(int*)self = (int)val;
    bod(self);
  }
  internal static unsafe void* biv(std.cz* self, uint flags)
  {
    arm(self);
    if ((flags & 1u) != 0u)
    {
      delete((void*)self);
    }
    void* result = (void*)self;
    return result;
  }
  internal static unsafe void biw(std.da* self)
  {
    bot((std.ct*)self);
  }
  internal static unsafe void bix(std.db* self)
  {
    bpg((std.dr*)self);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool biy(BrideMex.Less_by_mus_score* self, BrideMex.Guitar_chord* chord1, BrideMex.Guitar_chord* chord2)
  {
    // Less_by_mus_score delegates to bgv, so it uses boq as the primary key.
    bool result = bgv(chord1, chord2);
    return result;
  }
}
