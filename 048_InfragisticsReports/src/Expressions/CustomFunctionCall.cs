/*
 * A function call whose IsCustom is always true and whose target is held in Method.
 */
namespace Infragistics.Reports.Expressions
{
    internal sealed class CustomFunctionCall : FunctionCall
    {
        public IMethodInfo Method
        {
            get;
            set;
        }

        public override bool IsCustom
        {
            get
            {
                return true;
            }
        }
    }
}
