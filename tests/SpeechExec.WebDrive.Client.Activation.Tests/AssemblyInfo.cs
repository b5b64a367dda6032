using Xunit;

// The product's edition/role, the object factory and the registry are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
