/*
 * Renders the agent account settings page at /agent/settings: a page title, then a pane with a
 * basic information portlet that holds rows for name, email, authentication methods and deleting
 * the account. Each Change or Delete button opens a modal through ModalService and awaits its
 * result. The name and delete flows then dispatch a Fluxor action request and await the request's
 * own Result task, and they show a success snackbar only when that task yields true. The email
 * flow dispatches nothing here and shows its snackbar whenever the modal was not canceled.
 */
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.DeleteModal;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;
using DorvoVan.UI.Blazor.Client.Web.Features.Agent.Settings.Layouts;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Agent.Core.Actions.UpdateAgentName;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Actions.DeleteUserAccount;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Settings.Pages;

[Route("/agent/settings")]
[Layout(typeof(SettingsLayout))]
public class Settings : ComponentBase
{
    /// <summary>
    /// Source of the signed-in user's claims, from which IdentityResolver reads the current email
    /// for the update-email modal.
    /// </summary>
    [Inject]
    public IStateLoader<UserState> UserState { get; set; }

    /// <summary>
    /// Source of the agent's current first and last name, which prefill the update-name modal.
    /// </summary>
    [Inject]
    public IStateLoader<AgentState> AgentState { get; set; }

    [Inject]
    public IUserIdentityResolver IdentityResolver { get; set; }

    [Inject]
    public IModalService ModalService { get; set; }

    [Inject]
    public ISnackbarService SnackbarService { get; set; }

