/*
 * A named list of chord rules with a selection flag, marked serializable.
 */
using System;
using System.Collections.Generic;
using BrideMex;

namespace ChordMate
{
    [Serializable]
    public class NamedChordRuleSet
    {
        public string Name { get; set; }
        public List<ChordRule> Rules { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// IsSelected starts false; the given list is stored, not copied.
        /// </summary>
        public NamedChordRuleSet(string name, List<ChordRule> rules)
        {
            Name = name;
            Rules = rules;
        }
    }
}
