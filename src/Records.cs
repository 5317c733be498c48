/*
 * Each record gets a named pointer type whose declared size matches what @new allocates for it and
 * what pointer arithmetic steps over. The layouts are set only by the offsets that the library and
 * the tests read and write. All offsets assume 4-byte pointers.
 */
using System.Runtime.InteropServices;

// The program's native record types. The code reaches their contents only by byte offsets, so
// each is an empty struct; those that are read or written at offsets carry their 32-bit size.

namespace std
{
	/// <summary>
	/// A text value. Up to 15 characters sit inline from offset 0 with a closing zero; otherwise
	/// offset 0 holds the address of a block. Offset 16 is the length and offset 20 the capacity,
	/// and a capacity of 16 or more marks the block form. For "Carbon", offset 16 holds 6 and
	/// offset 20 holds 15.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct cj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ld
	{
	}

	/// <summary>
	/// TidyString receives a cj text as this type, so the two share the 24-byte size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct bgj
	{
	}

	/// <summary>
	/// A keyed pair: an int key at 0, then a cj text at 4, so 4 + 24 = 28 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct arp
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct bgr
	{
	}

	/// <summary>
	/// ConstructPair and InitializePair read their source pair through this type, which has the
	/// same layout as arp.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct atp
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct kz
	{
	}

	/// <summary>
	/// Its vector occupies offsets 4, 8 and 12 as the first, last and end pointers. A MODensityCube
	/// is passed as one of these directly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct bgq
	{
	}

	/// <summary>
	/// An int key at 0 and an int value at 4, both of which ConstructPair copies.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct aiq
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bdx
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arf
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct beo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arg
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct beq
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arh
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bes
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bew
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ark
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bey
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arl
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bfa
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct arn
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bfe
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct ari
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct beu
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct arm
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct bfc
	{
	}

	/// <summary>
	/// An int at 0, four bytes of padding, and an 8-byte value at 8. AllocatorConstructPair leaves
	/// the destination's padding as it was.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct aro
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct bfg
	{
	}

	/// <summary>
	/// Its one word is a CDXStyle address, and each Increment adds 14. Two steps from 0x4000
	/// therefore reach 0x401C.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ca
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct dn
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct dt
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct eg
	{
	}

	/// <summary>
	/// Its one word is the current Atom** position. Increment moves it by one pointer, which is 4
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ei
	{
	}

	internal struct _Container_base0
	{
	}

	internal struct _Nonscalar_ptr_iterator_tag
	{
	}

	internal struct _Scalar_ptr_iterator_tag
	{
	}

	internal struct aab
	{
	}

	internal struct aaz
	{
	}

	internal struct abb
	{
	}

	internal struct acd
	{
	}

	internal struct ana
	{
	}

	internal struct aqc
	{
	}

	internal struct att
	{
	}

	internal struct auc
	{
	}

	internal struct auh
	{
	}

	internal struct aum
	{
	}

	internal struct aur
	{
	}

	internal struct auw
	{
	}

	internal struct avb
	{
	}

	internal struct avg
	{
	}

	internal struct avl
	{
	}

	internal struct avq
	{
	}

	internal struct avv
	{
	}

	internal struct awa
	{
	}

	internal struct yr
	{
	}

	internal struct za
	{
	}

	internal struct zd
	{
	}

	internal struct zj
	{
	}

	internal struct zl
	{
	}

	internal struct zn
	{
	}

	internal struct zv
	{
	}

	internal struct zx
	{
	}

	internal struct zz
	{
	}

	internal struct aqi
	{
	}

	internal struct aqk
	{
	}

	internal struct aqm
	{
	}

	internal struct aqo
	{
	}

	internal struct aqq
	{
	}

	internal struct aqs
	{
	}

	internal struct aqu
	{
	}

	internal struct aqw
	{
	}

	internal struct aqy
	{
	}

	internal struct ara
	{
	}

	internal struct arc
	{
	}
}

namespace cs
{
	/// <summary>
	/// An int number at 0 and a cj text at 4. Teardown releases only the text.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct csIsotope
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct csElement
	{
	}

	internal struct lq
	{
	}

	internal struct kc
	{
	}
}

/// <summary>
/// Offset 0 holds the cube's own int, which teardown leaves alone. The values vector starts at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct MODensityCube
{
}

/// <summary>
/// This 14-byte size sets the stride of the ca iterator.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 14)]
internal struct CDXStyle
{
}

internal struct Atom
{
}

internal struct ModelObject
{
}

internal struct xd
{
}

internal struct ccSparseSet_Unit
{
}

internal struct FileCord
{
}

internal struct INameValue
{
}
