/*
 * Shows a modal titled "Missing Cost Basis" whose body renders MissingCostBasisTabs for the
 * transaction supplied through Param. Parameters carries that transaction in, and Result carries a
 * single Canceled flag back out. OnClose stores a canceled result, so a modal dismissed through
 * that path reports cancellation.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;
using DorvoVan.UI.Blazor.Components.Common.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingCostBasis;

public class MissingCostBasisModal: ModalParametersBase<Parameters, Result> {
    [Parameter] public override Parameters Param { get; set; } = null!;

    /// <summary>
    /// Closing through this override stores a result with Canceled set to true.
    /// </summary>
    public override void OnClose() {
        SetResult(Result.ToResult(true));
    }

    /// <summary>
    /// Header and Body are passed to Modal as render fragments. The sequence numbers are fixed
    /// constants so Blazor can diff the tree between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) {
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "FooterClass", ((string)("justify-end")));
        __builder.AddComponentParameter(2, "BodyClass", ((string)("flex-col")));
        __builder.AddAttribute(3, "Header", ((RenderFragment)((__builder2) => {
            __builder2.AddMarkupContent(4, "<h1>Missing Cost Basis</h1>");
        })));
        __builder.AddAttribute(5, "Body", ((RenderFragment)((__builder2) => {
            __builder2.OpenComponent<MissingCostBasisTabs>(6);
            // Param starts as null!, so rendering before the caller sets Param throws a
            // NullReferenceException here.
            __builder2.AddComponentParameter(7, "Transaction", ((global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction)(Param.Transaction)));
            __builder2.CloseComponent();
        })));
        __builder.CloseComponent();
    }
}

public record Parameters {
    public DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; init; } = null!;
}

public class Result {
    public Result(bool canceled) {
        Canceled = canceled;
    }

    public bool Canceled { get; private set; }

    /// <summary>
    /// Factory used by OnClose. It is equivalent to calling the constructor directly.
    /// </summary>
    public static Result ToResult(bool canceled) => new (canceled);
}
