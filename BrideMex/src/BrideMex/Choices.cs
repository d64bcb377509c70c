namespace BrideMex
{
    /// <summary>
    /// The bass note a chord must have: the value is the degree of that note (1 root, 3 third),
    /// and a negative value lets every chord pass, as the native Chord_inversion reads it.
    /// </summary>
    public enum InversionChoice
    {
        Any = -1,
        RootInversionOnly = 1,
        FirstInversion = 3
    }

    /// <summary>
    /// Which silent strings a chord may have: the values are Allow_silent_gstrings' modes, and a
    /// negative value allows every silent string.
    /// </summary>
    public enum SilentStringsChoice
    {
        AllowSilent = -1,
        BetweenForefingerAndThumb = 1
    }

    /// <summary>
    /// The number of sounding notes a chord must have.
    /// </summary>
    public enum NumberOfNotesChoice
    {
        Four = 4
    }

    /// <summary>
    /// The values are those of Note_pitch_predicate.Mode.
    /// </summary>
    public enum PitchComparisonChoice
    {
        HigherThan,
        LowerThan,
        NotHigherThan,
        NotLowerThan
    }

    /// <summary>
    /// The values are those of Fret_predicate.Mode.
    /// </summary>
    public enum FretComparisonChoice
    {
        GreaterThan,
        LessThan,
        NotGreaterThan,
        NotLessThan
    }

    /// <summary>
    /// A pitch class, C = 0, as the native Note_predicate compares it; Any (-1) lets every chord
    /// pass.
    /// </summary>
    public enum NoteClassChoice
    {
        Any = -1,
        C = 0,
        Db,
        D,
        Eb,
        E,
        F,
        Gb,
        G,
        Ab,
        A,
        Bb,
        B
    }

    /// <summary>
    /// The kinds of rule the rule editor offers; Inversion is the kind of InversionChordRule.
    /// </summary>
    public enum ChordRuleChoice
    {
        Inversion,
        CompleteChord,
        NumberNotes,
        SilentStrings,
        TopNoteDegree,
        TopNotePitch,
        BassNotePitch,
        TopNote,
        BassNote,
        StartFret,
        EndFret,
        ExcludeBarre
    }

    /// <summary>
    /// The orders of the search results: by musical quality (Less_by_mus_score), by ease of play
    /// (Less_by_pl_score) or by fret (Less_by_fret).
    /// </summary>
    public enum ChordOrder
    {
        MusicalQuality,
        EaseOfPlay,
        ByFret
    }
}
