/*
 * Holds a snapshot of data contexts, plus a flag telling RestoreContext whether to push them back
 * or trim to their count.
 */
namespace Infragistics.Reports.Expressions
{
    internal class ProcessorContext : IControlProcessorContext
    {
        public ProcessorContext(IDataContext[] context, bool aditive)
        {
            Context = context;
            Aditive = aditive;
        }

        public IDataContext[] Context { get; private set; }

        public bool Aditive { get; private set; }
    }
}
