/*
 * Holds the editable fields of a fix record (state, priority, assignee) and a KB type and reason,
 * plus fixed option lists for the UI to offer. Each option getter builds a new list on every read,
 * keeps no state, and returns the values in the order written.
 */
using System.Collections.Generic;
using SYSALIN.Toolkit;
using System.Windows;
using Microsoft.Win32;
using Misc;
using SYSALIN.Updater;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{  
    public class FixingVM : VMBase
    {
        public FixingVM()
        {
        }

        public string Introduction { get; set; }
        public string Description { get; set; }

        public FixingState State { get; set; }
        public FixingPriority Priority { get; set; }
        public string AssignedTo { get; set; }

        /// <summary>
        /// Every read returns a fresh list, so a caller that changes one result never affects what
        /// the next read returns.
        /// </summary>
        public IEnumerable<FixingState> PossibleFixingStates
        {
            get
            {
                return new List<FixingState> { FixingState.Unknown, 
                        FixingState.InProgress, 
                        FixingState.Fixed, 
                        FixingState.CanNotBeFixed };
            }
        }

        public IEnumerable<FixingPriority> PossibleFixingPriorities
        {
            get
            {
                return new List<FixingPriority> { FixingPriority.High, 
                        FixingPriority.Medium, 
                        FixingPriority.Low };
            }
        }

        public IEnumerable<string> PossibleUsers
        {
            get
            {                
                return null;
            }
        }

        public KBType KBType { get; set; }
        public string KBReason { get; set; }

        /// <summary>
        /// None comes first, followed by the three other KB types.
        /// </summary>
        public IEnumerable<KBType> PossibleKBTypes
        {
            get
            {
                return new List<KBType> { KBType.None, 
                    KBType.VelteNix,
                    KBType.User,
                    KBType.System};
            }
        }
        /// <summary>
        /// Two fixed reason strings are offered, but KBReason is a plain settable string and is
        /// never checked against them.
        /// </summary>
        public IEnumerable<string> PossibleKBReasons
        {
            get
            {
                return new List<string> { "Indentified", 
                    "Not Vulnerability"};
            }
        }
    }
}
