/*
 * Carries two string sequences for binding, a group list and a full group list, with no logic;
 * whoever assigns them decides their contents.
 */
using System.Collections.Generic;
using SYSALIN.Toolkit;
using System.Windows;
using Microsoft.Win32;
using Misc;
using SYSALIN.Updater;
using System.Collections;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    #region GroupVM
    public class GroupVM
    {
        public IEnumerable<string> GroupList { get; set; }
        public IEnumerable<string> FullGroupList { get; set; }

    }
    #endregion
}
