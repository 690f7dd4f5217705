/*
 * Builds fixed sample data for the window: three departments and two people, each person holding
 * references to some of those departments, gathered into one list.
 */
using System.Collections.Generic;

using XamDataTreeChildNodes.Model;

namespace XamDataTreeChildNodes
{
    public class DataGridVM
    {
      public DataGridVM()
      {
          Department deptOne = new Department()
          {
              DepId = "1",
              DepName = "Department 1"
          };
          Department deptTwo = new Department()
          {
              DepId = "2",
              DepName = "Department 2"
          };
          Department deptThree = new Department()
          {
              DepId = "3",
              DepName = "Department 3"
          };
           

          Person personOne = new Person() 
          { 
              PersonName = "Tom",
              PersonId = "1001",
          };

          personOne.Departments.Add(deptOne);
          personOne.Departments.Add(deptTwo);



          Person personTwo = new Person()
          {
              PersonName = "Samantha",
              PersonId = "1002",
          };


          
          // deptOne and deptTwo are the same instances already added to Tom, so both people share
          // those objects; only Samantha gets deptThree.
          personTwo.Departments.Add(deptOne);
          personTwo.Departments.Add(deptTwo);
          personTwo.Departments.Add(deptThree);

          


          // The order of adding sets the list order: Tom first, then Samantha.
          ListOfPersons = new List<Person>();
          ListOfPersons.Add(personOne);
          ListOfPersons.Add(personTwo);


      }

      public List<Person> ListOfPersons { get; set; }




    }
}
