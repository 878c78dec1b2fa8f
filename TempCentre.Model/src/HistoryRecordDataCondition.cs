/*
 * Value-like filter that holds a time range and a record name. It is compared by value through
 * Equals and the == and != operators, and Copy duplicates it field by field.
 */
using System;

namespace TempCentre.Model
{
    public class HistoryRecordDataCondition
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string RecordName { get; set; }
        public static bool operator ==(HistoryRecordDataCondition condition1, HistoryRecordDataCondition condition2)
        {
            // Object.Equals returns true when both sides are null and false when only one is;
            // otherwise it calls the overridden Equals below, so == does not recurse into itself.
            return Object.Equals(condition1, condition2);
        }
        public static bool operator !=(HistoryRecordDataCondition condition1, HistoryRecordDataCondition condition2)
        {
            return !Object.Equals(condition1, condition2);
        }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // The exact types must match, so a subclass instance never equals a base instance,
            // even when the fields are the same.
            if (this.GetType() != obj.GetType()) return false;
            HistoryRecordDataCondition condition = (HistoryRecordDataCondition)obj;
            // String == compares text, so conditions with the same Start, End and RecordName are
            // equal; a null RecordName equals only another null.
            if (this.Start == condition.Start && this.End == condition.End && this.RecordName==condition.RecordName) return true;
            return false;
        }

        public HistoryRecordDataCondition Copy()
        {
            HistoryRecordDataCondition condition = new HistoryRecordDataCondition();
            condition.End = this.End;
            condition.Start = this.Start;
            condition.RecordName = this.RecordName;
            return condition;
        }
    }
}
