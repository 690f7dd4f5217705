// The OLAP library registers its parts in process-wide containers from static constructors, which
// are not made for several threads at once; the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
