/*
 * Four serializable chord rules, two built on NotePitchChordRule and two on FretChordRule; each
 * only forwards its comparison mode and value to the base and adds value equality within its own
 * class.
 */
namespace BrideMex
{
    [System.Serializable]
    public class TopNotePitchChordRule : NotePitchChordRule
    {
        public TopNotePitchChordRule()
        {
        }

        public TopNotePitchChordRule(PitchComparisonChoice mode, int pitch)
            : base(mode,pitch)
        {

        }


        public override bool Equals(object obj)
        {
            // The as cast makes a BassNotePitchChordRule with the same mode and pitch unequal, so
            // rule kind is part of identity.
            TopNotePitchChordRule other = obj as TopNotePitchChordRule;
            if (other == null) return false;
            // Mode and pitch must both match; the same mode with pitch 60 versus 62 gives false.
            return other.PitchComparison == PitchComparison && other.Pitch == Pitch;
        }


    }

    [System.Serializable]
    public class BassNotePitchChordRule : NotePitchChordRule
    {
        public BassNotePitchChordRule()
        {
        }

        public BassNotePitchChordRule(PitchComparisonChoice mode, int pitch)
            : base(mode, pitch)
        {

        }

        public override bool Equals(object obj)
        {
            BassNotePitchChordRule other = obj as BassNotePitchChordRule;
            if (other == null) return false;
            // Same test as the top-note rule, limited to this class.
            return other.PitchComparison == PitchComparison && other.Pitch == Pitch;
        }

    }


    [System.Serializable]
    public class StartFretChordRule : FretChordRule
    {
        public StartFretChordRule()
        {
        }

        public StartFretChordRule(FretComparisonChoice mode, int fret)
            : base(mode, fret)
        {

        }

        public override bool Equals(object obj)
        {
            // Null or any other type fails the cast and returns false.
            StartFretChordRule other = obj as StartFretChordRule;
            if (other == null) return false;
            return other.FretComparison == FretComparison && other.Fret == Fret;
        }

    }


    [System.Serializable]
    public class EndFretChordRule : FretChordRule
    {
        public EndFretChordRule()
        {
        }

        public EndFretChordRule(FretComparisonChoice mode, int fret)
            : base(mode, fret)
        {

        }

        public override bool Equals(object obj)
        {
            EndFretChordRule other = obj as EndFretChordRule;
            if (other == null) return false;
            // An end rule never equals a start rule holding the same fret and mode, since the cast
            // fails first.
            return other.FretComparison == FretComparison && other.Fret == Fret;
        }

    }

}
