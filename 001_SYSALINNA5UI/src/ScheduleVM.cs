/*
 * Holds a schedule as a detached XML element and exposes its children (type, every, start,
 * allow_time, week_days, month_day, description) as bindable properties that read and write that
 * element directly. A caller builds it from existing schedule XML or from the built-in defaults,
 * binds a dialog to it, and reads the edited XML back through GetData. Start and End are linked
 * through allow_time, so changing either one recomputes the other or the window length. Changing
 * Type raises change notifications for the visibility and unit properties that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    public class ScheduleVM : VMBase
    {
        /// <summary>
        /// Root "schedule" element. It is owned by a private XmlDocument, so edits never touch the
        /// caller's tree until GetData output is copied back.
        /// </summary>
        private XmlNode _scheduleNode;
        /// <summary>
        /// A null argument gives a one-off schedule with every = 1 and an allow_time of 86400
        /// seconds (24 hours). Any given XML replaces the children wholesale.
        /// </summary>
        public ScheduleVM(string innerXml = null)
        {
            var doc = new XmlDocument();
            _scheduleNode = doc.AddChildNode("schedule");
            if(innerXml == null)
                _scheduleNode.InnerXml = "<type>once</type><every>1</every><allow_time>86400</allow_time>";
            else
                _scheduleNode.InnerXml = innerXml;

            // The error and last_run children are removed from the copy, so GetData never returns
            // them and a schedule saved from this object loses them.
            var error = _scheduleNode.SelectSingleNode("error");
            if (error != null)
                error.Delete();
            var lastRun = _scheduleNode.SelectSingleNode("last_run");
            if (lastRun != null)
                lastRun.Delete();             

        }

		/// <summary>
		/// Returns only the children's markup, without the schedule wrapper. The caller inserts it
		/// into its own schedule element.
		/// </summary>
		public string GetData()
		{
			return _scheduleNode.InnerXml;
		}

        public IEnumerable<string> PossibleScheduleTypes
        {
            get
            {
                return new List<string> { "once", "day", "weekly", "monthly" };
            }
        }

        public string Type
        {
            get
            {
                return _scheduleNode.GetText("type");
            }
            set
            {
                // The four properties notified below are computed from Type, so bindings need the
                // notifications to refresh when the type changes.
                _scheduleNode.SetText("type", value);

                OnPropetyChanged("IsShowEvery");
                OnPropetyChanged("IsShowWeekdays");
                OnPropetyChanged("IsShowMonthOption");
                OnPropetyChanged("EveryUnit");
            }
        }
        
        /// <summary>
        /// Returns null when start is absent or its text cannot be parsed as a date and time.
        /// </summary>
        public DateTime? Start
        {
            get
            {
                var t = _scheduleNode.GetText("start");
                if (t == null)
                    return null;

                DateTime dt;
                if (DateTime.TryParse(t, out dt))
                    return dt;

                return null;
            }
            set
            {
                if (value != null)
                    _scheduleNode.SetText("start", value.Value.ToString("yyyy-MM-dd HH:mm"));

                // Reconciliation runs after the XML is updated, so it reads the new start value.
                this.OnStartOrEndChanged();
            }
        }

        /// <summary>
        /// End lives only in this field and is not written into the XML. It is rebuilt from start
        /// plus allow_time whenever Start is set alone.
        /// </summary>
        private DateTime? _end;
        public DateTime? End
        {
            get { return _end; }
            set
            {
                _end = value;
                this.OnStartOrEndChanged();
            }
        }

        /// <summary>
        /// Keeps start, End and allow_time consistent. With both ends known, allow_time becomes the
        /// whole seconds between them. With only one end known, the missing end is derived from
        /// allow_time. Example: Start 08:00 with allow_time 86400 sets End to 08:00 the next day.
        /// That assignment re-enters this method with both ends set and rewrites allow_time as
        /// 86400.
        /// </summary>
        private void OnStartOrEndChanged()
        {
            if (Start == null && End == null)
                return;
            
            if(Start != null && End != null)
            {
                // The cast truncates fractional seconds, so a 90.7-second window is stored as 90.
                _scheduleNode.SetText("allow_time", ((int)(End.Value - Start.Value).TotalSeconds).ToString());
            }
            else if (Start != null)
            {
                // Assigning through the property re-enters this method with both ends set. That
                // recursion stops, because the both-set branch only writes allow_time.
                this.End = Start.Value.AddSeconds(int.Parse(_scheduleNode.GetText("allow_time")));
                this.OnPropetyChanged("End");
            }
            else if (End != null)
            {
                // Setting Start re-enters this method once more, and that call then recomputes
                // allow_time from the two values.
                this.Start = End.Value.Subtract(new TimeSpan(0, 0, int.Parse(_scheduleNode.GetText("allow_time"))));
                this.OnPropetyChanged("Start");
            }
        }

        
        public bool HasMonday
        {
            get { return HasThisWeekday(1); }
            set { SetThisWeekday(1, value); }
        }

        
        public bool HasTuesday
        {
            get { return HasThisWeekday(2); }
            set { SetThisWeekday(2, value); }
        }

        
        public bool HasWednesday
        {
            get { return HasThisWeekday(3); }
            set { SetThisWeekday(3, value); }
        }

        
        public bool HasThursday
        {
            get { return HasThisWeekday(4); }
            set { SetThisWeekday(4, value); }
        }

        
        public bool HasFriday
        {
            get { return HasThisWeekday(5); }
            set { SetThisWeekday(5, value); }
        }

        
        public bool HasSaturday
        {
            get { return HasThisWeekday(6); }
            set { SetThisWeekday(6, value); }
        }

        
        /// <summary>
        /// Days are numbered 0 for Sunday through 6 for Saturday, the same numbering
        /// System.DayOfWeek uses.
        /// </summary>
        public bool HasSunday
        {
            get { return HasThisWeekday(0); }
            set { SetThisWeekday(0, value); }
        }

        /// <summary>
        /// Reports whether any week_day child under week_days has exactly this number as its text.
        /// A missing week_days element means no days are selected.
        /// </summary>
        private bool HasThisWeekday(int dayOfWeek)
        {
            var wnode = _scheduleNode.SelectSingleNode("week_days");
            if (wnode == null)
                return false;

            var dnodes = wnode.SelectNodes("week_day");
            foreach(XmlNode dnode in dnodes)
            {
                if (dnode.InnerText == dayOfWeek.ToString())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates week_days on first use. Turning a day on appends a week_day element. Turning it
        /// off removes every week_day whose text equals the number.
        /// </summary>
        private void SetThisWeekday(int dayOfWeek, bool isHas)
        {
            var wnode = _scheduleNode.SelectSingleNode("week_days");
            if (wnode == null)
                wnode = _scheduleNode.AddChildNode("week_days");

            if (isHas)
            {
                wnode.AddChildNode("week_day", dayOfWeek.ToString());
            }
            else
            {
                var dnodes = wnode.SelectNodes("week_day");
                foreach (XmlNode dnode in dnodes)
                {
                    if (dnode.InnerText == dayOfWeek.ToString())
                    {
                        dnode.Delete();
                    }
                }
            }
        }

        
        public string Description
        {
            get { return _scheduleNode.GetText("description"); }
            set
            {
                _scheduleNode.SetText("description", value);
            }
        }

        
        /// <summary>
        /// Returns null when month_day is absent or not an integer.
        /// </summary>
        public int? DayOfMonth
        {
            get 
            {
                var t = _scheduleNode.GetText("month_day");                
                if (t == null)
                    return null;

                int i;
                if (int.TryParse(t, out i))
                    return i;

                return null;
            }
            set { _scheduleNode.SetText("month_day", value.ToString()); }
        }

        public bool IsDayOfMonth
        {
            get { return true; }
            set {}
        }

        /// <summary>
        /// Any type other than "once", including an unrecognised one, shows the repeat interval.
        /// </summary>
        public bool IsShowEvery { get { return Type != "once"; } }
        public bool IsShowWeekdays { get { return Type == "weekly"; } }
        public bool IsShowMonthOption { get { return Type == "monthly"; } }

        /// <summary>
        /// Label for the Every value. It is null for "once" and for any type outside the three
        /// repeating ones.
        /// </summary>
        public string EveryUnit
        {
            get 
            {
                if (Type == "day")
                    return "Days";
                if (Type == "weekly")
                    return "Weeks";
                if (Type == "monthly")
                    return "Months";

                return null;
            }
        }

        public int Every
        {
            // int.Parse throws when the every text is not an integer.
            get { return int.Parse(_scheduleNode.GetText("every")); }
            set { _scheduleNode.SetText("every", value.ToString()); }
        }

        /// <summary>
        /// Sends the current schedule children to the server for checking. Any non-null reply from
        /// Post counts as valid.
        /// </summary>
        public bool Verify()
        {
            return this.Post("schedule/verify", _scheduleNode.InnerXml) != null;
        }
    }
}
