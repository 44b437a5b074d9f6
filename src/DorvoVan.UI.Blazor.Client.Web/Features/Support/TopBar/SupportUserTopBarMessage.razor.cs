/*
 * Renders the top-bar fragment shown while support staff view a user: the supplied message and an
 * Actions menu. The menu's expander toggles the menu through a component reference captured at
 * render time, and its chevron follows the expanded flag the menu passes in. One menu item
 * dispatches a data-refresh request and shows an info snackbar once its result task completes with
 * true; the other dispatches navigation to the homepage.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Support.Core.Actions.RefreshIndividualData;
using DorvoVan.UI.State.Features.User.Core.Actions.NavigateToHomepage;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.TopBar;

public class SupportUserTopBarMessage : ComponentBase, ITopBarFragment
{
    /// <summary>
    /// Set by the reference capture when the Menu renders; null until then, but it is only read
    /// from the expander's click, which cannot fire before that render.
    /// </summary>
    private Menu _menuRef = null!;

    [Inject] public required IDispatcher Dispatcher { get; set; }

    [Inject] public required ISnackbarService SnackbarService { get; set; }

    /// <summary>
    /// Plain text shown to the left of the menu; a null value renders no text.
    /// </summary>
    [Parameter] public string? Message { get; set; }

    private void GoToApp()
    {
        Dispatcher.Dispatch(new NavigateToHomepageAction());
    }

    /// <summary>
    /// Dispatches the refresh request and awaits its Result task; on false no snackbar is shown.
    /// </summary>
    private async Task SyncData()
    {
        var request = new RefreshIndividualDataRequest();

        Dispatcher.Dispatch(request);

        var success = await request.Result.Task;

        if (success)
        {
            SnackbarService.Add("This user's transaction and portfolio data is being refreshed. This may take a few minutes depending on the size of the account.", DorvoVan.UI.Common.Enums.DisplayType.Info);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mx-auto flex items-center justify-center text-lg h-10");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mr-2");
        builder.AddContent(4, Message);
        builder.CloseElement();

        builder.OpenComponent<Menu>(5);
        builder.AddComponentParameter(6, "Class", "mr-2");
        builder.AddComponentParameter(7, "Height", "max-h-96 overflow-y-auto");
        builder.AddComponentParameter(8, "MenuWrapperOffsetClass", "mb-4");
        builder.AddComponentParameter(9, "Origin", Origin.TopLeft);
        // The Menu calls this fragment with its expanded state, so true draws ChevronUp and false
        // ChevronDown.
        builder.AddAttribute(10, "Expander", (RenderFragment<bool>)(expanded => expander =>
        {
            expander.OpenElement(11, "div");
            expander.AddAttribute(12, "class", "flex items-center justify-center text-lg font-semibold rounded-brand-sm py-0.8 px-2.5 cursor-pointer whitespace-nowrap ");
            // Toggling goes through _menuRef rather than any state in this component, so the Menu
            // owns whether it is open.
            expander.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _menuRef.ToggleExpand()));
            // Stops the click from bubbling to onclick handlers on ancestor elements.
            expander.AddEventStopPropagationAttribute(14, "onclick", true);
            expander.AddContent(15, "Actions");

            expander.OpenElement(16, "div");
            expander.AddAttribute(17, "class", "pl-2");
            expander.OpenComponent<Icon>(18);
            expander.AddComponentParameter(19, "Type", expanded ? IconType.ChevronUp : IconType.ChevronDown);
            expander.AddComponentParameter(20, "Size", Size.Medium);
            expander.CloseComponent();
            expander.CloseElement();

            expander.CloseElement();
        }));
        builder.AddAttribute(21, "Items", (RenderFragment)(items =>
        {
            items.OpenComponent<MenuItem>(22);
            items.AddComponentParameter(23, "Icon", IconType.Refresh);
            items.AddComponentParameter(24, "HighlightType", DisplayType.Secondary);
            items.AddComponentParameter(25, "ShowIconsOnRight", true);
            // Created with this as receiver, so this component re-renders after SyncData's task
            // completes.
            items.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SyncData));
            items.AddAttribute(27, "ChildContent", (RenderFragment)(content => content.AddContent(28, "Sync Data")));
            items.CloseComponent();

            items.OpenComponent<MenuItem>(29);
            items.AddComponentParameter(30, "Icon", IconType.ArrowLeft);
            items.AddComponentParameter(31, "HighlightType", DisplayType.Secondary);
            items.AddComponentParameter(32, "ShowIconsOnRight", true);
            items.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToApp));
            items.AddAttribute(34, "ChildContent", (RenderFragment)(content => content.AddContent(35, "Return To Dashboard")));
            items.CloseComponent();
        }));
        // Captures the Menu instance into _menuRef after it is rendered; the capture must stay
        // inside this component's open and close frames.
        builder.AddComponentReferenceCapture(36, value => _menuRef = (Menu)value);
        builder.CloseComponent();

        builder.CloseElement();
    }
}
