/*
 * Shows a checklist of record-count rules for the classification chosen in an add-transaction
 * form. Each rule appears as a green row with a check icon or a red row with a cross. The
 * classification is found by matching Form.Classification against Classifications.All. The
 * expected shape for it comes from the injected provider, and the counts of sent, received, fee,
 * fiat and margin-gain records are tested against that shape. Sent, fee and received rows always
 * appear; trade, fiat buy/sell, manual position and margin gain rows are added only for the
 * classifications they apply to. Every value is a computed property, so each render recomputes
 * from the current form.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Extensions;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Services;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Fluxor;
using Blazored.FluentValidation;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Forms.Mapping;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Dynamic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public class TransactionTypeValidationSummary : DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    [Inject]
    public required IClassificationProvider ClassificationProvider { get; set; }

    [Parameter]
    public required AddTransactionForm Form { get; set; }

    [Parameter]
    public string Class { get; set; }

    /// <summary>
    /// Matches the form's stored value against the full list; the first entry with that Value wins.
    /// </summary>
    private DorvoVan.TransactionModel.Classification Classification
        => DorvoVan.TransactionModel.Classifications.All.FirstOrDefault(x => x.Value == Form.Classification);

    private bool Leverage => Classification == DorvoVan.TransactionModel.Classifications.LeveragedBuy
                             || Classification == DorvoVan.TransactionModel.Classifications.LeveragedSell;

    /// <summary>
    /// Counts non-fee records whose Asset is one of the fiat asset IDs, so fiat used only as a fee
    /// is not counted.
    /// </summary>
    private int FiatAssetsCount
        => Form.NonFeeRecords.Count(o => DorvoVan.UI.State.Features.Global.Assets.Models.Asset.Fiat.AssetIds.Contains(o.Asset));

    /// <summary>
    /// Counts across all records, fees included, that carry the MarginGain tag.
    /// </summary>
    private int MarginGainsCount => Form.AllRecords.Count(o => o.HasTag(DorvoVan.UI.Common.Enums.Tag.MarginGain));

    /// <summary>
    /// Asks the provider afresh on each access, so one render makes a separate call for every row
    /// built.
    /// </summary>
    private ClassificationShape ExpectedShape => ClassificationProvider.GetExpectedClassificationShapeForId(Classification.Value);

    /// <summary>
    /// A null Class adds nothing, since string concatenation treats null as empty.
    /// </summary>
    private string StyleClasses
        => "grid grid-cols-3 md:grid-cols-2 gap-y-1 " + Class;

    /// <summary>
    /// Example: false gives "flex flex-row text-base items-center text-danger-300".
    /// </summary>
    private static string MessageTextClasses(bool isValid)
        => "flex flex-row text-base items-center " + TextColor(isValid);

    private static string TextColor(bool isValid)
        => isValid
            ? "text-success-300"
            : "text-danger-300";

    /// <summary>
    /// Row order is sent, fee, received, then the conditional rows in the order listed. Each
    /// conditional row's tuple is evaluated before AppendIf is called, whether or not its condition
    /// holds.
    /// </summary>
    private IImmutableList<(bool valid, string message)> RecordCountValidations =>
        new List<(bool valid, string message)>
            {
                SentValidation,
                FeeValidation,
                ReceivedValidation
            }
            .AppendIf(DorvoVan.UI.State.Features.Individual.Classify.Services.ClassificationProvider.TradeClassificationTypes.Contains(Classification), TradeValidation)
            .AppendIf(DorvoVan.UI.State.Features.Individual.Classify.Services.ClassificationProvider.FiatBuySellClassificationTypes.Contains(Classification), FiatBuySellValidation)
            .AppendIf(Classification == DorvoVan.TransactionModel.Classifications.ManualPosition, ManualPositionValidation)
            .AppendIf(Classification == DorvoVan.TransactionModel.Classifications.MarginGain
                      || Classification == DorvoVan.TransactionModel.Classifications.LeveragedSell
                      || Classification == DorvoVan.TransactionModel.Classifications.LeveragedBuy,
                MarginGainValidation)
            .ToImmutableList();

    /// <summary>
    /// Applies to MarginGain, LeveragedBuy and LeveragedSell, the three classifications that append
    /// this row.
    /// </summary>
    private (bool valid, string message) MarginGainValidation => (ExpectedShape.ValidMarginGain(MarginGainsCount),
        MessageForBounds(ExpectedShape.MinMarginGains, ExpectedShape.MaxMarginGains, "margin gain or loss"));

    /// <summary>
    /// Passes MaxFiatAssets as both bounds, so the message names a single count, e.g. "2 " followed
    /// by the subject.
    /// </summary>
    private (bool valid, string message) FiatBuySellValidation => (ExpectedShape.ValidFiatBuySell(FiatAssetsCount),
        MessageForBounds(ExpectedShape.MaxFiatAssets, ExpectedShape.MaxFiatAssets, "fiat asset"));

    private (bool valid, string message) TradeValidation => (ExpectedShape.ValidTrade(FiatAssetsCount),
        MessageForBounds(ExpectedShape.MaxFiatAssets, ExpectedShape.MaxFiatAssets, "fiat asset"));

    /// <summary>
    /// The sent count is Form.Sent.Count, tested against the shape's debit bounds.
    /// </summary>
    private (bool valid, string message) SentValidation => (ExpectedShape.ValidDebits(Form.Sent.Count),
        MessageForBounds(ExpectedShape.MinDebits, ExpectedShape.MaxDebits, "sent asset"));

    /// <summary>
    /// The received count is Form.Received.Count, tested against the shape's credit bounds.
    /// </summary>
    private (bool valid, string message) ReceivedValidation => (ExpectedShape.ValidCredits(Form.Received.Count),
        MessageForBounds(ExpectedShape.MinCredits, ExpectedShape.MaxCredits, "received asset"));

    private (bool valid, string message) FeeValidation => (ExpectedShape.ValidFees(Form.Fees.Count),
        MessageForBounds(ExpectedShape.MinFees, ExpectedShape.MaxFees, "fee"));

    private (bool valid, string message) ManualPositionValidation => (ExpectedShape.ValidManualPosition(FiatAssetsCount),
        MessageForBounds(ExpectedShape.MaxFiatAssets, ExpectedShape.MaxFiatAssets, "fiat asset"));

    /// <summary>
    /// Builds text from the bounds, with int.MaxValue meaning no upper limit. Example: 1 and 3 give
    /// "1 to 3 " plus the singular subject because min is 1. 0 and int.MaxValue give "0 or more "
    /// plus the subject pluralized. 2 and 2 give "2 " plus the subject pluralized.
    /// </summary>
    private static string MessageForBounds(int min, int max, string subject)
    {
        // Example: 1 to 4 received assets

        var message = min
                      + (max != min
                          ? max < int.MaxValue
                              ? $" to {max} "
                              : " or more "
                          : " ");

        message += subject.PluralizeIf(min != 1);

        return message;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", StyleClasses);

        // One row per rule; the rows are not keyed, so Blazor matches them by position when the
        // set of rows changes.
        foreach (var validation in RecordCountValidations)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", MessageTextClasses(validation.valid));

            builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(4);
            builder.AddComponentParameter(5, "Size", (Size?)Size.Small);
            // A check icon marks a passing rule and a cross marks a failing one, matching the
            // green or red text colour.
            builder.AddComponentParameter(6, "Type", validation.valid ? IconType.CheckCircle : IconType.XMark);
            builder.AddComponentParameter(7, "Class", "mr-1.5");
            builder.CloseComponent();

            builder.OpenElement(8, "div");
            builder.AddContent(9, validation.message);
            builder.CloseElement();

            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
