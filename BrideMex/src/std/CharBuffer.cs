using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
	[DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct CharBuffer
	{
		[SpecialName]
		public static unsafe void MarshalCopy(CharBuffer* first, CharBuffer* second)
		{
			// Both pointers are passed straight through to Buffer_CopyConstruct.
			Module1.Buffer_CopyConstruct(first, second);
		}
	}
}
