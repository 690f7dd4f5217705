/*
 * Builds a fixed list of four employees, each paired with a car, when the view model is
 * constructed.
 */
using System.Collections.Generic;

namespace Demo
{
    public class MainWindowViewModel
    {
        public List<Employee> EmployeeList { get => _employeeList; set => _employeeList = value; }
        /// <summary>
        /// Initialized here so the constructor can add to it; the public setter can still replace
        /// the whole list.
        /// </summary>
        private List<Employee> _employeeList = new List<Employee>();
        public MainWindowViewModel()
        {
            EmployeeList.Add(new Employee("Joe", "Smith", new Car("BMW", "White", 2015)));
            EmployeeList.Add(new Employee("Adam", "White", new Car("Honda", "Black", 2016)));
            EmployeeList.Add(new Employee("Bob ", "Cruise", new Car("Toyota", "Red", 2017)));
            EmployeeList.Add(new Employee("Alex", "Snow", new Car("Lexus", "Yellow", 2018)));
        }
    }

    public class Employee
    {
        public Employee(string firstName, string lastName, Car car)
        {
            FirstName = firstName;
            LastName = lastName;
            ECar = car;
        }
        /// <summary>
        /// Private setters leave the constructor as the only place these values are assigned.
        /// </summary>
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public Car ECar { get; private set; }
    }
}
