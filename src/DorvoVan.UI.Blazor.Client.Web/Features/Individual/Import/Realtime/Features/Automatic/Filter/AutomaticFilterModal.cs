/*
 * Wraps AutomaticFilterForm in a modal and converts its outcome into an AutomaticFilterResult for
 * the handler's awaited Show call. A submitted form yields a Result with Cancelled false, and
 * closing the modal yields a null Result with Cancelled true.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Automatic.Filter;

public class AutomaticFilterModal : ModalParametersBase<Context, AutomaticFilterResult>
{
    [Parameter]
    public override Context Param { get; set; } = null!;

    private string HeaderClass => "text-center";

    private string BodyClass => "flex-col";

    /// <summary>
    /// Closing without submitting reports cancellation, which the handler turns into
    /// OperationCanceledException.
    /// </summary>
    public override void OnClose()
    {
        SetResult(new AutomaticFilterResult(null, true));
    }

    private void HandleFormSubmit(AutomaticFilterFormModel form)
    {
        // Parsing needs no guard, because the form calls OnSubmit only after validation confirms
        // the string is a long. For example, "1700000000000" with EndingOn at 1700500000000 ms
        // gives Result(1700000000000, 1700500000000).
        var result = new Result(long.Parse(form.StartingAfterValue), form.EndingOn.ToUnixTimeMilliseconds());
        SetResult(new AutomaticFilterResult(result, false));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "HeaderClass", HeaderClass);
        builder.AddComponentParameter(2, "BodyClass", BodyClass);
        builder.AddAttribute(3, "Header", (RenderFragment)(header =>
        {
            header.AddMarkupContent(4, "<div class=\"flex flex-col items-center\"><h2>Additional Input Required</h2>\n            <p class=\"text-center text-md font-normal text-gray-700 mt-2\">Please select a start date to filter your transctions.</p></div>");
        }));
        builder.AddAttribute(5, "Body", (RenderFragment)(body =>
        {
            // Param is passed straight through, so the form's default start date comes from the
            // same Context the handler deserialized.
            body.OpenComponent<AutomaticFilterForm>(6);
            body.AddComponentParameter(7, "Param", Param);
            body.AddComponentParameter(8, "OnSubmit", EventCallback.Factory.Create<AutomaticFilterFormModel>(this, HandleFormSubmit));
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
