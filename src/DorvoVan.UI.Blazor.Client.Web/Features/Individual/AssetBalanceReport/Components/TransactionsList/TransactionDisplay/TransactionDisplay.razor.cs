/*
 * Renders one row of the asset balance report by building the render tree by hand, judging every
 * value against the asset currently selected in the injected report state. The outer 11-column
 * grid splits into a left section of 5 columns (inflow/outflow badge, time, classification,
 * platform) and a right section of 6 columns (sent assets, arrow, received assets, running balance
 * and, when all accounts are selected, a pool balance). Transaction data, summaries, asset id
 * lists and DisabledClass are inherited from TransactionBase. Balances are re-read from the report
 * state on every render, so the row follows state changes without caching anything.
 */
using System.Collections.Immutable;
using System.Globalization;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DisplayType = DorvoVan.UI.Common.Enums.DisplayType;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.TransactionsList.TransactionDisplay;

// Inside the namespace, so it wins over the Transaction components of the enclosing namespaces.
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;

public class TransactionDisplay : TransactionBase
{
  /// <summary>
  /// SelectedAssetId, AllAccountsSelected, the balance entries and their loading value are all read
  /// from this state's Value at each access.
  /// </summary>
  [Inject] public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }

  private string SelectedAssetId => AssetBalanceReportState.Value.SelectedAssetId;
  private const string RightSectionWrapperClass = "grid grid-cols-11 col-span-6 items-center";
  private const string RowContentSourceColumnClass = "mr-2.5 md:ml-6 lg:ml-0 hidden md:flex col-span-3 items-center justify-left";
  private const string RowContentDestinationColumnClass = "mr-2.5 col-span-7 md:col-span-3 flex items-center";
  private const string MarginColumnClass = "mr-2.5";
  private const string TruncateClass = "truncate";
  private const string TruncateColumnClass = $"mr-2.5 {TruncateClass}";
  /// <summary>
  /// Left section widths add up to its 11 columns at each breakpoint: small 5+6, md 3+4+4
  /// (timestamp hidden), lg 2+3+3+3.
  /// </summary>
  private const string InflowColumnClass = $"{TruncateColumnClass} flex items-center col-span-5 md:col-span-3 lg:col-span-2";
  private const string TimestampColumnClass = "mr-2.5 items-center font-normal hidden lg:flex col-span-3";
  private const string TypeColumnClass = $"{MarginColumnClass} flex items-center col-span-6 md:col-span-4 lg:col-span-3";
  private const string SourceColumnClass = $"{MarginColumnClass} flex items-center hidden md:flex col-span-4 lg:col-span-3";

  /// <summary>
  /// A null id list counts as false through the == true comparison. If the selected asset is in
  /// both lists, only the Inflow badge renders, because the render code checks IsInflow first.
  /// </summary>
  private bool IsInflow => Transaction.InflowAssetIds?.Contains(SelectedAssetId) == true;
  private bool IsOutflow => Transaction.OutflowAssetIds?.Contains(SelectedAssetId) == true;

  private Asset? SelectedAsset => AssetsState.Value.GetAsset(SelectedAssetId);

  /// <summary>
  /// NFTs are shown as whole numbers; other assets use the fractional format.
  /// </summary>
  private string BalanceDisplayFormat => SelectedAsset?.IsNft == true ? "N0" : "N2######";
  /// <summary>
  /// Standard .NET custom format: grouped digits with two to eight decimals, e.g. 1234.5 gives
  /// "1,234.50"; for NFTs 3 gives "3".
  /// </summary>
  private string DoubleBalanceDisplayFormat => SelectedAsset?.IsNft == true ? "#,0" : "#,0.00######";

  private string? CostBasisBalance
  {
    get
    {
      // Keeps only pool balances of the selected asset; stays null when the transaction carries no
      // pool balances.
      var poolBalances = Transaction.AssetPoolBalances
        ?.Where(o => o.AssetId == SelectedAssetId)
        .ToArray();

      // The list pattern requires at least one matching entry. With no match, or when a single
      // account is selected, the column text is "-". The summed EndingBalance is rounded to 8
      // decimals with MidpointRounding.ToZero, and a null sum leaves the span empty.
      return AssetBalanceReportState.Value.AllAccountsSelected && poolBalances is not [] and not null
        ? poolBalances
          .Sum(o => o.EndingBalance)
          ?.Round(8, MidpointRounding.ToZero)
          .ToStringCustom(BalanceDisplayFormat, IndividualState.Value.CultureInfo)
        : "-";
    }
  }

  /// <summary>
  /// A null result means the report has no entry for this transaction id yet; the render code uses
  /// that to choose between a skeleton and "-".
  /// </summary>
  private double? CalculatedBalance =>
    AssetBalanceReportState.Value.BalanceReportEntriesByTransactionId.TryGetValue(Transaction.Id, out var entry)
      ? entry.CalculatedBalance
      : null;
  /// <summary>
  /// The value is rounded to 8 decimals before formatting in the user's culture.
  /// </summary>
  private string CalculatedBalanceString => CalculatedBalance.HasValue
    ? CalculatedBalance.Value.RoundValue(8)
      .ToString(DoubleBalanceDisplayFormat, IndividualState.Value.CultureInfo)
    : "-";

  private string RowContentWrapperClass => $"grid grid-cols-11 text-gray-950 {RowContentModeClass}";
  private string LeftSectionWrapperClass => $"grid grid-cols-11 col-span-5 {DisabledClass}";
  private string RowContentIconClass => $"hidden md:flex col-span-1 {DisabledClass}";
  private string RowContentSourceSummaryClass => $"{DisabledClass} truncate hidden lg:flex";
  private string RowContentDestinationSummaryClass => $"{DisabledClass} truncate";
  private string BalanceColumnClass => $"{TruncateColumnClass} {DisabledClass} {BalanceColumnSpanClass}";
  /// <summary>
  /// The right section's 11 columns sum to 3+1+3+4 when only the balance column is shown, and
  /// 3+1+3+2+2 when the pool balance column is added. On small screens the source and icon columns
  /// are hidden, leaving 7+4.
  /// </summary>
  private string BalanceColumnSpanClass => AssetBalanceReportState.Value.AllAccountsSelected 
    ? "col-span-2" 
    : "col-span-4 flex justify-end";
  private string CostBasisBalanceColumnClass => $"ml-4 {DisabledClass} col-span-2";

  /// <summary>
  /// Each sequence number is tied to a fixed position in this method. Blazor diffs renders by these
  /// numbers, so they must stay constant and increasing in source order.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "class", RowContentWrapperClass);

    // Left section: flow badge, time, type and platform
    builder.OpenElement(2, "div");
    builder.AddAttribute(3, "class", LeftSectionWrapperClass);

    builder.OpenElement(4, "div");
    builder.AddAttribute(5, "class", InflowColumnClass);
    // With neither flag set, the column renders empty but keeps its grid width.
    if (IsInflow)
    {
      builder.OpenComponent<Badge>(6);
      builder.AddComponentParameter(7, "Size", (Size?)Size.Medium);
      builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Success);
      builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Inflow")));
      builder.CloseComponent();
    }
    else if (IsOutflow)
    {
      builder.OpenComponent<Badge>(11);
      builder.AddComponentParameter(12, "Size", (Size?)Size.Medium);
      builder.AddComponentParameter(13, "DisplayType", (DisplayType?)DisplayType.Danger);
      builder.AddComponentParameter(14, "ChildContent", (RenderFragment)(content => content.AddContent(15, "Outflow")));
      builder.CloseComponent();
    }
    builder.CloseElement();

    builder.OpenElement(17, "div");
    builder.AddAttribute(18, "class", TimestampColumnClass);
    if (Transaction.Timestamp.HasValue)
    {
      var timestamp = Transaction.Timestamp.Value;
      // List mode shows the full date in a fixed en-US format whatever the user's culture; other
      // modes show only the short time ("t") in the user's culture.
      if (Props.DisplayMode == VirtualScrollDisplayMode.List)
      {
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "mr-2 font-medium mr-2.5 truncate");
        builder.AddContent(21, timestamp.ToString("MMM dd, yyyy hh:mm tt", new CultureInfo("en-US")));
        builder.CloseElement();
      }
      else
      {
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", $"{TimeClass} mr-2.5 truncate");
        builder.AddContent(24, timestamp.ToString("t", IndividualState.Value.CultureInfo));
        builder.CloseElement();
      }
    }
    // This tooltip sits in the timestamp column, which is only shown from the lg breakpoint up.
    if (Transaction.Edited || Transaction.IsManual)
    {
      builder.OpenComponent<TransactionEditedTooltip>(25);
      builder.CloseComponent();
    }
    builder.CloseElement();

    builder.OpenElement(27, "div");
    builder.AddAttribute(28, "class", TypeColumnClass);
    builder.OpenComponent<ClassificationDisplay>(29);
    builder.CloseComponent();
    // This second tooltip is rendered without a condition inside an md:hidden wrapper, so its
    // visibility rests on the component and the wrapper class.
    builder.OpenComponent<TransactionEditedTooltip>(31);
    builder.AddComponentParameter(32, "IconClass", "ml-2");
    builder.AddComponentParameter(33, "WrapperClass", "flex items-center md:hidden");
    builder.CloseComponent();
    builder.CloseElement();

    builder.OpenComponent<TransactionPlatformDisplay>(35);
    builder.AddComponentParameter(36, "WrapperClass", SourceColumnClass);
    builder.CloseComponent();

    builder.CloseElement();

    // Right section: sent and received assets, balances
    builder.OpenElement(38, "div");
    builder.AddAttribute(39, "class", RightSectionWrapperClass);

    builder.OpenElement(40, "div");
    builder.AddAttribute(41, "class", RowContentSourceColumnClass);
    // The sent side and the arrow show only when both credit and debit exist, while the received
    // side below always renders.
    if (CreditAndDebitExist)
    {
      builder.OpenComponent<TransactionRecordsIconGroup>(42);
      builder.AddComponentParameter(43, "AssetIds", DebitAssetIds);
      builder.AddComponentParameter(44, "TransactionDisplayMode", Props.DisplayMode);
      builder.AddComponentParameter(45, "Class", DisabledClass);
      builder.CloseComponent();

      builder.OpenElement(47, "span");
      builder.AddAttribute(48, "class", RowContentSourceSummaryClass);
      builder.AddContent(49, SentSummaryText);
      builder.CloseElement();

      // NFT tooltips are added only when the matching id list is non-empty.
      if (DebitNftIds.Any())
      {
        builder.OpenComponent<TransactionNftTooltip>(50);
        builder.AddComponentParameter(51, "AssetIds", DebitNftIds);
        builder.CloseComponent();
      }
    }
    builder.CloseElement();

    builder.OpenElement(53, "div");
    builder.AddAttribute(54, "class", RowContentIconClass);
    if (CreditAndDebitExist)
    {
      builder.OpenComponent<Icon>(55);
      builder.AddComponentParameter(56, "Type", IconType.ArrowRight);
      builder.AddComponentParameter(57, "Size", (Size?)Size.Large);
      builder.AddComponentParameter(58, "Class", "text-gray-500");
      builder.CloseComponent();
    }
    builder.CloseElement();

    builder.OpenElement(60, "div");
    builder.AddAttribute(61, "class", RowContentDestinationColumnClass);
    builder.OpenComponent<TransactionRecordsIconGroup>(62);
    builder.AddComponentParameter(63, "AssetIds", AssetIds);
    builder.AddComponentParameter(64, "TransactionDisplayMode", Props.DisplayMode);
    builder.AddComponentParameter(65, "Class", DisabledClass);
    builder.CloseComponent();

    builder.OpenElement(67, "span");
    builder.AddAttribute(68, "class", RowContentDestinationSummaryClass);
    builder.AddContent(69, SummaryText);
    builder.CloseElement();

    if (NftIds.Any())
    {
      builder.OpenComponent<TransactionNftTooltip>(70);
      builder.AddComponentParameter(71, "AssetIds", NftIds);
      builder.CloseComponent();
    }
    builder.CloseElement();

    builder.OpenElement(73, "div");
    builder.AddAttribute(74, "class", BalanceColumnClass);
    // The skeleton shows only while entries are loading and this row has no value yet. Once
    // loading ends, a missing entry renders as "-".
    if (!CalculatedBalance.HasValue && AssetBalanceReportState.Value.BalanceEntriesLoadingValue == LoadingValue.Loading)
    {
      builder.OpenComponent<Skeleton>(75);
      builder.AddComponentParameter(76, "SkeletonType", SkeletonType.Rectangle);
      builder.AddComponentParameter(77, "Width", "w-10");
      builder.AddComponentParameter(78, "Height", "h-4");
      builder.CloseComponent();
    }
    else
    {
      builder.AddContent(79, CalculatedBalanceString);
    }
    builder.CloseElement();

    // Matches BalanceColumnSpanClass: this extra column exists only when all accounts are
    // selected, which is also the only case where CostBasisBalance can be other than "-".
    if (AssetBalanceReportState.Value.AllAccountsSelected)
    {
      builder.OpenElement(80, "div");
      builder.AddAttribute(81, "class", CostBasisBalanceColumnClass);
      builder.OpenElement(82, "span");
      builder.AddAttribute(83, "class", TruncateClass);
      builder.AddContent(84, CostBasisBalance);
      builder.CloseElement();
      builder.CloseElement();
    }

    builder.CloseElement();

    builder.CloseElement();
  }
}
