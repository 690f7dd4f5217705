/*
 * Holds one node of the employee tree: an id, a name, a type and a collection of subordinate
 * employees that can hold further nodes. Each property setter stores its value and then raises
 * PropertyChanged through one shared helper. The constructor assigns through these setters, so
 * every field is set and Subordinates starts as its own empty collection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Hierchical.Model
{
    /// <summary>
    /// Model class for Employee
    /// </summary>
    public class Employee : INotifyPropertyChanged
    {
        #region Private Fields

        private int _id;
        private string _name;
        private EmployeType _empType;
        private ObservableCollection<Employee> _children;

        #endregion

        #region Constructor

        /// <summary>
        /// Employee constructor
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="name">Name</param>
        /// <param name="empType">Employee Type</param>
        public Employee(int id,string name,EmployeType empType)
        {
            Id = id;
            EmpType = empType;
            Name = name;
            // MainWindowViewModel adds children straight into this collection, so without it
            // building the hierarchy would throw NullReferenceException.
            Subordinates = new ObservableCollection<Employee>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Id of an employee
        /// </summary>
        public int Id
        {
            get
            {
                return _id; 
            }
            set
            {
                _id = value;
                // The event is raised on every assignment, including when the new value equals the
                // old one.
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// Name of an employee
        /// </summary>
        public string Name { 
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Employee type
        /// </summary>
        public EmployeType EmpType {
            get
            {
                return _empType;
            }
            set
            {
                _empType = value;
                OnPropertyChanged(nameof(EmpType));
            }
        }


        /// <summary>
        /// Collection of all Subordinates
        /// </summary>
        public ObservableCollection<Employee> Subordinates {
            get
            {
                return _children;
            }
            set
            {
                _children = value;
                // Only the swap of the collection is reported here; adds and removes inside it
                // surface through that collection's own CollectionChanged.
                OnPropertyChanged(nameof(Subordinates));
            }
        }


        #endregion

        #region PropertyChanged


        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
