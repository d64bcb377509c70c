using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
	[DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct bb
	{
		[SpecialName]
		public static unsafe void cbj(bb* first, bb* second)
		{
			// Both pointers are passed straight through to akx.
			Module1.akx(first, second);
		}
	}
}
