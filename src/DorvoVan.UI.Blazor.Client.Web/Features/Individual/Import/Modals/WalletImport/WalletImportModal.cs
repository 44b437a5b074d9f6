/*
 * Hosts WalletImportForm in a headerless dialog and passes Param, which carries the account id,
 * straight to the form. OnSave and OnCancel from the form both call Close, and OnClose sets the
 * result to false. DefaultOptions sets the responsive width classes and allows content to
 * overflow.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.WalletImport;

public class WalletImportModal : ModalParametersBase<WalletImportModal.Parameters, bool>
{
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-5/6 sm:w-1/2 md:w-3/5 lg:w-2/5",
        AllowOverflow = true,
        RemoveTransform = true,
        HideHeader = true
    };
    [Parameter]
    public override required Parameters Param { get; set; }

    /// <summary>
    /// The only place this class sets a result, and it is always false.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Modal>(0);
        __builder.AddAttribute(1, "Body", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<WalletImportForm>(2);
            __builder2.AddComponentParameter(3, "Param", Param);
            // OnSave's bool argument is discarded, so saving and cancelling both reach Close the
            // same way.
            __builder2.AddComponentParameter(4, "OnSave", EventCallback.Factory.Create<bool>(this, _ => Close()));
            __builder2.AddComponentParameter(5, "OnCancel", EventCallback.Factory.Create(this, () => Close()));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
    public record Parameters(Guid AccountId);
}
