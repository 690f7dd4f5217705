using System.Runtime.CompilerServices;

// The program holds the main window and tabs that bind to the internal view models (NAVM,
// SessionsVM); the tests drive them too.
[assembly: InternalsVisibleTo("SYSALIN.NA5.UI")]
[assembly: InternalsVisibleTo("NA5.Tests")]
