namespace Infragistics.Reports.Expressions
{
}
