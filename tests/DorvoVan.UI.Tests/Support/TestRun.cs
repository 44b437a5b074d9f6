using System.Runtime.CompilerServices;
using Xunit;

// The Sentry SDK is global to the process and the program's own tests run whole apps: test classes
// run one after the other so that one class's events and load don't reach another's assertions.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoVan.UI.Tests.Support;

internal static class TestRun
{
    /// <summary>A whole app's first render on a cold test host takes longer than bunit's default wait.</summary>
    [ModuleInitializer]
    internal static void LongerWaits() => Bunit.BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(30);
}
