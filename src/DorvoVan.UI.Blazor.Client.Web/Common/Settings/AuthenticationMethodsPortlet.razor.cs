/*
 * A Blazor settings panel that manages a user's sign-in methods. On init it dispatches a request
 * to load authentication methods, then reads claims and user state from the injected state loader
 * to decide which provider buttons appear or are disabled. Connecting a provider opens a window on
 * a server route and falls back to navigating the current tab. Removing a method, changing
 * password login and resending the verification email each show a modal first and dispatch a
 * Fluxor action only on confirmation. Only the verification email flow awaits its outcome here,
 * through a TaskCompletionSource carried by the action.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Actions.EditRequireSso;
using DorvoVan.UI.State.Features.User.Core.Actions.LoadAuthenticationMethods;
using DorvoVan.UI.State.Features.User.Core.Actions.RemoveExternalAuthenticationMethod;
using DorvoVan.UI.State.Features.User.Core.Actions.ResendVerificationEmail;
using DorvoVan.UI.State.Features.User.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings;

public partial class AuthenticationMethodsPortlet : StatefulComponent
{
    [Inject] public IStateLoader<UserState> UserState { get; set; } = null!;
    [Inject] public IUserIdentityResolver IdentityResolver { get; set; } = null!;

    [Inject] public IModalService ModalService { get; set; } = null!;

    [Inject] public IDispatcher Dispatcher { get; set; } = null!;

    [Inject] public ISnackbarService SnackbarService { get; set; } = null!;

    [Inject] public NavigationManager NavigationManager { get; set; } = null!;

    [Inject] public IJSRuntimeService JSRuntimeService { get; set; } = null!;

    private string UserEmail => IdentityResolver.GetEmail(UserState.Value.Claims);
    private bool UserIsVerified => IdentityResolver.HasVerifiedEmail(UserState.Value.Claims);
    private string UserRole => IdentityResolver.GetUserRole(UserState.Value.Claims);
    /// <summary>
    /// The pattern binds before the &amp;&amp;, so this is true only for the "individual" or
    /// "agent" roles with an unverified email; any other role never has the button disabled here.
    /// </summary>
    private bool DisableConnectButton => UserRole is "individual" or "agent" && !UserIsVerified;

    private readonly PasswordSettingsFormModel _passwordSettingsFormModel = new();

    private bool ShowAddAuthenticationMethod(AuthenticationProvider provider)
    {
        // A provider must be enabled to be offered. For the "individual" role it is also hidden
        // once any linked method uses the same provider, so such a user gets at most one per
        // provider; other roles can add it again.
        return (UserRole != "individual" ||
                UserState.Value.AuthenticationMethods.All(x => x.Provider != provider.Provider)) &&
               provider.Enabled;
    }

    protected override void OnInitialized()
    {
        // The load runs asynchronously, so the first render can read state from before the methods
        // arrive.
        Dispatcher.Dispatch(new LoadAuthenticationMethodsRequestAction());

        base.OnInitialized();
    }


    private async Task HandleAuthenticationEnable(AuthenticationProvider provider)
    {
        var authControllerRoute = "bff";
        var controllerMethodRoute = "connect-external-auth";
        // The URL is the app's base URI followed by "bff/connect-external-auth" and the provider
        // name as the provider query value.
        var url = $"{NavigationManager.BaseUri}{authControllerRoute}/{controllerMethodRoute}?provider={provider.Provider}";

        // The window is named after the provider; a false result falls back to opening the same
        // URL with the Self target, which replaces the current page.
        var result = await JSRuntimeService.OpenWindow(provider.Provider, url);

        if (!result)
        {
            await JSRuntimeService.OpenLink(url, Target.Self.ToDescriptionString());
        }
    }

    private async Task HandleAuthenticationDisable(AuthenticationProvider provider, AuthenticationMethod method)
    {
        var title = $"Remove {provider.DisplayName} Sign-In";
        var description = $"Are you sure you want to remove {provider.DisplayName}?";

        var confirmationParameters = new ConfirmationParameters(
            title,
            description,
            "Remove",
            ConfirmButtonType: DisplayType.Warning
        );

        // The modal resolves to a bool; only true dispatches the removal, and a cancel leaves
        // state untouched.
        var result = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
            confirmationParameters,
            DefaultOptions.Standard
        );

        if (result)
        {
            Dispatcher.Dispatch(new RemoveExternalAuthenticationMethodRequestAction { AuthenticationMethod = method });
        }
    }

    private async Task HandlePasswordEnabledChange()
    {
        // This only stops the flow when the user has no connected method and password login is
        // currently on. The switch is also disabled in the markup when no method is connected.
        if (UserState.Value.AuthenticationMethods.Count == 0 && UserState.Value.PasswordEnabled)
        {
            SnackbarService.Add("Please connect an authentication method before disabling password login.",
                DisplayType.Warning);
            return;
        }

        // Confirmation is requested only when the user has no password yet, which is when a new
        // one is being set.
        var parameters = new ConfirmPasswordModal.ConfirmPasswordParameters
        {
            RequireConfirmation = !UserState.Value.PasswordExists
        };

        var result = await ModalService.Show<ConfirmPasswordModal.ConfirmPasswordModal,
            ConfirmPasswordModal.ConfirmPasswordParameters, ConfirmPasswordModal.ConfirmPasswordResult>(
            parameters, DefaultOptions.Standard);

        // A cancelled or failed modal stops here, so no request is dispatched.
        if (!result.Success)
        {
            return;
        }

        // Enable carries PasswordEnabled as read at dispatch time, alongside the password entered
        // in the modal.
        Dispatcher.Dispatch(new EditRequireSsoRequestAction
        {
            Password = result.Password,
            ConfirmPassword = result.ConfirmPassword,
            Enable = UserState.Value.PasswordEnabled
        });
    }

    private async Task ShowSendVerificationEmailModal()
    {
        var title = "Send Verification Email";
        var description = $"Send verification email to {UserEmail} ?";

        var confirmationParameters = new ConfirmationParameters(
            title,
            description,
            "Send",
            DisplayType.Info,
            true
        );

        var result = await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(
            confirmationParameters,
            DefaultOptions.Standard
        );

        if (!result)
        {
            return;
        }

        // The action carries its own TaskCompletionSource so this method can await the result of
        // the dispatched request; the success snackbar appears only when it completes with true.
        var action = new ResendVerificationEmailActionRequest { Result = new TaskCompletionSource<bool>() };
        Dispatcher.Dispatch(action);
        if (await action.Result.Task)
        {
            SnackbarService.Add("Please check your email: " + UserEmail + " to confirm this change", DisplayType.Success);
        }
    }

    /// <summary>
    /// Has no members; it only backs the readonly form model field above.
    /// </summary>
    public record PasswordSettingsFormModel
    {
    }
}
