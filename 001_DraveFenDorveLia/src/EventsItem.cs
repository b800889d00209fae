/*
 * Holds one event record with a timestamp, a text description and a signature flag; a new record
 * defaults to the current local time, empty text and false.
 */
namespace DraveFen.DorveLia {
    using Microsoft.VisualBasic;
    using System;

    internal sealed class EventsItem {
        public EventsItem() {
            EventDate = DateAndTime.Now;
            EventInfo = "";
            this.IsSignature = false;
        }

        // Properties
        public DateTime EventDate {
            get;
            set;
        }

        public string EventInfo {
            get;
            set;
        }

        public bool IsSignature {
            get;
            set;
        }
    }
}
