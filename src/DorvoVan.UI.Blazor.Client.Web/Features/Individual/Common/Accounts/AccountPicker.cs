/*
 * Renders an account dropdown by wrapping the generic Select component and feeding it the options,
 * selection and search filter that AccountPickerBase computes from application state. The
 * selection is two-way bound through the SelectedAccount and SelectedAccountChanged parameters, so
 * the parent owns the chosen value. Search is always on and uses the base class's filter, which
 * keeps child accounts visible under a matching parent. Layout, labeling and validation behavior
 * are passed straight through from this component's parameters to Select.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Accounts;

public class AccountPicker<T> : AccountPickerBase<T>, IDisabled
{
    /// <summary>
    /// Latest search text that Select reports through HandleSearchChanged.
    /// </summary>
    private string? _searchTerm;

    /// <summary>
    /// Holds no value of its own: reading returns the SelectedAccount parameter, and assigning
    /// raises SelectedAccountChanged with the new value so the parent decides what is stored.
    /// </summary>
    private T _selectedAccount
    {
        get => SelectedAccount;
        set => SelectedAccountChanged.InvokeAsync(value);
    }

    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// When set, it is turned into the FieldIdentifier passed to Select as CustomFieldIdentifier;
    /// when null, that parameter is null too.
    /// </summary>
    [Parameter]
    public Expression<Func<string>>? For { get; set; }

    [Parameter]
    public string? Label { get; set; }

    [Parameter]
    public string? OuterClass { get; set; }

    [Parameter]
    public bool OpenInline { get; set; }

    [Parameter]
    public string? OptionsOuterClass { get; set; }

    [Parameter]
    public bool OpenFixed { get; set; }

    [Parameter]
    public int? OpenFixedWidth { get; set; }

    [Parameter]
    public bool Virtualize { get; set; }

    [Parameter]
    public RenderFragment? Actions { get; set; }

    /// <summary>
    /// Rebuilt on each render, so a new For expression takes effect on the next render.
    /// </summary>
    private FieldIdentifier? AccountFieldIdentifier =>
        For != null ? FieldIdentifier.Create(For) : (FieldIdentifier?)null;

    /// <summary>
    /// Only records the term, so it returns a completed task instead of doing async work.
    /// </summary>
    private Task HandleSearchChanged(string? searchTerm)
    {
        _searchTerm = searchTerm;

        return Task.CompletedTask;
    }

    /// <summary>
    /// Sequence numbers are fixed literals from 0 to 24, which Blazor's diffing relies on to match
    /// parameters between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Select<T, Guid, Account>>(0);
        builder.AddComponentParameter(1, "Value", SelectedAccount);
        // Wraps the parent's SelectedAccountChanged, so a pick in Select goes straight to the
        // parent rather than through local state.
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<T>(this, SelectedAccountChanged));
        builder.AddComponentParameter(3, "ValueExpression", (Expression<Func<T>>)(() => SelectedAccount));
        builder.AddComponentParameter(4, "CustomFieldIdentifier", AccountFieldIdentifier);
        builder.AddComponentParameter(5, "Label", Label);
        // AccountOptions is recomputed from state on every render, so new accounts or a changed
        // ShowChildAccounts show up on the next render.
        builder.AddComponentParameter(6, "Options", AccountOptions);
        builder.AddComponentParameter(7, "Searchable", true);
        builder.AddComponentParameter(8, "Placeholder", "Select Accounts...");
        builder.AddComponentParameter(9, "MultiselectDisplayValue", "Accounts");
        builder.AddComponentParameter(10, "MultiselectDisplayAllValue", "All Accounts");
        builder.AddComponentParameter(11, "OptionsOuterClass", OptionsOuterClass);
        builder.AddComponentParameter(12, "OuterClass", OuterClass);
        builder.AddComponentParameter(13, "Disabled", Disabled);
        builder.AddComponentParameter(14, "OnSearchTermChange", EventCallback.Factory.Create<string>(this, HandleSearchChanged));
        builder.AddComponentParameter(15, "ShowClearButton", false);
        builder.AddComponentParameter(16, "ShowSelectAll", false);
        builder.AddComponentParameter(17, "OpenInline", OpenInline);
        builder.AddComponentParameter(18, "OpenFixed", OpenFixed);
        builder.AddComponentParameter(19, "OpenFixedWidth", OpenFixedWidth);
        builder.AddComponentParameter(20, "Virtualize", Virtualize);
        builder.AddComponentParameter(21, "SelectOptionType", typeof(AccountOption));
        builder.AddComponentParameter(22, "ShowImages", true);
        // The explicit delegate cast gives Select a filter of the exact function type it expects;
        // this filter keeps non-matching children of a matched parent.
        builder.AddComponentParameter(23, "CustomSearchFilter",
            (Func<IDictionary<int, SelectOptionValue<Guid, Account>>, string, ICollection<KeyValuePair<int, SelectOptionValue<Guid, Account>>>>)SearchIncludeChildAccountsFilter);
        builder.AddComponentParameter(24, "Actions", Actions);
        builder.CloseComponent();
    }
}
