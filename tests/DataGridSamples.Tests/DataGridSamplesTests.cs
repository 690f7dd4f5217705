using System.Linq;
using Xunit;

namespace DataGridSamples.Tests
{
    public class DemoTests
    {
        // 004: the grid's rows are the four employees built by the window's view model, each with the car it was given.
        [Fact]
        public void ViewModelListsFourEmployeesWithTheirCars()
        {
            var vm = new Demo.MainWindowViewModel();

            Assert.Equal(new[] { "Joe", "Adam", "Bob ", "Alex" }, vm.EmployeeList.Select(e => e.FirstName));
            var car = vm.EmployeeList[0].ECar;
            Assert.Equal("BMW", car.Make);
            Assert.Equal("White", car.Color);
            Assert.Equal(2015, car.Year);
        }
    }

    public class WpfApplication2Tests
    {
        // 079 (C): Submit sets the first surname to "test" and resets every first name and group.
        [Fact]
        public void SubmitResetsNamesAndGroups()
        {
            var vm = new WpfApplication2.ViewModel.MainWindowViewModel();

            vm.SubmitCommand.Execute(vm.ECollection);

            Assert.Equal("test", vm.ECollection[0].LastName);
            Assert.All(vm.ECollection, e => Assert.Equal("Test", e.FirstName));
            Assert.All(vm.ECollection, e => Assert.Equal("OP", e.Group));
        }

        // 079 (C): Submit with an empty collection fails on the first surname before anything is reset.
        [Fact]
        public void SubmitOnEmptyCollectionThrows()
        {
            var vm = new WpfApplication2.ViewModel.MainWindowViewModel();

            var empty = new WpfApplication2.EmployeeCollection();
            empty.Clear();

            Assert.Throws<System.ArgumentOutOfRangeException>(() => vm.OnSubmit(empty));
        }
    }

    public class SubColUpdateTests
    {
        // 080: the view model holds two groups of three documents, every type still empty.
        [Fact]
        public void ViewModelHoldsTwoGroupsOfThreeDocuments()
        {
            var vm = new TestVM();

            Assert.Equal(new[] { "Type A", "Type B" }, vm.ConvDocs.Select(g => g.DocType));
            Assert.All(vm.ConvDocs, g => Assert.Equal(3, g.Docs.Count));
            Assert.All(vm.ConvDocs.SelectMany(g => g.Docs), d => Assert.Equal("", d.Type));
        }

        // 080: picking a type sets it on each document, and the document reports the change so its row shows it.
        [Fact]
        public void SettingDocumentTypeReportsTheChange()
        {
            ConvDoc doc = new TestVM().ConvDocs[0].Docs[0];
            var changed = new System.Collections.Generic.List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)doc).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            doc.Type = "B";

            Assert.Equal(new[] { "Type" }, changed);
        }
    }

    public class LocalizationDemoTests
    {
        // 084: "Change Language" switches the default thread cultures to Spanish (Spain).
        [Fact]
        public void ChangeLanguageSetsSpanishDefaultCultures()
        {
            var previous = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            var previousUi = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;
            try
            {
                var vm = new XDGLocalizationDemo.ViewModel();

                vm.ChangeLangaugeCommand.Execute(null);

                Assert.Equal("es-ES", System.Globalization.CultureInfo.DefaultThreadCurrentCulture.Name);
                Assert.Equal("es-ES", System.Globalization.CultureInfo.DefaultThreadCurrentUICulture.Name);
                Assert.Equal(6, vm.Data.Count);
            }
            finally
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = previous;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = previousUi;
            }
        }
    }
}
