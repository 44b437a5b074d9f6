/*
 * Modal form that loads the transactions still lacking a historical price, grouped by asset, and
 * lets the user enter those prices either one transaction at a time or once per date range. It
 * then sends them all as a single bulk update. Initialization dispatches the load request and
 * subscribes to the transaction-warnings state. When loading reaches Loaded, the state handler
 * builds per-asset transaction lists and date bounds into the form model and selects the first
 * asset. In date-range mode, each row's price is copied into the selected asset's transactions
 * whose dates fall inside that row's range, and a row whose new range overlaps another row is
 * disabled instead of propagating. Save collects every individual price that parses under the
 * user's culture across all assets, dispatches the bulk request, waits on its completion source
 * and closes the modal, while BuildRenderTree and its helpers build the markup by hand with fixed
 * sequence numbers.
 */
using System.Globalization;
using System.Linq.Expressions;
using Blazored.FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionsHistoricalPrices;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingPricesAssets;
using DorvoVan.UI.State.Features.Individual.Transactions.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using FluentValidation;
using Constants = DorvoVan.UI.Common.Constants.Constants;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;

public class BulkMissingHistoricalPriceForm : StatefulComponent
{
    /// <summary>
    /// Used both as the warning toast when a chosen range overlaps another row and as the info
    /// message under that row's disabled price input.
    /// </summary>
    private const string DateRangeOverlapMessage = "Date range already defined for the given period";

    /// <summary>
    /// Captured only when the small-screen layout renders the Menu; code that dereferences it
    /// either checks first that the width is below Sm or runs inside the menu's own expander
    /// fragment.
    /// </summary>
    private Menu? _menu;

    /// <summary>
    /// Wraps _form and is handed to the EditForm; both are created together in OnInitialized and
    /// not replaced, so the validation messages read by FormSubmitDisabled belong to this one
    /// model.
    /// </summary>
    private EditContext _editContext;
    private BulkMissingHistoricalPriceFormModel _form;
    private WindowMeasurements? _windowMeasurements;
    /// <summary>
    /// Last MissingPricesAssetsLoadingValue acted on; it is written only when the state reports
    /// Loaded, and the handler skips any change equal to it.
    /// </summary>
    private LoadingValue? _missingPricesAssetsLoadingValue;
    /// <summary>
    /// Set for the whole run of Save, including the moments before the store reports the save as
    /// Loading, so a second click is ignored and the button shows the saving label at once.
    /// </summary>
    private bool _isSaving;
    
    [Inject] 
    public required IStateLoader<IndividualState> IndividualState { get; set; }
    
