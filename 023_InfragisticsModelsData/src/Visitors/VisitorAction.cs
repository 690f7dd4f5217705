/*
 * Answers from visit callbacks: Continue and Skip are matched by reference and both hold the
 * NoResult sentinel, so IsResult is false for them, while Return wraps any value, null included,
 * as a result that ends the walk.
 */
namespace Infragistics.Models.Data.Visitors
{
    public class VisitorAction
    {
        public static readonly object NoResult = new object();

        public static readonly VisitorAction Continue = new VisitorAction(NoResult);
        public static readonly VisitorAction Skip = new VisitorAction(NoResult);

        private readonly object _result;

        internal VisitorAction(object result)
        {
            _result = result;
        }

        internal object Result { get { return _result; } }

        internal bool IsResult { get { return !ReferenceEquals(_result, NoResult); } }

        public static VisitorAction Return(object result)
        {
            return new VisitorAction(result);
        }
    }
}
