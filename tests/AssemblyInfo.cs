using Xunit;

// The engine stand-in and GameState are one world per process: tests that use them run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
