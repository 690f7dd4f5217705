/*
 * Employee models one staff record, and only its FirstName and Group setters raise
 * PropertyChanged, so bound views refresh for those two but not for LastName, Age or Salary.
 * EmployeeCollection starts with five fixed employees and, as an observable collection, reports
 * later adds and removals to its bindings.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace WpfApplication2
{
    public class Employee : INotifyPropertyChanged
    {
        string _FirstName, _Group;
        /// <summary>
        /// Assigning through the properties runs OnPropertyChanged, but nothing can have subscribed
        /// yet, so no event is raised here.
        /// </summary>
        public Employee(string pFirstName, string pLastName,int pAge, int pSalary, string pGroup)
        {
            this.FirstName = pFirstName;
            this.LastName = pLastName;
            this.Age = pAge;
            this.Salary = pSalary;
            this.Group = pGroup;
        }
        public string FirstName
        {
            get { return this._FirstName; }
            set
            {
                this._FirstName = value;
                this.OnPropertyChanged("FirstName");
            }
        }
        /// <summary>
        /// Plain auto-properties: changing these after construction raises no notification.
        /// </summary>
        public string LastName { get; set; }
        public int Age { get; set; }
        public int Salary { get; set; }
        public string Group {
            get { return this._Group; }
            set
            {
                this._Group = value;
                this.OnPropertyChanged("Group");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            // The event is null while no handler is attached, so this check avoids a null call.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class EmployeeCollection : ObservableCollection<Employee>
    {
        public EmployeeCollection()
        {
            this.Add(new Employee("John", "Smith", 38, 100000, "AB"));
            this.Add(new Employee("Steven", "Johnson", 45, 75000, "CD"));
            this.Add(new Employee("Jay", "Simpson", 50, 86000, "NA"));
            this.Add(new Employee("Eric", "Ram", 23, 54800, "OP"));
            this.Add(new Employee("ABC", "EFG", 27, 66650, "GI"));

        }
    }
}
