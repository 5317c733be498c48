using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The calls that src/Module1.cs makes and the rest of the program held: the C runtime's
/// allocator and memmove (Mono maps msvcrt to the machine's libc), and the teardowns and text copy
/// of the records that the file builds.
/// </summary>
unsafe partial class Module1
{
	[DllImport("msvcrt", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* _Ptr);

	[DllImport("msvcrt", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
	internal static extern void* @new(uint _Size);

	[DllImport("msvcrt", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
	internal static extern void* memmove(void* _Dst, void* _Src, uint _Size);

	/// <summary>
	/// Placement delete: the storage belongs to the caller, so nothing is freed.
	/// </summary>
	internal static void delete(void* _Ptr, void* _Place)
	{
	}

	/// <summary>
	/// Orphans a container's iterators; the plain container base keeps no list of them, so there is
	/// nothing to do.
	/// </summary>
	internal static void imp(std._Container_base0* container)
	{
	}

	/// <summary>
	/// Copies the source's characters into text, which the caller has just made a valid empty value.
	/// A length up to 15 stays inline; a longer one gets a block of its own, whose address sits at
	/// offset 0 and whose length becomes the capacity.
	/// </summary>
	internal static void eoe(std.cj* text, std.cj* source)
	{
		int length = *((int*)((Byte*)(source) + 16));
		Byte* characters = (Byte*)(source);
		if (16 <= *((int*)((Byte*)(source) + 20)))
		{
			characters = *((Byte**)(source));
		}
		Byte* target = (Byte*)(text);
		if (15 < length)
		{
			target = (Byte*)(@new((uint)(length + 1)));
			*((void**)(text)) = target;
			*((int*)((Byte*)(text) + 20)) = length;
		}
		memmove(target, characters, (uint)(length));
		*((sbyte*)(target + length)) = 0;
		*((int*)((Byte*)(text) + 16)) = length;
	}

	/// <summary>
	/// Tears down an isotope: releases its text, 4 bytes in after its int number.
	/// </summary>
	internal static void dyq(cs.csIsotope* isotope)
	{
		Destroy((std.cj*)((Byte*)(isotope) + 4));
	}

	/// <summary>
	/// Tears down an element: releases its text, 4 bytes in after its int number.
	/// </summary>
	internal static void hqs(cs.csElement* element)
	{
		Destroy((std.cj*)((Byte*)(element) + 4));
	}

	/// <summary>
	/// Tears down a density cube: releases its values vector, 4 bytes in.
	/// </summary>
	internal static void hqt(MODensityCube* cube)
	{
		DestroyVectorMember((std.bgq*)(cube));
	}
}
