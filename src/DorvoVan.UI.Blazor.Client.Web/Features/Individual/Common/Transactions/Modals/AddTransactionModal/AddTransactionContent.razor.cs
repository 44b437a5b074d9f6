/*
 * Backs the add-transaction form with an EditContext over the form model and pushes the result to
 * the parent through OnSubmit or OnCancel. OnInitialized builds the form from Param, hooks field
 * changes to revalidate and rerender, and validates straight away. Row editors and the price-item
 * adder then write into the form, and each change is revalidated. Switching between the
 * transaction and position tabs rebuilds the form and context, keeping only the chosen account.
 * Window measurements, loaded asynchronously, pick the height-dependent CSS classes.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Tabs;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using static DorvoVan.TransactionModel.Classifications;
using static DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal.AddTransactionContent;
using static DorvoVan.UI.Common.Enums.IconType;
using static DorvoVan.UI.Common.Enums.DisplayType;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public partial class AddTransactionContent : StatefulComponent
{
    /// <summary>
    /// Selects the visible tab: 0 is the transaction form and 1 is the manual position form.
    /// </summary>
    private int _activePanelIndex;
    /// <summary>
    /// Stays null until OnInitializedAsync finishes, so the size classes use their default arms on
    /// the first render.
    /// </summary>
    private WindowMeasurements? _windowMeasurements;
    private EditContext _context = null!;
    
    private const string SectionClass = "flex flex-col w-full md:w-88 xl:w-96";
    private const string SectionHeaderClass = "text-lg text-gray-950 font-medium";
    private const string SectionRowClass = "flex flex-col md:flex-row justify-between gap-x-7";
    
    [Inject] public required IStateLoader<AccountsState> AccountState { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IWindowService WindowService { get; set; }
    
    [Parameter, EditorRequired] public required AddTransactionParameters Param { get; set; }
    [Parameter] public bool IsSaving { get; set; }
    [Parameter] public EventCallback OnCancel { get; set; }
    [Parameter] public EventCallback<AddTransactionForm> OnSubmit { get; set; }

    private System.Globalization.DateTimeFormatInfo DateTimeFormatInfo => IndividualState.Value.CultureInfo.DateTimeFormat;
    /// <summary>
    /// Uppercases the culture's short patterns, so en-US "M/d/yyyy" and "h:mm tt" become "M/D/YYYY
    /// - H:MM TT".
    /// </summary>
    private string DateTimeInputPlaceholder => $"{DateTimeFormatInfo.ShortDatePattern} - {DateTimeFormatInfo.ShortTimePattern}".ToUpper();

    /// <summary>
    /// Because validation runs at initialization and on every change, the button starts disabled
    /// while any field is invalid.
    /// </summary>
    private bool SubmitIsDisabled => _context.GetValidationMessages().Any() || IsSaving;
    
    /// <summary>
    /// Keys each option by its zero-based position in SortedAccounts, so three accounts give keys
    /// 0, 1 and 2, and carries the account Id as a string.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> AccountOptions => 
        AccountState.Value.SortedAccounts.Select(a => new SelectOptionValue<string, SelectOptionData>
        {
            DisplayValue = a.Name,
            Value = a.Id.ToString()
        })
        .ToList()
        .Select((s, index) => new { s, index })
        .ToDictionary(x => x.index, x => x.s);
    
    /// <summary>
    /// Gathers model-level messages (the empty field name) followed by messages for the listed
    /// fields, in this order, into one immutable list.
    /// </summary>
    private IImmutableList<string> MainValidationMessages => 
        new[]
            {
                new FieldIdentifier(_form, string.Empty),
                FieldIdentifier.Create(() => _form.AccountId),
                FieldIdentifier.Create(() => _form.Timestamp),
                FieldIdentifier.Create(() => _form.Classification),
                FieldIdentifier.Create(() => _form.Received),
                FieldIdentifier.Create(() => _form.Sent),
                FieldIdentifier.Create(() => _form.Fees),
                FieldIdentifier.Create(() => _form.MarginGains),
                FieldIdentifier.Create(() => _form.MarginLoss),
                FieldIdentifier.Create(() => _form.AllMarginGains),
            }
            .Aggregate(ImmutableList<string>.Empty,
                (messages, fieldIdentifier) => messages.AddRange(_context.GetValidationMessages(fieldIdentifier))
            );

    private void Cancel() => OnCancel.InvokeAsync();

    private void Save() 
    { 
        // Validate returns false when any validation message exists, so invalid forms are never
        // submitted.
        if (!_context.Validate()) return;
        
        // The submit callback is not awaited, so Save returns before the parent finishes handling
        // it.
        OnSubmit.InvokeAsync(_form);
    }

    private TPriceItem? GetPriceItem(string asset) => _form.HistoricalPrices.Find(item => item.Asset == asset);

    /// <summary>
    /// Adds the price only when no item for the same asset exists, so duplicates keep the first
    /// entry; validation reruns either way.
    /// </summary>
    private void AddNewPriceItem(TPriceItem priceItem)
    {
        if (GetPriceItem(priceItem.Asset) == null)
            _form.HistoricalPrices.Add(priceItem);

        _context.Validate();
    }

    private void HandleRowsChanged(RowsChangedArgs rowsChangedArgs)
    {
        // Replaces the whole list for the matching record type; a record type not listed in the
        // switch leaves the form unchanged.
        var (updatedRows, rerender, recordType) = rowsChangedArgs;

        switch (recordType)
        {
            case TRecordType.Sent:
                _form.Sent = updatedRows;
                break;
            case TRecordType.Received:
                _form.Received = updatedRows;
                break;
            case TRecordType.Fee:
                _form.Fees = updatedRows;
                break;
            case TRecordType.MarginGain:
                _form.MarginGains = updatedRows;
                break;
            case TRecordType.MarginLoss:
                _form.MarginLoss = updatedRows;
                break;
        }
        
        // Only changes that ask for a rerender trigger revalidation and a refresh.
        if (rerender) ManualRerender(null, null);
    }
    
    /// <summary>
    /// Matches the EditContext.OnFieldChanged handler signature so it can subscribe directly, and
    /// HandleRowsChanged passes nulls; InvokeAsync queues StateHasChanged on the renderer's
    /// context.
    /// </summary>
    private void ManualRerender(object? _, FieldChangedEventArgs? _1)
    {
        _context.Validate();
        InvokeAsync(StateHasChanged);
    }

    private void HandlePanelIndexChange(int newIndex)
    {
        // An existing transaction's tab is fixed by its classification at initialization, so tab
        // changes are ignored for it.
        if (!_form.IsNewTransaction) return;
        
        _activePanelIndex = newIndex;
    }

    public enum FormType
    {
        Transaction,
        Position
    }

    /// <summary>
    /// Rebuilds the form from Param.Transaction with a Deposit or ManualPosition classification,
    /// which discards earlier edits apart from the selected account.
    /// </summary>
    private void HandleTabPanelActivated(FormType formType)
    {
        var transaction = Param.Transaction;

        switch (formType)
        {
            case FormType.Transaction:
                transaction = transaction with { Classification = DorvoVan.TransactionModel.Classifications.Deposit };
                break;
            case FormType.Position:
                transaction = transaction with { Classification = ManualPosition };
                break;
        }

        _form = new AddTransactionForm(transaction, _form.AccountId, IndividualState.Value.CultureInfo);
        // A new EditContext is needed because the form instance changed.
        _context = new EditContext(_form);
        InvokeAsync(StateHasChanged);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        
        // A null AccountId becomes a null string, leaving the account unselected.
        _form = new AddTransactionForm(Param.Transaction, Param.AccountId?.ToString(), IndividualState.Value.CultureInfo);
        _context = new EditContext(_form);
        _context.OnFieldChanged += ManualRerender;
        _context.Validate();

        // For existing transactions, a manual position classification opens the position tab
        // (index 1); false or null opens the transaction tab.
        if (!_form.IsNewTransaction)
            _activePanelIndex = _form.ManualPositionClassification == true ? 1 : 0;
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Rendering continues while this awaits, and a rerender follows once the measurements
        // arrive.
        _windowMeasurements = await WindowService.GetWindowMeasurements(true);
    }
    
    private string FirstSectionClass => $"flex flex-col pb-6 border-b {(_form.IsNewTransaction ? "mt-1" : string.Empty)}";
    /// <summary>
    /// Hides the tab header for existing transactions, since they cannot switch form type.
    /// </summary>
    private string TabsHeaderClass => _form.IsNewTransaction ? string.Empty : "hidden";
    
    /// <summary>
    /// The 374 and 640 height sizes get 20rem, 768 gets 22rem, and any other size or a null
    /// measurement gets min-h-96.
    /// </summary>
    private string SecondSectionSizeClass =>
        _windowMeasurements?.HeightSize switch
        {
            WindowSize.Height374 or WindowSize.Height640 => "min-h-[20rem]",
            WindowSize.Height768 => "min-h-[22rem]",
            _ => "min-h-96"
        };
    
    /// <summary>
    /// On the two smallest heights, the offset depends on whether an account was passed in Param.
    /// </summary>
    private string DateTimeInputOffsetClass =>
        _windowMeasurements?.HeightSize switch
        {
            WindowSize.Height374 or WindowSize.Height640 => Param.AccountId.HasValue 
                ? "-mt-28 md:-mt-20" 
                : "-mt-32",
            _ => "-mt-16"
        };
    
    private string SecondSectionClass => $"{SecondSectionSizeClass} flex flex-col py-6 border-b";
}
