/*
 * Creates one EmployeeCollection at construction and exposes it read-only, alongside
 * SubmitCommand, which hands its command parameter to OnSubmit.
 */
using Microsoft.Practices.Prism.Commands;
using WpfApplication2.ViewModel;
using System.Diagnostics;
using Microsoft.Practices.Prism.Mvvm;

namespace WpfApplication2.ViewModel
{
    public class MainWindowViewModel
    {
        EmployeeCollection _ECollection;
        public EmployeeCollection ECollection
        {
            get { return this._ECollection; }
        }

        public MainWindowViewModel()
        {
            this._ECollection = new EmployeeCollection();
            this.SubmitCommand = new DelegateCommand<EmployeeCollection>(this.OnSubmit);

        }
        public System.Windows.Input.ICommand SubmitCommand { get; private set; }

        /// <summary>
        /// Reads index 0, so the parameter must be a non-empty collection; it rewrites every
        /// employee's FirstName and Group, each raising PropertyChanged, while the LastName change
        /// on the first item is not notified.
        /// </summary>
        public void OnSubmit(EmployeeCollection mycollection)
        {
            mycollection[0].LastName = "test";
            foreach (Employee item in mycollection)
            {
                Debug.WriteLine("First Name:    " + item.FirstName + "  Group:  " + item.Group);
                item.FirstName = "Test";
                item.Group = "OP";
                
            }
        }
    }
}
