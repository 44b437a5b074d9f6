using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseTaxConsultationModal;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Canny;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.Infrastructure.Security.Providers;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Menus;

/// <summary>
/// Represents the user profile menu component.
/// </summary>
public partial class ProfileMenu
{
	private Menu _menuRef = null!;
	/// <summary>
	/// CSS class strings for the menu's header, footer and "New" badges, kept here so the markup
	/// refers to them by name.
	/// </summary>
	private const string MenuHeaderWrapperClass = "py-2.5 border-b cursor-default";
	private const string MenuHeaderClass = "flex flex-col w-full";
	private const string MenuHeaderNameClass = "font-medium space-x-1";
	private const string MenuHeaderEmailClass = "text-gray-800 truncate text-ellipsis";
	private const string MenuFooterClass = "py-2.5 font-medium border-t";
	private const string MenuBadgeClass = "rounded py-0.5 px-2 bg-primary-100 text-primary-400 ml-2";

	/// <summary>
	/// Gets or sets the navigation manager.
	/// </summary>
	[Inject]
	public required NavigationManager Navigator { get; set; }

	/// <summary>
	/// Gets or sets the authentication state provider.
	/// </summary>
	[Inject]
	public required IHostAuthenticationStateProvider AuthenticationStateProvider { get; set; }

	/// <summary>
	/// Gets or sets the user identity resolver.
	/// </summary>
	[Inject]
	public required IUserIdentityResolver IdentityResolver { get; set; }

	/// <summary>
	/// Gets or sets the Canny service.
	/// </summary>
	[Inject]
	public required ICannyService CannyService { get; set; }

	/// <summary>
	/// Gets or sets the modal service.
	/// </summary>
	[Inject]
	public required IModalService ModalService { get; set; }

	/// <summary>
	/// Gets or sets the application configuration.
	/// </summary>
	[Inject]
	public required IAppConfig AppConfig { get; set; }

	/// <summary>
	/// Gets or sets the value of the individual state.
	/// </summary>
	[Parameter]
	public required IndividualState IndividualStateValue { get; set; }

	/// <summary>
	/// Gets or sets the value of the user state.
	/// </summary>
	[Parameter]
	public required UserState UserStateValue { get; set; }

	/// <summary>
	/// The feature-request board is opened with the user's claims, so UserStateValue must be set
	/// before this item is clicked.
	/// </summary>
	private void NavigateToCannyBoard() => CannyService.GoToCannyBoard(UserStateValue.Claims);

	/// <summary>
	/// Opens the tax-consultation offer full screen; the item that calls this shows only when
	/// AppConfig.EnableTaxConsultationMenuItem is true.
	/// </summary>
	private void OpenPurchaseTaxConsultationModal()
		=> ModalService.Show<PurchaseTaxConsultationModal, bool>(DefaultOptions.FullScreen);

	/// <summary>
	/// The done-for-you item has no config switch, so this modal can always be reached from the
	/// menu.
	/// </summary>
	private void OpenAssistanceModal()
		=> ModalService.Show<AssistanceModal, bool>(DefaultOptions.FullScreen);
}
