// Stand-in for the Microsoft C runtime's abs and character classes (C locale), written for this project.
internal partial class Module1
{
	public static partial int abs(int p0)
	{
		return p0 < 0 ? -p0 : p0;
	}

	public static partial int isdigit(int p0)
	{
		return p0 >= '0' && p0 <= '9' ? 1 : 0;
	}

	public static partial int isspace(int p0)
	{
		return p0 == ' ' || (p0 >= '\t' && p0 <= '\r') ? 1 : 0;
	}

	public static partial int iswdigit(ushort p0)
	{
		return p0 >= '0' && p0 <= '9' ? 1 : 0;
	}
}
