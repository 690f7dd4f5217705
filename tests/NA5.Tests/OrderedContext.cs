using System.Collections.Concurrent;
using System.Threading;

namespace NA5.Tests
{
    /// <summary>
    /// Runs posted callbacks one after another on one thread, as the WPF dispatcher does, so a
    /// BackgroundWorker's progress and completion events arrive in order.
    /// </summary>
    public sealed class OrderedContext : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public OrderedContext()
        {
            new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var (callback, state) in _queue.GetConsumingEnumerable()) { try { callback(state); } catch (System.Exception e) { System.Console.WriteLine("CTX " + e); } }
            }) { IsBackground = true }.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add((d, state));
        }
    }
}
