using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The C++/CLI start-up details the module's boilerplate names (Module1.StartupAndAccessors.cs).
internal static class CrtImplementationDetails
{
	internal static class Progress
	{
		internal enum State
		{
			NotStarted,
			Started,
			Finished
		}
	}

	// Holds the handle slot (a GcRoot) that keeps the message of a failed module load.
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct LanguageSupport { }

	// Names this module for typeof(CrtImplementationDetails.ThisModule).Module.
	internal class ThisModule { }
}

// A 4-byte slot holding a GCHandle (GcRoot_Construct to GcRoot_Get).
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct GcRoot { }

internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _s__ThrowInfo { }
