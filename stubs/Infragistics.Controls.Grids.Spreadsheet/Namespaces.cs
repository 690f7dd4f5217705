// Namespaces the spreadsheet's files import without naming a type of them: declared empty so the using
// directives resolve (an empty declaration adds nothing to the assembly).
namespace Infragistics.Collections.Generic { }
namespace Infragistics.Controls.Editors { }
namespace Infragistics.Controls.Interactions.Primitives { }
namespace Infragistics.Documents.Excel.ApplicationDefinitions { }
namespace Infragistics.Documents.Excel.Drawing { }
namespace Infragistics.Documents.Excel.Filtering { }
namespace Infragistics.Documents.Excel.Serialization { }
namespace Infragistics.Documents.Excel.Serialization.OOXML { }