    /// <summary>
    /// Holds the missing-price assets and the load and save progress values; its StateChanged event
    /// drives form initialization.
    /// </summary>
    [Inject]
    public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }
    
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IWindowService WindowService { get; set; }

    /// <summary>
    /// Invoked by Cancel without awaiting and by Save after the bulk update finishes.
    /// </summary>
    [Parameter]
    public required EventCallback CloseModal { get; set; }

    /// <summary>
    /// Refers only to fetching the missing-price assets; while true, skeletons replace both panels
    /// and the mode switch and Save are disabled.
    /// </summary>
    private bool IsLoading
        => TransactionWarningsState.Value.MissingPricesAssetsLoadingValue is LoadingValue.Loading;

    /// <summary>
    /// Save returns early while this is true.
    /// </summary>
    private bool IsSaving
        => TransactionWarningsState.Value.SaveMissingPricesAssetsLoadingValue is LoadingValue.Loading || _isSaving;

    /// <summary>
    /// Save stays disabled while the EditContext holds any validation message, or while loading or
    /// saving.
    /// </summary>
    private bool FormSubmitDisabled
        => _editContext.GetValidationMessages().Any() || IsSaving || IsLoading;

    /// <summary>
    /// Counts entered prices over every asset, not just the selected one, using the same parse test
    /// as Save; blank or unparseable text is skipped. For example entries "12.5", "" and "abc"
    /// spread over two assets count as 1 under a culture with dot decimals.
    /// </summary>
    private int SaveAllPricesCount
        => _form.IndividualAssetPrices.SelectMany(o => o.Value)
            .Count(o => TryParseCurrency(o.HistoricalPrice, out _));
    
    private string IndividualFiatCurrency
        => IndividualState.Value.FiatCurrency.Name;
    
    private string HistoricalPricePlaceholder
        => $"Historical price ({IndividualFiatCurrency})";
    
    /// <summary>
    /// Returns the form's own list for the selected asset, so edits to its items change the form;
    /// when the asset has no entry, a fresh empty list is returned and nothing is stored.
    /// </summary>
    private List<IndividualMissingHistoricalPrice> IndividualTransactionPrices
    {
        get
        {
            if (!_form.IndividualAssetPrices.TryGetValue(_form.SelectedAssetId, out var prices))
            {
                return new List<IndividualMissingHistoricalPrice>();
            }

            return prices;
        }
    }

    /// <summary>
    /// Re-stamps each row's Index with its current position on every read, so indices stay
    /// contiguous after a removal; GetOverlappingDateRanges uses Index to skip a row's own entry
    /// and the row markup is keyed by it. ToList builds a new list, so adding to the result adds no
    /// row; callers that add or remove work on the dictionary.
    /// </summary>
    private List<DateRangeMissingHistoricalPrice> DateRangeTransactionPrices
    {
        get
        {
            if (!_form.DateRangeAssetPrices.TryGetValue(_form.SelectedAssetId, out var prices))
            {
                return new List<DateRangeMissingHistoricalPrice>();
            }

            return prices.Select((dateRangeAssetPrice, i) =>
            {
                dateRangeAssetPrice.Index = i;

                return dateRangeAssetPrice;
            }).ToList();
        }
    }

    /// <summary>
    /// Falls back to the global minimum and maximum transaction dates when no bounds exist for the
    /// selected id, such as before the load has initialized the form.
    /// </summary>
    private DateRangeBounds DateRangeBounds
    {
        get
        {
            if (!_form.DateRangeBounds.TryGetValue(_form.SelectedAssetId, out var bounds))
            {
                return new DateRangeBounds(Constants.Dates.MinimumTransactionDate, Constants.Dates.MaximumTransactionDate);
            }

            return bounds;
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // The result arrives later through TransactionWarningsState.StateChanged, which
        // HandleTransactionWarningsStateChange turns into the form's per-asset data.
        Dispatcher.Dispatch(new LoadMissingPricesAssetsActionRequest());
        TransactionWarningsState.StateChanged += HandleTransactionWarningsStateChange;
        // Model and EditContext must exist before the first render, because BuildRenderTree and
        // the computed properties read _form and _editContext with no null checks.
        _form = new BulkMissingHistoricalPriceFormModel();
        _editContext = new EditContext(_form);
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // The measured width decides whether the asset picker renders as a dropdown menu (below
        // Sm) or as a virtualized list; the resize subscription keeps that choice current.
        _windowMeasurements = await WindowService.GetWindowMeasurements(useCache: true);
        WindowService.OnWindowResize += HandleWindowResize;
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        // Both subscriptions are removed before base disposal so neither the state nor the window
        // service calls back into a disposed component.
        TransactionWarningsState.StateChanged -= HandleTransactionWarningsStateChange;
        WindowService.OnWindowResize -= HandleWindowResize;
        
        return base.DisposeAsyncCore(disposing);
    }

    private void Cancel()
    {
        // The close is started and not awaited; Cancel returns synchronously.
        _ = CloseModal.InvokeAsync();
    }

    private async Task Save()
    {
        // Guards against a second run while the store or this method is still saving.
        if (IsSaving)
        {
            return;
        }

        _isSaving = true;
        // Re-renders before building the request so the Save button switches to its spinner and
        // disabled state right away.
        await InvokeAsync(StateHasChanged);
        
        // Capacity is only a size hint; the set receives one item per parseable price found below.
        var prices = new HashSet<TransactionPriceItem>(SaveAllPricesCount);

        // Walks every asset, not only the selected one, so prices entered for several assets go
        // out in one request.
        foreach (var (assetId, individualPrices) in _form.IndividualAssetPrices)
        {
            foreach (var individualPrice in individualPrices)
            {
                if (TryParseCurrency(individualPrice.HistoricalPrice, out _))
                {
                    // Only prices that parse under the user's culture are sent, each passed
                    // through ConvertNumberToInvariantCulture with that culture before being
                    // placed in the request.
                    prices.Add(new TransactionPriceItem(
                        TransactionId: individualPrice.TransactionId,
                        AssetId: assetId,
                        HistoricalPrice: individualPrice.HistoricalPrice.ConvertNumberToInvariantCulture(IndividualState.Value.CultureInfo)
                    ));
                }
            }
        }

        // The action carries a TaskCompletionSource; awaiting its Task below keeps Save suspended,
        // and IsSaving true, until whatever handles the action completes it.
        var request = new BulkUpdateTransactionsHistoricalPricesActionRequest(prices)
        {
            Result = new TaskCompletionSource<bool>()
        };

        Dispatcher.Dispatch(request);

        var result = await request.Result.Task;
        // A false result shows no toast. The count is recomputed from the form: 1 gives "1
        // historical price saved", 3 gives "3 historical prices saved".
        if (result)
        {
            SnackbarService.Add($"{SaveAllPricesCount} historical price{(SaveAllPricesCount > 1 ? "s" : string.Empty)} saved", DisplayType.Positive);
        }

        // The flag is cleared and the modal closed whether the result was true or false.
        _isSaving = false;

        await CloseModal.InvokeAsync();
    }

    /// <summary>
    /// Called from the asset list, the dropdown items and initialization; on small screens a pick
    /// also collapses the dropdown.
    /// </summary>
    private async Task HandleAssetSelectionChange(string assetId)
    {
        _form.SelectedAssetId = assetId;

        // Below Sm the picker is the Menu, so _menu is expected to be captured; it is toggled only
        // when currently open.
        if (_windowMeasurements is { WidthSize: < WindowSize.Sm } && _menu!.Expanded)
        {
            await _menu.ToggleExpand();
        }

        // The method returns to its caller here and continues afterwards, before seeding
        // date-range rows and requesting a re-render.
        await Task.Yield();

        InitializeDateRangeAssetPrices();
    }

    /// <summary>
    /// Only toggles the mode and seeds a first row; prices already written into individual
    /// transactions stay in place when switching either way.
    /// </summary>
    private void HandlePriceInputModeChange(bool dateRangeInputMode)
    {
        _form.DateRangePriceInputMode = dateRangeInputMode;
        
        InitializeDateRangeAssetPrices();
    }

    /// <summary>
    /// In date-range mode, gives the selected asset one blank row when it has none, including when
    /// its list exists but is empty, replacing that entry; a re-render is requested in every case.
    /// </summary>
    private void InitializeDateRangeAssetPrices()
    {
        if (_form.DateRangePriceInputMode && DateRangeTransactionPrices.Count == 0)
        {
            _form.DateRangeAssetPrices[_form.SelectedAssetId] = new List<DateRangeMissingHistoricalPrice>
            {
                new()
            };
        }
        
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Appends a blank row to the selected asset's list; if the asset has no list yet,
    /// InitializeDateRangeAssetPrices creates one with a single blank row, which happens only in
    /// date-range mode.
    /// </summary>
    private void HandleAddDateRangeClick()
    {
        if (_form.DateRangeAssetPrices.TryGetValue(_form.SelectedAssetId, out var dateRangeHistoricalPrices))
        {
            dateRangeHistoricalPrices.Add(new DateRangeMissingHistoricalPrice());
        }
        else
        {
            InitializeDateRangeAssetPrices();
        }
    }

    /// <summary>
    /// Clears the prices this row wrote, reports how many transactions were cleared, then drops the
    /// row and lets rows that were disabled only because of it become enabled again.
    /// </summary>
    private void HandleRemoveDateRangeClick(DateRangeMissingHistoricalPrice dateRangeHistoricalPrice)
    {
        // The price is cleared before propagation, so every transaction in this range is reset to
        // empty before the row itself is removed, except those inside another enabled range.
        dateRangeHistoricalPrice.HistoricalPrice = string.Empty;
        // The excluded ranges are the enabled rows overlapping this one, found via this row's
        // Index; the returned count is the number of transactions reset to empty.
        var updatedCount = UpdateIndividualHistoricalPrices(
            dateRangeHistoricalPrice,
            GetOverlappingDateRanges(dateRangeHistoricalPrice.DateRange, dateRangeHistoricalPrice.Index).Where(o => !o.Disabled));

        if (updatedCount > 0)
        {
            SnackbarService.Add($"{updatedCount} historical price{(updatedCount > 1 ? "s" : string.Empty)} removed.", DisplayType.Positive);
        }
        
        if (_form.DateRangeAssetPrices.TryGetValue(_form.SelectedAssetId, out var dateRangeHistoricalPrices))
        {
            // Removal shifts positions, and the next read of DateRangeTransactionPrices re-stamps
            // Index values before UpdateOverlappingDateRangeDisabled compares rows.
            dateRangeHistoricalPrices.Remove(dateRangeHistoricalPrice);

            UpdateOverlappingDateRangeDisabled();
        }
        
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// A non-empty value that does not parse is dropped and the row keeps its previous price; an
    /// empty value is accepted and, once propagated, empties the transactions in the row's range.
    /// </summary>
    private void HandleDateRangeHistoricalPriceChange(DateRangeMissingHistoricalPrice dateRangeHistoricalPrice, string value)
    {
        if (!TryParseCurrency(value, out _) && !string.IsNullOrEmpty(value))
        {
            return;
        }

        dateRangeHistoricalPrice.HistoricalPrice = value;

        // No exclusions are passed, so every transaction of the selected asset inside this row's
        // range takes the value; a row with no start or end date matches nothing, because lifted
        // comparisons against null are false.
        UpdateIndividualHistoricalPrices(dateRangeHistoricalPrice);
        
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Checks the new range against the other rows before storing it, disables the row on overlap,
    /// then copies the row's price into matching transactions and reports the match count.
    /// </summary>
    private void HandleDateRangeValueChanged(DateRangeMissingHistoricalPrice dateRangeHistoricalPrice, DateRange dateRange)
    {
        // With a single row, or when both ends of the new range are empty, the overlap check is
        // skipped and the row is enabled.
        if (DateRangeTransactionPrices.Count > 1
            && (dateRange.StartDateMs is not null || dateRange.EndDateMs is not null))
        {
            // Compared with every other row, disabled ones included. A row on 1–10 March and a new
            // range of 5–15 March overlap, since 1 March ≤ 15 March and 10 March ≥ 5 March; a new
            // range of 11–20 March does not, since 10 March < 11 March.
            var overlappingDateRanges = GetOverlappingDateRanges(dateRange, dateRangeHistoricalPrice.Index);

            if (overlappingDateRanges.Any())
            {
                SnackbarService.Add(DateRangeOverlapMessage, DisplayType.Warning);
                dateRangeHistoricalPrice.Disabled = true;
            }
            else
            {
                dateRangeHistoricalPrice.Disabled = false;
                
                // Disabled rows are re-checked, and any that no longer overlap another row are
                // enabled.
                UpdateOverlappingDateRangeDisabled();
            }
        }
        else
        {
            dateRangeHistoricalPrice.Disabled = false;
        }

        // The range is stored even when the row was just disabled, so the picker keeps the user's
        // selection.
        dateRangeHistoricalPrice.DateRange = dateRange;

        // Propagation runs only for an enabled row with a non-blank price; a match count of zero
        // produces the negative toast instead.
        if (!string.IsNullOrWhiteSpace(dateRangeHistoricalPrice.HistoricalPrice) && !dateRangeHistoricalPrice.Disabled)
        {
            var transactionMatchCount = UpdateIndividualHistoricalPrices(dateRangeHistoricalPrice);
            if (transactionMatchCount > 0)
            {
                SnackbarService.Add($"{transactionMatchCount} historical price{(transactionMatchCount > 1 ? "s" : string.Empty)} matched.", DisplayType.Positive);
            }
            else
            {
                SnackbarService.Add("Historical prices could not be found for the given period.", DisplayType.Negative);
            }
        }
        
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Writes the row's price into the selected asset's transactions whose date, in Unix
    /// milliseconds, lies inside the row's inclusive range and outside every given overlapping
    /// range, and returns how many were written. For example a transaction at 1,000 ms in a
    /// 500–1,500 ms row is written when no overlaps are passed, but skipped if a 900–1,100 ms
    /// overlap is passed.
    /// </summary>
    private int UpdateIndividualHistoricalPrices(
        DateRangeMissingHistoricalPrice dateRangeHistoricalPrice, 
        IEnumerable<DateRangeMissingHistoricalPrice>? overlappingDateRanges = null
    )
    {
        var transactionMatchCount = 0;
        foreach (var individualAssetPrice in IndividualTransactionPrices
                                                .Where(o =>
                                                {
                                                    var date = o.Date.ToUnixTimeMilliseconds();

                                                    // With no overlap list, the null-conditional yields
                                                    // null and null != true leaves the transaction
                                                    // eligible.
                                                    return overlappingDateRanges?.Any(
                                                               d => 
                                                                   date >= d.DateRange.StartDateMs && date <= d.DateRange.EndDateMs
                                                           )
                                                           != true && date >= dateRangeHistoricalPrice.DateRange.StartDateMs &&
                                                           date <= dateRangeHistoricalPrice.DateRange.EndDateMs;
                                                })
                )
        {
            individualAssetPrice.HistoricalPrice = dateRangeHistoricalPrice.HistoricalPrice;
            transactionMatchCount++;
        }
        
        return transactionMatchCount;
    }

    /// <summary>
    /// Accepts a parseable or empty value; anything else leaves the stored price unchanged.
    /// </summary>
    private void HandleIndividualHistoricalPriceChange(IndividualMissingHistoricalPrice individualHistoricalPrice, string value)
    {
        if (TryParseCurrency(value, out _) || string.IsNullOrEmpty(value))
        {
            individualHistoricalPrice.HistoricalPrice = value;
        }
    }

    /// <summary>
    /// Runs on every change of the transaction-warnings state, save progress included, so it
    /// proceeds only when the load value is Loaded and differs from the last one handled.
    /// </summary>
    private void HandleTransactionWarningsStateChange(object? value, EventArgs eventArgs)
    {
        if (TransactionWarningsState.Value.MissingPricesAssetsLoadingValue == _missingPricesAssetsLoadingValue
            || TransactionWarningsState.Value.MissingPricesAssetsLoadingValue is not LoadingValue.Loaded)
        {
            return;
        }

        // Remembered so a later change carrying the same value does not rebuild the form model.
        _missingPricesAssetsLoadingValue = TransactionWarningsState.Value.MissingPricesAssetsLoadingValue;

        var missingHistoricalPriceAssetTransactions = new Dictionary<string, List<IndividualMissingHistoricalPrice>>();
        var dateRangeBounds = new Dictionary<string, DateRangeBounds>();
        foreach (var (assetId, assetPrices) in TransactionWarningsState.Value.MissingPricesAssets)
        {
            // Each asset's transactions are kept in timestamp order, which is the order the
            // individual rows are listed in.
            var orderedAssetPrices = assetPrices.OrderBy(o => o.Timestamp);
            var individualAssetPrices = new List<IndividualMissingHistoricalPrice>();
            // Starting from the global bounds, maxDate is lowered to the earliest timestamp and
            // minDate raised to the latest.
            var maxDate = Constants.Dates.MaximumTransactionDate;
            var minDate = Constants.Dates.MinimumTransactionDate;
            
            foreach (var assetPrice in orderedAssetPrices)
            {
                maxDate = assetPrice.Timestamp < maxDate ? assetPrice.Timestamp : maxDate;
                minDate = assetPrice.Timestamp > minDate ? assetPrice.Timestamp : minDate;
                
                individualAssetPrices.Add(new IndividualMissingHistoricalPrice
                {
                    TransactionId = assetPrice.TransactionId,
                    Date = assetPrice.Timestamp
                });
            }

            missingHistoricalPriceAssetTransactions.Add(assetId, individualAssetPrices);
            // Bounds run from one day before the earliest transaction to one day after the latest:
            // timestamps of 5 and 20 March give a picker limited to 4–21 March.
            dateRangeBounds.Add(assetId, new DateRangeBounds(maxDate.AddDays(-1), minDate.AddDays(1)));
        }
        
        _form.InitializeAssetPrices(missingHistoricalPriceAssetTransactions, dateRangeBounds);
        // Picks the first key in dictionary enumeration order, or the empty string when no asset
        // has missing prices, since the default pair's Key is null; the call is not awaited and
        // runs synchronously up to its Task.Yield.
        HandleAssetSelectionChange(_form.IndividualAssetPrices.FirstOrDefault().Key ?? string.Empty);
    }

    /// <summary>
    /// Only enables: each disabled row that no longer overlaps any other row is enabled; nothing is
    /// disabled here and no prices are copied.
    /// </summary>
    private void UpdateOverlappingDateRangeDisabled()
    {
        foreach (var dateRangeAssetPrice in DateRangeTransactionPrices.Where(o => o.Disabled))
        {
            if (!GetOverlappingDateRanges(dateRangeAssetPrice.DateRange, dateRangeAssetPrice.Index).Any())
            {
                dateRangeAssetPrice.Disabled = false;
            }
        }
    }

    /// <summary>
    /// Stored so width-dependent layout, such as dropdown versus list for assets, follows the
    /// window.
    /// </summary>
    private void HandleWindowResize(WindowMeasurements windowMeasurements)
    {
        _windowMeasurements = windowMeasurements;
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Inclusive interval test against every row except the one with the given Index, so ranges
    /// whose millisecond bounds touch count as overlapping; when any compared bound is null the
    /// lifted comparison is false and no overlap is reported. The result is lazy and re-reads
    /// DateRangeTransactionPrices each time it is enumerated.
    /// </summary>
    private IEnumerable<DateRangeMissingHistoricalPrice> GetOverlappingDateRanges(DateRange dateRange, int index)
    {
        return DateRangeTransactionPrices
            .Where(o =>
            {
                if (o.Index == index)
                {
                    return false;
                }

                return o.DateRange.StartDateMs <= dateRange.EndDateMs && o.DateRange.EndDateMs >= dateRange.StartDateMs;
            });
    }

    /// <summary>
    /// NumberStyles.Any accepts currency symbols, group separators, parentheses, exponents and
    /// surrounding whitespace in the user's culture, so under a culture with comma decimals
    /// "1.234,50" parses as 1234.50; null or empty text fails.
    /// </summary>
    private bool TryParseCurrency(string value, out decimal parsedValue)
    {
        return decimal.TryParse(value, NumberStyles.Any, IndividualState.Value.CultureInfo, out parsedValue);
    }

    /// <summary>
    /// Prefers DisplayName, falls back to TickerSymbol, then appends the token id; a null asset
    /// yields null, while an asset with neither name and token 7 yields " #7" because concatenation
    /// treats null as empty.
    /// </summary>
    private static string? DisplayNameForAsset(Asset? asset)
    {
        var symbol = asset?.DisplayName ?? asset?.TickerSymbol;

        if (asset?.TokenId != null)
        {
            symbol += $" #{asset.TokenId}";
        }

        return symbol;
    }

    /// <summary>
    /// Returns a fragment of icon plus truncated name; width is a CSS class applied to the name
    /// span.
    /// </summary>
    private static RenderFragment RenderAsset(Asset? asset, string width)
    {
        return builder =>
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "flex items-center");
            builder.OpenComponent<AssetIcon>(28);
            builder.AddComponentParameter(29, "Asset", asset);
            builder.AddComponentParameter(30, "Placement", Placement.Right);
            builder.AddComponentParameter(31, "TooltipClass", "!-ml-1.5 !max-w-60");
            builder.AddComponentParameter(32, "WrapperClass", "h-6 w-6 rounded-full object-contain flex-shrink-0");
            builder.CloseComponent();
            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "class", $"truncate ml-2 {width}");
            builder.AddContent(36, DisplayNameForAsset(asset));
            builder.CloseElement();
            builder.CloseElement();
        };
    }

    private static string? GetSelectedAssetWrapperClass(bool selected)
    {
        return selected ? "bg-primary-100" : null;
    }

    /// <summary>
    /// A fully priced asset shows success colors even when selected; otherwise selection decides
    /// the colors.
    /// </summary>
    private static string? GetSelectedAssetCountClass(bool selected, bool knownEqualsTotalPriceCount)
    {
        return knownEqualsTotalPriceCount ? "bg-success-100 text-success-400" : selected ? "bg-primary-200 text-primary-500" : "bg-gray-100 text-gray-900";
    }

    /// <summary>
    /// Sequence numbers are literal constants tied to source positions so Blazor's diffing can
    /// match frames between renders; new frames should use numbers not already used in the same
    /// builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Empty span given to price inputs as right-side content until they hold a value.
        RenderFragment emptyContent = contentBuilder => contentBuilder.AddMarkupContent(0, "<span></span>");

        builder.AddMarkupContent(1,
            "<div class=\"mx-4 sm:mx-8 mt-3 flex flex-col\">" +
            "<div class=\"relative w-full max-w-7xl text-gray-950 text-xl font-semibold\"><span>Missing Historical Prices</span></div>" +
            "<div class=\"text-base text-gray-800 mt-3 mb-5\"><span>We detected missing historical prices for your assets.</span></div>" +
            "</div>" +
            "<hr class=\"w-full\">");

        // Passes the existing _editContext rather than a model, so the validator and
        // FormSubmitDisabled share one context; the ChildContent ignores its context argument.
        builder.OpenComponent<EditForm>(2);
        builder.AddComponentParameter(3, "EditContext", _editContext);
        builder.AddComponentParameter(4, "class", "mx-4 sm:mx-8 max-h-screen");
        builder.AddComponentParameter(5, "ChildContent",
            (RenderFragment<EditContext>)(_ => formBuilder => BuildFormContent(formBuilder, emptyContent)));
        builder.CloseComponent();

        // Footer with Cancel and Save lies outside the EditForm, so Save runs from its click
        // handler rather than a form submit.
        builder.OpenElement(218, "div");
        builder.AddAttribute(219, "class", "justify-end space-x-4 py-4 w-full border-t flex flex-row");
        builder.OpenElement(220, "div");
        builder.AddAttribute(221, "class", "flex justify-center center-items mx-8");

        builder.OpenComponent<Button>(222);
        builder.AddComponentParameter(223, "DisplayType", DisplayType.Negative);
        builder.AddComponentParameter(224, "Size", Size.Medium);
        builder.AddComponentParameter(225, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddComponentParameter(226, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(227, "Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(229);
        builder.AddComponentParameter(230, "DisplayType", DisplayType.Primary);
        // Re-evaluated on each render, so validation, loading or saving changes take effect on the
        // next render.
        builder.AddComponentParameter(231, "Disabled", FormSubmitDisabled);
        builder.AddComponentParameter(232, "Size", Size.Medium);
        builder.AddComponentParameter(233, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        builder.AddComponentParameter(234, "Class", "ml-4");
        builder.AddComponentParameter(235, "ChildContent", (RenderFragment)BuildSaveButtonContent);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder builder, RenderFragment emptyContent)
    {
        // Attaches FluentValidation to the cascading EditContext; its messages feed
        // FormSubmitDisabled.
        builder.OpenComponent<FluentValidationValidator>(6);
        builder.CloseComponent();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "flex flex-col sm:flex-row");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex flex-col text-gray-950 text-lg font-medium w-full sm:w-[240px] md:w-[270px] flex-shrink-0 border-gray-200 sm:border-r");
        builder.AddMarkupContent(12, "<h3 class=\"text-left mb-4 mt-5\">Assets</h3>");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "flex flex-col sm:min-h-44 w-full max-h-[26rem] sm:overflow-y-auto sm:overflow-x-hidden sm:pr-2 md:pr-6 space-y-2");

        // Asset panel shows three skeleton bars while loading, a dropdown below Sm, otherwise a
        // virtualized list.
        if (IsLoading)
        {
            AddSkeleton(builder, 15, "h-6 mb-3 sm:mb-0");
            AddSkeleton(builder, 19, "h-6 hidden sm:block");
            AddSkeleton(builder, 23, "h-6 hidden sm:block");
        }
        else if (_windowMeasurements is { WidthSize: < WindowSize.Sm })
        {
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "flex text-lg pt-1 pb-3 text-gray-950 justify-between items-center");
            builder.OpenComponent<Menu>(39);
            builder.AddComponentParameter(40, "Origin", Origin.BottomRight);
            builder.AddComponentParameter(41, "Width", "w-60");
            builder.AddComponentParameter(42, "Expander", (RenderFragment<bool>)(_ => BuildMenuExpander));
            builder.AddComponentParameter(55, "Items", (RenderFragment)BuildMenuItems);
            // This captured reference is what HandleAssetSelectionChange and BuildMenuExpander
            // read and toggle.
            builder.AddComponentReferenceCapture(63, menu => _menu = (Menu)menu);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            // Virtualize renders only the visible assets, estimating each row at ItemSize 55
            // pixels.
            builder.OpenComponent<Virtualize<string>>(64);
            builder.AddComponentParameter(65, "Items", _form.IndividualAssetPrices.Keys);
            builder.AddComponentParameter(66, "ItemSize", 55f);
            builder.AddComponentParameter(67, "ItemContent",
                (RenderFragment<string>)(assetId => itemBuilder => BuildAssetListItem(itemBuilder, assetId)));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(88, "<hr class=\"-mx-8 mt-1 sm:hidden\">");

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "flex flex-col sm:w-[400px] md:w-full md:min-w-[500px] w-full md:max-w-[500px] lg:max-w-[565px] mt-5");

        builder.OpenElement(91, "div");
        builder.AddAttribute(92, "class", "flex gap-x-2 text-gray-950 text-lg font-medium text-left sm:pl-8 justify-between items-center");
        var selectedAsset = AssetsState.Value.GetAsset(_form.SelectedAssetId);
        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "truncate");
        builder.AddContent(95, DisplayNameForAsset(selectedAsset));
        builder.AddMarkupContent(96, " Price Inputs");
        builder.CloseElement();

        builder.OpenElement(97, "div");
        builder.AddAttribute(98, "class", "ml-auto flex items-center shrink-0");
        builder.AddMarkupContent(99, "<span class=\"mr-1.5\">Date Range</span>");
        builder.OpenComponent<Tooltip>(100);
        builder.AddComponentParameter(101, "Placement", Placement.BottomRight);
        builder.AddComponentParameter(102, "WrapperClass", "mr-4");
        builder.AddComponentParameter(103, "Content", "Specify a price for a selected date range to apply the same price to all dates within that range. Switching modes will override existing prices.");
        builder.AddComponentParameter(104, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<Icon>(105);
            contentBuilder.AddComponentParameter(106, "Type", IconType.Info);
            contentBuilder.AddComponentParameter(107, "Size", Size.Medium);
            contentBuilder.AddComponentParameter(108, "Class", "text-gray-700");
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        // Switch changes go through HandlePriceInputModeChange, which seeds a row when date-range
        // mode is entered.
        builder.OpenComponent<Switch>(110);
        builder.AddComponentParameter(111, "Size", Size.Small);
        builder.AddComponentParameter(112, "Disabled", IsLoading);
        builder.AddComponentParameter(113, "Value", _form.DateRangePriceInputMode);
        builder.AddComponentParameter(114, "ValueChanged", EventCallback.Factory.Create<bool>(this, HandlePriceInputModeChange));
        builder.AddComponentParameter(115, "ValueExpression", (Expression<Func<bool>>)(() => _form.DateRangePriceInputMode));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(117, "div");
        builder.AddAttribute(118, "class", "text-base text-gray-800 text-left sm:pl-8 pt-2 pb-4");
        if (_form.DateRangePriceInputMode)
        {
            builder.AddMarkupContent(119, "<span>Please enter the prices for a specified date range to ensure accurate reporting.</span>");
        }
        else
        {
            builder.AddMarkupContent(120, "<span>Please enter the prices for each date to ensure accurate reporting.</span>");
        }
        builder.CloseElement();

        builder.AddMarkupContent(121, "<hr class=\"-mr-8\">");

        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "flex flex-col overflow-y-auto overflow-x-hidden -ml-8 sm:ml-0 -mr-4 md:-mr-8 max-h-[24.3rem]");

        if (IsLoading)
        {
            AddSkeleton(builder, 124, "h-6 mt-4 mb-1 !w-auto mx-8");
            AddSkeleton(builder, 128, "h-6 my-1 !w-auto mx-8");
            AddSkeleton(builder, 132, "h-6 my-1 !w-auto mx-8 mb-3 sm:mb-0");
        }
        else if (_form.DateRangePriceInputMode)
        {
            RenderFragment historicalPriceRightContent = contentBuilder =>
            {
                contentBuilder.OpenElement(135, "div");
                contentBuilder.AddAttribute(136, "class", "font-medium text-base mr-3");
                contentBuilder.AddContent(137, IndividualFiatCurrency);
                contentBuilder.CloseElement();
            };

            // One row per date range of the selected asset, in list order, each with a picker, a
            // price input and a remove icon.
            foreach (var dateRangeAssetPrice in DateRangeTransactionPrices)
            {
                builder.OpenElement(138, "div");
                builder.AddAttribute(139, "class",
                    $"flex py-3 px-8 {Attributes.FadeInAnimation[AnimationDuration.Millisecond150]} {(dateRangeAssetPrice.Disabled ? string.Empty : "items-center")}");
                // Keyed by position, so after a removal the rows below shift to lower keys.
                builder.SetKey(dateRangeAssetPrice.Index);

                builder.OpenComponent<DateTimeInput<DateRange>>(140);
                builder.AddComponentParameter(141, "Value", dateRangeAssetPrice.DateRange);
                builder.AddComponentParameter(142, "ValueExpression", (Expression<Func<DateRange>>)(() => dateRangeAssetPrice.DateRange));
                builder.AddComponentParameter(143, "ValueChanged",
                    EventCallback.Factory.Create<DateRange>(this, dateRange => HandleDateRangeValueChanged(dateRangeAssetPrice, dateRange)));
                builder.AddComponentParameter(144, "Title", "Select a date range");
                builder.AddComponentParameter(145, "DateTimeFormatInfo", IndividualState.Value.CultureInfo.DateTimeFormat);
                builder.AddComponentParameter(146, "AllowRangeSelection", true);
                builder.AddComponentParameter(147, "ShowDates", true);
                builder.AddComponentParameter(148, "Position", "fixed");
                builder.AddComponentParameter(149, "Width", "w-full");
                builder.AddComponentParameter(150, "MinDate", DateRangeBounds.MinDate);
                builder.AddComponentParameter(151, "MaxDate", DateRangeBounds.MaxDate);
                // With bounds built from data, MaxDate is one day after the latest transaction, so
                // the default lands on that transaction's day: latest 20 March gives MaxDate 21
                // March and default 20 March.
                builder.AddComponentParameter(152, "DefaultDate", DateRangeBounds.MaxDate.AddDays(-1));
                builder.AddComponentParameter(153, "EnableTimeInput", false);
                builder.CloseComponent();

                builder.OpenComponent<Input>(155);
                builder.AddComponentParameter(156, "Value", dateRangeAssetPrice.HistoricalPrice);
                builder.AddComponentParameter(157, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => HandleDateRangeHistoricalPriceChange(dateRangeAssetPrice, value)));
                builder.AddComponentParameter(158, "For", (Expression<Func<string>>)(() => dateRangeAssetPrice.HistoricalPrice));
                builder.AddComponentParameter(159, "ValueExpression", (Expression<Func<string>>)(() => dateRangeAssetPrice.HistoricalPrice));
                builder.AddComponentParameter(160, "OuterClass", "ml-3 w-64");
                // The price input is locked while the row is disabled for overlap, with the
                // overlap message shown under it.
                builder.AddComponentParameter(161, "Disabled", dateRangeAssetPrice.Disabled);
                builder.AddComponentParameter(162, "FieldInfoMessage", dateRangeAssetPrice.Disabled ? DateRangeOverlapMessage : null);
                // The currency name suffix appears only once a price is typed.
                builder.AddComponentParameter(163, "RenderRightContent",
                    (Func<RenderFragment>)(() => string.IsNullOrEmpty(dateRangeAssetPrice.HistoricalPrice) ? emptyContent : historicalPriceRightContent));
                builder.AddComponentParameter(164, "Placeholder", HistoricalPricePlaceholder);
                builder.CloseComponent();

                builder.OpenElement(166, "div");
                builder.AddAttribute(167, "class", "cursor-pointer text-gray-800 ml-2 hover:text-gray-950 transition-color");
                // Keeps the remove click from bubbling to enclosing elements.
                builder.AddEventStopPropagationAttribute(168, "onclick", true);
                builder.AddAttribute(169, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleRemoveDateRangeClick(dateRangeAssetPrice)));
                builder.OpenComponent<Icon>(170);
                builder.AddComponentParameter(171, "Type", IconType.Trash);
                builder.AddComponentParameter(172, "Size", Size.Medium);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();

                // Draws a separator between rows but not after the last; Count re-reads the list
                // on each iteration.
                if (dateRangeAssetPrice.Index != DateRangeTransactionPrices.Count - 1)
                {
                    builder.AddMarkupContent(173, "<hr class=\"-mx-8\">");
                }
            }
        }
        else
        {
            // Individual mode renders one virtualized row per transaction of the selected asset.
            builder.OpenComponent<Virtualize<IndividualMissingHistoricalPrice>>(174);
            builder.AddComponentParameter(175, "Items", IndividualTransactionPrices);
            builder.AddComponentParameter(176, "ItemContent",
                (RenderFragment<IndividualMissingHistoricalPrice>)(individualAssetPrice =>
                    itemBuilder => BuildIndividualPrice(itemBuilder, individualAssetPrice, emptyContent)));
            builder.CloseComponent();
        }

        builder.CloseElement();

        if (_form.DateRangePriceInputMode)
        {
            builder.OpenElement(207, "div");
            // Adds top margin only when no rows are shown above the button.
            builder.AddAttribute(208, "class", $"flex {(DateRangeTransactionPrices.Count > 0 ? string.Empty : "mt-2")}");
            builder.OpenComponent<Button>(209);
            builder.AddComponentParameter(210, "PrefixIcon", IconType.Add);
            builder.AddComponentParameter(211, "Size", Size.Small);
            builder.AddComponentParameter(212, "DisplayType", DisplayType.Tertiary);
            builder.AddComponentParameter(213, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleAddDateRangeClick));
            builder.AddComponentParameter(214, "Class", "ml-6 my-1 !ring-0");
            builder.AddComponentParameter(215, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddContent(216, "Add Date Range")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Uses three consecutive sequence numbers starting at sequence, which is why callers start
    /// their calls four apart (15, 19, 23).
    /// </summary>
    private static void AddSkeleton(RenderTreeBuilder builder, int sequence, string height)
    {
        builder.OpenComponent<Skeleton>(sequence);
        builder.AddComponentParameter(sequence + 1, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(sequence + 2, "Height", height);
        builder.CloseComponent();
    }

    /// <summary>
    /// Clicking toggles the menu, and the arrow reflects Expanded as of this render; both rely on
    /// _menu being captured.
    /// </summary>
    private void BuildMenuExpander(RenderTreeBuilder builder)
    {
        var selectedAsset = AssetsState.Value.GetAsset(_form.SelectedAssetId);

        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "flex items-center cursor-pointer font-semibold");
        builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu!.ToggleExpand));
        builder.AddContent(46, RenderAsset(selectedAsset, "max-w-56"));
        if (_menu.Expanded)
        {
            builder.OpenComponent<Icon>(47);
            builder.AddComponentParameter(48, "Type", IconType.ArrowUp);
            builder.AddComponentParameter(49, "Size", Size.Large);
            builder.AddComponentParameter(50, "Class", "ml-2.5 text-gray-700");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Icon>(51);
            builder.AddComponentParameter(52, "Type", IconType.ArrowDown);
            builder.AddComponentParameter(53, "Size", Size.Large);
            builder.AddComponentParameter(54, "Class", "ml-2.5 text-gray-700");
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Scrollable list of every asset with missing prices, keyed by asset id; a pick goes through
    /// HandleAssetSelectionChange, which also collapses the menu.
    /// </summary>
    private void BuildMenuItems(RenderTreeBuilder builder)
    {
        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "max-h-48 overflow-y-auto");
        foreach (var assetId in _form.IndividualAssetPrices.Keys)
        {
            var asset = AssetsState.Value.GetAsset(assetId);
            builder.OpenComponent<MenuItem>(58);
            builder.AddComponentParameter(59, "Class", "font-medium py-0.5");
            builder.AddComponentParameter(60, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleAssetSelectionChange(assetId)));
            builder.AddComponentParameter(61, "ChildContent",
                (RenderFragment)(contentBuilder => contentBuilder.AddContent(62, RenderAsset(asset, "w-40"))));
            builder.SetKey(assetId);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Shows entered over total prices for the asset, such as "3 / 5", counting only parseable
    /// entries; an asset absent from the form shows 0 / 0, which matches and gets the complete
    /// styling.
    /// </summary>
    private void BuildAssetListItem(RenderTreeBuilder builder, string assetId)
    {
        var asset = AssetsState.Value.GetAsset(assetId);
        var selected = assetId == _form.SelectedAssetId;

        var missingHistoricalPrice = 0;
        var totalMissingHistoricalPrice = 0;
        if (_form.IndividualAssetPrices.TryGetValue(assetId, out var individualPrices))
        {
            missingHistoricalPrice = individualPrices.Count(o => TryParseCurrency(o.HistoricalPrice, out _));
            totalMissingHistoricalPrice = individualPrices.Count;
        }

        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", $"flex items-center cursor-pointer p-2 {GetSelectedAssetWrapperClass(selected)}");
        builder.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleAssetSelectionChange(assetId)));
        builder.SetKey(assetId);

        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "flex items-center");
        builder.OpenComponent<AssetIcon>(73);
        builder.AddComponentParameter(74, "Asset", asset);
        builder.AddComponentParameter(75, "Placement", Placement.Right);
        builder.AddComponentParameter(76, "TooltipClass", "!-ml-1.5 !max-w-60");
        builder.AddComponentParameter(77, "WrapperClass", "h-6 w-6 rounded-full object-contain flex-shrink-0");
        builder.CloseComponent();
        builder.OpenElement(79, "span");
        builder.AddAttribute(80, "class", "truncate ml-2 w-28 text-lg font-medium");
        builder.AddContent(81, DisplayNameForAsset(asset));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class",
            $"ml-auto px-2 py-1 flex-shrink-0 rounded text-base font-medium text-gray-900 {GetSelectedAssetCountClass(selected, missingHistoricalPrice.Equals(totalMissingHistoricalPrice))}");
        builder.AddContent(85, missingHistoricalPrice);
        builder.AddContent(86, " / ");
        builder.AddContent(87, totalMissingHistoricalPrice);
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildIndividualPrice(RenderTreeBuilder builder, IndividualMissingHistoricalPrice individualAssetPrice, RenderFragment emptyContent)
    {
        builder.OpenElement(177, "div");
        builder.AddAttribute(178, "class", "flex items-center py-3 pl-8 pr-4");
        // Keyed by TransactionId so rows reused by Virtualize stay attached to the right
        // transaction.
        builder.SetKey(individualAssetPrice.TransactionId);

        // Read-only display of the transaction's Timestamp text.
        builder.OpenComponent<Input>(179);
        builder.AddComponentParameter(180, "Value", individualAssetPrice.Timestamp);
        builder.AddComponentParameter(181, "For", (Expression<Func<string>>)(() => individualAssetPrice.Timestamp));
        builder.AddComponentParameter(182, "ValueExpression", (Expression<Func<string>>)(() => individualAssetPrice.Timestamp));
        builder.AddComponentParameter(183, "OuterClass", "w-full");
        builder.AddComponentParameter(184, "Icon", IconType.Date);
        builder.AddComponentParameter(185, "Disabled", true);
        builder.CloseComponent();

        RenderFragment historicalPriceRightContent = contentBuilder =>
        {
            contentBuilder.OpenElement(186, "div");
            contentBuilder.AddAttribute(187, "class", "flex items-center");
            contentBuilder.OpenElement(188, "div");
            contentBuilder.AddAttribute(189, "class", "font-medium text-base mr-1.5");
            contentBuilder.AddContent(190, IndividualFiatCurrency);
            contentBuilder.CloseElement();
            contentBuilder.OpenElement(192, "div");
            contentBuilder.AddAttribute(193, "class", "flex items-center mr-2 cursor-pointer text-gray-800 hover:text-gray-950 transition-color duration-200");
            // Clears the price directly, without HandleIndividualHistoricalPriceChange; an empty
            // value is one that handler would accept anyway.
            contentBuilder.AddAttribute(194, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => individualAssetPrice.HistoricalPrice = string.Empty));
            contentBuilder.OpenComponent<Icon>(195);
            contentBuilder.AddComponentParameter(196, "Type", IconType.Trash);
            contentBuilder.AddComponentParameter(197, "Size", Size.Small);
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
        };

        builder.OpenComponent<Input>(198);
        builder.AddComponentParameter(199, "Value", individualAssetPrice.HistoricalPrice);
        builder.AddComponentParameter(200, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => HandleIndividualHistoricalPriceChange(individualAssetPrice, value)));
        builder.AddComponentParameter(201, "For", (Expression<Func<string>>)(() => individualAssetPrice.HistoricalPrice));
        builder.AddComponentParameter(202, "ValueExpression", (Expression<Func<string>>)(() => individualAssetPrice.HistoricalPrice));
        builder.AddComponentParameter(203, "OuterClass", "ml-3 w-64");
        builder.AddComponentParameter(204, "RenderRightContent",
            (Func<RenderFragment>)(() => string.IsNullOrEmpty(individualAssetPrice.HistoricalPrice) ? emptyContent : historicalPriceRightContent));
        builder.AddComponentParameter(205, "Placeholder", HistoricalPricePlaceholder);
        builder.CloseComponent();

        builder.CloseElement();

        // Each virtualized item includes its own trailing separator.
        builder.AddMarkupContent(206, "<hr class=\"-mx-8\">");
    }

    /// <summary>
    /// Label carries the count of prices to save; while saving it reads "Saving All Prices" with a
    /// spinner and returns before the idle label.
    /// </summary>
    private void BuildSaveButtonContent(RenderTreeBuilder builder)
    {
        if (IsSaving)
        {
            builder.OpenElement(236, "div");
            builder.AddMarkupContent(237, "Saving All Prices (");
            builder.AddContent(238, SaveAllPricesCount);
            builder.AddMarkupContent(239, ")");
            builder.OpenComponent<Icon>(240);
            builder.AddComponentParameter(241, "Type", IconType.Loading);
            builder.AddComponentParameter(242, "Size", Size.Small);
            builder.AddComponentParameter(243, "Spin", true);
            builder.AddComponentParameter(244, "Fill", Fill.Outline);
            builder.AddComponentParameter(245, "Class", "text-gray-700 ml-2");
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        builder.OpenElement(246, "div");
        builder.AddMarkupContent(247, "Save All Prices (");
        builder.AddContent(248, SaveAllPricesCount);
        builder.AddMarkupContent(249, ")");
        builder.CloseElement();
    }
}
