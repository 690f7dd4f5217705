/*
 * Holds six sample rows and a command for the window to bind to. The command switches the default
 * thread cultures to Spanish (Spain) and then calls LocalizationManager.UpdateValues.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using WpfLocalization;

namespace XDGLocalizationDemo
{
    public class ViewModel
    {
        public ICommand ChangeLangaugeCommand { get; private set; }
        public ObservableCollection<SampleData> Data { get; set; }

        string[] names = "Andrew;Alex;Jen;Steve;Murphy;Liz".Split(';');
        Random r = new Random();

        public ViewModel()
        {
            ChangeLangaugeCommand = new DelegateCommand<object>(OnChangeLangauge);

            Data = new ObservableCollection<SampleData>();
            // Adds one row per name; Number runs from 0 to 999 because Next's upper bound is
            // exclusive.
            for (int i = 0; i < names.Length; i++)
                Data.Add(new SampleData { Name = names[i], Number = r.Next(1000) });

        }

        private void OnChangeLangauge(object obj)
        {
            CultureInfo ci = new CultureInfo("es-ES");
            // Both defaults are set so number and date formatting and UI resource lookup use the
            // same culture; the command's argument is ignored.
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            LocalizationManager.UpdateValues();
        }
    }

    public class SampleData
    {
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
