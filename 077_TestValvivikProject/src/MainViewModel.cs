/*
 * Builds the data for the main view. Calls holds one field collection per row, and CallDetails
 * starts empty. The constructor fills Calls with sample rows, each carrying the same twelve named
 * fields, which consumers such as the converters look up by name. Both collections are assigned
 * through their properties while nothing can have subscribed yet, so those PropertyChanged events
 * reach no handler.
 */
using System;
using System.Collections.ObjectModel;

namespace TestValvivikProject
{
    public class MainViewModel : BaseNotifyPropertyChanged
    {
        #region Fields

        private ObservableCollection<FieldItemMetadataCollection> _calls;
        private ObservableCollection<CallDetailsViewModel> _callDetails;
        #endregion Fields

        #region Properties

        public ObservableCollection<FieldItemMetadataCollection> Calls
        {
            get
            {
                return _calls;
            }
            set
            {
                if (value != _calls)
                {
                    _calls = value;
                    RaisePropertyChanged("Calls");
                }
            }
        }

        public ObservableCollection<CallDetailsViewModel> CallDetails
        {
            get
            {
                return _callDetails;
            }
            set
            {
                if (value != _callDetails)
                {
                    _callDetails = value;
                    RaisePropertyChanged("CallDetails");
                }
            }
        }
        #endregion Properties

        public MainViewModel()
        {
            Calls = new ObservableCollection<FieldItemMetadataCollection>();

            CallDetails = new ObservableCollection<CallDetailsViewModel>();

            // Creates 100 rows, and i is appended to several text values so the rows differ. For
            // example, row 7's Household value is "Household7".
            for (int i = 0; i < 100; i++)
            {
                FieldItemMetadataCollection newStatus = new FieldItemMetadataCollection();
                // true.ToString() gives "True" and false.ToString() gives "False", and both parse
                // back in the converters. So every row shows the active-call marker and none shows
                // the bookmark.
                newStatus.Fields.Add(new FieldItemMetadata { Name = "ActiveCall", Type = FieldType.Boolean, Value = true.ToString(), CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "BookMark", Type = FieldType.Boolean, Value = false.ToString(), CanSort = true });
                // Date and Time are read from DateTime.Now on each iteration, using the current
                // culture's short date and a 24-hour HH:mm clock. Rows built across a minute
                // boundary can therefore differ.
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Date", Type = FieldType.Date, Value = DateTime.Now.ToShortDateString(), CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Time", Type = FieldType.Time, Value = DateTime.Now.ToString("HH:mm"), CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Interviewer", Type = FieldType.Date, Value = "Jane Doe" + i, CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Household", Type = FieldType.Date, Value = "Household" + i, CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Topic", Type = FieldType.Date, Value = "Repair product" + i, CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Name", Type = FieldType.Date, Value = "John Smith" + i, CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Phone", Type = FieldType.Date, Value = "+15550100000", CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Email", Type = FieldType.Date, Value = "j.doe@mail.example", CanSort = true });
                // State stores the enum member name as text, which matches Call.CallState.Open.
                newStatus.Fields.Add(new FieldItemMetadata { Name = "State", Type = FieldType.Enum, Value = "Open", CanSort = true });
                newStatus.Fields.Add(new FieldItemMetadata { Name = "Project", Type = FieldType.Enum, Value = "VALVIVIK" + i, CanSort = true });
                // Each row is added once its twelve fields are in place, so a handler reacting to
                // the Add sees the complete row.
                Calls.Add(newStatus);
            }
        }
    }
}
