/*
 * Shows a modal form where the user enters fiat prices for the assets of one transaction whose
 * historical price could not be fetched, then sends those prices to the store. On initialization
 * it reads the transaction's asset ids from the transaction warnings state and looks each one up
 * in the assets state. From the resulting assets it builds the form model and an EditContext.
 * While the review state reports a save in progress, only a loader is rendered. Otherwise each
 * ticker group shows either one input per asset or one shared input, and the user can switch a
 * group between the two. Save validates, dispatches a request action and awaits its result,
 * closing the modal only on success.
 */
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Client.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.SetMissingHistoricalPrice;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Immutable;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

/// <summary>
/// The UI is built in code rather than markup. Each builder call carries a fixed sequence number so
/// Blazor can match elements between renders.
/// </summary>
public class MissingHistoricalPriceForm : StatefulComponent
{
	[Inject]
	public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

	[Inject]
	public IStateLoader<ReviewState> ReviewState { get; set; } = null!;

	[Inject]
	public IState<AssetsState> AssetsState { get; set; } = null!;

	[Inject]
	public ISnackbarService SnackbarService { get; set; } = null!;

	[Inject]
	public IDispatcher Dispatcher { get; set; } = null!;

	/// <summary>
	/// Maps transaction ids to the asset ids that lack a price. It is read once, in InitAssets.
	/// </summary>
	[Inject]
	public IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; } = null!;

	/// <summary>
	/// Turned into a string with ToString() on initialization for the read-only timestamp field. A
	/// null value passes null to the model.
	/// </summary>
	[Parameter]
	public DateTimeOffset? Timestamp { get; set; }

	/// <summary>
	/// Used as the key into the warnings dictionary and sent with the save action.
	/// </summary>
	[Parameter]
	public long TransactionId { get; set; }

	[Parameter]
	public required Action CloseModal { get; set; }

	/// <summary>
	/// True while a save request is pending. It replaces the whole form with a loader and also
	/// counts toward FormIsInvalid.
	/// </summary>
	private bool IsLoading => ReviewState.Value.MissingHistoricalPriceSaving == LoadingValue.Loading;

	/// <summary>
	/// Evaluated on each render to disable Save. Any validation message, an empty required field as
	/// reported by the model, or a pending save disables the button.
	/// </summary>
	private bool FormIsInvalid => _editContext.GetValidationMessages().Any()
	                              || _form.HasEmptyRequiredField()
	                              || IsLoading;

	/// <summary>
	/// Stays empty when the transaction has no warning entry. Several assets may share a display
	/// name.
	/// </summary>
	private ICollection<Asset> _assets = [];
	private EditContext _editContext = null!;

	private MissingHistoricalPriceFormModel _form = null!;

	private const string InputOuterClass = "my-4 mx-2";
	private FiatCurrency FiatCurrency => IndividualState.Value.FiatCurrency;

	/// <summary>
	/// Joins the distinct display names into a readable list and returns null when there are no
	/// assets, which hides the explanation block.
	/// </summary>
	private string? ExplanationText
	{
		get
		{
			if (!_assets.Any())
			{
				return null;
			}

			// For example, names A, B, C give "A, B and C", and A, B give "A and B". One distinct
			// name is shown once even when several assets share it.
			return _assets.DistinctBy(x => x.DisplayName).Count() switch
			{
				1 => _assets.First().DisplayName,
				2 => _assets.DistinctBy(x => x.DisplayName).First().DisplayName +
				     " and " +
				     _assets.DistinctBy(x => x.DisplayName).Last().DisplayName,
				_ => string.Join(
					", ",
					_assets.DistinctBy(x => x.DisplayName).Take(_assets.DistinctBy(x => x.DisplayName).Count() - 1)
						.Select(x => x.DisplayName).ToList())
				     + " and " +
				     _assets.DistinctBy(x => x.DisplayName).Last().DisplayName
			};
		}
	}

	private void Cancel()
	{
		CloseModal.Invoke();
	}

	private async Task Save()
	{
		// Validation runs through the FluentValidationValidator placed inside the EditForm. On
		// failure the messages are shown and nothing is dispatched.
		if (!_editContext.Validate())
		{
			return;
		}

		// Prices go out as the strings the user typed, one per asset.
		var pricingAction = new SetMissingHistoricalPriceRequestAction
		{
			TransactionId = TransactionId,
			HistoricalPrices = GetHistoricalPricesFromGroups()
		};

		Dispatcher.Dispatch(pricingAction);

		// The result task is awaited, so the method waits for whoever completes it. A false result
		// leaves the modal open with the entered values.
		var result = await pricingAction.Result.Task;
		if (result)
		{
			CloseModal.Invoke();
			SnackbarService.Add("Historical price set", DisplayType.Success, false, false);
		}
	}

	private void InitAssets()
	{
		// With no entry for this transaction, the asset list stays empty, the form has no price
		// inputs and no explanation text is shown.
		var txWarningExists =
			TransactionWarningsState.Value.MissingHistoricalPriceIds.TryGetValue(TransactionId, out var assetIds);

		var assets = new List<Asset>();
		if (txWarningExists)
		{
			foreach (var assetId in assetIds!)
			{
				// Ids missing from the assets state, or mapped to null, are skipped, so the form
				// can hold fewer assets than the warning lists.
				if (AssetsState.Value.Assets.TryGetValue(assetId, out var asset) && asset != null)
				{
					assets.Add(asset);
				}
			}
		}

		_assets = assets;
	}

	/// <summary>
	/// Flattens the groups into one (AssetId, price) pair per asset. For example, a collapsed group
	/// of three tokens priced "12" yields three pairs that each carry "12".
	/// </summary>
	private ICollection<(string AssetId, string HistoricalPrice)> GetHistoricalPricesFromGroups()
	{
		var missingHistoricalPrices = new List<(string AssetId, string HistoricalPrice)>();

		foreach (var group in _form.MissingHistoricGroups)
		{
			missingHistoricalPrices.AddRange(
				group.MissingHistoricalPrices.Select(m => (
					m.Asset.Id, group.ShowIndividually ? m.HistoricalPrice : group.HistoricalPriceGroup)).ToList());
		}

		return missingHistoricalPrices;
	}

	/// <summary>
	/// The token id is added only for NFTs; other assets end with an empty suffix.
	/// </summary>
	private string GetHistoricalPriceInputLabel(MissingHistoricalPrice price)
	{
		return
			$"Historical Price ({FiatCurrency.Name}) for {price.Asset?.TickerSymbol} {(price.Asset?.IsNft == true ? price.Asset.TokenId : string.Empty)}";
	}

	private string GetHistoricalPriceGroupInputLabel(
		MissingHistoricalPriceGroup group)
	{
		return
			$"Historical Price ({FiatCurrency.Name}) for {group.MissingHistoricalPrices.Count} {group.TickerSymbol} tokens";
	}

	/// <summary>
	/// Picks the first group with the given ticker and toggles its mode. It throws if no group
	/// matches, but it is only called from buttons rendered for existing groups.
	/// </summary>
	private void FlipShowIndividually(string tickerSymbol)
	{
		var group = _form.MissingHistoricGroups.First(g => g.TickerSymbol == tickerSymbol);

		group.ShowIndividually = group.ShowIndividually == false;
	}

	/// <summary>
	/// Lists at most three token ids and appends "..." when there are more. For example, five
	/// tokens with ids 1 to 5 give "5 Tokens: 1, 2, 3...".
	/// </summary>
	private static string GetRightContentParameters(
		MissingHistoricalPriceGroup group)
	{
		var amount = group.MissingHistoricalPrices.Count;
		var tokenIds = string.Join(", ",
			group.MissingHistoricalPrices.Select(x => x.Asset?.TokenId).Take(3).ToList());

		if (amount > 3)
		{
			tokenIds += "...";
		}

		return $"{amount} Tokens: {tokenIds}";
	}

	/// <summary>
	/// Builds the same token summary once, at render time, and captures it in a closure. The
	/// returned factory produces a fragment that renders the help button with that text as its
	/// tooltip.
	/// </summary>
	private static Func<RenderFragment> CreateHelpButtonRenderer(
		MissingHistoricalPriceGroup group)
	{
		// Calculate helper button text
		var amount = group.MissingHistoricalPrices.Count;
		var tokenIds = string.Join(", ",
			group.MissingHistoricalPrices.Select(x => x.Asset?.TokenId).Take(3).ToList());

		if (amount > 3)
		{
			tokenIds += "...";
		}

		var tooltipText = $"{amount} Tokens: {tokenIds}";
		return () => builder =>
		{
			builder.OpenComponent<HistoricalPriceInputHelpButton>(0);
			builder.AddAttribute(1, "TooltipText", tooltipText);
			builder.CloseComponent();
		};
	}

	protected override void OnInitialized()
	{
		base.OnInitialized();

		// Assets must be loaded before the model is built, because the model is constructed from
		// _assets.
		InitAssets();
		_form = new MissingHistoricalPriceFormModel(IndividualState.Value.CultureInfo, Timestamp?.ToString(), _assets);

		// Wraps the model so that field tracking, validation and FormIsInvalid all work on the
		// same instance.
		_editContext = new EditContext(_form);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The early return drops the form only from the render tree. The entered values stay in
		// _form and reappear once saving ends.
		if (IsLoading)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "flex items-center justify-center h-24");
			builder.OpenComponent<HorizontalLoader>(2);
			builder.CloseComponent();
			builder.CloseElement();
			return;
		}

		builder.AddMarkupContent(3,
			"<div class=\"flex justify-between items-center\"><div class=\" relative w-full max-w-7xl text-gray-950 text-xl font-semibold\"><span>Missing Historical Price</span></div></div>");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "max-h-screen");

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "flex bg-warning-100 items-center mt-3 mb-4.5 p-2.5");
		builder.OpenComponent<Icon>(8);
		builder.AddComponentParameter(9, "Type", IconType.Warning);
		builder.AddComponentParameter(10, "Class", "text-warning-400 h-8 w-8");
		builder.CloseComponent();
		builder.AddMarkupContent(11, "\n            ");
		builder.AddMarkupContent(12,
			"<span class=\"text-lg text-gray-950 mx-2.5\">Unable to fetch historical price. Please enter a price or contact support.</span>");
		builder.CloseElement();
		builder.AddMarkupContent(13, "\n\n        \n        ");

		// The child content ignores the context argument and renders BuildFormContent. Its
		// sequence numbers run from 17 to 60, between those used here.
		builder.OpenComponent<EditForm>(14);
		builder.AddComponentParameter(15, "EditContext", _editContext);
		builder.AddAttribute(16, "ChildContent", (RenderFragment<EditContext>)(_ => BuildFormContent));
		builder.CloseComponent();

		// Shown only when at least one asset was resolved.
		if (ExplanationText != null)
		{
			builder.OpenElement(61, "div");
			builder.AddAttribute(62, "class", "text-base text-gray-800 my-1");
			builder.AddMarkupContent(63, "\n                Price of ");
			builder.OpenElement(64, "span");
			builder.AddAttribute(65, "class", "text-gray-950 font-semibold");
			builder.AddContent(66, ExplanationText);
			builder.CloseElement();
			builder.AddMarkupContent(67, " used for calculating the value of this transaction.\n            ");
			builder.CloseElement();
		}

		// A help link with a question icon that opens in a new tab.
		builder.OpenElement(68, "div");
		builder.AddAttribute(69, "class", "mt-7 mb-0.5");
		builder.OpenComponent<TextLink>(70);
		builder.AddComponentParameter(71, "Href",
			"https://help.example/en/articles/4357024-why-am-i-getting-a-historical-price-warning");
		builder.AddComponentParameter(72, "Class", "font-semibold text-base flex items-center");
		builder.AddComponentParameter(73, "Target", Target.Blank);
		builder.AddAttribute(74, "ChildContent", (RenderFragment)(linkBuilder =>
		{
			linkBuilder.OpenComponent<Icon>(75);
			linkBuilder.AddComponentParameter(76, "Type", IconType.QuestionMarkCircle);
			linkBuilder.AddComponentParameter(77, "Size", Size.Medium);
			linkBuilder.AddComponentParameter(78, "Class", "mr-1");
			linkBuilder.CloseComponent();
			linkBuilder.AddMarkupContent(79, "\n                Why am I getting this warning?\n            ");
		}));
		builder.CloseComponent();
		builder.CloseElement();

		// Closes the container opened before the warning banner, so the explanation and link sit
		// inside it while the buttons sit outside.
		builder.CloseElement();

		builder.OpenElement(80, "div");
		builder.AddAttribute(81, "class", "justify-end space-x-4 pt-2 w-full flex flex-row");
		builder.OpenElement(82, "div");
		builder.AddAttribute(83, "class", "flex justify-center center-items");

		builder.OpenComponent<Button>(84);
		builder.AddComponentParameter(85, "DisplayType", DisplayType.Secondary);
		builder.AddComponentParameter(86, "Size", Size.Medium);
		builder.AddComponentParameter(87, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
		builder.AddAttribute(88, "ChildContent", (RenderFragment)(content => content.AddContent(89, "Cancel")));
		builder.CloseComponent();
		builder.AddMarkupContent(90, "\n            ");

		builder.OpenComponent<Button>(91);
		builder.AddComponentParameter(92, "DisplayType", DisplayType.Primary);
		// Recomputed on every render, so the button reacts to field edits and to the saving state.
		builder.AddComponentParameter(93, "Disabled", FormIsInvalid);
		builder.AddComponentParameter(94, "Size", Size.Medium);
		builder.AddComponentParameter(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
		builder.AddComponentParameter(96, "Class", "ml-4");
		builder.AddAttribute(97, "ChildContent", (RenderFragment)(content => content.AddContent(98, "Save")));
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
	}

	private void BuildFormContent(RenderTreeBuilder builder)
	{
		// Attaches FluentValidation to the surrounding EditContext. Save's Validate call and the
		// message check in FormIsInvalid rely on it.
		builder.OpenComponent<FluentValidationValidator>(17);
		builder.CloseComponent();
		builder.AddMarkupContent(18, "\n\t        ");

		builder.OpenComponent<Input>(19);
		builder.AddComponentParameter(20, "Label", "Timestamp (UTC)");
		builder.AddComponentParameter(21, "Disabled", true);
		builder.AddComponentParameter(22, "Value", _form.TimeStamp);
		// The field is disabled, but For still ties any validation messages to the timestamp
		// property.
		builder.AddComponentParameter(23, "For", (Expression<Func<string>>)(() => _form.TimeStamp));
		builder.AddComponentParameter(24, "ValueExpression", (Expression<Func<string>>)(() => _form.TimeStamp));
		builder.AddComponentParameter(25, "Icon", (IconType?)IconType.Calendar);
		builder.AddComponentParameter(26, "OuterClass", "my-2");
		builder.CloseComponent();
		builder.AddMarkupContent(27, "\n            ");

		builder.OpenElement(28, "div");
		builder.AddAttribute(29, "class", "max-h-96 overflow-y-auto pt-1 pb-3 -mx-2");

		foreach (var group in _form.MissingHistoricGroups)
		{
			// Each group renders in one of two modes chosen by its ShowIndividually flag.
			if (group.ShowIndividually)
			{
				foreach (var price in group.MissingHistoricalPrices)
				{
					builder.OpenComponent<Input>(30);
					// For and ValueExpression point at this asset's price, so validation messages
					// attach to this field.
					builder.AddComponentParameter(31, "For", (Expression<Func<string>>)(() => price.HistoricalPrice));
					builder.AddComponentParameter(32, "ValueExpression",
						(Expression<Func<string>>)(() => price.HistoricalPrice));
					builder.AddComponentParameter(33, "Label", GetHistoricalPriceInputLabel(price));
					builder.AddComponentParameter(34, "Placeholder", "Historical price");
					builder.AddComponentParameter(35, "OuterClass", InputOuterClass);
					builder.AddComponentParameter(36, "value", price.HistoricalPrice);
					// Edits are written straight into the model entry the closure captured.
					builder.AddComponentParameter(37, "valueChanged",
						EventCallback.Factory.Create<string>(this, value => price.HistoricalPrice = value));
					builder.CloseComponent();
				}

				// The collapse button appears only for groups with more than one asset. A
				// single-asset group keeps the mode it started with.
				if (group.MissingHistoricalPrices.Count > 1)
				{
					builder.OpenComponent<Button>(38);
					builder.AddComponentParameter(39, "PrefixIcon", (IconType?)IconType.Minus);
					builder.AddComponentParameter(40, "DisplayType", (DisplayType?)DisplayType.Link);
					builder.AddComponentParameter(41, "OnClick",
						EventCallback.Factory.Create<MouseEventArgs>(this,
							() => FlipShowIndividually(group.TickerSymbol)));
					builder.AddComponentParameter(42, "Class", "text-danger-300 hover:text-danger-400 pl-0");
					builder.AddAttribute(43, "ChildContent",
						(RenderFragment)(content => content.AddContent(44, "Remove Individual Inputs")));
					builder.CloseComponent();
				}
			}
			else
			{
				// In collapsed mode, one input sets the price for every asset in the group.
				builder.OpenComponent<Input>(45);
				builder.AddComponentParameter(46, "For", (Expression<Func<string>>)(() => group.HistoricalPriceGroup));
				builder.AddComponentParameter(47, "ValueExpression",
					(Expression<Func<string>>)(() => group.HistoricalPriceGroup));
				builder.AddComponentParameter(48, "Label", GetHistoricalPriceGroupInputLabel(group));
				builder.AddComponentParameter(49, "Placeholder", "Historical price");
				// Adds the help button whose tooltip summarizes the group's token ids.
				builder.AddComponentParameter(50, "RenderRightContent", CreateHelpButtonRenderer(group));
				builder.AddComponentParameter(51, "OuterClass", InputOuterClass);
				builder.AddComponentParameter(52, "value", group.HistoricalPriceGroup);
				builder.AddComponentParameter(53, "valueChanged",
					EventCallback.Factory.Create<string>(this, value => group.HistoricalPriceGroup = value));
				builder.CloseComponent();

				// The expand button likewise needs more than one asset in the group.
				if (group.MissingHistoricalPrices.Count > 1)
				{
					builder.OpenComponent<Button>(54);
					builder.AddComponentParameter(55, "PrefixIcon", (IconType?)IconType.Plus);
					builder.AddComponentParameter(56, "DisplayType", (DisplayType?)DisplayType.Link);
					builder.AddComponentParameter(57, "OnClick",
						EventCallback.Factory.Create<MouseEventArgs>(this,
							() => FlipShowIndividually(group.TickerSymbol)));
					builder.AddComponentParameter(58, "Class", "pl-0");
					builder.AddAttribute(59, "ChildContent",
						(RenderFragment)(content => content.AddContent(60, "Set Price Individually")));
					builder.CloseComponent();
				}
			}
		}

		// Closes the scrollable container that holds all the price inputs.
		builder.CloseElement();
	}
}
