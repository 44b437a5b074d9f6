/*
 * Checks how monitoring and analytics are wired in the program's services. The error processor
 * must handle an event without throwing. In the Production environment a tracked sign-up must
 * reach JavaScript interop under both of its event names. Any other environment must resolve the
 * analytics service to DevAnalytics.
 */
using Bunit;
using DorvoVan.UI.Infrastructure.Analytics;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Monitoring.Abstractions;
using DorvoVan.UI.Tests.Support;
using Sentry;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Monitoring and analytics.</summary>
public class MonitoringTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task An_error_goes_through_the_programs_error_processor_with_an_empty_dsn()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        var processor = program.Get<IErrorEventProcessor>();
        var error = new InvalidOperationException("boom");

        // Record.Exception returns null when the call throws nothing, so the assertion only proves
        // that processing completes.
        var thrown = Record.Exception(() => processor.Process(error, new SentryEvent(error)));

        Assert.Null(thrown);
    }

    [Fact]
    public async Task In_production_a_sign_up_reaches_segment_and_reddit()
    {
        // The extra arguments start the program as "individual" in the Production environment.
        await using var program = await ProgramContext.StartAsync(backend, "individual", "Production");
        // Makes the interop call of that name return true to the analytics code.
        program.JSInterop.Setup<bool>("getAnalyticsInitialized").SetResult(true);

        program.Get<IAnalytics>().Track(new SignUpEvent());

        // The page render drives the interop. The arguments of every recorded call are flattened
        // to strings and must contain both names of the sign-up event.
        program.RenderApp("/unauthorized").WaitForAssertion(() =>
        {
            var arguments = program.JSInterop.Invocations.SelectMany(i => i.Arguments).Select(a => a?.ToString()).ToList();
            Assert.Contains("Signed Up", arguments);
            Assert.Contains("SignUp", arguments);
        }, Ui.Patience);
    }

    [Fact]
    public async Task Elsewhere_analytics_go_to_dev_analytics()
    {
        await using var program = await ProgramContext.StartAsync(backend);

        // Started without an environment argument, the program resolves analytics to the
        // development implementation.
        Assert.IsType<DevAnalytics>(program.Get<IAnalytics>());
    }
}
