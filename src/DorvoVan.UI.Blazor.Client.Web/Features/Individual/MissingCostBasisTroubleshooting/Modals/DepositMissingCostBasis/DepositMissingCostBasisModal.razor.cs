/*
 * Defines the input record and outcome type of the deposit missing-cost-basis modal, plus the
 * modal that takes them through Param and SetResult.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Modals.DepositMissingCostBasis;

/// <summary>
/// Both members are nullable, so a caller may open the modal without a transaction or asset.
/// </summary>
public record Parameters
{
    public Transaction? Transaction { get; init; }
    public string? AssetId { get; init; }
}

/// <summary>
/// Carries only whether the modal was canceled.
/// </summary>
public class Result
{
    public bool Canceled { get; }
    public Result(bool canceled) => Canceled = canceled;
    public static Result ToResult(bool canceled) => new(canceled);
}
public partial class DepositMissingCostBasisModal : ModalParametersBase<Parameters, Result>
{
    [Parameter]
    public override Parameters Param { get; set; }

    /// <summary>
    /// Closing the modal always reports a canceled result.
    /// </summary>
    public override void OnClose() => SetResult(Result.ToResult(canceled: true));
}
