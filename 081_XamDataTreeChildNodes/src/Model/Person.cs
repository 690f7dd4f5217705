/*
 * Person record whose constructor starts Departments as an empty list, so callers can Add to it at
 * once.
 */
using System.Collections.Generic;

namespace XamDataTreeChildNodes.Model
{
    public class Person
    {

       public Person()
		{
            Departments = new List<Department>();
        }

        public string PersonName { get; set; }
        public string PersonId { get; set; }

        public List<Department> Departments { get; set; }
    }
}
