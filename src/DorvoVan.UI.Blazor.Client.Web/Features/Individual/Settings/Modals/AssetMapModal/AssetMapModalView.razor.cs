using DorvoVan.Common;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;

/// <summary>
/// Shows a modal whose header is Param.Title and whose body holds an AssetMapForm pre-filled from
/// Param. The Cancel button and any other close both produce a canceled AssetMapResult. A submit
/// turns the form's integer platform selections back into SupportedPlatform values and wraps them
/// in a SettingsFilter.
/// </summary>
public class AssetMapModal : ModalParametersBase<AssetMapParameters, AssetMapResult>
{
    [Parameter] public override AssetMapParameters Param { get; set; }

    /// <summary>
    /// Captured from the body's wrapping div and passed to the form as ParentElementReference.
    /// </summary>
    private ElementReference _ref;

    /// <summary>
    /// Closing the modal without the form gives the same canceled result as the Cancel button, so
    /// callers handle both alike.
    /// </summary>
    public override void OnClose()
    {
        SetResult(new AssetMapResult(true));
    }

    private void CancelForm()
    {
        SetResult(new AssetMapResult(true));
    }

    private void SubmitForm(AssetMapForm.FormModel formModel)
    {
        // Casts each integer selection back to SupportedPlatform; a null Platforms list stays
        // null.
        var platformIds = formModel.Platforms?.Select(x => (SupportedPlatform)x).ToList();
        // A -1 among the selections discards the whole list. For example [1, 2] becomes two
        // SupportedPlatform values, while [-1, 2] becomes a null PlatformIds.
        if (formModel.Platforms?.Contains(-1) ?? false)
        {
            platformIds = null;
        }
        SetResult(new AssetMapResult(formModel.Asset, formModel.TickerSymbol, new SettingsFilter()
        {
            PlatformIds = platformIds
        }));
    }
    
    /// <summary>
    /// Builds a new options object on every access, starting from StandardAllowOverflow with
    /// RemoveTransform set to true.
    /// </summary>
    public static ModalOptions ModalOptions => new ModalOptions(DefaultOptions.StandardAllowOverflow)
    {
        RemoveTransform = true
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(2, "h1");
            header.AddContent(3, Param.Title);
            header.CloseElement();
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(5, "div");
            body.AddAttribute(6, "class", "flex flex-col");
            body.AddElementReferenceCapture(7, element => _ref = element);
            body.AddMarkupContent(8, "<p class=\"text-lg text-gray-800 font-normal\">Enter a ticker symbol then select the asset you would like it mapped to.</p>");
            body.OpenComponent<AssetMapForm>(9);
            body.AddComponentParameter(10, "InitialAssetId", Param.AssetId);
            body.AddComponentParameter(11, "InitialAlternateTickerSymbol", Param.AlternateTickerSymbol);
            body.AddComponentParameter(12, "InitialPlatformIds", Param.PlatformIds);
            body.AddComponentParameter(13, "OnCancel", EventCallback.Factory.Create(this, CancelForm));
            body.AddComponentParameter(14, "OnSubmit", EventCallback.Factory.Create<AssetMapForm.FormModel>(this, SubmitForm));
            // Passes the div reference captured earlier in this body fragment.
            body.AddComponentParameter(15, "ParentElementReference", _ref);
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }
}
