/*
 * Backs a modal that receives a platform and account id for an API import and hands one result
 * back to its caller when the user leaves.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public partial class ApiImportModal : ModalParametersBase<ApiImportModal.Parameters, Result>
{
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-5/6 sm:w-1/2 md:w-3/5 lg:w-1/3",
        RemoveTransform = true,
        AllowOverflow = true,
    };

    [Parameter] public override required Parameters Param { get; set; }

    public record Parameters(Platform Platform, Guid AccountId);

    /// <summary>
    /// Closing and cancelling both pass true to Result.ToResult while submitting the form passes
    /// false, so the caller sees a close and a cancel alike.
    /// </summary>
    public override void OnClose() => SetResult(Result.ToResult(true));
    private void Cancel() => SetResult(Result.ToResult(true));
    private void HandleFormSubmit() => SetResult(Result.ToResult(false));
}
