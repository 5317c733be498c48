/*
 * Low-level helpers that build values and pairs in raw memory, tear records down in place, copy
 * pointer ranges, step iterators and fill uint slots. Text records use a fixed layout: a heap
 * pointer or inline bytes at offset 0, a length at offset 16 and a capacity at offset 20. Teardown
 * frees the heap block only when capacity is 16 or more, then resets to length 0, capacity 15 and
 * first byte 0, so a second teardown frees nothing. Construct routines write nothing for a null
 * destination, and if the copy throws they call delete(dest, dest) from a finally block.
 * DeletingDestructor overloads run the same teardown and free the object only when bit 0 of the
 * flags is set.
 */
using System;

unsafe partial class Module1
{
	/// <summary>
	/// Tears down the text record at offset 4 of the pair and leaves the 4-byte value at offset 0
	/// as it is; it undoes InitializePair(std.arp*, ...), which builds the same record.
	/// </summary>
	internal static void DestroyPair(std.arp* pair)
	{
		std.cj* text = (std.cj*)((Byte*)(pair) + 4);
		// A capacity of 16 or more means the first word is a heap block to free; with capacity 15
		// the characters sit inline and nothing is freed. Example: capacity 31 frees the block,
		// capacity 15 does not.
		if (16 <= *((int*)((Byte*)(text) + 20)))
		{
			delete(*((void**)(text)));
		}
		*((int*)((Byte*)(text) + 20)) = 15;
		*((int*)((Byte*)(text) + 16)) = 0;
		*((sbyte*)(text)) = 0;
	}
	/// <summary>
	/// Same teardown applied to the record at offset 0 of text itself; afterwards length is 0,
	/// capacity 15 and the first byte is 0, so calling it again frees nothing.
	/// </summary>
	internal static void TidyString(std.bgj* text)
	{
		if (16 <= *((int*)((Byte*)(text) + 20)))
		{
			delete(*((void**)(text)));
		}
		*((int*)((Byte*)(text) + 20)) = 15;
		*((int*)((Byte*)(text) + 16)) = 0;
		*((sbyte*)(text)) = 0;
	}
	/// <summary>
	/// Releases the three pointer slots at offset 4 of owner: the first slot holds the start of a
	/// heap block, and the slots at +4 and +8 are cleared along with it.
	/// </summary>
	internal static void DestroyVectorMember(std.bgq* owner)
	{
		std.kz* vector = (std.kz*)((Byte*)(owner) + 4);
		// A null start means nothing was allocated, so imp and delete are skipped; all three slots
		// are still set to null.
		if (*((void**)(vector)) != null)
		{
			// imp receives the block before the next line frees its memory.
			imp(((std._Container_base0*)vector));
			delete(*((void**)(vector)));
		}
		*((void**)(vector)) = null;
		*((void**)((Byte*)(vector) + 4)) = null;
		*((void**)((Byte*)(vector) + 8)) = null;
	}
	/// <summary>
	/// Same teardown as the std.arp overload, for pair type std.bgr.
	/// </summary>
	internal static void DestroyPair(std.bgr* pair)
	{
		std.cj* text = (std.cj*)((Byte*)(pair) + 4);
		if (16 <= *((int*)((Byte*)(text) + 20)))
		{
			delete(*((void**)(text)));
		}
		*((int*)((Byte*)(text) + 20)) = 15;
		*((int*)((Byte*)(text) + 16)) = 0;
		*((sbyte*)(text)) = 0;
	}
	/// <summary>
	/// Returns its argument unchanged; every Forward and Move overload below does the same.
	/// </summary>
	internal static INameValue** Forward(INameValue** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns an empty tag value without reading the iterator or the pointer, so only the return
	/// type carries meaning.
	/// </summary>
	internal static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.ca* iterator, CDXStyle** pointer)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same empty tag result as the overload above.
	/// </summary>
	internal static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.dn* iterator, int** pointer)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.dt* iterator, ccSparseSet_Unit** pointer)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Does nothing; neither the unit nor its memory is touched.
	/// </summary>
	internal static void Destroy(std.zz* _Alval, ccSparseSet_Unit* _Pdest)
	{
	}

	internal static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.eg* iterator, ModelObject*** pointer)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal static std._Nonscalar_ptr_iterator_tag IteratorCategory(std.ei* iterator, Atom*** pointer)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Copies the pointer slots in [_First, _Last) to _Dest with memmove, which accepts overlapping
	/// ranges, and returns the slot just past the last one written.
	/// </summary>
	internal static Atom** CopyAtomPointers(Atom** _First, Atom** _Last, Atom** _Dest, std.acd* allocator, std._Scalar_ptr_iterator_tag category)
	{
		// The byte distance is cut to whole 4-byte slots and scaled back. Example: a distance of
		// 12 bytes gives 12 >> 2 = 3 slots and 3 * 4 = 12 bytes. An empty range gives 0, and the
		// result is _Dest itself.
		uint byteCount = (uint)((int)(((Byte*)(_Last) - (Byte*)(_First)) >> 2) * 4);
		// memmove returns _Dest, so adding byteCount gives the end of the copied range.
		return (Atom**)((Byte*)(memmove(_Dest, _First, byteCount)) + byteCount);
	}

	/// <summary>
	/// Tears down the record at _Pdest in place with the same capacity check and reset as
	/// TidyString; _Alval is not read.
	/// </summary>
	internal static void Destroy(std.zd* _Alval, std.cj* _Pdest)
	{
		if (16 <= *((int*)((Byte*)(_Pdest) + 20)))
		{
			delete(*((void**)(_Pdest)));
		}
		*((int*)((Byte*)(_Pdest) + 20)) = 15;
		*((int*)((Byte*)(_Pdest) + 16)) = 0;
		*((sbyte*)(_Pdest)) = 0;
	}
	/// <summary>
	/// Same in-place teardown for std.ld records.
	/// </summary>
	internal static void Destroy(std.aab* _Alval, std.ld* _Pdest)
	{
		if (16 <= *((int*)((Byte*)(_Pdest) + 20)))
		{
			delete(*((void**)(_Pdest)));
		}
		*((int*)((Byte*)(_Pdest) + 20)) = 15;
		*((int*)((Byte*)(_Pdest) + 16)) = 0;
		*((sbyte*)(_Pdest)) = 0;
	}
	/// <summary>
	/// Copies a two-field pair into raw storage at _Pdest: a 4-byte field at offset 0 and a 4-byte
	/// field at offset 4. The other ConstructPair overloads follow this pattern and differ only in
	/// the width and offset of the second field.
	/// </summary>
	internal static void ConstructPair(std.att* _Alval, std.aiq* _Pdest, std.bdx* _Src)
	{
		bool constructed = false;
		try
		{
			// A null destination writes nothing but still counts as constructed, so the cleanup
			// below does not run.
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((int*)((Byte*)(_Pdest) + 4)) = *((int*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			// constructed is still false here only when the copy threw; delete(_Pdest, _Pdest)
			// then runs on the destination while the exception continues outward.
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// Ignores its argument and returns null; the other NullPointer overloads do the same.
	/// </summary>
	internal static Atom** NullPointer(Atom** value)
	{
		return null;
	}

	/// <summary>
	/// Same slot arithmetic and memmove as CopyAtomPointers; the allocator and valueType arguments
	/// are not read.
	/// </summary>
	internal static Atom** UninitializedCopy(Atom** _First, Atom** _Last, Atom** _Dest, std.za* allocator, Atom** valueType, std._Scalar_ptr_iterator_tag category)
	{
		uint byteCount = (uint)((int)(((Byte*)(_Last) - (Byte*)(_First)) >> 2) * 4);
		return (Atom**)((Byte*)(memmove(_Dest, _First, byteCount)) + byteCount);
	}

	internal static std.cj* NullPointer(std.cj* value)
	{
		return null;
	}

	/// <summary>
	/// Does nothing.
	/// </summary>
	internal static void Destroy(std.zj* _Alval, cs.lq* _Pdest)
	{
	}

	internal static void Destroy(std.zl* _Alval, cs.kc* _Pdest)
	{
	}

	internal static void Destroy(std.zn* _Alval, FileCord* _Pdest)
	{
	}

	/// <summary>
	/// Passes the element to dyq; its memory is not freed here.
	/// </summary>
	internal static void Destroy(std.zv* _Alval, cs.csIsotope* _Pdest)
	{
		dyq(_Pdest);
	}

	/// <summary>
	/// Passes the element to hqs without freeing it.
	/// </summary>
	internal static void Destroy(std.zx* _Alval, cs.csElement* _Pdest)
	{
		hqs(_Pdest);
	}

	internal static std.ld* NullPointer(std.ld* value)
	{
		return null;
	}

	/// <summary>
	/// Passes the cube to hqt without freeing it.
	/// </summary>
	internal static void Destroy(std.aaz* _Alval, MODensityCube* _Pdest)
	{
		hqt(_Pdest);
	}

	/// <summary>
	/// Writes the value at *_Val into _Count consecutive 4-byte slots starting at _Dest. Example:
	/// _Count 3 fills _Dest[0], _Dest[1] and _Dest[2]; _Count 0 writes nothing.
	/// </summary>
	internal static void FillUInts(uint* _Dest, uint _Count, uint* _Val)
	{
		// Without this guard the do-while would write one slot before testing the count.
		if (0 < _Count)
		{
			do
			{
				*((int*)(_Dest)) = *((int*)(_Val));
				_Count = _Count - 1;
				// Advances one 4-byte slot.
				_Dest = (uint*)((Byte*)(_Dest) + 4);
			}
			while (0 < _Count);
		}
	}

	internal static xd** NullPointer(xd** value)
	{
		return null;
	}

	/// <summary>
	/// Same slot arithmetic and memmove as CopyAtomPointers, for xd pointer slots.
	/// </summary>
	internal static xd** UninitializedCopy(xd** _First, xd** _Last, xd** _Dest, std.aqc* allocator, xd** valueType, std._Scalar_ptr_iterator_tag category)
	{
		uint byteCount = (uint)((int)(((Byte*)(_Last) - (Byte*)(_First)) >> 2) * 4);
		return (xd**)((Byte*)(memmove(_Dest, _First, byteCount)) + byteCount);
	}

	/// <summary>
	/// The second field is one byte at offset 4.
	/// </summary>
	internal static void ConstructPair(std.auc* _Alval, std.arf* _Pdest, std.beo* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((sbyte*)((Byte*)(_Pdest) + 4)) = *((sbyte*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	internal static void ConstructPair(std.auh* _Alval, std.arg* _Pdest, std.beq* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((sbyte*)((Byte*)(_Pdest) + 4)) = *((sbyte*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is a 2-byte short at offset 4.
	/// </summary>
	internal static void ConstructPair(std.aum* _Alval, std.arh* _Pdest, std.bes* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((short*)((Byte*)(_Pdest) + 4)) = *((short*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is an 8-byte long at offset 8; bytes 4 to 7 of the destination are not
	/// written.
	/// </summary>
	internal static void ConstructPair(std.aur* _Alval, std.ari* _Pdest, std.beu* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((long*)((Byte*)(_Pdest) + 8)) = *((long*)((Byte*)(_Src) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	internal static void ConstructPair(std.auw* _Alval, std.arj* _Pdest, std.bew* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((sbyte*)((Byte*)(_Pdest) + 4)) = *((sbyte*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is a 2-byte ushort at offset 4.
	/// </summary>
	internal static void ConstructPair(std.avb* _Alval, std.ark* _Pdest, std.bey* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((ushort*)((Byte*)(_Pdest) + 4)) = *((ushort*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	internal static void ConstructPair(std.avg* _Alval, std.arl* _Pdest, std.bfa* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((int*)((Byte*)(_Pdest) + 4)) = *((int*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is an 8-byte long at offset 8, with bytes 4 to 7 left unwritten.
	/// </summary>
	internal static void ConstructPair(std.avl* _Alval, std.arm* _Pdest, std.bfc* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((long*)((Byte*)(_Pdest) + 8)) = *((long*)((Byte*)(_Src) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is a 4-byte float at offset 4.
	/// </summary>
	internal static void ConstructPair(std.avq* _Alval, std.arn* _Pdest, std.bfe* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((float*)((Byte*)(_Pdest) + 4)) = *((float*)((Byte*)(_Src) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// The second field is an 8-byte double at offset 8, with bytes 4 to 7 left unwritten.
	/// </summary>
	internal static void ConstructPair(std.avv* _Alval, std.aro* _Pdest, std.bfg* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((int*)(_Pdest)) = *((int*)(_Src));
				*((double*)((Byte*)(_Pdest) + 8)) = *((double*)((Byte*)(_Src) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards to AllocatorConstructPair, which writes the key and builds the text record at
	/// offset 4.
	/// </summary>
	internal static void ConstructPair(std.awa* _Alval, std.arp* _Pdest, std.atp* _Src)
	{
		AllocatorConstructPair(_Alval, _Pdest, _Src);
	}

	internal static bool* Forward(bool* _Arg)
	{
		return _Arg;
	}

	internal static std.aqi* Forward(std.aqi* _Arg)
	{
		return _Arg;
	}

	internal static std.aqk* Forward(std.aqk* _Arg)
	{
		return _Arg;
	}

	internal static std.aqm* Forward(std.aqm* _Arg)
	{
		return _Arg;
	}

	internal static std.aqo* Forward(std.aqo* _Arg)
	{
		return _Arg;
	}

	internal static std.aqq* Forward(std.aqq* _Arg)
	{
		return _Arg;
	}

	internal static std.aqs* Forward(std.aqs* _Arg)
	{
		return _Arg;
	}

	internal static std.aqu* Forward(std.aqu* _Arg)
	{
		return _Arg;
	}

	internal static std.aqw* Forward(std.aqw* _Arg)
	{
		return _Arg;
	}

	internal static std.aqy* Forward(std.aqy* _Arg)
	{
		return _Arg;
	}

	internal static std.ara* Forward(std.ara* _Arg)
	{
		return _Arg;
	}

	internal static std.arc* Forward(std.arc* _Arg)
	{
		return _Arg;
	}

	internal static ModelObject** Forward(ModelObject** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies one pointer-sized slot from _Src to _Pdest, with the same null check and cleanup on
	/// throw as ConstructPair.
	/// </summary>
	internal static void ConstructValue(std.ana* _Alval, ModelObject** _Pdest, ModelObject** _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((void**)(_Pdest)) = *((void**)(_Src));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// Advances the address held in the iterator's first 4 bytes by 14 bytes and returns the same
	/// iterator, so calls can be chained. Example: 0x2000 becomes 0x200E.
	/// </summary>
	internal static std.ca* Increment(std.ca* iterator)
	{
		*((int*)(iterator)) = *((int*)(iterator)) + 14;
		return iterator;
	}

	/// <summary>
	/// Same in-place teardown as Destroy(std.zd*, std.cj*); the allocator is not read.
	/// </summary>
	internal static void AllocatorDestroy(std.zd* allocator, std.cj* _Ptr)
	{
		if (16 <= *((int*)((Byte*)(_Ptr) + 20)))
		{
			delete(*((void**)(_Ptr)));
		}
		*((int*)((Byte*)(_Ptr) + 20)) = 15;
		*((int*)((Byte*)(_Ptr) + 16)) = 0;
		*((sbyte*)(_Ptr)) = 0;
	}

	/// <summary>
	/// Does nothing, like the matching Destroy overload.
	/// </summary>
	internal static void AllocatorDestroy(std.zj* allocator, cs.lq* _Ptr)
	{
	}

	internal static void AllocatorDestroy(std.zl* allocator, cs.kc* _Ptr)
	{
	}

	internal static void AllocatorDestroy(std.zn* allocator, FileCord* _Ptr)
	{
	}

	/// <summary>
	/// Only calls dyq; no memory is freed.
	/// </summary>
	internal static void AllocatorDestroy(std.zv* allocator, cs.csIsotope* _Ptr)
	{
		dyq(_Ptr);
	}

	internal static void AllocatorDestroy(std.zx* allocator, cs.csElement* _Ptr)
	{
		hqs(_Ptr);
	}

	internal static void AllocatorDestroy(std.zz* allocator, ccSparseSet_Unit* _Ptr)
	{
	}

	/// <summary>
	/// Same in-place teardown for std.ld records.
	/// </summary>
	internal static void AllocatorDestroy(std.aab* allocator, std.ld* _Ptr)
	{
		if (16 <= *((int*)((Byte*)(_Ptr) + 20)))
		{
			delete(*((void**)(_Ptr)));
		}
		*((int*)((Byte*)(_Ptr) + 20)) = 15;
		*((int*)((Byte*)(_Ptr) + 16)) = 0;
		*((sbyte*)(_Ptr)) = 0;
	}

	internal static void AllocatorDestroy(std.aaz* allocator, MODensityCube* _Ptr)
	{
		hqt(_Ptr);
	}

	/// <summary>
	/// Advances the stored address by 4 bytes, one int element.
	/// </summary>
	internal static std.dn* Increment(std.dn* iterator)
	{
		*((int*)(iterator)) = *((int*)(iterator)) + 4;
		return iterator;
	}

	/// <summary>
	/// Returns the address held at the start of the iterator as the location of the current
	/// element.
	/// </summary>
	internal static ModelObject** Dereference(std.eg* iterator)
	{
		return (ModelObject**)*((void**)(iterator));
	}

	/// <summary>
	/// Advances one 4-byte pointer slot.
	/// </summary>
	internal static std.eg* Increment(std.eg* iterator)
	{
		*((int*)(iterator)) = *((int*)(iterator)) + 4;
		return iterator;
	}

	/// <summary>
	/// Returns the address held at the start of the iterator, as for std.eg.
	/// </summary>
	internal static Atom** Dereference(std.ei* iterator)
	{
		return (Atom**)*((void**)(iterator));
	}

	internal static std.ei* Increment(std.ei* iterator)
	{
		*((int*)(iterator)) = *((int*)(iterator)) + 4;
		return iterator;
	}

	/// <summary>
	/// Copies a single int; a null destination writes nothing.
	/// </summary>
	internal static void ConstructValue(std.yr* _Alval, int* _Pdest, int* _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*(_Pdest) = *(_Src);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	internal static void ConstructValue(std.abb* _Alval, ModelObject** _Pdest, ModelObject** _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((void**)(_Pdest)) = *((void**)(_Src));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// Does nothing; the slot and the object it points to are left alone.
	/// </summary>
	internal static void Destroy(std.abb* _Alval, ModelObject** _Pdest)
	{
	}

	internal static void ConstructValue(std.acd* _Alval, Atom** _Pdest, Atom** _Src)
	{
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*((void**)(_Pdest)) = *((void**)(_Src));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Pdest, _Pdest);
			}
		}
	}

	/// <summary>
	/// Writes the same two 4-byte fields as ConstructPair(std.att*, ...) without calling it.
	/// </summary>
	internal static void AllocatorConstructPair(std.att* allocator, std.aiq* _Ptr, std.bdx* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((int*)((Byte*)(_Ptr) + 4)) = *((int*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.auc* allocator, std.arf* _Ptr, std.beo* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((sbyte*)((Byte*)(_Ptr) + 4)) = *((sbyte*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.auh* allocator, std.arg* _Ptr, std.beq* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((sbyte*)((Byte*)(_Ptr) + 4)) = *((sbyte*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.aum* allocator, std.arh* _Ptr, std.bes* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((short*)((Byte*)(_Ptr) + 4)) = *((short*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.aur* allocator, std.ari* _Ptr, std.beu* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((long*)((Byte*)(_Ptr) + 8)) = *((long*)((Byte*)(_Val) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.auw* allocator, std.arj* _Ptr, std.bew* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((sbyte*)((Byte*)(_Ptr) + 4)) = *((sbyte*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.avb* allocator, std.ark* _Ptr, std.bey* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((ushort*)((Byte*)(_Ptr) + 4)) = *((ushort*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.avg* allocator, std.arl* _Ptr, std.bfa* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((int*)((Byte*)(_Ptr) + 4)) = *((int*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.avl* allocator, std.arm* _Ptr, std.bfc* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((long*)((Byte*)(_Ptr) + 8)) = *((long*)((Byte*)(_Val) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.avq* allocator, std.arn* _Ptr, std.bfe* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((float*)((Byte*)(_Ptr) + 4)) = *((float*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructPair(std.avv* allocator, std.aro* _Ptr, std.bfg* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				*((double*)((Byte*)(_Ptr) + 8)) = *((double*)((Byte*)(_Val) + 8));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Builds a pair whose second member is a text record at offset 4. It copies the 4-byte key,
	/// resets the record to capacity 15, length 0 and first byte 0, then passes that record and the
	/// source's record at offset 4 to eoe.
	/// </summary>
	internal static void AllocatorConstructPair(std.awa* allocator, std.arp* _Ptr, std.atp* _Val)
	{
		std.cj* text;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((int*)(_Ptr)) = *((int*)(_Val));
				// text points into the new pair, not into the source. The reset below runs before
				// eoe so that eoe gets a record in a known empty state rather than the leftover
				// bytes of the raw storage.
				text = (std.cj*)((Byte*)(_Ptr) + 4);
				*((int*)((Byte*)(text) + 20)) = 15;
				*((int*)((Byte*)(text) + 16)) = 0;
				*((sbyte*)(text)) = 0;
				eoe(text, (std.cj*)((Byte*)(_Val) + 4));
			}
			constructed = true;
		}
		finally
		{
			// If eoe throws, delete(_Ptr, _Ptr) runs with the key already written.
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Copies one pointer slot, as ConstructValue(std.ana*, ...) does.
	/// </summary>
	internal static void AllocatorConstructValue(std.ana* allocator, ModelObject** _Ptr, ModelObject** _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((void**)(_Ptr)) = *((void**)(_Val));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Tears down a single record without an allocator argument; afterwards the record is empty and
	/// inline, so a second call frees nothing.
	/// </summary>
	internal static void Destroy(std.cj* _Ptr)
	{
		if (16 <= *((int*)((Byte*)(_Ptr) + 20)))
		{
			delete(*((void**)(_Ptr)));
		}
		*((int*)((Byte*)(_Ptr) + 20)) = 15;
		*((int*)((Byte*)(_Ptr) + 16)) = 0;
		*((sbyte*)(_Ptr)) = 0;
	}

	/// <summary>
	/// Empty; nothing is released.
	/// </summary>
	internal static void Destroy(cs.lq* _Ptr)
	{
	}

	internal static void Destroy(cs.kc* _Ptr)
	{
	}

	internal static void Destroy(FileCord* _Ptr)
	{
	}

	/// <summary>
	/// Only calls dyq.
	/// </summary>
	internal static void Destroy(cs.csIsotope* _Ptr)
	{
		dyq(_Ptr);
	}

	internal static void Destroy(cs.csElement* _Ptr)
	{
		hqs(_Ptr);
	}

	internal static void Destroy(ccSparseSet_Unit* _Ptr)
	{
	}

	internal static void Destroy(std.ld* _Ptr)
	{
		if (16 <= *((int*)((Byte*)(_Ptr) + 20)))
		{
			delete(*((void**)(_Ptr)));
		}
		*((int*)((Byte*)(_Ptr) + 20)) = 15;
		*((int*)((Byte*)(_Ptr) + 16)) = 0;
		*((sbyte*)(_Ptr)) = 0;
	}

	internal static void Destroy(MODensityCube* _Ptr)
	{
		hqt(_Ptr);
	}

	/// <summary>
	/// Runs dyq, then frees the object only when bit 0 of flags is set, and returns the same
	/// address either way. Example: flags 1 or 3 free it; flags 0 or 2 leave the memory allocated.
	/// </summary>
	internal static void* DeletingDestructor(cs.csIsotope* isotope, uint flags)
	{
		dyq(isotope);
		// Only bit 0 is tested; the other bits are ignored.
		if ((flags & 1) != 0)
		{
			delete(isotope);
		}
		return isotope;
	}

	/// <summary>
	/// Same pattern, with hqs as the teardown step.
	/// </summary>
	internal static void* DeletingDestructor(cs.csElement* element, uint flags)
	{
		hqs(element);
		if ((flags & 1) != 0)
		{
			delete(element);
		}
		return element;
	}

	/// <summary>
	/// No teardown step runs; bit 0 of flags alone decides whether the memory is freed.
	/// </summary>
	internal static void* DeletingDestructor(ccSparseSet_Unit* unit, uint flags)
	{
		if ((flags & 1) != 0)
		{
			delete(unit);
		}
		return unit;
	}

	internal static void* DeletingDestructor(std.ld* text, uint flags)
	{
		// The heap characters are freed before the record that holds their pointer, because after
		// delete(text) that pointer can no longer be read.
		if (16 <= *((int*)((Byte*)(text) + 20)))
		{
			delete(*((void**)(text)));
		}
		*((int*)((Byte*)(text) + 20)) = 15;
		*((int*)((Byte*)(text) + 16)) = 0;
		*((sbyte*)(text)) = 0;
		if ((flags & 1) != 0)
		{
			delete(text);
		}
		return text;
	}

	/// <summary>
	/// Same pattern, with hqt as the teardown step.
	/// </summary>
	internal static void* DeletingDestructor(MODensityCube* cube, uint flags)
	{
		hqt(cube);
		if ((flags & 1) != 0)
		{
			delete(cube);
		}
		return cube;
	}

	/// <summary>
	/// Copies one int, with the null check and cleanup on throw.
	/// </summary>
	internal static void AllocatorConstructValue(std.yr* allocator, int* _Ptr, int* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(_Ptr) = *(_Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Copies one pointer slot, with the null check and cleanup on throw.
	/// </summary>
	internal static void AllocatorConstructValue(std.acd* allocator, Atom** _Ptr, Atom** _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((void**)(_Ptr)) = *((void**)(_Val));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static void AllocatorConstructValue(std.abb* allocator, ModelObject** _Ptr, ModelObject** _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*((void**)(_Ptr)) = *((void**)(_Val));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Empty; nothing is released.
	/// </summary>
	internal static void AllocatorDestroy(std.abb* allocator, ModelObject** _Ptr)
	{
	}

	internal static int* Move(int* _Arg)
	{
		return _Arg;
	}

	internal static ccSparseSet_Unit* Move(ccSparseSet_Unit* _Arg)
	{
		return _Arg;
	}

	internal static ModelObject** Move(ModelObject** _Arg)
	{
		return _Arg;
	}

	internal static Atom** Move(Atom** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies both 4-byte fields of _Right into pair and returns pair for chaining. There is no
	/// null check, so pair has to point at writable storage.
	/// </summary>
	internal static std.aiq* InitializePair(std.aiq* pair, std.bdx* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((int*)((Byte*)(pair) + 4)) = *((int*)((Byte*)(_Right) + 4));
		return pair;
	}

	/// <summary>
	/// The second field here is one byte at offset 4.
	/// </summary>
	internal static std.arf* InitializePair(std.arf* pair, std.beo* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((sbyte*)((Byte*)(pair) + 4)) = *((sbyte*)((Byte*)(_Right) + 4));
		return pair;
	}

	internal static std.arg* InitializePair(std.arg* pair, std.beq* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((sbyte*)((Byte*)(pair) + 4)) = *((sbyte*)((Byte*)(_Right) + 4));
		return pair;
	}

	internal static std.arh* InitializePair(std.arh* pair, std.bes* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((short*)((Byte*)(pair) + 4)) = *((short*)((Byte*)(_Right) + 4));
		return pair;
	}

	/// <summary>
	/// The long is copied at offset 8; bytes 4 to 7 of pair are not written.
	/// </summary>
	internal static std.ari* InitializePair(std.ari* pair, std.beu* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((long*)((Byte*)(pair) + 8)) = *((long*)((Byte*)(_Right) + 8));
		return pair;
	}

	internal static std.arj* InitializePair(std.arj* pair, std.bew* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((sbyte*)((Byte*)(pair) + 4)) = *((sbyte*)((Byte*)(_Right) + 4));
		return pair;
	}

	internal static std.ark* InitializePair(std.ark* pair, std.bey* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((ushort*)((Byte*)(pair) + 4)) = *((ushort*)((Byte*)(_Right) + 4));
		return pair;
	}

	internal static std.arl* InitializePair(std.arl* pair, std.bfa* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((int*)((Byte*)(pair) + 4)) = *((int*)((Byte*)(_Right) + 4));
		return pair;
	}

	internal static std.arm* InitializePair(std.arm* pair, std.bfc* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((long*)((Byte*)(pair) + 8)) = *((long*)((Byte*)(_Right) + 8));
		return pair;
	}

	internal static std.arn* InitializePair(std.arn* pair, std.bfe* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((float*)((Byte*)(pair) + 4)) = *((float*)((Byte*)(_Right) + 4));
		return pair;
	}

	/// <summary>
	/// The double is copied at offset 8; bytes 4 to 7 of pair are not written.
	/// </summary>
	internal static std.aro* InitializePair(std.aro* pair, std.bfg* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		*((double*)((Byte*)(pair) + 8)) = *((double*)((Byte*)(_Right) + 8));
		return pair;
	}

	/// <summary>
	/// Performs the same steps as AllocatorConstructPair(std.awa*, ...) but without the null check
	/// or cleanup: it copies the key, resets the record at offset 4 to empty, then calls eoe with
	/// the source's record.
	/// </summary>
	internal static std.arp* InitializePair(std.arp* pair, std.atp* _Right)
	{
		*((int*)(pair)) = *((int*)(_Right));
		std.cj* text = (std.cj*)((Byte*)(pair) + 4);
		*((int*)((Byte*)(text) + 20)) = 15;
		*((int*)((Byte*)(text) + 16)) = 0;
		*((sbyte*)(text)) = 0;
		// Runs after the reset, so eoe sees a known empty record.
		eoe(text, (std.cj*)((Byte*)(_Right) + 4));
		return pair;
	}

	/// <summary>
	/// Copies an int without an allocator argument, with the same null check and cleanup on throw
	/// as the other construct routines.
	/// </summary>
	internal static void ConstructValue(int* _Ptr, int* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(_Ptr) = *(_Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}
}
