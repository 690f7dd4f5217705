/*
 * Acts as the single root view model for the UI: one process-wide instance, reached through
 * Instance, owns the child view models (most created on first read and cached) and tracks which
 * root tab is selected. Changing SelectedTab runs OnSelectedTabChanged with the old and new tab
 * before the value is stored. That handler rebuilds ResultVM on entering the Result tab and sets
 * IsSelected on TargetVM and AdministrationVM. The reset-password, about, exit and update commands
 * are likewise built on first read and can always execute.
 */
using System.Windows;

namespace SYSALIN.NA5.UI
{
    class NAVM : VMBase
    {
        static NAVM _instance;
        /// <summary>
        /// Private, so Instance is the only way to get an object; the field initializers for
        /// ResultVM and ToServerStatisticVM run as part of this construction.
        /// </summary>
        NAVM()
        {
        }

        /// <summary>
        /// Starts on the Sessions tab; this initial value never passes through
        /// OnSelectedTabChanged.
        /// </summary>
        RootTabs _selectedTab = RootTabs.SessionsTab;
        public RootTabs SelectedTab
        {
            get
            {
                return _selectedTab;
            }
            set
            {
                if (_selectedTab != value)
                {
                    // The handler runs while _selectedTab still holds the old tab, and only for a
                    // real change, so setting the same tab again neither reruns it nor raises the
                    // notification.
                    OnSelectedTabChanged(_selectedTab, value);
                    _selectedTab = value;
                    OnPropetyChanged("SelectedTab");
                }
            }
        }

        private void OnSelectedTabChanged(RootTabs oldTab, RootTabs newTab)
        {
            // Each entry into the Result tab replaces ResultVM with a new one built from the scan
            // node selected in SessionsVM at that moment; reading SessionsVM here creates and
            // initializes it if nothing has yet.
            if (newTab == RootTabs.ResultTab)
                OnSelectedResultTab();
            // Leaving the Targets tab saves the session's targets; entering Administration loads
            // the users.
            if (oldTab == RootTabs.TargetTab && TargetVM != null)
                TargetVM.IsSelected = false;
            // Runs on every tab change, so IsSelected is true only while the Administration tab is
            // current, and this read creates AdministrationVM on the first change if needed.
            AdministrationVM.IsSelected = newTab == RootTabs.AdministrationTab;
        }

        private void OnSelectedResultTab()
        {
            NAVM.Instance.ResultVM = new ResultVM(NAVM.Instance.SessionsVM.SelectedScanNode);
        }

        public static NAVM Instance
        {
            get
            {
                // Created on first read without locking; later reads return the same object.
                if (_instance == null)
                {
                    _instance = new NAVM();
                }
                return _instance;
            }
        }

        StartPageVM _startPageVM;
        public StartPageVM StartPageVM
        {
            get
            {
                if (_startPageVM == null)
                {
                    _startPageVM = new StartPageVM();
                }
                return _startPageVM;
            }
        }

        SessionsVM _sessionsVM;
        public SessionsVM SessionsVM
        {
            get
            {
                if (_sessionsVM == null)
                {
                    _sessionsVM = new SessionsVM();
                    // Init is called once, right after construction and before the object is
                    // returned; ParametersVM follows the same rule.
                    _sessionsVM.Init();
                }
                return _sessionsVM;
            }
        }


        ParametersVM _parametersVM;
        public ParametersVM ParametersVM
        {
            get
            {
                if (_parametersVM == null)
                {
                    _parametersVM = new ParametersVM();
                    _parametersVM.Init();
                }
                return _parametersVM;
            }
        }

        /// <summary>
        /// Unlike most children, TargetVM is not created here and stays null until assigned, which
        /// OnSelectedTabChanged checks before touching it.
        /// </summary>
        TargetVM _targetVM;
        public TargetVM TargetVM
        {
            get
            {
                return _targetVM;
            }
            set
            {
                if (_targetVM != value)
                {
                    _targetVM = value;
                    OnPropetyChanged("TargetVM");
                }
            }
        }



