/*
 * Renders a short help sentence for the classification passed in, with one key term in emphasized
 * type, and optionally a "Learn More" link underneath. BuildRenderTree always emits an outer div.
 * When the classification has a value, RenderDescription picks the sentence by comparing that
 * value against known classifications, and the link comes from a constant table keyed by the same
 * value. RenderHelpText and RenderDepositText write the sentence markup. Each of them, and the
 * link, uses its own range of render sequence numbers so that Blazor's diffing can tell the
 * alternatives apart.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using Classifications = DorvoVan.TransactionModel.Classifications;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;

/// <summary>
/// Built in code rather than markup, so the numeric sequence arguments below take the place of
/// source positions and must stay fixed for each call site.
/// </summary>
public class ClassificationHelpText : ComponentBase
{
    [Parameter]
    public Classification Classification { get; set; }

    [Parameter]
    public bool ShowLearnMoreLink { get; set; } = true;

    /// <summary>
    /// Null when Classification is null; every branch choice and the link lookup go through this
    /// value.
    /// </summary>
    private int? ClassificationId => Classification?.Value;

    /// <summary>
    /// Checking ContainsKey before indexing makes an unmapped classification give null instead of
    /// throwing; the lookup runs again on each access.
    /// </summary>
    private string? LearnMoreLink =>
        ClassificationId.HasValue && Constants.ClassificationLearnMoreLinks.ContainsKey(ClassificationId.Value)
            ? Constants.ClassificationLearnMoreLinks[ClassificationId.Value]
            : null;
    
    /// <summary>
    /// Body-text CSS shared by both sentence renderers; _keyTermClasses styles the emphasized term
    /// inside it.
    /// </summary>
    private string _textClasses = "text-base font-normal text-gray-700";
    private string _keyTermClasses = "font-medium text-gray-950";

    /// <summary>
    /// Compares by Value, so a different Classification instance with the same Value still matches;
    /// when ClassificationId is null the comparison is false for every classification.
    /// </summary>
    private bool IsClassification(Classification classification) => ClassificationId == classification.Value;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        // Without a value nothing is rendered between the tags, but the outer div is still
        // emitted, so the component always produces exactly one element.
        if (ClassificationId.HasValue)
        {
            RenderDescription(builder);

            // A classification that has no branch in RenderDescription can still get a link here
            // if the table contains it.
            if (LearnMoreLink != null && ShowLearnMoreLink)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "mt-2 font-semibold text-base");
                builder.OpenComponent<TextLink>(22);
                builder.AddComponentParameter(23, "Href", LearnMoreLink);
                builder.AddComponentParameter(24, "Target", Target.Blank);
                // The link text is passed as a ChildContent fragment whose builder continues the
                // numbering at 26.
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(26, "Learn More")));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    private void RenderDescription(RenderTreeBuilder builder)
    {
        // Checks run in order and the first match wins; a value matching none of them renders no
        // sentence. For Withdrawal the output is the prefix "Withdrawals are treated as
        // non-taxable ", the bold term "Self-Wallet Transfers", then "."; Unknown uses the same
        // term with a different prefix.
        if (IsClassification(Classifications.Withdrawal))
            RenderHelpText(builder, "Withdrawals are treated as non-taxable ", "Self-Wallet Transfers", ".");
        else if (IsClassification(Classifications.Payment))
            RenderHelpText(builder, null, "Payments", " are considered a disposal of your crypto and trigger a capital gains tax event.");
        else if (IsClassification(Classifications.OutgoingGift))
            RenderHelpText(builder, null, "Gifts", " are considered a non-taxable disposal of your crypto.");
        else if (IsClassification(Classifications.CasualtyLoss))
            RenderHelpText(builder, null, "Casualty Losses", " are treated as non-deductible losses of your crypto.");
        else if (IsClassification(Classifications.Theft))
            RenderHelpText(builder, null, "Theft Losses", " are treated as non-deductible losses of your crypto.");
        else if (IsClassification(Classifications.InvestmentLoss))
            RenderHelpText(builder, null, "Investment Losses", " are treated as deductible capital losses.");
        else if (IsClassification(Classifications.Deposit))
            RenderDepositText(builder);
        else if (IsClassification(Classifications.AirdropIncome))
            RenderHelpText(builder, null, "Airdrops", " are considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.HardForkIncome))
            RenderHelpText(builder, null, "Hard Forks", " are considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.Income))
            RenderHelpText(builder, null, "Income", " is treated as taxable income at the time of receipt.");
        else if (IsClassification(Classifications.IncomingGift))
            RenderHelpText(builder, null, "Incoming Gifts", " are considered non-taxable receipts of crypto.");
        else if (IsClassification(Classifications.Reward))
            RenderHelpText(builder, null, "Cashback Rewards", " are considered non-taxable receipts of crypto.");
        else if (IsClassification(Classifications.InterestIncome))
            RenderHelpText(builder, null, "Interest Income", " is considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.MiningIncome))
            RenderHelpText(builder, null, "Mining Income", " is considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.StakingIncome))
            RenderHelpText(builder, null, "Staking", " is considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.Unknown))
            RenderHelpText(builder, "Uncategorized transactions are treated as non-taxable ", "Self-Wallet Transfers", ".");
        else if (IsClassification(Classifications.Mint))
            RenderHelpText(builder, "Costs incurred in a ", "mint", " transaction (including fees) become your cost basis in that NFT.");
        else if (IsClassification(Classifications.CompositeSwap))
            RenderHelpText(builder, null, "Composite Swaps", " are considered taxable crypto-to-crypto trades.");
        else if (IsClassification(Classifications.AddLiquidity))
            RenderHelpText(builder, null, "Add Liquidity", " events are considered taxable crypto-to-crypto trades.");
        else if (IsClassification(Classifications.RemoveLiquidity))
            RenderHelpText(builder, null, "Remove Liquidity", " events are considered taxable crypto-to-crypto trades.");
        else if (IsClassification(Classifications.RoyaltyIncome))
            RenderHelpText(builder, null, "Royalties", " are considered taxable income at the time of receipt.");
        else if (IsClassification(Classifications.CoinToCoinTrade))
            RenderHelpText(builder, "Crypto-to-crypto ", "Trades", " are treated as taxable disposals of the traded asset.");
        else if (IsClassification(Classifications.Bridge))
            RenderHelpText(builder, null, "Bridges", " may be considered taxable crypto-to-crypto trades depending on your account settings.");
        else if (IsClassification(Classifications.Transfer))
            RenderHelpText(builder, null, "Transfers", " of coins between wallets you control are treated as non-taxable.");
    }

    /// <summary>
    /// Writes a div in body style holding the optional prefix, the key term in a styled span, then
    /// the suffix. No spaces are inserted, so they must sit at the edges of the prefix and suffix
    /// strings. With a null prefix the sentence starts with the term, e.g. "Payments" followed by "
    /// are considered a disposal…".
    /// </summary>
    private void RenderHelpText(RenderTreeBuilder builder, string? prefix, string keyTerm, string suffix)
    {
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", _textClasses);
        if (prefix != null)
        {
            builder.AddContent(3, prefix);
        }
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", _keyTermClasses);
        builder.AddContent(6, keyTerm);
        builder.CloseElement();
        builder.AddContent(7, suffix);
        builder.CloseElement();
    }

    /// <summary>
    /// Deposits use their own layout: the prefix and the key-term span are wrapped together in an
    /// extra unstyled span, with the final period outside it. Its sequence numbers 10–17 do not
    /// overlap the 1–7 used by RenderHelpText.
    /// </summary>
    private void RenderDepositText(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", _textClasses);
        builder.OpenElement(12, "span");
        builder.AddContent(13, "Deposits are treated as non-taxable ");
        builder.OpenElement(14, "span");
        builder.AddAttribute(15, "class", _keyTermClasses);
        builder.AddContent(16, "Self-Wallet Transfers");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddContent(17, ".");
        builder.CloseElement();
    }
}
