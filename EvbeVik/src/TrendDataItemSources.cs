/*
 * Holds two observable series of time-stamped values, a displayed series and a reference series,
 * for binding. Each property raises a change notification when it receives a different collection
 * instance.
 */
using System.Collections.ObjectModel;
using System;

namespace EvbeVik
{
    internal sealed class TrendDataItemSources : InfoBaseClass
    {
        private ObservableCollection<DateTimeVal> _ListDispDTV;
        private ObservableCollection<DateTimeVal> _ListDispDTVRef;

        public ObservableCollection<DateTimeVal> ListDispDTV
        {
            get { return _ListDispDTV; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference
                // comparison. Assigning the same instance again raises nothing, while a null
                // current value always lets the assignment through and notifies.
                if (_ListDispDTV == null || !_ListDispDTV.Equals(value))
                {
                    this._ListDispDTV = value;
                    this.RaisePropertyChanged("ListDispDTV");
                }
            }
        }

        public ObservableCollection<DateTimeVal> ListDispDTVRef
        {
            get { return _ListDispDTVRef; }
            set
            {
                if (_ListDispDTVRef == null || !_ListDispDTVRef.Equals(value))
                {
                    this._ListDispDTVRef = value;
                    this.RaisePropertyChanged("ListDispDTVRef");
                }
            }
        }

    }
    /// <summary>
    /// One point of a series: a timestamp and the value measured at it.
    /// </summary>
    internal sealed class DateTimeVal
    {
        public DateTime dt { get; set; }
        public double val { get; set; }
    }
}
