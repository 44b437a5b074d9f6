/*
 * Checks that only an admin can open the admin dashboard, by comparing rendered text and the final
 * URI.
 */
using Bunit;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Admin.</summary>
public class AdminTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Admin_dashboard_is_shown_to_an_admin()
    {
        await using var program = await ProgramContext.StartAsync(backend, "admin");

        var app = program.RenderApp("/admin/dashboard");

        app.WaitForText("Crash App");
        // The URI still ends at the dashboard, so no redirect happened.
        Assert.EndsWith("/admin/dashboard", program.Navigation.Uri);
    }

    [Fact]
    public async Task Admin_dashboard_is_refused_to_a_non_admin()
    {
        await using var program = await ProgramContext.StartAsync(backend, "support");

        var app = program.RenderApp("/admin/dashboard");

        // The support user is navigated away from the route and never sees the admin text.
        app.WaitForAssertion(() => Assert.DoesNotContain("/admin/dashboard", program.Navigation.Uri), Ui.Patience);
        Assert.DoesNotContain("Crash App", app.Text());
    }
}
