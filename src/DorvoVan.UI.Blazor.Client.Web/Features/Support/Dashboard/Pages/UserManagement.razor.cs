/*
 * Routed support page that takes the user to manage from query parameters and shows
 * user-management panels driven by the Fluxor SupportState. On initialization it dispatches a
 * SelectUserActionRequest when the query email differs from the currently selected user. While the
 * state reports loading, the page shows a loader; otherwise it shows the form, the actions and the
 * stats, and edit actions are enabled only when the selected user's Id matches the UserId query
 * value.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Support;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.State.Features.Support.Core.Actions.SelectUser;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Pages;

[Route("/support/dashboard")]
[Layout(typeof(SupportLayout))]
public class UserManagement : StatefulComponent
{
    #region Parameters

    [Inject]
    public IDispatcher Dispatcher { get; set; } = default!;

    [Inject]
    public IState<SupportState> SupportState { get; set; } = default!;

    [Inject]
    public IRouting Routing { get; set; } = default!;

    [Parameter]
    [SupplyParameterFromQuery]
    public string? UserId { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? UserEmail { get; set; }

    #endregion

    /// <summary>
    /// Compares the selected user's Id, as text, with the query value. With no selected user the
    /// left side is null, so edits are disabled whenever UserId is present, and enabled when UserId
    /// is also absent.
    /// </summary>
    private bool IsEditDisabled => SupportState.Value.SelectedUser?.Id.ToString() != this.UserId;

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Query-string decoding turns '+' into a space, so spaces are turned back into '+' to
        // recover email local parts that contain a plus sign.
        var email = this.UserEmail?.Replace(' ', '+');

        // No request is sent when the query has no email or that email is already selected, so
        // revisiting the page for the same user does not reload it.
        if (email is not null && email != SupportState.Value.SelectedUser?.Email)
        {
            Dispatcher.Dispatch(new SelectUserActionRequest { EmailAddress = email });
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, Routing.TitleForRoute("/support/dashboard"));
        }));
        builder.CloseComponent();

        builder.OpenComponent<SettingsPane>(3);
        builder.AddComponentParameter(4, "Header", "User Management");
        builder.AddAttribute(5, "Body", (RenderFragment)(pane =>
        {
            pane.OpenComponent<Portlet>(6);
            pane.AddComponentParameter(7, "HeaderText", "User Actions");
            pane.AddComponentParameter(8, "Divider", true);
            pane.AddAttribute(9, "Body", (RenderFragment)(portlet =>
            {
                portlet.OpenElement(10, "div");
                portlet.AddAttribute(11, "class", "p-4");

                // Only the Loading value shows the loader; every other LoadingValue renders the
                // panels.
                if (SupportState.Value.LoadingValue == LoadingValue.Loading)
                {
                    portlet.OpenElement(12, "div");
                    portlet.AddAttribute(13, "class", "flex justify-center");
                    portlet.OpenComponent<VerticalLoader>(14);
                    portlet.CloseComponent();
                    portlet.CloseElement();
                }
                else
                {
                    // The two branches use different sequence numbers, so switching between loader
                    // and panels makes the diff replace those frames instead of reusing them.
                    portlet.OpenElement(15, "div");
                    portlet.AddAttribute(16, "class", "flex-col space-y-2");

                    portlet.OpenComponent<UserManagementForm>(17);
                    portlet.CloseComponent();

                    portlet.OpenComponent<UserManagementActions>(18);
                    // Recomputed on each render, so the flag follows SupportState once the
                    // selection request finishes.
                    portlet.AddComponentParameter(19, "IsEditDisabled", IsEditDisabled);
                    portlet.CloseComponent();

                    portlet.OpenComponent<UserManagementStats>(20);
                    portlet.CloseComponent();

                    portlet.CloseElement();
                }

                portlet.CloseElement();
            }));
            pane.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
