/*
 * Shows a modal whose body is MissingHistoricalPriceForm, passing the transaction id and optional
 * timestamp from Param. It also passes a callback that closes the modal. OnClose stores a result
 * with Canceled true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Common.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

public class MissingHistoricalPriceModal: ModalParametersBase<Parameters, Result> {
    [Parameter] public override Parameters Param { get; set; } = null!;

    /// <summary>
    /// Every close that runs this override reports cancellation, whichever way it was triggered.
    /// </summary>
    public override void OnClose() {
        SetResult(Result.ToResult(true));
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder) {
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "FooterClass", ((string)("justify-end space-x-4")));
        __builder.AddComponentParameter(2, "BodyClass", ((string)("pb-4 space-y-4 flex-col")));
        __builder.AddAttribute(3, "Body", ((RenderFragment)((__builder2) => {
            __builder2.OpenComponent<MissingHistoricalPriceForm>(4);
            // Param starts as null!, so it must be set before rendering or this access throws a
            // NullReferenceException.
            __builder2.AddComponentParameter(5, "TransactionId", ((long)(Param.TransactionId)));
            __builder2.AddComponentParameter(6, "Timestamp", ((DateTimeOffset?)(Param.Timestamp)));
            // The lambda lets the form close its host modal without holding a reference to it.
            __builder2.AddComponentParameter(7, "CloseModal", ((Action)(() => Close())));
            __builder2.CloseComponent();
        })));
        __builder.CloseComponent();
    }
}

public record Parameters {
    public long TransactionId { get; init; }
    /// <summary>
    /// The timestamp is nullable and is passed to the form as is.
    /// </summary>
    public DateTimeOffset? Timestamp { get; init; }
}

public class Result {
    public Result(bool canceled) {
        Canceled = canceled;
    }

    public bool Canceled { get; private set; }

    public static Result ToResult(bool canceled) => new (canceled);
}
