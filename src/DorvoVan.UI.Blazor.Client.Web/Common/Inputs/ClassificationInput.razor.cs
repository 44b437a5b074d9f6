/*
 * Renders a searchable-or-plain dropdown for choosing a transaction classification and binds its
 * selected value to an int? parameter. GetClassifications picks the option list from
 * ClassificationType: fixed withdrawal, deposit or spot-trade lists, or else every known
 * classification minus an exclusion list. ClassificationOptions turns that list into
 * position-keyed options whose values are numeric strings, and the _selectedClassification
 * property converts between those strings and the int parameter. When the current value is in the
 * tooltip list, BuildRenderTree passes a ClassificationHelpText fragment to the Select as its
 * label tooltip. A pick flows from Select's ValueChanged through int.Parse into
 * SelectedClassificationChanged.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Inputs;

public class ClassificationInput : ComponentBase
{
    /// <summary>
    /// The component never assigns this itself; picking an option only raises
    /// SelectedClassificationChanged, so the shown value changes only when the parent passes the
    /// new value back in.
    /// </summary>
    [Parameter] public int? SelectedClassification { get; set; }

    [Parameter] public EventCallback<int?> SelectedClassificationChanged { get; set; }

    /// <summary>
    /// Optional; when null, ClassificationFieldIdentifier is null and Select gets no field
    /// identifier.
    /// </summary>
    [Parameter] public Expression<Func<int?>> For { get; set; }

    /// <summary>
    /// A null value makes every null-conditional check in GetClassifications false, so the full
    /// filtered list is used.
    /// </summary>
    [Parameter] public Classification ClassificationType { get; set; }
    [Parameter] public string OuterClass { get; set; }
    [Parameter] public bool Searchable { get; set; }

    private FieldIdentifier? ClassificationFieldIdentifier =>
        For is null ? null : FieldIdentifier.Create(For);

    /// <summary>
    /// Bridges the nullable int parameter and the string value that Select works with; null stays
    /// null instead of an empty string.
    /// </summary>
    private string _selectedClassification
    {
        get
        {
            if (SelectedClassification is null)
                return null;

            // For example, 12 becomes "12", which matches the option values built in
            // ClassificationOptions.
            return $"{SelectedClassification}";
        }
        // int.Parse throws on a null or non-numeric value, so the select must only write back
        // option values, which are always numeric strings.
        set => SelectedClassificationChanged.InvokeAsync(int.Parse(value));
    }

    /// <summary>
    /// Keys are display labels and may have spaces or none; the values are what gets stored in
    /// SelectedClassification.
    /// </summary>
    private static readonly Dictionary<string, int> _depositClassifications = new()
    {
        { "Unknown", Classifications.Unknown.Value },
        { "AirdropIncome", Classifications.AirdropIncome.Value },
        { "Income", Classifications.Income.Value },
        { "InterestIncome", Classifications.InterestIncome.Value },
        { "MiningIncome", Classifications.MiningIncome.Value },
        { "StakingIncome", Classifications.StakingIncome.Value },
        { "Incoming Gift", Classifications.IncomingGift.Value },
        { "Hard Fork", Classifications.HardForkIncome.Value },
        { "Reward", DorvoVan.TransactionModel.Classifications.Reward.Value }
    };

    private static readonly Dictionary<string, int> _withdrawalClassifications = new()
    {
        { "Unknown", Classifications.Unknown.Value },
        { "Casualty Loss", Classifications.CasualtyLoss.Value },
        { "Interest Payment", Classifications.InterestPayment.Value },
        { "Investment Loss", Classifications.InvestmentLoss.Value },
        { "Theft Loss", Classifications.Theft.Value },
        { "Outgoing Gift", Classifications.OutgoingGift.Value },
    };

    private static readonly Dictionary<string, int> _spotTradeClassifications = new()
    {
        { "Fiat Buy", Classifications.FiatBuy.Value },
        { "Fiat Sell", Classifications.FiatSell.Value },
        { "Taxable Swap", Classifications.TaxableSymbolSwap.Value },
        { "Crypto To Crypto", Classifications.CoinToCoinTrade.Value },
        { "Bankruptcy Recovery", Classifications.BankruptcyRecovery.Value },
        { "BankruptcyLiquidation", Classifications.BankruptcyLiquidation.Value },
    };

    /// <summary>
    /// Only read by ShowTooltip; values outside it get no help text even when they are selectable.
    /// </summary>
    private static IImmutableList<int> _classificationsWithTooltip = new List<int>
    {
        Classifications.Withdrawal.Value,
        Classifications.Payment.Value,
        Classifications.OutgoingGift.Value,
        Classifications.CasualtyLoss.Value,
        Classifications.Theft.Value,
        Classifications.InvestmentLoss.Value,
        Classifications.Deposit.Value,
        Classifications.AirdropIncome.Value,
        Classifications.HardForkIncome.Value,
        Classifications.Income.Value,
        Classifications.IncomingGift.Value,
        Classifications.InterestIncome.Value,
        Classifications.MiningIncome.Value,
        Classifications.StakingIncome.Value,
        Classifications.Unknown.Value,
        Classifications.Mint.Value,
        Classifications.CompositeSwap.Value,
        Classifications.AddLiquidity.Value,
        Classifications.RemoveLiquidity.Value,
        Classifications.Reward.Value,
    }.ToImmutableList();

    /// <summary>
    /// Applied only in the fallback branch of GetClassifications, so TaxableSymbolSwap is still
    /// offered through the spot-trade list.
    /// </summary>
    private static IImmutableList<int> _excludedClassifications = new List<int>
    {
        Classifications.IncomingTrade.Value,
        Classifications.IncomingTaxableSwap.Value,
        Classifications.ReconciliationEvent.Value,
        Classifications.NetworkFee.Value,
        Classifications.MiscellaneousFee.Value,
        Classifications.OutgoingTrade.Value,
        Classifications.OutgoingTaxableSwap.Value,
        Classifications.TaxableSymbolSwap.Value,
        Classifications.Bridge.Value,
        Classifications.Transfer.Value,
        Classifications.ManualPosition.Value,
    }.ToImmutableList();

    /// <summary>
    /// Transaction kinds other than withdrawal, deposit and fiat buy get the full list minus the
    /// excluded classifications.
    /// </summary>
    private Dictionary<string, int> GetClassifications()
    {
        // With a null ClassificationType, the comparison is between null and an int, which is
        // false rather than an exception.
        if (ClassificationType?.Value == Classifications.Withdrawal.Value)
        {
            // The static dictionaries are shared by every instance and returned as they are, so
            // callers must only read them.
            return _withdrawalClassifications;
        }

        if (ClassificationType?.Value == Classifications.Deposit.Value)
        {
            return _depositClassifications;
        }

        // Only FiatBuy selects the spot-trade list; a FiatSell transaction falls through to the
        // full list.
        if (ClassificationType?.Value == Classifications.FiatBuy.Value)
        {
            return _spotTradeClassifications;
        }

        // A selected value that is normally excluded is kept, so an existing NetworkFee
        // classification still appears as an option and the select can show it. Sorting by name
        // first makes DistinctBy keep the first entry in alphabetical order for each name, and
        // removing duplicate names is what stops ToDictionary from throwing on a repeated key.
        // Labels here are the raw Name values, unlike the hand-written labels in the fixed lists.
        return Classifications.All
            .Where(c => c.Value == SelectedClassification || !_excludedClassifications.Contains(c.Value))
            .OrderBy(x => x.Name)
            .DistinctBy(x => x.Name)
            .ToDictionary(x => x.Name, x => x.Value);
    }

    /// <summary>
    /// Keys are positions, for example 0, 1, 2 for a three-entry list, so they follow the order of
    /// the dictionary and not the classification values.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> ClassificationOptions =>
        GetClassifications()
            .Select((x, i) => new { key = i, value = new SelectOptionValue<string, SelectOptionData>
            {
                DisplayValue = x.Key,
                Value = $"{x.Value}"
            } }).ToDictionary(y => y.key, y => y.value);

    /// <summary>
    /// The help text is only shown for classifications in the tooltip list; otherwise helpText is
    /// null and Select renders none.
    /// </summary>
    private bool ShowTooltip =>
        SelectedClassification.HasValue &&
        _classificationsWithTooltip.Contains(SelectedClassification.Value);

    /// <summary>
    /// Hand-written render logic; the sequence numbers are constant literals so Blazor's diffing
    /// can match frames between renders, and they must not be computed or reordered.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The fragment is built on each render, so the help text follows the current
        // SelectedClassification; when null, no tooltip content is passed.
        RenderFragment helpText = ShowTooltip ? __builder2 =>
        {
            // The fragment keeps its own sequence numbers, 0 to 3, apart from the outer
            // component's 4 to 16.
            __builder2.OpenComponent<ClassificationHelpText>(0);
            __builder2.AddComponentParameter(1, "Classification",
                Classifications.All.FirstOrDefault(x => x.Value == SelectedClassification));
            // The help text is shown without its learn-more link inside the label tooltip.
            __builder2.AddComponentParameter(2, "ShowLearnMoreLink", false);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(3, "\n");
        } : null;

        // All three type arguments make the Select work with string values, which is why the int
        // selection is converted to and from text.
        __builder.OpenComponent<Select<string, string, SelectOptionData>>(4);
        __builder.AddComponentParameter(5, "CustomFieldIdentifier", ClassificationFieldIdentifier);
        __builder.AddComponentParameter(6, "Label", "Classification");
        // Reading the property rebuilds the dictionary, so options are recomputed on every render.
        __builder.AddComponentParameter(7, "Options", ClassificationOptions);
        __builder.AddComponentParameter(8, "Searchable", Searchable);
        __builder.AddComponentParameter(9, "LabelTooltipContentPlacement", Placement.Left);
        __builder.AddComponentParameter(10, "OuterClass", OuterClass);
        // Keeping the clear button off matters because the setter behind ValueChanged parses every
        // value written back as an int.
        __builder.AddComponentParameter(11, "ShowClearButton", false);
        __builder.AddComponentParameter(12, "Placeholder", "Select Classification...");
        __builder.AddComponentParameter(13, "LabelTooltipContent", helpText);
        // Value, ValueChanged and ValueExpression together form the two-way binding on the string
        // bridge property.
        __builder.AddComponentParameter(14, "Value", _selectedClassification);
        // Assigning the property runs its setter, which parses the string and forwards the int to
        // the parent.
        __builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => _selectedClassification = __value));
        // The expression targets the string bridge property, not the int parameter; the int
        // field's identity is passed separately as CustomFieldIdentifier.
        __builder.AddComponentParameter(16, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _selectedClassification));
        __builder.CloseComponent();
    }
}