    [Inject]
    public IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Supplies the page title. It is looked up with the same path as the Route attribute, so
    /// changing one without the other could show another route's title.
    /// </summary>
    [Inject]
    public IRouting Routing { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The sequence numbers continue from 0 to 48 across the nested fragments, so each frame in
        // this component keeps a distinct, stable number.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, Routing.TitleForRoute("/agent/settings"));
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");
        builder.OpenComponent<SettingsPane>(4);
        builder.AddAttribute(5, "Header", "My Account");
        builder.AddAttribute(6, "Body", (RenderFragment)(paneBuilder =>
        {
            paneBuilder.OpenComponent<Portlet>(7);
            paneBuilder.AddAttribute(8, "HeaderText", "BASIC INFORMATION");
            paneBuilder.AddAttribute(9, "Divider", true);
            paneBuilder.AddAttribute(10, "Body", (RenderFragment)(portletBuilder =>
            {
                portletBuilder.OpenElement(11, "div");
                portletBuilder.AddAttribute(12, "class", "divide-y divide-gray-200");
                portletBuilder.OpenComponent<SettingsRow>(13);
                portletBuilder.AddAttribute(14, "Header", "Name");
                portletBuilder.AddAttribute(15, "SubHeader", "Update your first and last name.");
                portletBuilder.AddAttribute(16, "Body", (RenderFragment)(rowBuilder =>
                {
                    rowBuilder.OpenComponent<Button>(17);
                    rowBuilder.AddAttribute(18, "DisplayType", (DisplayType?)DisplayType.Cta);
                    rowBuilder.AddAttribute(19, "SuffixIcon", (IconType?)IconType.ChevronRight);
                    rowBuilder.AddAttribute(20, "Size", (Size?)Size.Small);
                    rowBuilder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowUpdateNameModal));
                    rowBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(23, "Change");
                    }));
                    rowBuilder.CloseComponent();
                }));
                portletBuilder.CloseComponent();
                portletBuilder.AddMarkupContent(24, "\n                    ");
                portletBuilder.OpenComponent<SettingsRow>(25);
                portletBuilder.AddAttribute(26, "Header", "Email");
                portletBuilder.AddAttribute(27, "SubHeader", "Update your accounts email.");
                portletBuilder.AddAttribute(28, "Body", (RenderFragment)(rowBuilder =>
                {
                    rowBuilder.OpenComponent<Button>(29);
                    rowBuilder.AddAttribute(30, "DisplayType", (DisplayType?)DisplayType.Cta);
                    rowBuilder.AddAttribute(31, "SuffixIcon", (IconType?)IconType.ChevronRight);
                    rowBuilder.AddAttribute(32, "Size", (Size?)Size.Small);
                    rowBuilder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowUpdateEmailModal));
                    rowBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(35, "Change");
                    }));
                    rowBuilder.CloseComponent();
                }));
                portletBuilder.CloseComponent();
                portletBuilder.AddMarkupContent(36, "\n\n                    ");
                // Placed between the email and delete rows and given no parameters from this page.
                portletBuilder.OpenComponent<AuthenticationMethodsPortlet>(37);
                portletBuilder.CloseComponent();
                portletBuilder.OpenComponent<SettingsRow>(38);
                portletBuilder.AddAttribute(39, "Header", "Delete Account");
                portletBuilder.AddAttribute(40, "SubHeader", "Permanently delete your account.");
                portletBuilder.AddAttribute(41, "Body", (RenderFragment)(rowBuilder =>
                {
                    rowBuilder.OpenComponent<Button>(42);
                    rowBuilder.AddAttribute(43, "DisplayType", (DisplayType?)DisplayType.Cta);
                    rowBuilder.AddAttribute(44, "SuffixIcon", (IconType?)IconType.ChevronRight);
                    rowBuilder.AddAttribute(45, "Size", (Size?)Size.Small);
                    rowBuilder.AddAttribute(46, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowDeleteAccountModal));
                    rowBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(48, "Delete");
                    }));
                    rowBuilder.CloseComponent();
                }));
                portletBuilder.CloseComponent();
                portletBuilder.CloseElement();
            }));
            paneBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private async Task ShowDeleteAccountModal()
    {
        const string header = "Delete My Account";
        const string body = "Deleting account is permanent and cannot be undone! Are you sure you want to continue?";

        var parameters = new DeleteParameters(header, body);
        // The confirmation is shown without a close button, so the user answers with the modal's
        // own buttons. A false answer returns before anything is dispatched.
        var confirmed = await ModalService.Show<DeleteModal, DeleteParameters, bool>(parameters, DefaultOptions.StandardHideCloseButton);

        if (!confirmed) return;

        // The request carries its own Result completion source. The method stays suspended at the
        // await below until that source is completed, so the request must be dispatched before
        // awaiting it.
        var deleteUserAccountAction = new DeleteUserAccountActionRequest();
        Dispatcher.Dispatch(deleteUserAccountAction);

        // A false result shows no message here, and the page does not change.
        var success = await deleteUserAccountAction.Result.Task;
        if (success)
        {
            SnackbarService.Add("Your account has been scheduled for deletion", DisplayType.Success);
        }
    }

    private async Task ShowUpdateEmailModal()
    {
        // The email is read before the modal opens. The snackbar below quotes this value and
        // nothing from the modal's result.
        var email = IdentityResolver.GetEmail(UserState.Value.Claims);
        var parameters = new UpdateEmailParameters(email);

        var result = await ModalService.Show<UpdateEmailModal, UpdateEmailParameters, UpdateEmailResult>(parameters, DefaultOptions.Standard);
        // Only a non-canceled result shows the confirmation hint. No action is dispatched here, so
        // any change has to be confirmed through the e-mail link.
        if (!result.Canceled)
        {
            SnackbarService.Add($"Please check your email ({email}) to confirm this change", DisplayType.Success);
        }
    }

    private async Task ShowUpdateNameModal()
    {
        // Null names become empty strings, so the modal always starts from non-null values. For
        // example, an agent with no last name opens the modal with the last-name field blank.
        var parameters = new ChangeNameParameters(AgentState.Value.FirstName ?? string.Empty, AgentState.Value.LastName ?? string.Empty);

        var result = await ModalService.Show<UpdateNameModal, ChangeNameParameters, UpdateNameResult>(parameters, DefaultOptions.Standard);

        // A canceled modal leaves the stored name untouched, and nothing is dispatched.
        if (result.Canceled) return;

        // The new names come from the modal's result, not from the parameters it was opened with.
        var action = new UpdateAgentNameActionRequest { FirstName = result.FirstName, LastName = result.LastName };

        Dispatcher.Dispatch(action);

        // The same request-and-await pattern as the delete flow is used here. The success message
        // appears only after the dispatched update reports true.
        var success = await action.Result.Task;

        if (success)
        {
            SnackbarService.Add("Your name has been updated", DisplayType.Success);
        }
    }
}
