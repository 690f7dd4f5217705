/*
 * Declares an updater contract in which checking and downloading each pair with a cancel method
 * and a finish event, alongside applying updates and reading entries and status flags.
 */
using System;
using System.Collections.Generic;
namespace SYSALIN.Updater
{
    public interface ISPUpdater
    {
        void CheckUpdates();
        void CancelCheckUpdates(); 
        void DownloadUpdates();
        void CancelDownloadUpdates();
        void PerformUpdates();
        event Action OnCheckUpdateFinish;
        event Action OnDownloadUpdateFinish;
        IEnumerable<SPUpdateEntry> UpdateEntries {get;}
        bool IsDone {get;}
        bool IsCancelledChecking{get;}
    }
}
