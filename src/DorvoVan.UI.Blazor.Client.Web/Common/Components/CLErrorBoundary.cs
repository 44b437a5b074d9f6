/*
 * Catches exceptions thrown while its child content renders, reports them, and replaces the
 * children with a fallback view. Reporting happens in OnErrorAsync: the error goes to the error
 * event processor, then to Sentry, then to analytics. The Sentry event id is kept in a field for
 * later. The Inline parameter picks the fallback. One is a small in-place alert whose button only
 * clears the error. The other is a full-page panel with a feedback box, and SubmitForm uses the
 * stored id to link the typed message to the captured event. Both full-page buttons end in
 * Refresh, which clears the error and reloads the current page in full.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Monitoring.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Sentry;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

/// <summary>
/// ErrorBoundaryBase sets CurrentException and calls OnErrorAsync when a descendant throws.
/// BuildRenderTree checks CurrentException to choose between the children and the fallback.
/// </summary>
public class CLErrorBoundary : ErrorBoundaryBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IErrorEventProcessor ErrorEventProcessor { get; set; } = null!;

    [Inject]
    private IAnalytics Analytics { get; set; } = null!;

    /// <summary>
    /// When true, the fallback is the compact in-place alert. It defaults to false, so without it
    /// the full-page panel inside CenterPanelLayout is shown.
    /// </summary>
    [Parameter]
    public bool Inline { get; set; }

    /// <summary>
    /// Used in three places: as extra event data, as the analytics Source, and in the inline alert
    /// text. When null, the event data leaves it out and the alert says "part of the app" instead.
    /// </summary>
    [Parameter]
    public string? ComponentName { get; set; }

    /// <summary>
    /// Both the form context and its model are built once in OnInitialized and bound to the
    /// feedback form in the full-page fallback.
    /// </summary>
    private EditContext _context = null!;
    private FormModel _formModel = null!;
    /// <summary>
    /// Stays null until OnErrorAsync captures an error, and SubmitForm skips sending feedback while
    /// it is null. A later error overwrites it, so feedback links to the most recent captured
    /// event.
    /// </summary>
    private SentryId? _sentryId;

    protected override async Task OnErrorAsync(Exception exception)
    {
        // Holds at most one entry, and none when ComponentName is null.
        Dictionary<LogEventDataLabel, string> extraEventData = new();
        if (ComponentName != null)
        {
            extraEventData.Add(LogEventDataLabel.ComponentName, ComponentName);
        }
        ErrorEventProcessor.ApplyEventData(exception, extraEventData);

        // CaptureException returns the id of the event it created. Storing it lets the analytics
        // event below and any later feedback refer to the same event.
        _sentryId = SentrySdk.CaptureException(exception);
        // Waits up to five seconds for queued events to be sent, so the analytics call below runs
        // only after that wait ends.
        await SentrySdk.FlushAsync(TimeSpan.FromSeconds(5));

        // SentryEventId is the id as text, or null when no id was stored. Source is null when
        // ComponentName was not set.
        Analytics.Track(new CriticalUIFailureEvent
        {
            Source = ComponentName,
            SentryEventId = _sentryId?.ToString(),
            Message = exception.Message
        });
    }

    /// <summary>
    /// Recover clears CurrentException first, and then the current URI is reloaded with a full
    /// page load.
    /// </summary>
    private void Refresh()
    {
        Recover();
        // Passing true as forceLoad makes the browser load the page again instead of routing
        // inside the running app, so in-memory app state is dropped.
        Navigator.NavigateTo(Navigator.Uri, true);
    }

    /// <summary>
    /// Sends feedback only when an event id exists and the message has visible text, and then
    /// always refreshes. For example, a message of three spaces skips the send, but the page still
    /// reloads.
    /// </summary>
    private async Task SubmitForm()
    {
        if (_sentryId != null && !string.IsNullOrWhiteSpace(_formModel.Message))
        {
            // Only the typed message is sent, linked to the captured error event.
            SentrySdk.CaptureFeedback(_formModel.Message, associatedEventId: _sentryId.Value);
            // The flush comes before Refresh because the full reload that follows could discard
            // feedback still waiting in memory.
            await SentrySdk.FlushAsync(TimeSpan.FromSeconds(5));
        }

        Refresh();
    }

    /// <summary>
    /// Both objects must exist before the first render, because the EditForm in the fallback takes
    /// this EditContext. The context wraps the same model instance that the Input writes its text
    /// into.
    /// </summary>
    protected override void OnInitialized()
    {
        _formModel = new FormModel();
        _context = new EditContext(_formModel);
        base.OnInitialized();
    }

    /// <summary>
    /// The integer first argument of each builder call is a sequence number for that position in
    /// the tree. Each position must keep a fixed, distinct number so that diffing between renders
    /// matches elements correctly.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (CurrentException is null)
        {
            // ChildContent comes from ErrorBoundaryBase, and while there is no error it is
            // rendered unchanged.
            __builder.AddContent(0, ChildContent);
        }
        else
        {
            if (Inline)
            {
                __builder.OpenElement(1, "div");
                __builder.AddAttribute(2, "class", "flex flex-col h-full p-10");
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "flex justify-center mx-auto");
                __builder.OpenComponent<Icon>(5);
                __builder.AddComponentParameter(6, "Type", IconType.Alert);
                __builder.AddComponentParameter(7, "Size", Size.Medium);
                __builder.AddComponentParameter(8, "Class", "my-auto mr-3 text-gray-950");
                __builder.CloseComponent();
                __builder.AddMarkupContent(9, "\n            ");
                __builder.OpenElement(10, "p");
                __builder.AddContent(11, "There was an unexpected error rendering this ");
                // With ComponentName set to "Calendar", the text reads "There was an unexpected
                // error rendering this Calendar."
                __builder.AddContent(12, ComponentName ?? "part of the app");
                __builder.AddContent(13, ".");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(14, "\n        ");
                __builder.OpenComponent<Button>(15);
                __builder.AddComponentParameter(16, "Size", Size.Small);
                __builder.AddComponentParameter(17, "DisplayType", DisplayType.Link);
                __builder.AddComponentParameter(18, "PrefixIcon", IconType.Reload);
                // This button calls Recover only. That clears CurrentException and renders the
                // children again in place, with no reload. If they throw again, the boundary
                // catches the new error.
                __builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Recover));
                __builder.AddComponentParameter(20, "Class", "mx-auto");
                __builder.AddAttribute(
                    21,
                    "ChildContent",
                    (RenderFragment)(
                        (__builder2) =>
                        {
                            __builder2.AddContent(22, "Refresh");
                        }
                    )
                );
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // LayoutView with CenterPanelLayout wraps the full-page fallback in that layout,
                // whatever surrounds the boundary.
                __builder.OpenComponent<LayoutView>(23);
                __builder.AddComponentParameter(24, "Layout", typeof(CenterPanelLayout));
                __builder.AddAttribute(
                    25,
                    "ChildContent",
                    (RenderFragment)(
                        (__builder2) =>
                        {
                            __builder2.OpenElement(26, "div");
                            __builder2.AddAttribute(27, "class", "w-96 md:w-104 p-8 bg-white rounded-lg shadow-lg");
                            __builder2.AddMarkupContent(28, "<div class=\"flex justify-center\"><img class=\"mb-4\" src=\"/assets/individual/import/empty_state.svg\" alt></div>\n            ");
                            __builder2.AddMarkupContent(29, "<div class=\"space-y-3\"><div class=\"px-8 text-center text-2xl font-semibold text-gray-950\">\n                    Oh snap!\n                </div></div>\n            ");
                            __builder2.OpenElement(30, "div");
                            __builder2.AddAttribute(31, "class", "mt-6");
                            __builder2.OpenElement(32, "div");
                            __builder2.AddAttribute(33, "class", "flex flex-col space-y-4");
                            __builder2.AddMarkupContent(34, "<p class=\"text-lg font-medium text-gray-900\">\n                        An error happened and we were not able to recover your current session.\n                    </p>\n                    ");
                            __builder2.AddMarkupContent(35, "<p class=\"text-base font-medium text-gray-800\">\n                        Please let us know which part of the app was in use before this page was displayed:\n                    </p>\n                    ");
                            __builder2.OpenElement(36, "div");
                            // The form has no submit handler, and the buttons sit outside it. The
                            // message is sent only through the primary button's OnClick, never by
                            // submitting the form.
                            __builder2.OpenComponent<EditForm>(37);
                            __builder2.AddComponentParameter(38, "EditContext", _context);
                            __builder2.AddComponentParameter(39, "class", "max-w-3xl w-full");
                            __builder2.AddAttribute(
                                40,
                                "ChildContent",
                                (RenderFragment<EditContext>)(
                                    (context) =>
                                        (__builder3) =>
                                        {
                                            __builder3.OpenComponent<Input>(41);
                                            __builder3.AddComponentParameter(42, "Placeholder", "This will really help us troubleshoot the issue!");
                                            __builder3.AddComponentParameter(43, "Rows", 5);
                                            // For and ValueExpression point the Input at
                                            // _formModel.Message so the EditContext can track the
                                            // field. Value and ValueChanged give two-way binding,
                                            // with each edit written back into the model.
                                            __builder3.AddComponentParameter(44, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => _formModel.Message));
                                            __builder3.AddComponentParameter(45, "Size", Size.Small);
                                            __builder3.AddComponentParameter(46, "Value", _formModel.Message);
                                            __builder3.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => _formModel.Message = __value));
                                            __builder3.AddComponentParameter(48, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _formModel.Message));
                                            __builder3.CloseComponent();
                                        }
                                )
                            );
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(49, "\n                    ");
                            __builder2.OpenElement(50, "div");
                            __builder2.AddAttribute(51, "class", "flex justify-between space-x-2");
                            __builder2.OpenComponent<Button>(52);
                            __builder2.AddComponentParameter(53, "DisplayType", DisplayType.Secondary);
                            __builder2.AddComponentParameter(54, "Size", Size.Medium);
                            __builder2.AddComponentParameter(55, "FullWidth", true);
                            // Reloads without sending any feedback, even when a message has been
                            // typed.
                            __builder2.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Refresh));
                            __builder2.AddAttribute(
                                57,
                                "ChildContent",
                                (RenderFragment)(
                                    (__builder3) =>
                                    {
                                        __builder3.AddContent(58, "Refresh App");
                                    }
                                )
                            );
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(59, "\n                        ");
                            __builder2.OpenComponent<Button>(60);
                            __builder2.AddComponentParameter(61, "DisplayType", DisplayType.Primary);
                            __builder2.AddComponentParameter(62, "Size", Size.Medium);
                            __builder2.AddComponentParameter(63, "FullWidth", true);
                            // Runs SubmitForm, which may send the typed message and then always
                            // reloads the page.
                            __builder2.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SubmitForm()));
                            __builder2.AddAttribute(
                                65,
                                "ChildContent",
                                (RenderFragment)(
                                    (__builder3) =>
                                    {
                                        __builder3.AddContent(66, "Send and Refresh App");
                                    }
                                )
                            );
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                    )
                );
                __builder.CloseComponent();
            }
        }
    }

    /// <summary>
    /// Holds only the feedback text. It starts as an empty string, so SubmitForm sends nothing
    /// until the user types visible text.
    /// </summary>
    private class FormModel
    {
        public string Message { get; set; } = string.Empty;
    }
}
