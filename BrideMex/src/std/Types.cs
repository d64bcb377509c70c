/*
 * Gives each native C++ library type and program type a managed struct with no fields and an exact
 * byte size, in the 32-bit layout, and marks it with NativeCppClass as a native C++ type. Managed
 * code holds pointers to these structs and passes them to the Module1 functions. The size alone
 * decides how much storage a local, an array element or an embedding field reserves, so it must
 * equal the native sizeof. A smaller size would let a write at a late offset, such as a string's
 * capacity at +24, run past that storage. Nested structs carry the sizes of native classes nested
 * in the outer one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	// Opaque native layouts of the 32-bit C++ library types: only the size is declared, the
	// Module1 functions read and write the fields at byte offsets.
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	internal struct @string { }
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	internal struct wstring { }
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	internal struct OpaqueString { }
	/// <summary>
	/// Every vector type is 24 bytes whatever its element, because a vector keeps its elements in a
	/// separately allocated block and its own size does not grow with them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct WStringVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct ShapePtrVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct PredicateVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct GuitarChordVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct IntVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct VectorValueBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct VectorAuxBase { }
	/// <summary>
	/// Every iterator here takes 8 bytes, twice the 4 of _Iterator_base_aux below, and const and
	/// non-const iterators have the same size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct WStringVectorConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct WStringVectorIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct ShapePtrVectorConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct ShapePtrVectorIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct GuitarChordVectorIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct WStringVectorIteratorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct WStringVectorIteratorAuxBase { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct ShapePtrVectorIteratorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct ShapePtrVectorIteratorAuxBase { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct jl { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct jm { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct ih { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct iw { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct jh { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct ja { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct jb { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct jd { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct ff { }
	/// <summary>
	/// These map and tree types all share the 32 bytes of RootShapeMap below.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeMapHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeTreeValueBase { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeTreeNodePtrBase { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeMapTraits { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeMapAuxBase { }
	/// <summary>
	/// The queue has exactly the 24 bytes of RootShapeDeque, and the deque's related types below
	/// match it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct RootShapeQueue { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct RootShapeDeque { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct RootShapeDequeValueBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct RootShapeDequeMapBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct RootShapeDequeAuxBase { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct RootShape { }
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct RootShapeMapEntry { }
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct RootShapeChordsPair { }
	/// <summary>
	/// Allocators are Size 1 because C++ gives an empty class one byte, so one embedded in a larger
	/// layout takes the same byte as in the native class.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct WStringAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ShapePtrAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ef { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ji { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct jj { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct MapNodeAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct AuxContAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ig { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct CopyBackwardCategoryTag { }
	/// <summary>
	/// 4 bytes is the width of one 32-bit pointer, the same as the aux slot at +0 of a string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct _Container_base_aux { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct _Aux_cont { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct _Iterator_base_aux { }
	/// <summary>
	/// This is 12 bytes in the 32-bit layout; logic_error and runtime_error below are 40, which is
	/// these 12 plus the 28 of a string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	[NativeCppClass]
	internal struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	[NativeCppClass]
	internal struct runtime_error { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ios_base { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ostream { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ofstream { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct _Fac_node { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct ie
	{
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
		internal struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
		internal struct const_iterator { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct jc
	{
		[StructLayout(LayoutKind.Sequential, Size = 20)]
		[NativeCppClass]
		internal struct _Node { }
	}
	/// <summary>
	/// Its iterator and const_iterator are 8 bytes like every other iterator, yet as distinct
	/// nested types a pointer to one is not a pointer to another of the same size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeMap
	{
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
		internal struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
		internal struct const_iterator { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct RootShapeTree
	{
		[StructLayout(LayoutKind.Sequential, Size = 32)]
		[NativeCppClass]
		internal struct _Node { }
	}
	/// <summary>
	/// locale is one 4-byte slot while its nested facet is 8 bytes, so a facet cannot be held
	/// inside a locale value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct locale
	{
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		[NativeCppClass]
		internal struct facet { }
	}
	/// <summary>
	/// Like the allocators, every tag type is one byte and has no fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Nonscalar_ptr_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Scalar_ptr_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct random_access_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct forward_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Range_checked_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Swap_move_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Undefined_move_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Unchanged_checked_iterator_base_type_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Different_checked_iterator_base_type_tag { }
}
