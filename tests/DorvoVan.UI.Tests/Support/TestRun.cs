using Xunit;

// The Sentry SDK is global to the process and the program's own tests run whole apps: test classes
// run one after the other so that one class's events and load don't reach another's assertions.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
