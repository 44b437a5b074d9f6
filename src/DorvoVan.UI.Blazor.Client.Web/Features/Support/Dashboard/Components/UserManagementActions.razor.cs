/*
 * Renders a "User Actions" dropdown for the user currently selected in the support store, and
 * turns each menu choice into a Fluxor action. The button opens a Menu whose items depend on three
 * things: the selected user's type, the IsEditDisabled parameter, and whether the signed-in user's
 * role resolves to "admin". Navigation items dispatch select requests straight away. Actions that
 * change data first await a modal from the modal service and dispatch only on a confirmed or
 * non-canceled result. Requests that carry OnSuccess and OnFail callbacks report back through the
 * snackbar, with success and failure shown in different display types.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.CreateUserModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ReportPurchaseModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Support.Core.Actions.ChangeUserState;
using DorvoVan.UI.State.Features.Support.Core.Actions.CreateUser;
using DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;
using DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectIndividual;
using DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

/// <summary>
/// The render tree is built by hand, so each builder call has a fixed sequence number. Blazor's
/// diff uses these numbers to match frames between renders, so they must stay unique and stable,
/// including inside the conditional blocks.
/// </summary>
public class UserManagementActions : ComponentBase
{
    [Inject] public ISnackbarService SnackbarService { get; set; } = null!;
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    [Inject] public IModalService ModalService { get; set; } = null!;
    /// <summary>
    /// Supplies the selected user. Reading it through Value at render time means each render sees
    /// the current selection.
    /// </summary>
    [Inject] public IState<SupportState> SupportState { get; set; } = null!;
    /// <summary>
    /// Only its Claims are read, to resolve the role for the admin check.
    /// </summary>
    [Inject] public IState<UserState> UserState { get; set; } = null!;
    [Inject] public IUserIdentityResolver IdentityResolver { get; set; } = null!;
    /// <summary>
    /// Set by the parent. When true, the lock, unlock and delete items are shown but do not act,
    /// and the edit item offers to enable editing.
    /// </summary>
    [Parameter] public bool IsEditDisabled { get; set; }

    /// <summary>
    /// Assigned through the reference capture in BuildRenderTree. The expander button uses it to
    /// toggle the menu open or closed.
    /// </summary>
    private Menu _menu = null!;

    private string _menuHeaderClasses = "text-base font-medium text-gray-700 px-4 py-1 border-b";
    private string _menuTextClasses = "text-base font-normal text-gray-900 px-4 py-1 border-t";
    /// <summary>
    /// Adds the not-allowed cursor and greyed text to the state-changing items only while editing
    /// is disabled; otherwise it adds no class.
    /// </summary>
    private string MenuDisabledClasses => IsEditDisabled ? "cursor-not-allowed text-gray-600" : string.Empty;

    /// <summary>
    /// Null when nothing is selected. The expander button is disabled in that case, which is what
    /// the handlers below rely on when they use the null-forgiving operator.
    /// </summary>
    private SelectedUser? SelectedUser => SupportState.Value.SelectedUser;
    /// <summary>
    /// Compares the resolved role with "admin" exactly and case-sensitively. Any other value,
    /// including a different casing, hides the delete item.
    /// </summary>
    private bool IsAdmin => IdentityResolver.GetUserRole(UserState.Value.Claims) == "admin";

    /// <summary>
    /// One options instance is shared by every modal this component opens.
    /// </summary>
    private ModalOptions _modalOptions = DefaultOptions.StandardAllowOverflow;

    /// <summary>
    /// Menu receives the expander and item fragments as parameters. Origin is passed as a nullable
    /// value to match the parameter's type.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Menu>(0);
        builder.AddComponentParameter(1, "Origin", (Origin?)Origin.BottomRight);
        // The boolean the fragment receives is ignored, so the button looks the same whether the
        // menu is open or closed.
        builder.AddAttribute(2, "Expander", (RenderFragment<bool>)(expanded => RenderExpander));
        builder.AddAttribute(11, "Items", (RenderFragment)RenderItems);
        // Stores the created Menu instance in _menu, which RenderExpander binds its click to.
        builder.AddComponentReferenceCapture(105, value => _menu = (Menu)value);
        builder.CloseComponent();
    }

    private void RenderExpander(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(3);
        builder.AddComponentParameter(4, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(5, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(6, "SuffixIcon", (IconType?)IconType.ChevronDown);
        // Disabled while no user is selected, so none of the menu items can be reached without a
        // selection.
        builder.AddComponentParameter(7, "Disabled", SelectedUser == null);
        // The method group is bound when this fragment runs, so _menu must already hold the
        // captured Menu at that point.
        builder.AddComponentParameter(8, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(_menu.ToggleExpand)));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "User Actions")));
        builder.CloseComponent();
    }

    private void RenderItems(RenderTreeBuilder builder)
    {
        // The Individual and Agent sections are mutually exclusive on UserType. With no selection
        // neither appears, leaving only the edit section.
        if (SelectedUser?.UserType == UserType.Individual)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", _menuHeaderClasses);
            builder.AddContent(14, "Individual");
            builder.CloseElement();
            // This whitespace markup only separates rendered elements in the output and carries no
            // content.
            builder.AddMarkupContent(15, "\n            ");

            builder.OpenComponent<MenuItem>(16);
            builder.AddComponentParameter(17, "Icon", (IconType?)IconType.Import);
            builder.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(19, "HighlightType", (DisplayType?)DisplayType.Neutral);
            // Each stage item passes its own Feature value. The four items differ only in icon,
            // label and the feature sent with the selection request.
            builder.AddComponentParameter(20, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnGoToIndividual(Feature.Import)));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, "Import Stage")));
            builder.CloseComponent();
            builder.AddMarkupContent(23, "\n            ");

            builder.OpenComponent<MenuItem>(24);
            builder.AddComponentParameter(25, "Icon", (IconType?)IconType.Transactions);
            builder.AddComponentParameter(26, "DisplayType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(27, "HighlightType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(28, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnGoToIndividual(Feature.Transactions)));
            builder.AddAttribute(29, "ChildContent", (RenderFragment)(content => content.AddContent(30, "Transactions Stage")));
            builder.CloseComponent();
            builder.AddMarkupContent(31, "\n            ");

            builder.OpenComponent<MenuItem>(32);
            builder.AddComponentParameter(33, "Icon", (IconType?)IconType.Report);
            builder.AddComponentParameter(34, "DisplayType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(35, "HighlightType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(36, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnGoToIndividual(Feature.Report)));
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(content => content.AddContent(38, "Report Stage")));
            builder.CloseComponent();
            builder.AddMarkupContent(39, "\n            ");

            builder.OpenComponent<MenuItem>(40);
            builder.AddComponentParameter(41, "Icon", (IconType?)IconType.Portfolio);
            builder.AddComponentParameter(42, "DisplayType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(43, "HighlightType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(44, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => OnGoToIndividual(Feature.Portfolio)));
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(content => content.AddContent(46, "Portfolio Stage")));
            builder.CloseComponent();
        }

        if (SelectedUser?.UserType == UserType.Agent)
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", _menuHeaderClasses);
            builder.AddContent(49, "Agent");
            builder.CloseElement();
            builder.AddMarkupContent(50, "\n            ");

            builder.OpenComponent<MenuItem>(51);
            builder.AddComponentParameter(52, "Icon", (IconType?)IconType.Dashboard);
            builder.AddComponentParameter(53, "DisplayType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(54, "HighlightType", (DisplayType?)DisplayType.Neutral);
            builder.AddComponentParameter(55, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnGoToAgent)));
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(content => content.AddContent(57, "Agent Dashboard")));
            builder.CloseComponent();
        }

        // The Edit User section is rendered for every user type.
        builder.OpenElement(58, "div");
        builder.AddAttribute(59, "class", _menuHeaderClasses);
        builder.AddContent(60, "Edit User");
        builder.CloseElement();
        builder.AddMarkupContent(61, "\n        ");

        builder.OpenComponent<MenuItem>(62);
        builder.AddComponentParameter(63, "Icon", (IconType?)IconType.Edit);
        builder.AddComponentParameter(64, "DisplayType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(65, "HighlightType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(66, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnEnableEdit)));
        // This item works the opposite way to the items below it. While edit is disabled, it is
        // active and reads "Enable Edit"; once edit is enabled, it is disabled and reads "Edit
        // Enabled".
        builder.AddComponentParameter(67, "Disabled", !IsEditDisabled);
        builder.AddComponentParameter(68, "Clickable", IsEditDisabled);
        builder.AddAttribute(69, "ChildContent",
            (RenderFragment)(content => content.AddContent(70, IsEditDisabled ? "Enable Edit" : "Edit Enabled")));
        builder.CloseComponent();

        // Shown only while edit is disabled, as a hint above the items that cannot yet be used.
        if (IsEditDisabled)
        {
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", _menuTextClasses);
            builder.AddContent(73, "Please enable edit to use this functions.");
            builder.CloseElement();
        }

        builder.OpenComponent<MenuItem>(74);
        // Lock, unlock and delete share one pattern: Disabled follows IsEditDisabled, Clickable is
        // its negation, and MenuDisabledClasses supplies the matching cursor and colour.
        builder.AddComponentParameter(75, "Class", MenuDisabledClasses);
        builder.AddComponentParameter(76, "Icon", (IconType?)IconType.Lock);
        builder.AddComponentParameter(77, "DisplayType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(78, "HighlightType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(79, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenLockUserModal)));
        builder.AddComponentParameter(80, "Disabled", IsEditDisabled);
        builder.AddComponentParameter(81, "Clickable", !IsEditDisabled);
        builder.AddAttribute(82, "ChildContent",
            (RenderFragment)(content => content.AddMarkupContent(83, "\n            Lock User\n        ")));
        builder.CloseComponent();
        builder.AddMarkupContent(84, "\n        ");

        builder.OpenComponent<MenuItem>(85);
        builder.AddComponentParameter(86, "Class", MenuDisabledClasses);
        builder.AddComponentParameter(87, "Icon", (IconType?)IconType.Unlock);
        builder.AddComponentParameter(88, "DisplayType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(89, "HighlightType", (DisplayType?)DisplayType.Neutral);
        builder.AddComponentParameter(90, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenUnlockUserModal)));
        builder.AddComponentParameter(91, "Disabled", IsEditDisabled);
        builder.AddComponentParameter(92, "Clickable", !IsEditDisabled);
        builder.AddAttribute(93, "ChildContent",
            (RenderFragment)(content => content.AddMarkupContent(94, "\n            Unlock User\n        ")));
        builder.CloseComponent();

        // The delete item is rendered only for admins. For other users it is absent rather than
        // disabled.
        if (IsAdmin)
        {
            builder.OpenComponent<MenuItem>(95);
            builder.AddComponentParameter(96, "Class", MenuDisabledClasses);
            builder.AddComponentParameter(97, "Icon", (IconType?)IconType.Delete);
            builder.AddComponentParameter(98, "DisplayType", (DisplayType?)DisplayType.Danger);
            builder.AddComponentParameter(99, "HighlightType", (DisplayType?)DisplayType.Danger);
            builder.AddComponentParameter(100, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OpenDeleteUserModal)));
            builder.AddComponentParameter(101, "Disabled", IsEditDisabled);
            builder.AddComponentParameter(102, "Clickable", !IsEditDisabled);
            builder.AddAttribute(103, "ChildContent", (RenderFragment)(content => content.AddContent(104, "Delete User")));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Uses the selected user's email as the key for the agent selection. It can only be reached
    /// through the menu, which requires a selection.
    /// </summary>
    private void OnGoToAgent()
    {
        Dispatcher.Dispatch(new SelectAgentActionRequest { EmailAddress = SelectedUser!.Email });
    }

    /// <summary>
    /// Works like the agent path but also carries which stage to open, for example Feature.Report
    /// from the "Report Stage" item.
    /// </summary>
    private void OnGoToIndividual(Feature feature)
    {
        Dispatcher.Dispatch(new SelectIndividualActionRequest 
            { EmailAddress = SelectedUser!.Email, Feature = feature });
    }

    /// <summary>
    /// Sends both the email and the id converted to a string. This component does not change
    /// IsEditDisabled itself; that value comes from the parent.
    /// </summary>
    private void OnEnableEdit()
    {
        Dispatcher.Dispatch(new EnableUserEditActionRequest
            { UserEmail = SelectedUser!.Email, UserId = SelectedUser.Id.ToString() });
    }

    /// <summary>
    /// Starts with empty parameters, so nothing about the selected user is prefilled in the create
    /// form.
    /// </summary>
    private async Task OpenCreateUserModal()
    {
        var parameters = new UserManagementParams();
        
        var result = await ModalService.Show<CreateUserModal, UserManagementParams, CreateUserResult>(parameters, _modalOptions);

        // A canceled modal and an empty email both leave the store untouched.
        if (!result.Canceled && !string.IsNullOrEmpty(result.Email))
        {
            // Enum.Parse ignores case here, so "agent" and "Agent" both map to UserType.Agent. A
            // name that matches no member throws ArgumentException.
            Dispatcher.Dispatch(new CreateUserActionRequest
            {
                Email = result.Email,
                UserType = (UserType) Enum.Parse(typeof(UserType), result.UserType, true),
                OnSuccess = HandleSupportActionSuccess,
                OnFail = HandleSupportActionFail
            });
        }
    }

    private async Task OpenDeleteUserModal()
    {
        // The title reads the email with ?., so building it cannot throw even without a selection.
        string title = $"Delete {SelectedUser?.Email}";
        string description = "Are you sure you want to delete this user?";
        string confirmBtnTxt = "Delete User";
        var confirmationParams = new ConfirmationParameters(title, description, confirmBtnTxt);

        // Waits until the confirmation modal closes. Only a true result continues, so dismissing
        // the modal does nothing.
        bool deleteConfirmed = await ModalService
            .Show<ConfirmationModal, ConfirmationParameters, bool>(confirmationParams, _modalOptions);

        if (deleteConfirmed)
        {
            // The id and email are read after the await, so they come from whichever user is
            // selected when the modal closes.
            Dispatcher.Dispatch(new DeleteUserActionRequest()
            {
                UserId = SelectedUser!.Id.ToString(),
                Email = SelectedUser.Email,
                OnSuccess = HandleSupportActionSuccess,
                OnFail = HandleSupportActionFail
            });
        }
    }

    /// <summary>
    /// Lock and unlock both use ChangeUserStateActionRequest. They differ only in their texts and
    /// the UserStateAction value.
    /// </summary>
    private async Task OpenLockUserModal()
    {
        string title = $"Lock User for {SelectedUser?.Email}";
        string description = "Are you sure you want to lock this user?";
        string confirmBtnTxt = "Lock User";
        var confirmationParams = new ConfirmationParameters(title, description, confirmBtnTxt);

        bool lockConfirmed = await ModalService
            .Show<ConfirmationModal, ConfirmationParameters, bool>(confirmationParams, _modalOptions);

        if (lockConfirmed)
        {
            // Success and failure messages come from whatever handles the request, and are shown
            // through the two handlers at the end of this class.
            Dispatcher.Dispatch(new ChangeUserStateActionRequest
            {
                UserId = SelectedUser!.Id.ToString(),
                Email = SelectedUser.Email,
                Action = UserStateAction.Lock,
                OnSuccess = HandleSupportActionSuccess,
                OnFail = HandleSupportActionFail
            });
        }
    }

    private async Task OpenUnlockUserModal()
    {
        string title = $"Unlock User for {SelectedUser?.Email}";
        string description = "Are you sure you want to unlock this user?";
        string confirmBtnTxt = "Unlock User";
        var confirmationParams = new ConfirmationParameters(title, description, confirmBtnTxt);

        bool unlockConfirmed = await ModalService
            .Show<ConfirmationModal, ConfirmationParameters, bool>(confirmationParams, _modalOptions);

        if (unlockConfirmed)
        {
            // The same request as lock, sent with UserStateAction.Unlock.
            Dispatcher.Dispatch(new ChangeUserStateActionRequest
            {
                UserId = SelectedUser!.Id.ToString(),
                Email = SelectedUser.Email,
                Action = UserStateAction.Unlock,
                OnSuccess = HandleSupportActionSuccess,
                OnFail = HandleSupportActionFail
            });
        }
    }

    /// <summary>
    /// The report modal reuses UserManagementParams, with a title and description that name the
    /// selected user's email.
    /// </summary>
    private async Task OpenReportCreditModal()
    {
        var parameters = new UserManagementParams
        {
            EmailAddress = SelectedUser?.Email,
            Title = "Credit Report Purchase",
            Description = $"Enter a tax year to credit a free report to {SelectedUser?.Email}."
        };

        var result = await ModalService.Show<ReportPurchaseModal, UserManagementParams, ReportPurchaseResult>(parameters, _modalOptions);

        // A canceled modal returns before any dispatch. Otherwise the tax year chosen in the modal
        // is sent with the Credit action.
        if (result.Canceled)
        {
            return;
        }

        Dispatcher.Dispatch(new UpdateUserPurchaseActionRequest
            { Action = UserPurchaseAction.Credit, TaxYear = result.TaxYear});
    }

    /// <summary>
    /// Mirrors the credit flow, with a different title and description and the Void action.
    /// </summary>
    private async Task OpenReportVoidModal()
    {
        UserManagementParams parameters = new()
        {
            EmailAddress = SelectedUser?.Email,
            Title = "Void Report Purchase",
            Description = $"Enter a tax year to revoke a purchase from {SelectedUser?.Email}."
        };

        var result = await ModalService.Show<ReportPurchaseModal, UserManagementParams, ReportPurchaseResult>(parameters, _modalOptions);

        if (result.Canceled)
        {
            return;
        }
        
        // Sets no OnSuccess or OnFail, so this component shows no snackbar for purchase updates.
        Dispatcher.Dispatch(new UpdateUserPurchaseActionRequest
            { Action = UserPurchaseAction.Void, TaxYear = result.TaxYear});
    }

    /// <summary>
    /// Shows success messages with DisplayType.Success. The third argument is passed the same way
    /// for both outcomes.
    /// </summary>
    private void HandleSupportActionSuccess(string msg)
    {
        SnackbarService.Add(msg, DisplayType.Success, true);
    }

    /// <summary>
    /// Failure messages differ from success messages only in using DisplayType.Error.
    /// </summary>
    private void HandleSupportActionFail(string msg)
    {
        SnackbarService.Add(msg, DisplayType.Error, true);
    }
}
