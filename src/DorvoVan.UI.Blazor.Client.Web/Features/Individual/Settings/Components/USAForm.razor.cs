/*
 * A Blazor settings panel, built by hand as a render tree, where the user picks a cost basis
 * reallocation method. Options come from OptionsState, and the current choice is seeded once from
 * SettingsState after a render. Changing the select dispatches a Fluxor save request, waits for
 * its result and shows a snackbar on success. A skeleton stands in for the select until the
 * options have loaded.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CostBasisReallocationGuideModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveAllocationMethod;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Components;

public class USAForm: StatefulComponent
{
    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<SettingsState> SettingsState { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IStateLoader<OptionsState> OptionsState { get; set; }

    /// <summary>
    /// Only LoadingValue.Loaded shows the select. Every other loading value shows the skeleton
    /// instead.
    /// </summary>
    private bool DisplayFormElements => OptionsState.Value.LoadingValue == LoadingValue.Loaded;

    /// <summary>
    /// This dictionary is rebuilt each time it is read, so once per render. Keys are positions in
    /// ReallocationMethods, not method values. For example, methods with values 3 and 7 become keys
    /// 0 and 1, holding Value 3 and Value 7.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> ReallocationOptions
        => OptionsState.Value.ReallocationMethods
            .Select((o, i) => new { o, i })
            .ToDictionary(y => y.i, y => new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = y.o.Description,
                Value = y.o.Value
            });

    /// <summary>
    /// This is the form model bound to the select through Value, For and ValueExpression.
    /// </summary>
    public class UsaSettingsForm
    {
        public int ReallocationMethod { get; set; }
    }

    /// <summary>
    /// ReallocationMethod stays at its default of 0 until OnAfterRender seeds it from
    /// SettingsState.
    /// </summary>
    private readonly UsaSettingsForm _usaSettingsForm = new();

    /// <summary>
    /// Opens the guide modal with empty parameters and the modal's own options. The awaited result
    /// is discarded.
    /// </summary>
    private async Task OpenCostBasisReallocationGuideModal()
    {
        await ModalService.Show<CostBasisReallocationGuideModal, CostBasisReallocationGuideModal.Parameters, CostBasisReallocationGuideModal.Result>(
            new CostBasisReallocationGuideModal.Parameters(), CostBasisReallocationGuideModal.ModalOptions);
    }

    /// <summary>
    /// This is the select's ValueChanged handler, so it replaces a plain two-way assignment.
    /// </summary>
    private async Task SaveSelectedAllocationMethod(int methodId)
    {
        // The local value is set before dispatching, so the select shows the new choice while the
        // save is pending.
        _usaSettingsForm.ReallocationMethod = methodId;
        // The request carries its own completion source, and Result.Task is awaited below.
        var saveAllocationMethodRequest = new SaveAllocationMethodRequest(methodId);
        Dispatcher.Dispatch(saveAllocationMethodRequest);

        // Execution suspends here until whatever handles the dispatched request completes Result.
        var result = await saveAllocationMethodRequest.Result.Task;

        // On failure nothing is shown, and the local value keeps the new choice.
        if (result.IsSuccess)
        {
            SnackbarService.Add("Preferred reallocation method saved", DisplayType.Success);
        }
    }

    /// <summary>
    /// Stays false until a non-null selected method has been copied into the form. This makes
    /// seeding happen only once, so later renders don't overwrite the user's choice.
    /// </summary>
    private bool _formInitialized = false;

    protected override void OnAfterRender(bool firstRender)
    {
        // The check runs after every render until it succeeds. A selected method that appears in
        // SettingsState later is picked up after the next render.
        if (!_formInitialized)
        {
            if (SettingsState.Value.SelectedReallocationMethod != null)
            {
                _usaSettingsForm.ReallocationMethod = SettingsState.Value.SelectedReallocationMethod.Value;
                _formInitialized = true;
                // The value changed after rendering, so another render is requested to show it.
                // Because _formInitialized is already true, that render does not trigger this
                // branch again.
                StateHasChanged();
            }
        }

        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// Sequence numbers are fixed literals that the renderer uses to match frames between renders.
    /// They continue across RenderBody and RenderSettingsRowBody and must stay unique and in order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(0);
        builder.AddComponentParameter(1, "HeaderText", "IRS Revenue Procedure 2024-28");
        builder.AddComponentParameter(2, "Divider", true);
        builder.AddComponentParameter(3, "Class", "mt-8");
        // Passing the method as a RenderFragment lets the Portlet render the body inside its own
        // markup.
        builder.AddAttribute(4, "Body", (RenderFragment)RenderBody);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder body)
    {
        // A warning banner with an icon column and a text column.
        body.OpenElement(5, "div");
        body.AddAttribute(6, "class", "flex bg-warning-100 mx-6 mt-1 mb-3.5 p-2.5 rounded");

        body.OpenElement(7, "div");
        body.AddAttribute(8, "class", "w-10 lg:w-7 mr-1");
        body.OpenComponent<Icon>(9);
        body.AddComponentParameter(10, "Size", (Size?)Size.Medium);
        body.AddComponentParameter(11, "Type", IconType.Warning);
        body.AddComponentParameter(12, "Class", "text-warning-400 mb-1.5");
        body.CloseComponent();
        body.CloseElement();

        // Whitespace-only markup that keeps the spacing between the icon and text elements.
        body.AddMarkupContent(13, "\n        ");

        body.OpenElement(14, "div");
        body.AddAttribute(15, "class", "text-lg font-regular text-gray-950");
        body.AddMarkupContent(16,
            "\n            In July 2024, the IRS issued Revenue Procedure 2024-28 which requires taxpayers to switch from Universal cost basis tracking\n" +
            "            to Per-Wallet cost basis tracking for all crypto transactions starting on January 1, 2025.\n            ");

        body.OpenElement(17, "div");
        body.AddAttribute(18, "class", "mt-2");
        body.OpenComponent<TextLink>(19);
        body.AddComponentParameter(20, "Class", "font-semibold");
        body.AddComponentParameter(21, "Href", "https://help.example/en/articles/per-wallet-cost-basis-tracking-rev-proc-2024-28");
        body.AddComponentParameter(22, "Target", Target.Blank);
        // The link text is supplied as ChildContent through a nested fragment.
        body.AddAttribute(23, "ChildContent", (RenderFragment)(link =>
            link.AddMarkupContent(24, "\n                    Check out our help guide\n                ")));
        body.CloseComponent();
        body.AddMarkupContent(25, " before choosing an allocation method and for more information.\n            ");
        body.CloseElement();

        // Closes the text column and then the banner, in that order, matching the two divs opened
        // before the link.
        body.CloseElement();
        body.CloseElement();

        body.AddMarkupContent(26, "\n    ");

        // The select or skeleton row is passed to SettingsRow as its Body fragment.
        body.OpenComponent<SettingsRow>(27);
        body.AddComponentParameter(28, "Header", "Cost Basis Allocation Method");
        body.AddComponentParameter(29, "SubHeader", "By selecting an allocation method, your tax lots will be reallocated automatically based on your transaction history up to January 1, 2025.");
        body.AddAttribute(30, "Body", (RenderFragment)RenderSettingsRowBody);
        body.CloseComponent();
    }

    private void RenderSettingsRowBody(RenderTreeBuilder row)
    {
        row.OpenElement(31, "div");
        row.AddAttribute(32, "class", "block md:flex items-center gap-x-2 w-full sm:w-64 lg:w-[28rem]");

        // The Select and Skeleton branches use separate sequence ranges, so switching between them
        // replaces one component with the other.
        if (DisplayFormElements)
        {
            row.OpenComponent<Select<int, int, SelectOptionData>>(33);
            row.AddComponentParameter(34, "Class", "my-0 grow");
            // Value together with ValueExpression is the usual Blazor binding pair. For points at
            // the same field.
            row.AddComponentParameter(35, "Value", _usaSettingsForm.ReallocationMethod);
            row.AddComponentParameter(36, "For", (Expression<Func<int>>)(() => _usaSettingsForm.ReallocationMethod));
            // Creating the callback with this as receiver makes the component re-render after the
            // save task completes.
            row.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<int>(this, SaveSelectedAllocationMethod));
            row.AddComponentParameter(38, "ValueExpression", (Expression<Func<int>>)(() => _usaSettingsForm.ReallocationMethod));
            row.AddComponentParameter(39, "Options", ReallocationOptions);
            row.AddComponentParameter(40, "Size", (Size?)Size.Large);
            row.CloseComponent();
        }
        else
        {
            row.OpenComponent<Skeleton>(41);
            row.AddComponentParameter(42, "SkeletonType", SkeletonType.Rectangle);
            row.AddComponentParameter(43, "Width", "w-full sm:w-64 lg:w-96");
            row.AddComponentParameter(44, "Height", "h-9");
            row.CloseComponent();
        }

        // The tooltip wraps a button that is always disabled. The tooltip text explains why it
        // can't be clicked.
        row.OpenComponent<Tooltip>(45);
        row.AddComponentParameter(46, "Content", "Coming soon!");
        row.AddComponentParameter(47, "Placement", (Placement?)Placement.Top);
        row.AddAttribute(48, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<Button>(49);
            tooltip.AddComponentParameter(50, "DisplayType", (DisplayType?)DisplayType.Secondary);
            tooltip.AddComponentParameter(51, "Size", (Size?)Size.Medium);
            tooltip.AddComponentParameter(52, "Disabled", true);
            tooltip.AddAttribute(53, "ChildContent", (RenderFragment)(button =>
                button.AddMarkupContent(54, "\n                    Generate Report\n                ")));
            tooltip.CloseComponent();
        }));
        row.CloseComponent();

        row.CloseElement();
    }
}
