/*
 * The tests build native records by hand in @new blocks, call the library's constructors, copiers,
 * fills and teardowns on them, and check the bytes at the layout offsets. Text writes a text in
 * either form so that a test starts from a known state. Read decodes a text back, choosing inline
 * or block form by its capacity the same way eoe does. The tests free nothing themselves, so every
 * release they observe comes from a library call.
 */
using System;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, then the rules and branches that the job rests on.
/// Records are laid out from @new at the jobs' offsets. Where a test shows that a block was freed,
/// it reads the block's first word afterwards: the C runtime's free writes its free-list link over
/// it, while a block that is still in use keeps what the test put there.
/// </summary>
public unsafe class Module1Tests
{
	/// <summary>
	/// This string has 38 characters, so Text gives it a 39-byte block and a capacity of 38.
	/// </summary>
	const string Long = "Carbon, the sixth element of the table";

	/// <summary>
	/// Lays a text out at the given address: inline up to 15 characters, else in a block of its own.
	/// </summary>
	static std.cj* Text(void* at, string value)
	{
		std.cj* text = (std.cj*)(at);
		Byte* characters = (Byte*)(text);
		*((int*)((Byte*)(text) + 20)) = 15;
		// A 15-character value stays inline. A 16-character value gets a block and capacity 16,
		// which Read then treats as the block form.
		if (15 < value.Length)
		{
			characters = (Byte*)(Module1.@new((uint)(value.Length + 1)));
			*((void**)(text)) = characters;
			*((int*)((Byte*)(text) + 20)) = value.Length;
		}
		for (int i = 0; i < value.Length; i++)
		{
			characters[i] = (Byte)(value[i]);
		}
		// With 15 characters, this zero fills the last of the 16 bytes in front of the length
		// field.
		characters[value.Length] = 0;
		*((int*)((Byte*)(text) + 16)) = value.Length;
		return text;
	}

	static string Read(std.cj* text)
	{
		Byte* characters = (Byte*)(text);
		if (16 <= *((int*)((Byte*)(text) + 20)))
		{
			characters = *((Byte**)(text));
		}
		// Read takes exactly the stored length, so it does not depend on the closing zero.
		return new string((sbyte*)(characters), 0, *((int*)((Byte*)(text) + 16)));
	}

	[Fact]
	public void DestroyPairFreesTheBlockAndResetsTheText()
	{
		Byte* pair = (Byte*)(Module1.@new(28));
		std.cj* text = Text(pair + 4, Long);
		// The block and its first word are kept so that the free can be seen afterwards.
		int* block = *((int**)(text));
		int first = *block;
		Module1.DestroyPair((std.arp*)(pair));
		Assert.NotEqual(first, *block);
		// A second reset finds capacity 15 and frees nothing.
		Module1.DestroyPair((std.arp*)(pair));
		// After the reset, the text is empty and inline: capacity 15, length 0, and a zero first
		// byte.
		Assert.Equal(15, *((int*)((Byte*)(text) + 20)));
		Assert.Equal(0, *((int*)((Byte*)(text) + 16)));
		Assert.Equal(0, *((sbyte*)(text)));
	}

	[Fact]
	public void AnInlineTextIsResetWithoutAFree()
	{
		// "Carbon" stays inline with capacity 15, so there is no block for TidyString to free.
		std.cj* text = Text(Module1.@new(24), "Carbon");
		Module1.TidyString((std.bgj*)(text));
		Assert.Equal(15, *((int*)((Byte*)(text) + 20)));
		Assert.Equal(0, *((int*)((Byte*)(text) + 16)));
		Assert.Equal(0, *((sbyte*)(text)));
	}

	[Fact]
	public void ConstructPairCopiesTheKeyAndText()
	{
		Byte* source = (Byte*)(Module1.@new(28));
		*((int*)(source)) = 6;
		Text(source + 4, "Carbon");
		Byte* pair = (Byte*)(Module1.@new(28));
		Module1.ConstructPair((std.awa*)(null), (std.arp*)(pair), (std.atp*)(source));
		Assert.Equal(6, *((int*)(pair)));
		Assert.Equal("Carbon", Read((std.cj*)(pair + 4)));
	}

	[Theory]
	[InlineData(15)]
	[InlineData(16)]
	public void ALongTextGetsItsOwnBlockAndOutlivesTheSource(int length)
	{
		// At length 15, the source and the copy both stay inline. At length 16, eoe allocates a
		// 17-byte block with capacity 16.
		string value = Long.Substring(0, length);
		Byte* source = (Byte*)(Module1.@new(28));
		Text(source + 4, value);
		Byte* pair = (Byte*)(Module1.@new(28));
		Module1.InitializePair((std.arp*)(pair), (std.atp*)(source));
		// Offset 24 is the text's capacity field (4 + 20). The expected value is 15 for 15
		// characters and 16 for 16.
		Assert.Equal(Math.Max(15, length), *((int*)(pair + 24)));
		// Freeing the source's block leaves the copy readable only if the copy has a block of its
		// own.
		Module1.DestroyPair((std.arp*)(source));
		Assert.Equal(value, Read((std.cj*)(pair + 4)));
	}

