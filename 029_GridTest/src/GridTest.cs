/*
 * Builds the data for a WPF window: a list of 100 items, each starting with four child items one
 * level deep, plus button handlers that empty or refill every item's children. MainWindow creates
 * the list before InitializeComponent and raises property-change notifications when the list
 * instance is replaced. DerivedClass builds its children through FillChildren, and the children it
 * creates get none of their own.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;

namespace GridTest
{
    public partial class App : System.Windows.Application
    {
    }

    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Raises the event only when at least one handler is subscribed.
            if (!ReferenceEquals(this.PropertyChanged, null))
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private ObservableCollection<BaseClass> m_UICollection;
        public ObservableCollection<BaseClass> UICollection
        {
            get { return m_UICollection; }
            set
            {
                // Notifies only when a different collection instance is assigned; changes to the
                // collection's items are reported by ObservableCollection itself.
                if (this.m_UICollection != value)
                {
                    this.m_UICollection = value;
                    this.NotifyPropertyChanged("UICollection");
                }
            }
        }

        private ObservableCollection<BaseClass> m_oldUICollection;
        public ObservableCollection<BaseClass> OldUICollection
        {
            get { return m_oldUICollection; }
            set
            {
                if (this.m_oldUICollection != value)
                {
                    this.m_oldUICollection = value;
                    this.NotifyPropertyChanged("OldUICollection");
                }
            }
        }

        public MainWindow()
        {
            // The list is filled before InitializeComponent runs, so it already holds its 100
            // items when the window's components are set up.
            this.CreateUiCollection(0);
            this.InitializeComponent();
        }

        private void CreateUiCollection(int nOffset)
        {
            // Replaces the whole collection through the property setter, which raises the change
            // notification. nOffset shifts the item indices: offset 0 gives items 0 to 99.
            this.UICollection = new ObservableCollection<BaseClass>();
            for (int i = 0; i < 100; i++)
            {
                DerivedClass derivedClass = new DerivedClass(i + nOffset, true);
                this.UICollection.Add(derivedClass);
            }
        }

        private void Button_Click_ClearChildren(object sender, RoutedEventArgs e)
        {
            foreach (BaseClass bClass in this.UICollection)
            {
                // CreateUiCollection puts only DerivedClass items into the list, so the cast
                // matches every item it adds.
                DerivedClass derivedClass = bClass as DerivedClass;
                derivedClass.ClearChildren();
            }
        }

        private void Button_Click_FillChildren(object sender, RoutedEventArgs e)
        {
            foreach (BaseClass bClass in this.UICollection)
            {
                DerivedClass derivedClass = bClass as DerivedClass;
                // FillChildren appends without clearing first, so each click adds four more
                // children to every item.
                derivedClass.FillChildren();
            }
        }
    }

    public class BaseClass
    {
        public BaseClass(int iNdx)
        {
            this.Property1 = "Property 1 " + iNdx;
        }

        private string m_Property1;
        public string Property1
        {
            get {return m_Property1;}
            set { m_Property1 = value; }
        }
    }

    public class DerivedClass : BaseClass 
    {
        int Ndx { get; set; }
        public DerivedClass(int iNdx, bool bAddSubClasses)
            : base(iNdx)
        {
            this.Ndx = iNdx;
            this.Property2 = "Property 2 " + this.Ndx;
            this.Property3 = "Property 3 " + this.Ndx;
            this.Property4 = "Property 4 " + this.Ndx;
            this.Property5 = "Property 5 " + this.Ndx;
            // Top-level items pass true and children pass false, so nesting stops after one level.
            if (bAddSubClasses)
            {
                this.FillChildren();
            }
        }

        private string m_Property2;
        public string Property2
        {
            get { return m_Property2; }
            set { m_Property2 = value; }
        }

        private string m_Property3;
        public string Property3
        {
            get { return m_Property3; }
            set { m_Property3 = value; }
        }

        private string m_Property4;
        public string Property4
        {
            get { return m_Property4; }
            set { m_Property4 = value; }
        }

        private string m_Property5;
        public string Property5
        {
            get { return m_Property5; }
            set { m_Property5 = value; }
        }

        public void ClearChildren()
        {
            // Expects SubCollection to exist already; FillChildren is what creates it.
            this.SubCollection.Clear();
        }

        public void FillChildren()
        {
            // The collection is created on the first fill, and later fills add to that same
            // collection.
            if (this.SubCollection == null)
            {
                SubCollection = new ObservableCollection<BaseClass>();
            }
            // Child indices come from the parent's Ndx. For example, Ndx 0 gives children 101 to
            // 104, and Ndx 5 gives 601 to 604.
            SubCollection.Add(new DerivedClass((this.Ndx + 1) * 100 + 1, false));
            SubCollection.Add(new DerivedClass((this.Ndx + 1) * 100 + 2, false));
            SubCollection.Add(new DerivedClass((this.Ndx + 1) * 100 + 3, false));
            SubCollection.Add(new DerivedClass((this.Ndx + 1) * 100 + 4, false));
        }
        private ObservableCollection<BaseClass> m_subCollection;
        public ObservableCollection<BaseClass> SubCollection
        {
            get { return m_subCollection; }
            set { m_subCollection = value; }
        }
    }
}
