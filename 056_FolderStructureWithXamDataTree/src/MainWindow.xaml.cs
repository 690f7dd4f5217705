/*
 * On window load, builds a fixed in-memory hierarchy of clsItem branches and clsSubItem leaves,
 * then binds it to folderTree. The constructor only subscribes to Loaded, so the tree has no data
 * until that event fires.
 */
using System.Collections.Generic;
using System.Windows;
using Infragistics.Controls.Menus;

namespace FolderStructureWithXamDataTree
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Building the data is deferred to this handler, which runs after the window has
            // loaded.
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Nodes created without ChildItems keep a null child list, such as Sub Category Menus
            // and Temporary Menus.
            clsItem Mainitem = new clsItem
            {
                Name = "Main Category",
                ChildItems = new List<INode>()
                {
                    new clsItem(){Name="Sub Category Menus"},
                    new clsItem()
                    { Name = "Sub Category Tasks",
                        ChildItems = new List<INode>()
                        {
                            new clsItem(){Name = "Main Menus",
                                ChildItems= new List<INode>(){new clsSubItem(){Name = "Delete Entity",Code="xyz"},new clsSubItem(){Name = "Modify Entity",Code="mno"}}},
                            new clsItem(){Name = "Temporary Menus"}
                        }},
                    new clsItem(){Name="Sub Category Forms",
                        ChildItems = new List<INode>()
                        {
                            new clsSubItem(){Name = "Authorize Entity",Code="abc"},
                            new clsSubItem(){Name = "Create Entity",Code="def"}
                        }}
                }
            };

            // This is the root's own list object, not a copy, so the AddRange below appends
            // directly to Mainitem's children.
            List<INode> childitems = Mainitem.ChildItems;

            List<clsSubItem> exe = new List<clsSubItem> { 
                new clsSubItem(){Name = "Authorize Entity",Code="10 MB"}, 
                new clsSubItem(){Name = "Form One",Code="5 MB"}, 
                new clsSubItem(){Name = "Form Two",Code="18 MB"}};

            // The root now has six children: three clsItem categories followed by three clsSubItem
            // leaves. "Authorize Entity" appears twice in the tree, here and under Sub Category
            // Forms.
            childitems.AddRange(exe);

            // ItemsSource takes a collection, so the single root is wrapped in a one-element list.
            folderTree.ItemsSource = new List<clsItem> { Mainitem };
        }
    }
}
