/*
 * Models one call as a set of properties that notify bindings. Each setter compares the incoming
 * value with its backing field and raises PropertyChanged only when they differ, so assigning an
 * equal value raises nothing. Strings compare by ordinal value, so null and empty count as
 * different, and so do "Open" and "open".
 */
using System;

namespace TestValvivikProject
{
    public class Call : BaseNotifyPropertyChanged
    {
        #region Fields

        private DateTime _date;
        private TimeSpan _time;
        private string _interviewer;
        private string _household;
        private string _topic;
        private string _name;
        private string _phone;
        private string _email;
        private CallState _callState;
        private string _project;

        /// <summary>
        /// The enum is nested, so outside code names it Call.CallState. Its members have no
        /// explicit values, so Open is 0 and is what _callState holds until State is set.
        /// </summary>
        public enum CallState
        {
            Open,
            Close,
            Active
        }

        #endregion Fields

        #region Properties

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                // DateTime inequality compares ticks only. Two dates with equal ticks but a
                // different Kind therefore count as equal, and the event is not raised.
                if (value != _date)
                {
                    _date = value;
                    // Property names are passed as string literals. Renaming a property without
                    // changing its string leaves bindings listening for the old name, so they stop
                    // updating.
                    RaisePropertyChanged("Date");
                }
            }
        }

        public TimeSpan Time
        {
            get
            {
                return _time;
            }
            set
            {
                // TimeSpan compares by ticks, so setting a span equal in length to the current one
                // raises nothing.
                if (value != _time)
                {
                    _time = value;
                    RaisePropertyChanged("Time");
                }
            }
        }

        public string Interviewer
        {
            get
            {
                return _interviewer;
            }
            set
            {
                if (value != _interviewer)
                {
                    _interviewer = value;
                    RaisePropertyChanged("Interviewer");
                }
            }
        }

        public string Household
        {
            get
            {
                return _household;
            }
            set
            {
                if (value != _household)
                {
                    _household = value;
                    RaisePropertyChanged("Household");
                }
            }
        }

        public string Topic
        {
            get
            {
                return _topic;
            }
            set
            {
                if (value != _topic)
                {
                    _topic = value;
                    RaisePropertyChanged("Topic");
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                if (value != _phone)
                {
                    _phone = value;
                    RaisePropertyChanged("Phone");
                }
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (value != _email)
                {
                    _email = value;
                    RaisePropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// The property is named State while its field and enum are named CallState. The event
        /// carries "State", and that is the name bindings must use.
        /// </summary>
        public CallState State
        {
            get
            {
                return _callState;
            }
            set
            {
                // Enum values compare by their underlying integer, so even an undeclared cast
                // value like (CallState)5 counts as a change and is stored.
                if (value != _callState)
                {
                    _callState = value;
                    RaisePropertyChanged("State");
                }
            }
        }

        public string Project
        {
            get
            {
                return _project;
            }
            set
            {
                if (value != _project)
                {
                    _project = value;
                    RaisePropertyChanged("Project");
                }
            }
        }

        #endregion Properties
    }
}
