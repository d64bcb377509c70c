// Stand-in for the Microsoft C runtime's operator new/delete and memmove_s, written for this project.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	// In a 64-bit process every block comes from one arena mapped below 2 GiB, so that its address
	// fits a 4-byte slot. A block is 2^k bytes with an 8-byte header holding k; delete pushes it on
	// the free list of its class, and @new takes from that list before carving new space.
	private const int ArenaShift = 28;
	private static readonly object heapLock = new object();
	private static readonly long[] freeLists = new long[ArenaShift + 1];
	private static unsafe byte* arena, arenaTop;

	[DllImport("libc", SetLastError = true)]
	private static extern unsafe void* mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

	[DllImport("libc", SetLastError = true)]
	private static extern unsafe int munmap(void* addr, nuint length);

	public static unsafe partial void* @new(uint p0)
	{
		ulong n = ((ulong)p0 + 7) & ~7ul;
		byte* p;
		if (IntPtr.Size == 4)
		{
			p = (byte*)Marshal.AllocHGlobal(new IntPtr((long)Math.Max(n, 8))).ToPointer();
		}
		else
		{
			int k = 4;
			while ((1ul << k) < n + 8)
				k++;
			if (k > ArenaShift)
				throw new OutOfMemoryException();
			lock (heapLock)
			{
				if (arena == null)
					arena = arenaTop = MapArena();
				p = (byte*)freeLists[k];
				if (p != null)
					freeLists[k] = *(long*)(p + 8);
				else if (arenaTop - arena <= (1L << ArenaShift) - (1L << k))
				{
					p = arenaTop;
					arenaTop += 1L << k;
				}
				else
					throw new OutOfMemoryException("The native heap below 2 GiB is full.");
				*(int*)p = k;
			}
			p += 8;
		}
		for (ulong i = 0; i < n; i += 8)
			*(long*)(p + i) = 0;
		return p;
	}

	public static unsafe partial void delete(void* p0)
	{
		if (p0 == null)
			return;
		if (IntPtr.Size == 4)
		{
			Marshal.FreeHGlobal((IntPtr)p0);
			return;
		}
		byte* b = (byte*)p0 - 8;
		lock (heapLock)
		{
			int k = *(int*)b;
			*(long*)p0 = freeLists[k];
			freeLists[k] = (long)b;
		}
	}

	private static unsafe byte* MapArena()
	{
		// PROT_READ|PROT_WRITE; MAP_PRIVATE|MAP_ANONYMOUS|MAP_NORESERVE, plus MAP_32BIT on x86-64.
		// Elsewhere the address is only a hint, so the result is checked.
		bool x64 = RuntimeInformation.ProcessArchitecture == Architecture.X64;
		nuint size = (nuint)(1L << ArenaShift);
		byte* p = (byte*)mmap(x64 ? null : (void*)0x20000000, size, 3, x64 ? 0x4062 : 0x4022, -1, 0);
		if ((ulong)p + size > 0x80000000ul)
		{
			if (p != (byte*)-1)
				munmap(p, size);
			throw new OutOfMemoryException("Cannot map the native heap below 2 GiB.");
		}
		return p;
	}

	public static unsafe partial int memmove_s(void* p0, uint p1, void* p2, uint p3)
	{
		if (p3 == 0)
			return 0;
		if (p0 == null || p2 == null)
			return 22;
		if (p3 > p1)
		{
			for (uint i = 0; i < p1; i++)
				((byte*)p0)[i] = 0;
			return 34;
		}
		Buffer.MemoryCopy(p2, p0, p1, p3);
		return 0;
	}

	public static partial void _invalid_parameter_noinfo()
	{
		throw new InvalidOperationException("Invalid parameter passed to a C runtime function.");
	}
}