        /// <summary>
        /// Holds a parameterless ResultVM until the Result tab is first entered and
        /// OnSelectedResultTab replaces it.
        /// </summary>
        ResultVM _resultVM = new ResultVM();
        public ResultVM ResultVM
        {
            get
            {
                return _resultVM;
            }
            set
            {
                if (_resultVM != value)
                {
                    _resultVM = value;
                    OnPropetyChanged("ResultVM");
                }
            }
        }

        FiltersVM _filtersVM;
        public FiltersVM FiltersVM
        {
            get
            {
                if (_filtersVM == null)
                {
                    _filtersVM = new FiltersVM();
                }
                return _filtersVM;
            }
        }

        ResultCompareVM _resultCompareVM;

        public ResultCompareVM ResultCompareVM
        {
            get
            {
                if (_resultCompareVM == null)
                {
                    _resultCompareVM = new ResultCompareVM();
                }
                return _resultCompareVM;
            }
        }

        AdministrationVM _administrationVM;
        public AdministrationVM AdministrationVM
        {
            get
            {
                if (_administrationVM == null)
                {
                    _administrationVM = new AdministrationVM();
                }
                return _administrationVM;
            }
        }
      
        HelpSubsystemVM _helpSubsystemVM;
        public HelpSubsystemVM HelpSubsystemVM
        {
            get
            {
                if (_helpSubsystemVM == null)
                {
                    _helpSubsystemVM = new HelpSubsystemVM();
                }
                return _helpSubsystemVM;
            }
        }

        /// <summary>
        /// Built together with the singleton rather than on first read, and has no setter, so this
        /// one object serves for the life of the process.
        /// </summary>
        ToServerStatisticVM _toServerStatisticVM = new ToServerStatisticVM();
        public ToServerStatisticVM ToServerStatisticVM
        {
            get
            {
                return _toServerStatisticVM;
            }
        }

        VMCommand _resetPasswordCommand;
        public VMCommand ResetPasswordCommand
        {
            get
            {
                if (_resetPasswordCommand == null)
                {
                    // Each command is built once on first read and cached; its can-execute check
                    // always returns true.
                    _resetPasswordCommand = new VMCommand(
                        o =>
                        {
                            // Loads the current user's record through Post with "db/user" and the
                            // current name, wraps it in a UserVM and shows the reset dialog; only
                            // a true dialog result ends the application, after telling the user to
                            // restart with the new password.
                            ResetPasswordDialog u = new ResetPasswordDialog(new UserVM(Post("db/user", new string[] { CurrentUserName }), false), false);
                            if (u.ShowDialog() == true)
                            {
                                ShowMessage("You have changed your password, please restart NetAudit with new password");
                                System.Windows.Application.Current.Shutdown();
                            }
                        },
                        o => true);
                }
                return _resetPasswordCommand;
            }
        }


    

        VMCommand _aboutCommand;
        public VMCommand AboutCommand
        {
            get
            {
                if (_aboutCommand == null)
                {
                    _aboutCommand = new VMCommand(
                        o =>
                        {

                            AboutDialog u = new AboutDialog();
                            u.ShowDialog();
                        },
                        o => true);
                }
                return _aboutCommand;
            }
        }

        VMCommand _exitCommand;
        public VMCommand ExitCommand
        {
            get
            {
                if (_exitCommand == null)
                {
                    _exitCommand = new VMCommand(
                        o =>
                        {
                            // The sessions refresher is stopped before shutdown is requested;
                            // reading SessionsVM here creates and initializes it first if it was
                            // never used.
                            SessionsVM.StopRefresher();
                            System.Windows.Application.Current.Shutdown();
                        },
                        o => true);
                }
                return _exitCommand;
            }
        }


        VMCommand _updateCommand;

        public VMCommand UpdateCommand
        {
            get
            {
                if (_updateCommand == null)
                {
                    _updateCommand = new VMCommand(
                        o =>
                        {
                            SYSALIN.Updater.Updater.Perform();
                        },
                        o => true);
                }
                return _updateCommand;
            }
        }
       
        /// <summary>
        /// Defaults to true, and its setter raises no change notification, so bindings are not told
        /// of later changes.
        /// </summary>
        bool _isAdmin = true;
        public bool IsAdmin
        {
            get
            {
                return _isAdmin;
            }
            set
            {
                _isAdmin = value;
            }
        }
    }
}
