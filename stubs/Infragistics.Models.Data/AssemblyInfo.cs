// Assembly attributes of Infragistics.Models.Data: the presentation assembly reaches its internal
// evaluation members (DataEvaluation.BindingContext).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infragistics.Models.Presentation")]
