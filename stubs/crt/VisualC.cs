// Stand-in for the two attributes of Microsoft.VisualC.dll (.NET Framework only) that the
// engine's native types carry: they mark compiler details and change nothing at run time.
using System;

namespace Microsoft.VisualC
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class DebugInfoInPDBAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class MiscellaneousBitsAttribute : Attribute
	{
		public MiscellaneousBitsAttribute(int miscellaneousBits)
		{
			m_dwAttrs = miscellaneousBits;
		}

		public int m_dwAttrs;
	}
}
