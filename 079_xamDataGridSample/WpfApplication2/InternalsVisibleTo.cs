using System.Runtime.CompilerServices;

// Written for the build: the employees, groups and view model of WpfApplication2 are internal; its tests reach them.
[assembly: InternalsVisibleTo("DataGridSamples.Tests")]
