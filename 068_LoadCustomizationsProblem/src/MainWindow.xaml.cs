/*
 * Shows four unbound fields over 1000 items in a grid, with a record filter on the first field. On
 * button click it saves the grid's customizations as XML and deletes the second field element from
 * that XML. It then clears the filters, fields and customizations, adds two fields back and loads
 * the edited XML. The same static Field instances are used both at startup and when the fields are
 * replaced.
 */
using System.Collections.Generic;
using System.Linq; // For ElementAt
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Infragistics.Windows.DataPresenter;
using System.Xml.XPath; // For XPathSelectElements

namespace LoadCustomizationsProblem
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        static readonly List<Field> Fields = new List<Field>
        {
            new UnboundField() { Name = "Field1", Label = "1", BindingPath = new PropertyPath("Field1") },
            new UnboundField() { Name = "Field2", Label = "2", BindingPath = new PropertyPath("Field2") },
            new UnboundField() { Name = "Field3", Label = "3", BindingPath = new PropertyPath("Field3") },
            new UnboundField() { Name = "Field4", Label = "4", BindingPath = new PropertyPath("Field4") }
        };

        public MainWindow()
        {
            InitializeComponent();

            _grid.FieldLayouts.Add(new FieldLayout());

			foreach (Field field in Fields)
			{
				_grid.DefaultFieldLayout.Fields.Add(field);
			}

			// The filter is built on Fields[0], the field named Field1.
			_grid.DefaultFieldLayout.RecordFilters.Add(new RecordFilter(Fields[0]));

			_grid.DataSource = GetDataSource();
		}

        IEnumerable<Foo> GetDataSource()
        {
            var list = new List<Foo>();
            // Each item's Field1 holds its index as text, "0" through "999"; Field2 stays null.
            for (int i = 0; i < 1000; i++)
            {
                var item = new Foo();
                item.Field1 = i.ToString();
                list.Add(item);
            }
            return list;
        }

        void ReplaceFields()
        {
            // Cache the sort state of all the fields.
            string customizations = _grid.SaveCustomizations();

            var xml = XDocument.Parse(customizations);

            // ElementAt(1) takes the second matching field element and throws if fewer than two
            // match.
            var fieldElementToRemove = xml.XPathSelectElements("xamDataPresenter/fieldLayouts/fieldLayout/fields/field").ElementAt(1);
            fieldElementToRemove.Remove();

            // The edited XML is turned into text here, before the clearing steps below, so it
            // keeps the saved state.
            string xmlString = xml.ToString();

            // Remove all the record filter.
            _grid.DefaultFieldLayout.RecordFilters.Clear();

            // Remove all the existing fields.
            _grid.DefaultFieldLayout.Fields.Clear();

            _grid.ClearCustomizations(CustomizationType.All);

            // Add new columns.
            _grid.DefaultFieldLayout.Fields.Add(Fields[2]);
            // Fields[2] goes in before Fields[0], so the new order is Field3 then Field1.
            _grid.DefaultFieldLayout.Fields.Add(Fields[0]);

            // Apply the saved customizations.
            _grid.LoadCustomizations(xmlString);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ReplaceFields();
        }
    }

    class Foo
    {
        public string Field1 { get; set; }
        public string Field2 { get; set; }
    }
}
