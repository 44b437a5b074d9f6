/*
 * Shows a discount form and reports the outcome as a Result: closing or cancelling gives Canceled
 * true, and submitting gives the code and a parsed percentage.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.DiscountModal;

public partial class DiscountModal : ModalParametersBase<Params, Result>
{
    [Parameter] public override Params Param { get; set; }

    public override void OnClose()
    {
        SetResult(new Result(true));
    }

    private void CancelForm()
    {
        SetResult(new Result(true));
    }

    private void SubmitForm(DiscountForm.FormModel formModel)
    {
        SetResult(new Result(formModel.Code, formModel.Percent));
    }
}

public class Params
{
    public string Title { get; init; }
}

/// <summary>
/// Standalone result type with its own Canceled flag; Percent is null only for canceled results.
/// </summary>
public class Result
{
    public Result(bool canceled)
    {
        Canceled = canceled;
    }

    public Result(string code, string percent)
    {
        Canceled = false;

        Code = code;
        // Parses with the current culture, so "15" becomes 15.0; text that is not a number throws.
        Percent = double.Parse(percent);
    }

    public bool Canceled { get; }

    public string Code { get; }

    public double? Percent { get; }
}
