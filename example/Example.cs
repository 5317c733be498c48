using System;

/// <summary>
/// Calls the library as the rest of the program does, on records that it lays out from @new at the
/// offsets of shared/JOBS.md, and prints what it reads back from memory.
/// </summary>
unsafe static class Example
{
	static void Main()
	{
		// An element's key and name: the source pair holds 6 and "Carbon" inline.
		Byte* source = (Byte*)(Module1.@new(28));
		*((int*)(source)) = 6;
		*((int*)(source + 24)) = 15;
		*((int*)(source + 20)) = 6;
		for (int i = 0; i <= 6; i++)
		{
			source[4 + i] = (Byte)("Carbon\0"[i]);
		}
		Byte* pair = (Byte*)(Module1.@new(28));
		Module1.ConstructPair((std.awa*)(null), (std.arp*)(pair), (std.atp*)(source));
		// A name of up to 15 characters stays inline, 4 bytes into the pair.
		Console.WriteLine("pair: key {0}, name \"{1}\"", *((int*)(pair)), new string((sbyte*)(pair + 4)));
		Module1.DestroyPair((std.arp*)(pair));
		Console.WriteLine("released: length {0}, capacity {1}", *((int*)(pair + 20)), *((int*)(pair + 24)));

		// A run of three Atom pointers, each atom holding its number, copied and walked.
		Atom** atoms = (Atom**)(Module1.@new(12));
		Atom** copy = (Atom**)(Module1.@new(12));
		for (int i = 0; i < 3; i++)
		{
			atoms[i] = (Atom*)(Module1.@new(4));
			*((int*)(atoms[i])) = i + 1;
		}
		Atom** end = Module1.CopyAtomPointers(atoms, atoms + 3, copy, null, default(std._Scalar_ptr_iterator_tag));
		std.ei* iterator = (std.ei*)(Module1.@new(4));
		*((Atom***)(iterator)) = copy;
		for (int i = 0; Module1.Dereference(iterator) != end; Module1.Increment(iterator), i++)
		{
			Atom* atom = *Module1.Dereference(iterator);
			Console.WriteLine("slot {0}: atom {1} at 0x{2:x8}", i, *((int*)(atom)), (uint)(atom));
		}

		// A density cube with a values buffer, torn down in place, then freed.
		Byte* cube = (Byte*)(Module1.@new(16));
		Byte* values = (Byte*)(Module1.@new(64));
		*((void**)(cube + 4)) = values;
		*((void**)(cube + 8)) = values + 64;
		*((void**)(cube + 12)) = values + 64;
		Module1.DeletingDestructor((MODensityCube*)(cube), 0);
		Console.WriteLine("cube torn down: first 0x{0:x8}, last 0x{1:x8}, end 0x{2:x8}", *((uint*)(cube + 4)), *((uint*)(cube + 8)), *((uint*)(cube + 12)));
		Console.WriteLine("cube freed: 0x{0:x8}", (uint)(Module1.DeletingDestructor((MODensityCube*)(cube), 1)));
	}
}
