/*
 * Backs a warning modal: display data arrives through Param and is turned into utility CSS classes
 * for the icon, and closing the modal reports a canceled result.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.TransactionsWarningModal;

public partial class TransactionsWarningModal : ModalParametersBase<Parameters, Result>
{
    [Parameter]
    public override required Parameters Param { get; set; }

    public override void OnClose()
    {
        SetResult(Result.ToResult(true));
    }

    private string IconClass => $"{IconDisplayClass} {IconMarginClass} w-[1.6rem] h-[1.6rem] mt-[-0.5rem]";
    
    /// <summary>
    /// An unlisted display type yields null, which leaves only the margin and size classes in
    /// IconClass.
    /// </summary>
    private string? IconDisplayClass => Param.IconDisplayType switch
    {
        DisplayType.Blue => "text-primary-400",
        DisplayType.Gray => "text-gray-700",
        DisplayType.Green => "text-success-400",
        DisplayType.Red => "text-danger-300",
        DisplayType.Orange => "text-warning-400",
        _ => null
    };
    
    /// <summary>
    /// The tools icon gets a smaller negative left offset (-0.04rem) than every other icon
    /// (-0.14rem).
    /// </summary>
    private string IconMarginClass
    {
        get
        {
            return Param.IconType == IconType.ToolsIcon
                ? "ml-[-0.04rem]"
                : "ml-[-0.14rem]";
        }
    }
}
