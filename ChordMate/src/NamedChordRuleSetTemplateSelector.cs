/*
 * Picks a template for each saved rule set in a list box: the item at index EditedIndex gets the
 * text box template, and the others get the button template. Setting EditedIndex refreshes the
 * list so that every item's template is chosen again. SavedRules must be assigned before either is
 * used.
 */
using System;
using System.Windows.Controls;

namespace ChordMate
{
    public class NamedChordRuleSetTemplateSelector : DataTemplateSelector
    {
        
        /// <summary>
        /// At -1, every item found in the list gets the button template.
        /// </summary>
        private int _editedIndex = -1;
        public ListBox SavedRules { get; set; }
        public int EditedIndex
        {
            get { return _editedIndex; }
            set 
            {
                _editedIndex = value;
                SavedRules.Items.Refresh();
            }
        }

        private static NamedChordRuleSetTemplateSelector _defaultInstance = new NamedChordRuleSetTemplateSelector();

        public static NamedChordRuleSetTemplateSelector Default
        {
            get { return _defaultInstance; }
        }

        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            if (item != null && item is NamedChordRuleSet)
            {
                NamedChordRuleSet ruleSet = item as NamedChordRuleSet;
                if (SavedRules.Items.IndexOf(ruleSet) == EditedIndex)
                {
                    return SavedRules.FindResource("TextBoxTemplate") as System.Windows.DataTemplate;
                }
                else
                {
                    return SavedRules.FindResource("ButtonTemplate") as System.Windows.DataTemplate;
                }
            }
            else
            {
                // Any item that is not a rule set gets no template.
                return null;
            }
        }
    }
}
