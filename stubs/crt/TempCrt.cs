using std;
internal partial class Module1
{
	public static unsafe partial ag* StringConstruct(ag* p0, ag* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial void StringDestroy(ag* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial sbyte* StringCStr(ag* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial void* @new(uint p0) { throw new System.NotImplementedException(); }
	public static unsafe partial void delete(void* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial ag* StringConstruct(ag* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial ag* StringConstruct(ag* p0, sbyte* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial dd* WideStringConstruct(dd* p0, dd* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial void WideStringDestroy(dd* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial char* WideStringCStr(dd* p0) { throw new System.NotImplementedException(); }
	public static partial void _invalid_parameter_noinfo() { throw new System.NotImplementedException(); }
	public static unsafe partial int memmove_s(void* p0, uint p1, void* p2, uint p3) { throw new System.NotImplementedException(); }
	public static unsafe partial ag* StringAppend(ag* p0, sbyte* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial sbyte* StringAt(ag* p0, uint p1) { throw new System.NotImplementedException(); }
	public static unsafe partial uint StringLength(ag* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial dd* WideStringConstruct(dd* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial dd* WideStringAppend(dd* p0, char* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial dd* WideStringAppend(dd* p0, char p1) { throw new System.NotImplementedException(); }
	public static unsafe partial void WideStringClear(dd* p0) { throw new System.NotImplementedException(); }
	public static unsafe partial dd* WideStringAssign(dd* p0, dd* p1) { throw new System.NotImplementedException(); }
	public static unsafe partial void WideStringSwap(dd* p0, dd* p1) { throw new System.NotImplementedException(); }
	public static partial int iswdigit(ushort p0) { throw new System.NotImplementedException(); }
	public static partial int abs(int p0) { throw new System.NotImplementedException(); }
	public static partial int isdigit(int p0) { throw new System.NotImplementedException(); }
	public static partial int isspace(int p0) { throw new System.NotImplementedException(); }
	public static unsafe partial ag* StringAppend(ag* p0, sbyte p1) { throw new System.NotImplementedException(); }
}