	[Fact]
	public void ConstructPairCopiesTheKeyAndValue()
	{
		int* source = (int*)(Module1.@new(8));
		source[0] = 7;
		source[1] = -3;
		int* pair = (int*)(Module1.@new(8));
		Module1.ConstructPair((std.att*)(null), (std.aiq*)(pair), (std.bdx*)(source));
		Assert.Equal(7, pair[0]);
		Assert.Equal(-3, pair[1]);
	}

	[Fact]
	public void AnEightByteValueAtOffset8LeavesThePaddingAlone()
	{
		int* source = (int*)(Module1.@new(16));
		source[0] = 8;
		source[1] = 1;
		*((double*)(source + 2)) = 15.999;
		int* pair = (int*)(Module1.@new(16));
		// This sentinel sits in the padding, which AllocatorConstructPair must leave untouched.
		pair[1] = 0x5A5A5A5A;
		Module1.AllocatorConstructPair((std.avv*)(null), (std.aro*)(pair), (std.bfg*)(source));
		Assert.Equal(8, pair[0]);
		Assert.Equal(0x5A5A5A5A, pair[1]);
		Assert.Equal(15.999, *((double*)(pair + 2)));
	}

	[Fact]
	public void ANullDestinationBuildsNothing()
	{
		short* source = (short*)(Module1.@new(8));
		// A write through the null destination would throw here.
		Module1.ConstructPair((std.aum*)(null), (std.arh*)(null), (std.bes*)(source));
	}

	[Fact]
	public void ConstructValueCopiesOneValueAndSkipsANullDestination()
	{
		int value = 42;
		int* slot = (int*)(Module1.@new(4));
		// The second call, with a null slot, must neither write nor throw.
		Module1.ConstructValue((std.yr*)(null), slot, &value);
		Module1.ConstructValue((std.yr*)(null), null, &value);
		Assert.Equal(42, *slot);
	}

	[Fact]
	public void CopyAtomPointersCopiesTheRunAndReturnsItsEnd()
	{
		Atom** run = (Atom**)(Module1.@new(12));
		Atom** copy = (Atom**)(Module1.@new(12));
		for (int i = 0; i < 3; i++)
		{
			// These addresses are never dereferenced; only the pointer values are copied.
			run[i] = (Atom*)(0x1000 + i);
		}
		Atom** end = Module1.CopyAtomPointers(run, run + 3, copy, null, default(std._Scalar_ptr_iterator_tag));
		Assert.True(end == copy + 3);
		for (int i = 0; i < 3; i++)
		{
			Assert.True(copy[i] == run[i]);
		}
	}

	[Fact]
	public void AnOverlappingRunCopiesRight()
	{
		xd** run = (xd**)(Module1.@new(16));
		for (int i = 0; i < 4; i++)
		{
			run[i] = (xd*)(0x1000 + i);
		}
		// The destination starts one slot into the source, so the run shifts right as with
		// memmove: 1000, 1001, 1002, 1003 becomes 1000, 1000, 1001, 1002.
		Module1.UninitializedCopy(run, run + 3, run + 1, null, null, default(std._Scalar_ptr_iterator_tag));
		Assert.True(run[0] == (xd*)(0x1000) && run[1] == (xd*)(0x1000) && run[2] == (xd*)(0x1001) && run[3] == (xd*)(0x1002));
	}

	[Fact]
	public void AnEmptyRunReturnsTheDestination()
	{
		Atom** run = (Atom**)(Module1.@new(4));
		Atom** copy = (Atom**)(Module1.@new(4));
		*copy = (Atom*)(0x2000);
		// With first equal to last, the destination comes back unchanged and nothing is written.
		Assert.True(Module1.UninitializedCopy(run, run, copy, null, null, default(std._Scalar_ptr_iterator_tag)) == copy);
		Assert.True(*copy == (Atom*)(0x2000));
	}

	[Fact]
	public void FillUIntsWritesEachSlotAndNoMore()
	{
		uint value = 0xCAFEu;
		uint* slots = (uint*)(Module1.@new(16));
		// Slot 3 is a sentinel that shows the fill stops after the count.
		slots[3] = 1;
		Module1.FillUInts(slots, 3, &value);
		Assert.Equal(new uint[] { 0xCAFEu, 0xCAFEu, 0xCAFEu, 1 }, new uint[] { slots[0], slots[1], slots[2], slots[3] });
	}

