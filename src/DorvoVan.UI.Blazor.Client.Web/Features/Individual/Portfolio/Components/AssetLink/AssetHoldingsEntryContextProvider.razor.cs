/*
 * Builds one immutable context record for a single asset from three stores: asset details,
 * portfolio price and sparkline data, and transaction warnings. It passes that record to
 * ChildContent. Each store change produces a new record through with-expressions, and a re-render
 * is requested only when the new record differs by value from the old one.
 */
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetLink;

public class AssetHoldingsEntryContextProvider : ComponentBase, IDisposable
{
  [Inject]
  public required IState<AssetsState> AssetsState { get; set; }

  [Inject]
  public required IState<PortfolioState> PortfolioState { get; set; }

  [Inject]
  public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

  [Parameter]
  public required string AssetId { get; set; }

  [Parameter]
  public required RenderFragment<AssetHoldingsEntryContext> ChildContent { get; set; }

  /// <summary>
  /// Replaced, never mutated; the handlers read it through with-expressions, so it must exist
  /// before any handler runs.
  /// </summary>
  private AssetHoldingsEntryContext _context;
  private IDisposable _warningsStateSubscription;


  protected override void OnInitialized()
  {
    // Starts from a default sparkline for the asset so children have one even before the portfolio
    // state holds data for it.
    _context = new AssetHoldingsEntryContext
    {
      Sparkline = new AssetSparkline(AssetId)
    };

    base.OnInitialized();

    AssetsState.StateChanged += UpdateAssetsStateContext;
    PortfolioState.StateChanged += UpdatePortfolioStateContext;
    _warningsStateSubscription = TransactionWarningsState.Subscribe(UpdateWarningsStateContext);

    // Pulls the current values immediately instead of waiting for the first change event; the null
    // sender is unused by the handlers.
    UpdateAssetsStateContext(null, EventArgs.Empty);
    UpdatePortfolioStateContext(null, EventArgs.Empty);
    UpdateWarningsStateContext();
  }

  private void UpdateWarningsStateContext()
  {
    var oldContext = _context;

    _context = _context with
    {
      HasMissingBasis = TransactionWarningsState.Value.AssetIdsWithMissingBasis.Contains(AssetId)
    };

    InvokeStateHasChanged(oldContext, _context);
  }

  private void UpdatePortfolioStateContext(object sender, EventArgs e)
  {
    var oldContext = _context;

    // Each lookup copies a value only when the asset's key is present, so a missing key leaves the
    // previous value in place rather than clearing it.
    if (PortfolioState.Value.AssetPrices24HoursChange.TryGetValue(AssetId, out var daily))
    {
      _context = _context with
      {
        DailyChange = daily
      };
    }

    if (PortfolioState.Value.AssetPrices24HoursChangeLoadingValue.TryGetValue(AssetId, out var dailyLoadingValue))
    {
      _context = _context with
      {
        DailyChangeLoadingValue = dailyLoadingValue
      };
    }

    if (PortfolioState.Value.SparklineByAssetId.TryGetValue(AssetId, out var sparkline))
    {
      _context = _context with
      {
        Sparkline = sparkline
      };
    }

    // Unlike the lookups above, this flag is overwritten on every portfolio change.
    _context = _context with
    {
      AllAccountsSelected = PortfolioState.Value.AssetHoldings.AllAccountsSelected
    };

    InvokeStateHasChanged(oldContext, _context);
  }

  private void UpdateAssetsStateContext(object sender, EventArgs e)
  {
    var oldContext = _context;
    if (AssetsState.Value.Assets.TryGetValue(AssetId, out var asset))
    {
      _context = _context with { Asset = asset };
    }
    InvokeStateHasChanged(oldContext, _context);
  }

  /// <summary>
  /// Record equality compares member values, so a store change that leaves this asset's data the
  /// same skips the render.
  /// </summary>
  private void InvokeStateHasChanged(AssetHoldingsEntryContext c1, AssetHoldingsEntryContext c2)
  {
    if (c1.Equals(c2))
    {
      return;
    }

    StateHasChanged();
  }

  /// <summary>
  /// Detaches from the long-lived injected stores so they stop calling into this component once it
  /// is gone; the null check covers disposal before OnInitialized has subscribed.
  /// </summary>
  public void Dispose()
  {
    AssetsState.StateChanged -= UpdateAssetsStateContext;
    PortfolioState.StateChanged -= UpdatePortfolioStateContext;
    _warningsStateSubscription?.Dispose();

    GC.SuppressFinalize(this);
  }

  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    // Renders only the caller's fragment, invoked with the latest context snapshot.
    __builder.AddContent(0, ChildContent.Invoke(_context));
  }
}
