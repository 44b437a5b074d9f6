/*
 * Defines the dialog that hosts the OAuth import flow: a fixed header, and a body that renders
 * OAuthImportContent with the account id and platform from Param. Closing the dialog and pressing
 * Cancel inside the content both end it with Result.ToResult(true), so a caller cannot tell the
 * two apart by the result. DefaultOptions gives the width classes and the overflow and transform
 * flags for opening it.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;
public class OAuthImportModal : ModalParametersBase<OAuthImportModal.Parameters, Result>
{
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-1/3 xl:w-1/4",
        RemoveTransform = true,
        AllowOverflow = true,
    };
    [Parameter]
    public override required Parameters Param { get; set; }

    public override void OnClose() => SetResult(Result.ToResult(true));
    private void Cancel() => SetResult(Result.ToResult(true));

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "FooterClass", "justify-end space-x-4");
        __builder.AddComponentParameter(2, "BodyClass", "space-y-4 flex-col");
        __builder.AddAttribute(3, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(4, "<h1>API / Automatic Import</h1>");
        }));
        __builder.AddAttribute(5, "Body", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<OAuthImportContent>(6);
            __builder2.AddComponentParameter(7, "AccountId", Param.AccountId);
            __builder2.AddComponentParameter(8, "Platform", Param.Platform);
            // Binding the callback to this modal lets the content's Cancel button reach the
            // private Cancel method, which sets the same result as OnClose.
            __builder2.AddComponentParameter(9, "OnCancel", EventCallback.Factory.Create(this, Cancel));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Platform is non-nullable here, although OAuthImportContent also accepts a null Platform.
    /// </summary>
    public record Parameters(Platform Platform, Guid AccountId);

}
