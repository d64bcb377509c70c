/*
 * Declares the engine's native objects as empty structs that carry only their byte size, so C# can
 * hold typed pointers to them while Module1's functions construct, read and write them.
 * ChordFinder allocates each object with Module1.@new of the same size and reaches some fields
 * directly at fixed byte offsets, so any change to a size or offset must match on both sides. The
 * nested and free enums copy native mode and id values one to one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideMex
{
	// Opaque native layouts of the engine's objects: only the size is declared, the Module1
	// functions read and write the fields at byte offsets.
	[StructLayout(LayoutKind.Sequential, Size = 92)]
	[NativeCppClass]
	internal struct Chord_shape { }
	/// <summary>
	/// 264 bytes, the size Search passes to Module1.@new before Tetra_chord_shape_construct; the
	/// shape is then held through a ShapePtr.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 264)]
	[NativeCppClass]
	internal struct Tetra_chord_shape { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Chord_shape_note { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct Chord_note { }
	/// <summary>
	/// 20 bytes, the size ConstructChord allocates for each sounding string's note before wrapping
	/// it in a NotePtr.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20)]
	[NativeCppClass]
	internal struct Guitar_chord_note { }
	/// <summary>
	/// 8 bytes: Search reserves exactly this much on the stack for one ShapePtr, and
	/// Guitar_chord_coln keeps one at byte 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct ShapePtr { }
	/// <summary>
	/// 8 bytes: ConstructChord reserves 7 × 8 bytes for at most seven notes, the same seven-string
	/// limit SetGuitar applies, and steps through them by num_notes * 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NotePtr { }
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	[NativeCppClass]
	internal struct Chord { }
	[StructLayout(LayoutKind.Sequential, Size = 136)]
	[NativeCppClass]
	internal struct Basic_guitar_chord { }
	/// <summary>
	/// MakeGuitarChord reads this object's notes through NotePtr slots at byte 8 + i * 8 and its
	/// text notation as a std::string at byte 108; it also casts it to Basic_guitar_chord, so those
	/// fields open the layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 156)]
	[NativeCppClass]
	internal struct Guitar_chord { }
	[StructLayout(LayoutKind.Sequential, Size = 228)]
	[NativeCppClass]
	internal struct Chord_evaluator { }
	/// <summary>
	/// Classical_guitar pointers are cast to Guitar*, so these 48 bytes open every
	/// Classical_guitar.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
	internal struct Guitar { }
	/// <summary>
	/// 76 bytes, matching Module1.@new(76u); SetGuitar compares open-string pitches as ints from
	/// int index 3 (byte 12), one per string, and GetStandardTuning builds one only to read its
	/// tuning before destroying it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 76)]
	[NativeCppClass]
	internal struct Classical_guitar { }
	[StructLayout(LayoutKind.Sequential, Size = 76)]
	[NativeCppClass]
	internal struct Acoustic_guitar { }
	[StructLayout(LayoutKind.Sequential, Size = 76)]
	[NativeCppClass]
	internal struct Jazz_guitar { }
	[StructLayout(LayoutKind.Sequential, Size = 76)]
	[NativeCppClass]
	internal struct Electric_guitar { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct Chord_generator { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct Chord_shape_mgr { }
	/// <summary>
	/// ChordFinder writes these fields directly: the byte at 0 is zeroed when the order changes,
	/// the root is an int at 4, the searched shape a ShapePtr at 8, the predicate vector at 16 (one
	/// slot per rule) and the ChordOrder an int at 68, the last four of the 72 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	[NativeCppClass]
	internal struct Guitar_chord_coln { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Ok_shape { }
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	internal struct Internal_error { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Less_by_pl_score { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Less_by_mus_score { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Less_by_fret { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct Chord_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct Mutable_chord_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct Complete_shape { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Chord_num_notes { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct Allow_silent_gstrings { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Chord_inversion { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct Chord_top_note_degree { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Top_note_pitch_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Bass_note_pitch_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Start_fret_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct End_fret_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct Ignore_gstring_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct No_barre_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Note_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Top_note_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Bass_note_predicate { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Note_pitch_predicate
	{
		// The values match PitchComparisonChoice one to one.
		internal enum Mode
		{
			/// <summary>
			/// Values 0 to 3 in the order of PitchComparisonChoice, so a cast between them keeps
			/// the meaning: HigherThan (0) is Higher (0).
			/// </summary>
			Higher,
			Lower,
			Not_higher,
			Not_lower
		}
	}
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Fret_predicate
	{
		// The values match FretComparisonChoice one to one.
		internal enum Mode
		{
			/// <summary>
			/// Values 0 to 3 in the order of FretComparisonChoice, so GreaterThan (0) casts to
			/// Greater (0).
			/// </summary>
			Greater,
			Less,
			Not_greater,
			Not_less
		}
	}
	// The class id that a predicate packs into the low byte of its id (Chord_predicate_make_id).
	internal enum Chord_predicate_id
	{
		/// <summary>
		/// The ids run 0 to 12 without gaps, in the order of the predicate structs above;
		/// Note_predicate has no id of its own.
		/// </summary>
		Id_complete_shape = 0,
		Id_chord_num_notes = 1,
		Id_allow_silent_gstrings = 2,
		Id_chord_inversion = 3,
		Id_chord_top_note_degree = 4,
		Id_top_note_pitch_predicate = 5,
		Id_bass_note_pitch_predicate = 6,
		Id_start_fret_predicate = 7,
		Id_end_fret_predicate = 8,
		Id_ignore_gstring_predicate = 9,
		Id_no_barre_predicate = 10,
		Id_top_note_predicate = 11,
		Id_bass_note_predicate = 12
	}
}
