// Stand-in for the Microsoft C++ library's std::string and std::wstring (MSVC 2008, 32-bit layout), written for this project.
using std;

internal partial class Module1
{
	// Layout of both (w = bytes per character): +0 aux slot, +4 the characters while the capacity
	// is below 16 / w, else a 4-byte pointer to a block from @new; +20 size; +24 capacity.
	private static unsafe byte* StrPtr(void* s, int w)
	{
		return *(uint*)((nint)s + 24) < 16 / w ? (byte*)((nint)s + 4) : (byte*)*(int*)((nint)s + 4);
	}

	private static unsafe void* StrInit(void* s, int w)
	{
		*(int*)s = 0;
		*(uint*)((nint)s + 20) = 0;
		*(uint*)((nint)s + 24) = (uint)(16 / w - 1);
		*(short*)((nint)s + 4) = 0;
		return s;
	}

	private static unsafe void StrTidy(void* s, int w)
	{
		if (*(uint*)((nint)s + 24) >= 16 / w)
			delete((void*)*(int*)((nint)s + 4));
		StrInit(s, w);
	}

	private static unsafe void StrSetSize(void* s, int w, uint n)
	{
		*(uint*)((nint)s + 20) = n;
		byte* end = StrPtr(s, w) + n * w;
		end[0] = 0;
		end[w - 1] = 0;
	}

	private static unsafe uint StrLen(byte* p, int w)
	{
		uint n = 0;
		while (p[n * w] != 0 || p[n * w + w - 1] != 0)
			n++;
		return n;
	}

	// src may lie inside s itself: it is copied before the old block is freed.
	private static unsafe void* StrAppend(void* s, int w, byte* src, uint count)
	{
		// The sum size + count is not checked against a largest size here, so it can wrap around
		// uint. The Microsoft library's append instead throws length_error when a string would
		// grow too long.
		uint size = *(uint*)((nint)s + 20), cap = *(uint*)((nint)s + 24), n = size + count;
		uint newCap = n > cap ? System.Math.Max(n, cap * 2) : cap;
		byte* old = StrPtr(s, w), dst = n > cap ? (byte*)@new((newCap + 1) * (uint)w) : old;
		if (dst != old)
			System.Buffer.MemoryCopy(old, dst, size * w, size * w);
		System.Buffer.MemoryCopy(src, dst + size * w, count * w, count * w);
		if (dst != old)
		{
			if (cap >= 16 / w)
				delete(old);
			*(int*)((nint)s + 4) = (int)dst;
			*(uint*)((nint)s + 24) = newCap;
		}
		StrSetSize(s, w, n);
		return s;
	}

	public static unsafe partial @string* StringConstruct(@string* p0)
	{
		return (@string*)StrInit(p0, 1);
	}

	public static unsafe partial @string* StringConstruct(@string* p0, @string* p1)
	{
		StrInit(p0, 1);
		return (@string*)StrAppend(p0, 1, StrPtr(p1, 1), *(uint*)((nint)p1 + 20));
	}

	public static unsafe partial @string* StringConstruct(@string* p0, sbyte* p1)
	{
		StrInit(p0, 1);
		return (@string*)StrAppend(p0, 1, (byte*)p1, StrLen((byte*)p1, 1));
	}

	public static unsafe partial void StringDestroy(@string* p0)
	{
		StrTidy(p0, 1);
	}

	public static unsafe partial sbyte* StringCStr(@string* p0)
	{
		return (sbyte*)StrPtr(p0, 1);
	}

	public static unsafe partial @string* StringAppend(@string* p0, sbyte* p1)
	{
		return (@string*)StrAppend(p0, 1, (byte*)p1, StrLen((byte*)p1, 1));
	}

	public static unsafe partial @string* StringAppend(@string* p0, sbyte p1)
	{
		return (@string*)StrAppend(p0, 1, (byte*)&p1, 1);
	}

	public static unsafe partial sbyte* StringAt(@string* p0, uint p1)
	{
		if (p1 > *(uint*)((nint)p0 + 20))
			_invalid_parameter_noinfo();
		return (sbyte*)StrPtr(p0, 1) + p1;
	}

	public static unsafe partial uint StringLength(@string* p0)
	{
		return *(uint*)((nint)p0 + 20);
	}

	public static unsafe partial wstring* WideStringConstruct(wstring* p0)
	{
		return (wstring*)StrInit(p0, 2);
	}

	public static unsafe partial wstring* WideStringConstruct(wstring* p0, wstring* p1)
	{
		StrInit(p0, 2);
		return (wstring*)StrAppend(p0, 2, StrPtr(p1, 2), *(uint*)((nint)p1 + 20));
	}

	public static unsafe partial void WideStringDestroy(wstring* p0)
	{
		StrTidy(p0, 2);
	}

	public static unsafe partial char* WideStringCStr(wstring* p0)
	{
		return (char*)StrPtr(p0, 2);
	}

	public static unsafe partial wstring* WideStringAppend(wstring* p0, char* p1)
	{
		return (wstring*)StrAppend(p0, 2, (byte*)p1, StrLen((byte*)p1, 2));
	}

	public static unsafe partial wstring* WideStringAppend(wstring* p0, char p1)
	{
		return (wstring*)StrAppend(p0, 2, (byte*)&p1, 1);
	}

	public static unsafe partial void WideStringClear(wstring* p0)
	{
		StrSetSize(p0, 2, 0);
	}

	public static unsafe partial wstring* WideStringAssign(wstring* p0, wstring* p1)
	{
		if (p0 == p1)
			return p0;
		StrSetSize(p0, 2, 0);
		return (wstring*)StrAppend(p0, 2, StrPtr(p1, 2), *(uint*)((nint)p1 + 20));
	}

	public static unsafe partial void WideStringSwap(wstring* p0, wstring* p1)
	{
		// Buffer or pointer, size and capacity move together; the aux slots stay.
		for (int i = 1; i < 7; i++)
		{
			int t = ((int*)p0)[i];
			((int*)p0)[i] = ((int*)p1)[i];
			((int*)p1)[i] = t;
		}
	}
}
