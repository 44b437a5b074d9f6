/*
 * Renders the individual account settings page and connects each settings row to a modal workflow.
 * The name, email and delete rows each get a button from ChangeButton that runs one of the
 * Show…Modal methods. Each method opens a modal through ModalService and stops if the user cancels
 * or declines. The name and delete flows then dispatch a Fluxor action and await its Result task
 * before showing a success snackbar. The email flow only shows a snackbar naming the address read
 * from the user's claims.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.DeleteModal;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Layouts;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Actions.UpdateIndividualName;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Actions.DeleteUserAccount;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Pages;

/// <summary>
/// The same path string is passed to Routing.TitleForRoute in BuildRenderTree, so both must change
/// together or the page title lookup will use a different route.
/// </summary>
[Route("/individual/settings")]
[Layout(typeof(SettingsLayout))]
public class Settings : StatefulComponent
{
    /// <summary>
    /// Claims from this state are the only source of the email shown in the update-email modal and
    /// the confirmation snackbar.
    /// </summary>
    [Inject] public required IStateLoader<UserState> UserState { get; set; }

    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject] public required IUserIdentityResolver IdentityResolver { get; set; }

    [Inject] public required IModalService ModalService { get; set; }

    [Inject] public required ISnackbarService SnackbarService { get; set; }

    [Inject] public required IDispatcher Dispatcher { get; set; }

    [Inject] public required IRouting Routing { get; set; }

   private async Task ShowUpdateEmailModal()
   {
       // The email is read when the button is clicked, so it reflects the claims at that moment,
       // not at first render.
       var email = IdentityResolver.GetEmail(UserState.Value.Claims);

       var parameters = new UpdateEmailParameters(email);

       var result = await ModalService.Show<UpdateEmailModal, UpdateEmailParameters, UpdateEmailResult>(parameters, 
           DefaultOptions.Standard);

       // Nothing is dispatched here. A non-canceled result only triggers the reminder to confirm
       // by email.
       if (!result.Canceled)
       {
           SnackbarService.Add($"Please check your email ({email}) to confirm this change", DisplayType.Success);
       }
   }

   private async Task ShowUpdateNameModal()
   {
       // Null names become empty strings, so the modal always receives two non-null values.
       var parameters = new ChangeNameParameters(IndividualState.Value.FirstName ?? string.Empty, IndividualState.Value.LastName ?? string.Empty);

       var result = await ModalService.Show<UpdateNameModal, ChangeNameParameters, UpdateNameResult>(parameters,
           DefaultOptions.Standard);

       if (result.Canceled)
       {
           return;
       }

       // Result is created before dispatch because the handler completes it and this method awaits
       // it right after Dispatch. A false outcome shows no message here.
       var request = new UpdateIndividualNameActionRequest()
       {
           Id = IndividualState.Value.IndividualId,
           FirstName = result.FirstName,
           LastName = result.LastName,
           Result = new(),
       };

       Dispatcher.Dispatch(request);

       // The modal stays closed while this waits, and the snackbar appears only after the action
       // reports success.
       var success = await request.Result.Task;

       if (success)
       {
           SnackbarService.Add($"Your name has been updated", DisplayType.Success);
       }
   }

   private async Task ShowDeleteAccountModal()
   {
       const string title = "Delete My Account";

       const string message = "Deleting account is permanent and cannot be undone! Are you sure you want to continue?";

       var parameters = new DeleteParameters(title, message);

       // The modal returns a plain bool, so false covers both declining and closing. The close
       // button is hidden by the chosen options.
       var result = await ModalService.Show<DeleteModal, DeleteParameters, bool>(parameters,
           DefaultOptions.StandardHideCloseButton);

       if (!result)
       {
           return;
       }

       var request = new DeleteUserAccountActionRequest();

       Dispatcher.Dispatch(request);

       // Completion of this task depends on whatever handles the delete action. The success text
       // says the deletion is scheduled, not that it has already happened.
       var success = await request.Result.Task;

       if (success)
       {
           SnackbarService.Add($"Your account has been scheduled for deletion", DisplayType.Success);
       }
   }

   protected override void BuildRenderTree(RenderTreeBuilder builder)
   {
       builder.OpenComponent<PageTitle>(0);
       // The nested lambda is its own render fragment, so its sequence number continues
       // independently of the outer builder.
       builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
           title.AddContent(2, Routing.TitleForRoute("/individual/settings"))));
       builder.CloseComponent();

       builder.AddMarkupContent(3, "\n\n");

       // Sequence numbers only need to be unique and increasing within each fragment lambda. That
       // is why the pane fragment can use 24 and 25 while the portlet fragment also uses 24
       // through 28.
       builder.OpenComponent<SettingsPane>(4);
       builder.AddComponentParameter(5, "Header", "My Account");
       builder.AddAttribute(6, "Body", (RenderFragment)(pane =>
       {
           pane.OpenComponent<Portlet>(7);
           pane.AddComponentParameter(8, "HeaderText", "BASIC INFORMATION");
           pane.AddComponentParameter(9, "Divider", true);
           pane.AddAttribute(10, "Body", (RenderFragment)(portlet =>
           {
               portlet.OpenElement(11, "div");
               portlet.AddAttribute(12, "class", "divide-y divide-gray-200");

               portlet.OpenComponent<SettingsRow>(13);
               portlet.AddComponentParameter(14, "Header", "Name");
               portlet.AddComponentParameter(15, "SubHeader", "Update your first and last name.");
               portlet.AddComponentParameter(16, "UseSingleRowMobile", true);
               // Each row's Body is a fresh button fragment bound to its own handler. The delete
               // row passes the label "Delete" instead of the default "Change".
               portlet.AddAttribute(17, "Body", ChangeButton(ShowUpdateNameModal));
               portlet.CloseComponent();

               portlet.AddMarkupContent(18, "\n            ");

               portlet.OpenComponent<SettingsRow>(19);
               portlet.AddComponentParameter(20, "Header", "Email");
               portlet.AddComponentParameter(21, "SubHeader", "Update your accounts email.");
               portlet.AddComponentParameter(22, "UseSingleRowMobile", true);
               portlet.AddAttribute(23, "Body", ChangeButton(ShowUpdateEmailModal));
               portlet.CloseComponent();

               portlet.OpenComponent<SettingsRow>(24);
               portlet.AddComponentParameter(25, "Header", "Delete Account");
               portlet.AddComponentParameter(26, "SubHeader", "Permanently delete your account.");
               portlet.AddComponentParameter(27, "UseSingleRowMobile", true);
               portlet.AddAttribute(28, "Body", ChangeButton(ShowDeleteAccountModal, "Delete"));
               portlet.CloseComponent();

               portlet.CloseElement();
           }));
           pane.CloseComponent();

           pane.AddMarkupContent(24, "\n\n    ");

           pane.OpenComponent<AuthenticationMethodsPortlet>(25);
           pane.CloseComponent();
       }));
       builder.CloseComponent();
   }

   /// <summary>
   /// This is a separate fragment, so its sequence numbers restart at 0. It can be reused for any
   /// number of rows.
   /// </summary>
   private RenderFragment ChangeButton(Func<Task> onClick, string text = "Change") => button =>
   {
       button.OpenComponent<Button>(0);
       button.AddComponentParameter(1, "DisplayType", (DisplayType?)DisplayType.Light);
       button.AddComponentParameter(2, "SuffixIcon", (IconType?)IconType.ChevronRight);
       button.AddComponentParameter(3, "Size", (Size?)Size.Small);
       // The page is the callback's receiver, so the handler runs through this component's event
       // handling. The nullable casts match the Button parameter types.
       button.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
       button.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, text)));
       button.CloseComponent();
   };
}
