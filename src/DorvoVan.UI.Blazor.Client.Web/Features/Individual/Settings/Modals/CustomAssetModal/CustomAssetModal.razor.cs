/*
 * Shows a modal for a custom asset, with a header holding the parameter title and a body holding
 * the subtitle and a CustomAssetForm that receives the optional asset. The form's cancel and
 * submit callbacks, and OnClose, hand back a CustomAssetResult through SetResult, with Canceled
 * true on cancel or close and false on submit.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CustomAssetModal;

#pragma warning disable

public partial class CustomAssetModal : ModalParametersBase<CustomAssetParameters, CustomAssetResult>
{
    [Parameter]
    public required override CustomAssetParameters Param { get; set; }

    public override void OnClose()
    {
        SetResult(new CustomAssetResult(Canceled: true));
    }

    private void OnSubmit()
    {
        SetResult(new CustomAssetResult(Canceled: false));
    }

    /// <summary>
    /// Each read builds a new options object, so a caller that changes it does not affect later
    /// modals.
    /// </summary>
    public static ModalOptions ModalOptions => new()
    {
        Width = "w-full sm:w-96",
        AllowOverflow = true,
        RemoveTransform = true,
    };

    /// <summary>
    /// Sequence numbers are fixed literals, so Blazor's diff can match each frame across renders;
    /// they should not be computed at run time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.OpenElement(2, "h1");
            headerBuilder.AddContent(3, Param.Title);
            headerBuilder.CloseElement();
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
        builder.CloseComponent();
    }

    /// <summary>
    /// The subtitle above the form; cancel reports a cancel and submit a save, as closing does.
    /// </summary>
    private void BuildBody(RenderTreeBuilder body)
    {
        body.OpenElement(5, "div");
        body.AddAttribute(6, "class", "text-lg font-normal text-gray-800 mb-4");
        body.AddContent(7, Param.Subtitle);
        body.CloseElement();

        body.OpenComponent<CustomAssetForm>(8);
        body.AddComponentParameter(9, "UserScopedAsset", Param.UserScopedAsset);
        // Cancel reuses OnClose, so cancelling the form and closing the modal give the same
        // result.
        body.AddComponentParameter(10, "OnCancel", EventCallback.Factory.Create(this, OnClose));
        body.AddComponentParameter(11, "OnSubmit", EventCallback.Factory.Create(this, OnSubmit));
        body.CloseComponent();
    }

}

public record CustomAssetParameters(
    string Title,
    string Subtitle,
    UserScopedAsset? UserScopedAsset = null
);

/// <summary>
/// Carries only this flag and no form data.
/// </summary>
public record CustomAssetResult(bool Canceled);

#pragma warning restore
