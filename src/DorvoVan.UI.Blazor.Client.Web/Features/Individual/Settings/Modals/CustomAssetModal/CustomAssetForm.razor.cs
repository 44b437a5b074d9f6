/*
 * Renders a form that creates a new user-scoped custom asset or edits the one passed in, and
 * submits it through Fluxor. OnInitialized seeds a FormModel from the UserScopedAsset parameter,
 * or leaves it blank, and wraps it in an EditContext. The inputs write straight into that model,
 * and AssetMapValidator holds its rules. A Save click checks validity and the assets loading
 * state, then dispatches a create or edit action carrying a TaskCompletionSource, and awaits it.
 * Only on a true result does it show a snackbar and invoke OnSubmit. A BlockchainId of -1 means no
 * blockchain and is sent as null.
 */
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.CreateUserScopedAsset;
using DorvoVan.UI.State.Features.Global.Assets.Actions.EditUserScopedAsset;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CustomAssetModal;

// Inside the namespace, so it wins over the DorvoVan.Blockchain namespace.
using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class CustomAssetForm : StatefulComponent
{
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    /// <summary>
    /// Null puts the form in create mode; a value puts it in edit mode and supplies the starting
    /// field values.
    /// </summary>
    [Parameter] public UserScopedAsset? UserScopedAsset { get; set; }
    [Parameter] public EventCallback OnCancel { get; set; }
    [Parameter] public EventCallback OnSubmit { get; set; }

    /// <summary>
    /// True only while a create or edit action is being awaited; it disables Save through
    /// FormIsInvalid and swaps the button text for a spinner.
    /// </summary>
    private bool _formIsSaving;
    
    /// <summary>
    /// Both are assigned in OnInitialized before the first render, so they are never read while
    /// still null.
    /// </summary>
    private EditContext _context = default!;
    private FormModel _formModel = default!;

    /// <summary>
    /// Calls _context.Validate() on every read, so each render reruns all rules and refreshes the
    /// validation messages, besides gating submission.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || FormIsLoading || _formIsSaving;
    
    /// <summary>
    /// Any loading value other than Loaded, including a failed load, keeps the form treated as
    /// invalid.
    /// </summary>
    private bool FormIsLoading => AssetsState.Value.UserScopedAssetsLoadingValue != LoadingValue.Loaded;

    /// <summary>
    /// Rebuilt on every read because it is an expression-bodied property. Options are keyed by the
    /// enum's integer value so the select's int Value finds its option.
    /// </summary>
    private static Dictionary<int, SelectOptionValue<int, SelectOptionData>> BlockchainOptions => Enum.GetValues<Blockchain>()
        .Select(blockchain => new SelectOptionValue<int, SelectOptionData>
        {
            DisplayValue = blockchain.ToString(),
            Value = (int) blockchain,
            ImageUrl = blockchain.GetIconUrl()
        })
        .OrderBy(p => p.DisplayValue)
        .ToDictionary(o => o.Value, o => o);
    
    private void HandleBlockchainIdValueChanged(int blockchainId)
    {
        _formModel.BlockchainId = blockchainId;
    }
    
    /// <summary>
    /// The guard also stops a second click while saving: _formIsSaving is already true, so
    /// FormIsInvalid returns true and nothing is dispatched.
    /// </summary>
    private async Task OnSubmitClick()
    {
        if (FormIsInvalid)
        {
            return;
        }

        // Set before the await so that a render during the save shows the spinner and a disabled
        // button.
        _formIsSaving = true;

        if (UserScopedAsset == null)
        {
            await CreateUserScopedAsset();
        }
        else
        {
            await EditUserScopedAsset();
        }

        _formIsSaving = false;
    }

    /// <summary>
    /// Creating uses an empty Id. The method suspends on action.Result until whatever handles the
    /// dispatched action completes it with true or false.
    /// </summary>
    private async Task<bool> CreateUserScopedAsset()
    {
        var action = new CreateUserScopedAssetActionRequest
        {
            Id = string.Empty,
            DisplayName = _formModel.DisplayName,
            TickerSymbol = _formModel.TickerSymbol,
            BlockchainId = _formModel.BlockchainId != -1 ? (Blockchain?) _formModel.BlockchainId : null,
            BlockchainAddress = _formModel.BlockchainAddress,
            TokenId = _formModel.TokenId,
            IsNft = _formModel.IsNft,
            Result = new TaskCompletionSource<bool>()
        };

        Dispatcher.Dispatch(action);
        var response = await action.Result.Task;

        // On a false result there is no snackbar and OnSubmit is not raised, so the parent is not
        // told that anything was saved.
        if (!response)
        {
            return false;
        }

        SnackbarService.Add("Custom asset created", DisplayType.Success, true, false);
        
        // The parent learns of success only through this callback, after the snackbar is queued.
        await OnSubmit.InvokeAsync();

        return true;
    }
    
    /// <summary>
    /// Editing needs the existing asset's Id. LogoUrl is copied from that asset because the form
    /// has no field for it.
    /// </summary>
    private async Task<bool> EditUserScopedAsset()
    {
        // A missing Id ends the edit with an error snackbar and dispatches no action.
        if (UserScopedAsset?.Id == null)
        {
            SnackbarService.Add("Unable to edit asset", DisplayType.Error, true, false);
            return false;
        }

        var action = new EditUserScopedAssetActionRequest
        {
            Id = UserScopedAsset.Id,
            LogoUrl = UserScopedAsset.LogoUrl,
            DisplayName = _formModel.DisplayName,
            TickerSymbol = _formModel.TickerSymbol,
            BlockchainId = _formModel.BlockchainId != -1 ? (Blockchain?) _formModel.BlockchainId : null,
            BlockchainAddress = _formModel.BlockchainAddress,
            TokenId = _formModel.TokenId,
            IsNft = _formModel.IsNft,
            Result = new TaskCompletionSource<bool>()
        };

        Dispatcher.Dispatch(action);
        var response = await action.Result.Task;

        if (!response)
        {
            return false;
        }

        SnackbarService.Add("Custom asset edited", DisplayType.Success, true, false);

        await OnSubmit.InvokeAsync();

        return true;
    }
    
    /// <summary>
    /// Entering a token ID forces IsNft on, but clearing it leaves IsNft unchanged. For example,
    /// with IsNft false, typing "5" sets it true, and erasing back to "" keeps it true.
    /// </summary>
    private void UpdateTokenIdValue(string tokenId)
    {
        _formModel.TokenId = tokenId;
        _formModel.IsNft = _formModel.IsNft || !string.IsNullOrEmpty(tokenId);
    }
    
    /// <summary>
    /// Turning the switch off is ignored while a token ID is present, which keeps the NFT flag
    /// consistent with the token ID. Turning it on is always accepted.
    /// </summary>
    private void SwitchIsNftValue(bool value)
    {
        if (value == false && !string.IsNullOrEmpty(_formModel.TokenId))
        {
            return;
        }
        
        _formModel.IsNft = value;
    }

    protected override void OnInitialized()
    {
        var formModel = new FormModel();

        if (UserScopedAsset != null)
        {
            // In edit mode a null BlockchainId on the asset becomes the -1 "none" sentinel used by
            // the select and the validator.
            formModel = new FormModel
            {
                DisplayName = UserScopedAsset.DisplayName,
                TickerSymbol = UserScopedAsset.TickerSymbol,
                BlockchainId = (int?) UserScopedAsset.BlockchainId ?? -1,
                BlockchainAddress = UserScopedAsset.BlockchainAddress,
                TokenId = UserScopedAsset.TokenId,
                IsNft = UserScopedAsset.IsNft
            };
        }

        _formModel = formModel;
        // The EditContext tracks this exact model instance. Assigning a new _formModel later
        // without a new context would leave validation checking the old object.
        _context = new EditContext(_formModel);
        
        base.OnInitialized();
    }

    /// <summary>
    /// The Cancel and Save buttons are rendered after the EditForm, not inside it. Saving runs
    /// through the Save button's OnClick handler.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _context);
        // EditForm's ChildContent receives the EditContext, but the lambda ignores it, because
        // BuildFormContent reads _formModel and _context directly.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>) (_ => BuildFormContent));
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "flex justify-end pt-2");

        builder.OpenComponent<Button>(5);
        builder.AddComponentParameter(6, "DisplayType", (DisplayType?) DisplayType.Secondary);
        builder.AddComponentParameter(7, "Size", (Size?) Size.Medium);
        builder.AddComponentParameter(8, "Class", "mr-2");
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
        builder.AddAttribute(10, "ChildContent", (RenderFragment) (content => content.AddContent(0, "Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(11);
        builder.AddComponentParameter(12, "DisplayType", (DisplayType?) DisplayType.Primary);
        builder.AddComponentParameter(13, "Size", (Size?) Size.Medium);
        builder.AddComponentParameter(14, "ButtonType", ButtonType.Submit);
        // Evaluated when the tree is built, so the button's state only updates when the component
        // re-renders.
        builder.AddComponentParameter(15, "Disabled", FormIsInvalid);
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OnSubmitClick)));
        builder.AddAttribute(17, "ChildContent", (RenderFragment) BuildSaveButtonContent);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Sequence numbers jump between groups (1–3, 10–19, 30–31, 40–53) so each group keeps stable
    /// numbers. Text inputs get their own region, so their internal 0–6 numbers cannot clash.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentValidationValidator>(0);
        builder.CloseComponent();

        AddTextInput(builder, 1, "Ticker Symbol", "Symbol...", () => _formModel.TickerSymbol, _formModel.TickerSymbol,
            value => _formModel.TickerSymbol = value);
        AddTextInput(builder, 2, "Display Name", "Name...", () => _formModel.DisplayName, _formModel.DisplayName,
            value => _formModel.DisplayName = value);

        builder.AddMarkupContent(3, "<hr class=\"-mx-8\">");

        // The same expression serves as ValueExpression and For, so BlockchainId validation
        // messages attach to this select.
        Expression<Func<int>> blockchainIdExpression = () => _formModel.BlockchainId;

        builder.OpenComponent<Select<int, int, SelectOptionData>>(10);
        builder.AddComponentParameter(11, "Placeholder", "Blockchain...");
        builder.AddComponentParameter(12, "Label", "Blockchain");
        builder.AddComponentParameter(13, "Value", _formModel.BlockchainId);
        builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(HandleBlockchainIdValueChanged)));
        builder.AddComponentParameter(15, "ValueExpression", blockchainIdExpression);
        builder.AddComponentParameter(16, "For", blockchainIdExpression);
        builder.AddComponentParameter(17, "Options", BlockchainOptions);
        builder.AddComponentParameter(18, "Searchable", true);
        builder.AddComponentParameter(19, "ShowClearButton", true);
        builder.CloseComponent();

        AddTextInput(builder, 30, "Blockchain Address", "Address...", () => _formModel.BlockchainAddress, _formModel.BlockchainAddress,
            value => _formModel.BlockchainAddress = value);
        // Goes through UpdateTokenIdValue instead of a plain setter so that typing a token ID can
        // also switch IsNft on.
        AddTextInput(builder, 31, "Token Id", "Token...", () => _formModel.TokenId, _formModel.TokenId,
            UpdateTokenIdValue);

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "my-4 rounded flex items-center");

        builder.OpenElement(42, "div");
        builder.OpenComponent<Tooltip>(43);
        builder.AddComponentParameter(44, "WrapperClass", "flex items-center text-gray-800 text-base");
        builder.AddComponentParameter(45, "Placement", (Placement?) Placement.Right);
        builder.AddComponentParameter(46, "Content", "Declares the asset as an NFT even if an address and token ID are not provided.");
        builder.AddAttribute(47, "ChildContent", (RenderFragment) BuildNftLabel);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<Switch>(48);
        builder.AddComponentParameter(49, "Size", (Size?) Size.Small);
        builder.AddComponentParameter(50, "Class", "ml-auto");
        // If SwitchIsNftValue refuses a change, the model keeps IsNft true and the next render
        // pushes true back into the switch.
        builder.AddComponentParameter(51, "Value", _formModel.IsNft);
        builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(SwitchIsNftValue)));
        builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<bool>>) (() => _formModel.IsNft));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The region isolates the sequence numbers used inside it, which is what lets one helper be
    /// called several times with only the outer sequence differing.
    /// </summary>
    private void AddTextInput(RenderTreeBuilder builder, int sequence, string label, string placeholder,
        Expression<Func<string?>> field, string? value, Action<string> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<Input>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Placeholder", placeholder);
        builder.AddComponentParameter(3, "For", field);
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(6, "ValueExpression", field);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Static because it reads no instance state.
    /// </summary>
    private static void BuildNftLabel(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<label class=\"font-medium\">NFT</label>");
        builder.OpenComponent<Icon>(1);
        builder.AddComponentParameter(2, "Type", IconType.InformationCircle);
        builder.AddComponentParameter(3, "Class", "flex-shrink-0 ml-1.5");
        builder.AddComponentParameter(4, "Size", (Size?) Size.Small);
        builder.CloseComponent();
    }

    /// <summary>
    /// The two branches use different sequence numbers (0–7 versus 8), so the diff treats the
    /// spinner and the plain label as different content.
    /// </summary>
    private void BuildSaveButtonContent(RenderTreeBuilder builder)
    {
        if (_formIsSaving)
        {
            builder.OpenElement(0, "div");
            builder.AddContent(1, "Saving");
            builder.OpenComponent<Icon>(2);
            builder.AddComponentParameter(3, "Type", IconType.Spinner);
            builder.AddComponentParameter(4, "Size", (Size?) Size.Small);
            builder.AddComponentParameter(5, "Spin", true);
            builder.AddComponentParameter(6, "Fill", Fill.Current);
            builder.AddComponentParameter(7, "Class", "text-gray-700 ml-2");
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        builder.AddMarkupContent(8, "<div>Save</div>");
    }

    /// <summary>
    /// BlockchainId starts at -1, meaning no blockchain chosen. The two strings start as null
    /// despite default!, and the NotEmpty rules reject that.
    /// </summary>
    public class FormModel
    {
        public string TickerSymbol { get; set; } = default!;
        public string DisplayName { get; set; } = default!;
        public int BlockchainId { get; set; } = -1;
        public string? BlockchainAddress { get; set; }
        public string? TokenId { get; set; }
        public bool IsNft { get; set; }
    }

    public class AssetMapValidator : AbstractValidator<FormModel>
    {
        public AssetMapValidator()
        {
            RuleFor(o => o.TickerSymbol).NotEmpty().MaximumLength(100);
            RuleFor(o => o.DisplayName).NotEmpty().MaximumLength(200);

            // The next two rules pair up: choosing a blockchain requires an address, and giving an
            // address requires a blockchain. With both empty, neither rule fires.
            RuleFor(o => o.BlockchainAddress).NotEmpty()
                .When(o => o.BlockchainId != -1)
                .WithMessage("Please enter the asset's contract address if you select a blockchain");

            // For example, BlockchainAddress "0xabc" with BlockchainId -1 fails here, while the
            // address rule above is skipped.
            RuleFor(o => o.BlockchainId).NotEqual(-1)
                .When(o => !string.IsNullOrEmpty(o.BlockchainAddress))
                .WithMessage("Please select the blockchain if you provide a contract address");
        }
    }
}
