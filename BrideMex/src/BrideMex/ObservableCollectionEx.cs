/*
 * ObservableCollection that can hold back its change events during bulk edits and then announce
 * them as one reset.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace BrideMex
{
    public class ObservableCollectionEx<T>:
    ObservableCollection<T>
    {
        private bool _suppressNotifications = false;
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotifications)
                base.OnCollectionChanged(e);
        }

        public ObservableCollectionEx():  base()
        {
        }
        public void SuppressNotifications()
        {
            // A flag, not a count: one Resume ends any number of Suppress calls.
            _suppressNotifications = true;
        }
        public void ResumeNotifications()
        {
            _suppressNotifications = false;
            // Changes made while suppressed sent no events, so a single Reset tells listeners to
            // reread the whole collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
