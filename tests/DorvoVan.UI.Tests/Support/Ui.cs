using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace DorvoVan.UI.Tests.Support;

/// <summary>What a user does on a rendered page: read its text, click what shows a text.</summary>
public static class Ui
{
    public static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

    /// <summary>The text the page shows.</summary>
    public static string Text<T>(this IRenderedComponent<T> page) where T : IComponent =>
        System.Text.RegularExpressions.Regex.Replace(string.Concat(page.Nodes.Select(n => n.TextContent)), @"\s+", " ").Trim();

    /// <summary>Waits until the page shows the text.</summary>
    public static void WaitForText<T>(this IRenderedComponent<T> page, string text) where T : IComponent =>
        page.WaitForAssertion(() => Assert.True(page.Text().Contains(text), $"'{text}' is not shown in: {page.Text()} {Boundary(page)}"), Patience);

    /// <summary>
    /// Waits until the markup holds the text, looking every 200 ms rather than after each render:
    /// the transaction lists' date filter re-renders a year of calendar days with every list update.
    /// </summary>
    public static Task WaitForMarkupAsync<T>(this IRenderedComponent<T> page, BunitContext context, string text, TimeSpan timeout) where T : IComponent =>
        context.WaitForAsync(() => Assert.Contains(text, page.Markup), timeout);

    /// <summary>Clicks the element on the renderer without waiting for the click handler (a modal it opens would hold it).</summary>
    public static Task Press(this BunitContext context, Func<IElement> element) =>
        context.Renderer.Dispatcher.InvokeAsync(() => { _ = element().ClickAsync(new MouseEventArgs()); });

    /// <summary>Waits until the assertion holds, trying it on the renderer every 200 ms.</summary>
    public static async Task WaitForAsync(this BunitContext context, Action assertion, TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            try
            {
                await context.Renderer.Dispatcher.InvokeAsync(assertion);
                return;
            }
            catch (Exception) when (DateTime.UtcNow < until)
            {
                await Task.Delay(200);
            }
        }
    }

    private static string Boundary<T>(IRenderedComponent<T> page) where T : IComponent
    {
        try
        {
            var b = ((IRenderedComponent<IComponent>)(object)page).FindComponent<DorvoVan.UI.Blazor.Client.Web.Common.Components.CLErrorBoundary>().Instance;
            return typeof(Microsoft.AspNetCore.Components.ErrorBoundaryBase).GetProperty("CurrentException", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(b)?.ToString() ?? "";
        }
        catch (Exception e) { return e.Message; }
    }

    /// <summary>
    /// Clicks the element showing this text (or its nearest ancestor listening to clicks), once it shows.
    /// Like a browser, it does not wait for the click handler to finish.
    /// </summary>
    public static void Click<T>(this IRenderedComponent<T> page, string text) where T : IComponent =>
        page.WaitForAssertion(() =>
        {
            var element = page.FindAll("*").LastOrDefault(e => e.TextContent.Trim() == text);
            while (element is not null && !element.HasAttribute("blazor:onclick"))
                element = element.ParentElement;
            Assert.True(element is not null, $"Nothing clickable shows '{text}'.");
            // A handler replaced by a render in between fails at once: find the element again.
            var click = element!.ClickAsync(new MouseEventArgs());
            if (click.IsFaulted)
                throw click.Exception!.InnerException!;
        }, Patience);
}
