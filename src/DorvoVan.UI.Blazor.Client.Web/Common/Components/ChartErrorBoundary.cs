/*
 * Error boundary around a capital gains chart. While no exception has been caught it renders its
 * child content unchanged. Once a child throws, it reports the exception to Sentry and swaps in a
 * warning message with a Refresh button. Clicking Refresh calls the base Recover, which clears
 * CurrentException and renders the child content again; if the child throws again, OnErrorAsync
 * runs again.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Sentry;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class ChartErrorBoundary : ErrorBoundaryBase
{
    private SentryId? _sentryId;

    protected override async Task OnErrorAsync(Exception exception)
    {
        // Captures first, then waits up to five seconds for queued events to be sent, so the
        // report goes out before the handler completes. The returned event id is kept in
        // _sentryId.
        _sentryId = SentrySdk.CaptureException(exception);

        await SentrySdk.FlushAsync(TimeSpan.FromSeconds(5));
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
         // Sequence 0 belongs only to this branch, and the fallback markup below numbers from 1,
         // so the two trees never share sequence numbers during diffing.
         if (CurrentException == null)
         {
             __builder.AddContent(0, ChildContent);
             return;
         }

        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "flex flex-col h-full items-center justify-center");

        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "flex justify-center mx-auto");
        __builder.OpenComponent<Icon>(5);
        __builder.AddComponentParameter(6, "Type", IconType.Warning);
        __builder.AddComponentParameter(7, "Size", (Size?)Size.small);
        __builder.AddComponentParameter(8, "Class", "my-auto mr-3 text-gray-950");
        __builder.CloseComponent();
        __builder.AddMarkupContent(10, "<p>There was an unexpected error rendering your capital gains chart.</p>");
        __builder.CloseElement();

        __builder.OpenComponent<Button>(12);
        __builder.AddComponentParameter(13, "Size", (Size?)Size.medium);
        __builder.AddComponentParameter(14, "DisplayType", (DisplayType?)DisplayType.Gray);
        __builder.AddComponentParameter(15, "PrefixIcon", (IconType?)IconType.RefreshArrows);
        __builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Recover));
        __builder.AddComponentParameter(17, "Class", "mx-auto");
        __builder.AddAttribute(18, "ChildContent", (RenderFragment)(content => content.AddContent(19, "Refresh")));
        __builder.CloseComponent();

        __builder.CloseElement();
    }
}