	[Fact]
	public void ACountOf0WritesNothing()
	{
		uint* slots = (uint*)(Module1.@new(4));
		*slots = 1;
		// The value is not read either: a null one would throw.
		Module1.FillUInts(slots, 0, null);
		Assert.Equal(1u, *slots);
	}

	[Fact]
	public void DestroyVectorMemberFreesTheBufferAndClearsThePointers()
	{
		Byte* owner = (Byte*)(Module1.@new(16));
		// A 40-byte buffer with 20 bytes in use: first pointer at 4, last at 8, end at 12.
		Byte* buffer = (Byte*)(Module1.@new(40));
		*((int*)(buffer)) = 0x5A5A5A5A;
		*((void**)(owner + 4)) = buffer;
		*((void**)(owner + 8)) = buffer + 20;
		*((void**)(owner + 12)) = buffer + 40;
		Module1.DestroyVectorMember((std.bgq*)(owner));
		Assert.NotEqual(0x5A5A5A5A, *((int*)(buffer)));
		Assert.True(*((void**)(owner + 4)) == null && *((void**)(owner + 8)) == null && *((void**)(owner + 12)) == null);
	}

	[Fact]
	public void AnOwnerWithNoBufferIsClearedAllTheSame()
	{
		Byte* owner = (Byte*)(Module1.@new(16));
		*((void**)(owner + 4)) = null;
		*((void**)(owner + 8)) = owner;
		*((void**)(owner + 12)) = owner;
		Module1.DestroyVectorMember((std.bgq*)(owner));
		Assert.True(*((void**)(owner + 8)) == null && *((void**)(owner + 12)) == null);
	}

	[Fact]
	public void IncrementAndDereferenceWalkAnAtomRun()
	{
		Atom** run = (Atom**)(Module1.@new(12));
		for (int i = 0; i < 3; i++)
		{
			run[i] = (Atom*)(0x3000 + i);
		}
		std.ei* iterator = (std.ei*)(Module1.@new(4));
		*((Atom***)(iterator)) = run;
		for (int i = 0; i < 3; i++)
		{
			Assert.True(*Module1.Dereference(iterator) == run[i]);
			Assert.True(Module1.Increment(iterator) == iterator);
		}
		// After three steps, the iterator sits 12 bytes past the start.
		Assert.True(*((Atom***)(iterator)) == run + 3);
	}

	[Fact]
	public void ACDXStyleStepIs14Bytes()
	{
		std.ca* iterator = (std.ca*)(Module1.@new(4));
		*((int*)(iterator)) = 0x4000;
		Module1.Increment(Module1.Increment(iterator));
		// Two 14-byte steps add 28.
		Assert.Equal(0x4000 + 28, *((int*)(iterator)));
	}

	[Fact]
	public void DeletingDestructorReleasesTheIsotopeAndItsText()
	{
		Byte* isotope = (Byte*)(Module1.@new(28));
		*((int*)(isotope)) = 14;
		std.cj* text = Text(isotope + 4, Long);
		int* block = *((int**)(text));
		int first = *block;
		// Flags 1 returns the same address after tearing down and freeing the isotope.
		Assert.True(Module1.DeletingDestructor((cs.csIsotope*)(isotope), 1) == isotope);
		// The number was overwritten by free, so the isotope itself was released; the next assert
		// shows its text block was released too.
		Assert.NotEqual(14, *((int*)(isotope)));
		Assert.NotEqual(first, *block);
	}

	[Fact]
	public void Flags0TearsTheCubeDownAndKeepsItReadable()
	{
		Byte* cube = (Byte*)(Module1.@new(16));
		*((int*)(cube)) = 3;
		Byte* values = (Byte*)(Module1.@new(40));
		*((int*)(values)) = 0x5A5A5A5A;
		*((void**)(cube + 4)) = values;
		*((void**)(cube + 8)) = values + 40;
		*((void**)(cube + 12)) = values + 40;
		// Flags 0 frees the values buffer and nulls its three pointers. The cube itself stays
		// allocated, with 3 still at offset 0.
		Assert.True(Module1.DeletingDestructor((MODensityCube*)(cube), 0) == cube);
		Assert.NotEqual(0x5A5A5A5A, *((int*)(values)));
		Assert.Equal(3, *((int*)(cube)));
		Assert.True(*((void**)(cube + 4)) == null && *((void**)(cube + 8)) == null && *((void**)(cube + 12)) == null);
	}

	[Fact]
	public void Flags2FreesNothing()
	{
		Byte* element = (Byte*)(Module1.@new(28));
		*((int*)(element)) = 6;
		Text(element + 4, "Carbon");
		// Flags 2 empties the text but keeps the element's number, so the element is not freed.
		Assert.True(Module1.DeletingDestructor((cs.csElement*)(element), 2) == element);
		Assert.Equal(6, *((int*)(element)));
		Assert.Equal("", Read((std.cj*)(element + 4)));
	}
}
