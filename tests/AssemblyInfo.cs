using Xunit;

// The tests share one database file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
