using Hierchical.Helpers;
using Hierchical.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

namespace Hierchical
{
    /// <summary>
    /// MainWindow's ViewModel
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        #region Private Fields

        private ObservableCollection<Employee> _employees;

        private Employee _selectedEmployee;

        private IRelayCommand _addEmployeeCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a five-person sample tree. John is the root, with James and Jane under him, Kate
        /// under James, and Paul under Jane.
        /// </summary>
        public MainWindowViewModel()
        {
            //Prepare CEO
            var ceo = new Employee(1, "John", EmployeType.Academic);
            var employeeJohn = new Employee(2, "James", EmployeType.Academic);
            var employeeJane = new Employee(3, "Jane", EmployeType.Admin);

            var employeeKate = new Employee(4, "Kate", EmployeType.Academic);
            var employeePaul = new Employee(5, "Paul", EmployeType.Admin);

            //add CEO as root
            Employees = new ObservableCollection<Employee>();
            // Only the root goes into Employees. Everyone else is reached through Subordinates.
            Employees.Add(ceo);

            //Prepare Hirearchy
            ceo.Subordinates.Add(employeeJohn);
            ceo.Subordinates.Add(employeeJane);

            employeeJohn.Subordinates.Add(employeeKate);
            employeeJane.Subordinates.Add(employeePaul);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Collection of all Employees
        /// </summary>
        public ObservableCollection<Employee> Employees
        {
            get { return _employees; }
            set
            {
                _employees = value;
                OnPropertyChanged(nameof(Employees));
            }
        }

        /// <summary>
        /// Current selected Employee
        /// </summary>
        public Employee SelectedEmployee
        {
            get
            {
                return _selectedEmployee;
            }
            set
            {
                // The setter always refreshes the command state, so a selection change re-enables
                // or disables adding at once.
                _selectedEmployee = value;

                OnPropertyChanged(nameof(SelectedEmployee));
                // Reading AddEmployeeCommand here creates the command lazily if it does not exist
                // yet.
                AddEmployeeCommand.UpdateCanExecuteState();
            }
        }

        /// <summary>
        /// Command for adding an new Employee to current selected Employee
        /// </summary>
        public IRelayCommand AddEmployeeCommand => _addEmployeeCommand ?? (_addEmployeeCommand = new RelayCommand(AddEmployee, CanAddEmployeeCommandExecute));

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Command Handlers

        /// <summary>
        /// Can Execute delegate for AddEmployeeCommand 
        /// </summary>
        /// <param name="o">Parameter</param>
        /// <returns></returns>
        private bool CanAddEmployeeCommandExecute(object o)
        {
            // A new subordinate needs a parent, so adding is allowed only while someone is
            // selected.
            return SelectedEmployee != null;
        }

        /// <summary>
        /// Execute hanlder for AddEmployeeCommand
        /// </summary>
        /// <param name="obj"></param>
        private void AddEmployee(object obj)
        {
            // The new person is appended to the selected employee's Subordinates, and that
            // collection change updates the diagram. The id is the highest id in the tree plus one.
            SelectedEmployee.Subordinates.Add(new Employee(MaxId(Employees) + 1,"Name",EmployeType.Academic));
        }

        private static int MaxId(IEnumerable<Employee> employees)
        {
            return employees.Select(e => Math.Max(e.Id, MaxId(e.Subordinates))).DefaultIfEmpty(0).Max();
        }


        #endregion
    }
}
