/*
 * Shows a "Was this helpful?" prompt with thumbs-down and thumbs-up icons for one warning on one
 * asset, and records the user's choice by dispatching a Fluxor action. Whether an answer exists is
 * read back from the store's MissingBasisWarnings map, keyed first by asset id and then by warning
 * id. The text, colors and click guard all come from that stored value rather than from local
 * state. The local _feedbackSubmitted flag only decides whether animation classes are added, so an
 * answer stored before this instance was created shows its result without animating.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Extensions;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetWarningFeedback;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using static DorvoVan.UI.Common.Enums.IconType;
using DorvoVan.UI.Blazor.Components.Enums;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;

public class WarningFeedback : StatefulComponent
{
    [Inject]
    public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Parameter]
    public required IWarning Warning { get; set; }

    [Parameter]
    public required string AssetId { get; set; }

    [Parameter]
    public string Class { get; set; } = default!;

    /// <summary>
    /// Falls back to DisplayName only when Id is null; an empty Id is kept and then blocks both the
    /// lookup and clicks.
    /// </summary>
    private string WarningId => Warning.Id ?? Warning.DisplayName;

    // Feedback the user already gave for this warning, if any
    private bool? WarningUserFeedback =>
        string.IsNullOrEmpty(WarningId) || string.IsNullOrEmpty(AssetId)
        || !TransactionWarningsState.Value.MissingBasisWarnings.WarningFeedbacksByAssetId.ContainsKey(AssetId)
        || !TransactionWarningsState.Value.MissingBasisWarnings.WarningFeedbacksByAssetId[AssetId].ContainsKey(WarningId)
            ? null
            : TransactionWarningsState.Value.MissingBasisWarnings.WarningFeedbacksByAssetId[AssetId][WarningId];

    // Update text once user click on either icon
    private string WarningText => WarningUserFeedback.HasValue ? "Thanks for your feedback!" : "Was this helpful?";

    /// <summary>
    /// Set only by a click handled in this instance and never reset; it gates the pulse on the
    /// chosen icon and the fade-in on the thanks text.
    /// </summary>
    private bool _feedbackSubmitted = false;

    private void HandleFeedbackClick(bool feedback)
    {
        // Does nothing when there is no warning id to key the answer by, or when the store already
        // holds an answer for this asset and warning, so a stored answer cannot be replaced from
        // here.
        if (string.IsNullOrEmpty(WarningId) || WarningUserFeedback.HasValue) return;

        // Sends the asset id, the warning's runtime type name, the warning id and the choice,
        // which is false for thumbs down and true for thumbs up.
        Dispatcher.Dispatch(new SetWarningFeedbackAction(AssetId, Warning.GetType().Name, WarningId, feedback));
        _feedbackSubmitted = true;
    }

    private string WrapperClass => $"{Class} flex items-center mt-auto pt-6 text-lg";

    private const string IconWrapperClass = "flex items-center space-x-4 ml-auto";

    /// <summary>
    /// Stays null, and so adds nothing to the interpolated class, until a click happens in this
    /// instance.
    /// </summary>
    private string IconAnimationClass => _feedbackSubmitted ? PulseBorderAnimation[1] : default!;

    /// <summary>
    /// With no stored answer, both icons get the clickable gray style. With a stored true,
    /// GetIconClass(true) returns the primary-colored class plus any pulse, and GetIconClass(false)
    /// returns the greyed, non-clickable class.
    /// </summary>
    private string GetIconClass(bool feedback)
    {
        // code for no feedback clicked, set both icons to look clickable by default.
        if (!WarningUserFeedback.HasValue) return "text-gray-700 cursor-pointer";

        // Any other case, toggle off appropriate icons and animation.
        return WarningUserFeedback.Value != feedback
            ? "text-gray-400 cursor-default"
            : $"text-primary-400 cursor-default rounded-full {IconAnimationClass}";
    }

    private string TextClass => WarningUserFeedback.HasValue ? "text-primary-400" : "text-gray-950";

    /// <summary>
    /// Like the icon pulse, the fade-in applies only after a click in this instance.
    /// </summary>
    private string TextAnimationClass => _feedbackSubmitted ? FadeInAnimation[AnimationDuration.Medium2] : default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", $"{TextClass} {TextAnimationClass}");
        builder.AddContent(4, WarningText);
        builder.CloseElement();
        builder.AddMarkupContent(5, "\n    ");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", IconWrapperClass);

        builder.OpenElement(8, "div");
        // The click handler sits on the wrapping div, not on the icon, and reports false for
        // thumbs down.
        builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFeedbackClick(false)));
        builder.OpenComponent<IconComponent>(10);
        builder.AddComponentParameter(11, "Type", ThumbsDown);
        builder.AddComponentParameter(12, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(13, "Class", GetIconClass(false));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(14, "\n        ");

        builder.OpenElement(15, "div");
        // Same wrapper pattern as the thumbs-down icon, reporting true for thumbs up.
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFeedbackClick(true)));
        builder.OpenComponent<IconComponent>(17);
        builder.AddComponentParameter(18, "Type", ThumbsUp);
        builder.AddComponentParameter(19, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(20, "Class", GetIconClass(true));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }
}
