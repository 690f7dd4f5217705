/*
 * Group holds just a name, settable without notification; GroupCollection starts with five groups
 * whose names match the Group codes given to the seeded employees.
 */
using System.Collections.ObjectModel;

namespace WpfApplication2
{
    class Group
    {
        public Group(string pGroupName)
        {
            this.GroupName = pGroupName;
        }
        public string GroupName { get; set; }
    }

    class GroupCollection : ObservableCollection<Group>
    {
        public GroupCollection()
        {
            this.Add(new Group("AB"));
            this.Add(new Group("CD"));
            this.Add(new Group("NA"));
            this.Add(new Group("OP"));
            this.Add(new Group("GI"));
        }
    }
}
