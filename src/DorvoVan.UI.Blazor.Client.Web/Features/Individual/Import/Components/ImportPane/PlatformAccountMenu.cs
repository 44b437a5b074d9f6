/*
 * Renders a dropdown menu for choosing the account an import works on. The expander shows the
 * current Account with its platform icon, or a placeholder icon, plus a chevron that follows the
 * menu's expanded state. The item list walks every account in the accounts state, grouped by
 * platform id, and looks up each group's platform in the platforms state for its icon. Clicking an
 * item only passes the account id to the import service, so the menu shows a new selection only
 * once the Account parameter changes. While accounts are loading, both the header and the item
 * area show a loader, and the footer always offers an add-account button.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

public class PlatformAccountMenu : StatefulComponent
{
    /// <summary>
    /// Filled by the reference capture registered on the Menu; the expander dereferences it with
    /// the null-forgiving operator to toggle the menu and to read Expanded.
    /// </summary>
    private Menu? _menuRef;
    
    [Inject] public IStateLoader<PlatformsState> PlatformState { get; set; } = null!;
    
    [Inject] public IStateLoader<AccountsState> AccountsState { get; set; } = null!;
    
    [Inject] public IImportService ImportService { get; set; } = null!;
    
    /// <summary>
    /// Supplies only the expander's icon; each menu item uses the platform looked up for its own
    /// account group instead.
    /// </summary>
    [Parameter] public State.Features.Global.Platforms.Models.Platform Platform { get; set; } = null!;
    
    /// <summary>
    /// A null value shows the "Select Account" prompt and leaves no item marked as selected.
    /// </summary>
    [Parameter] public Account? Account { get; set; } = null!;
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Menu>(0);
        __builder.AddComponentParameter(1, "Origin", Origin.BottomLeft);
        __builder.AddAttribute(2, "Expander", (RenderFragment<bool>)(context => (__builder2) =>
        {
            __builder2.OpenElement(3, "div");
            __builder2.AddAttribute(4, "class", "flex cursor-pointer text-xl font-semibold items-center mr-2");
            // The whole expander area toggles the menu through the captured Menu reference.
            __builder2.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menuRef!.ToggleExpand));
            // Comparing with null! is an ordinary null check; the ! only silences nullable
            // warnings.
            if (Account != null!)
            {
                // With no Platform or no icon URL, a bordered circle holding a generic account
                // icon takes the image's place.
                if (Platform?.IconUrl != null)
                {
                    __builder2.OpenElement(6, "img");
                    __builder2.AddAttribute(7, "class", "h-6 w-6 mr-3 rounded-full");
                    __builder2.AddAttribute(8, "src", Platform.IconUrl);
                    __builder2.AddAttribute(9, "alt");
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(10, "div");
                    __builder2.AddAttribute(11, "class", "flex items-center justify-center w-6 h-6 border border-gray-200 bg-white rounded-full mr-3");
                    __builder2.OpenComponent<Icon>(12);
                    __builder2.AddComponentParameter(13, "Type", IconType.Account);
                    __builder2.AddComponentParameter(14, "Size", Size.Small);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(15, "span");
                __builder2.AddAttribute(16, "class", "max-w-[200px] truncate");
                // Long account names are truncated by the max-width class so the expander stays on
                // one line.
                __builder2.AddContent(17, Account!.Name);
                __builder2.CloseElement();
            }
            else
            {
                __builder2.AddMarkupContent(18, "<span>Select Account</span>");
            }
            // Re-evaluated each time the Menu renders its expander, so the chevron points up while
            // the menu is open and down otherwise.
            if (_menuRef!.Expanded)
            {
                __builder2.OpenComponent<Icon>(19);
                __builder2.AddComponentParameter(20, "Type", IconType.ChevronUp);
                __builder2.AddComponentParameter(21, "Size", Size.Medium);
                __builder2.AddComponentParameter(22, "Class", "text-gray-700 ml-2.5");
                __builder2.CloseComponent();
            }
            else
            {
                __builder2.OpenComponent<Icon>(23);
                __builder2.AddComponentParameter(24, "Type", IconType.ChevronDown);
                __builder2.AddComponentParameter(25, "Size", Size.Medium);
                __builder2.AddComponentParameter(26, "Class", "text-gray-700 ml-2.5");
                __builder2.CloseComponent();
            }
            __builder2.CloseElement();
        }));
        __builder.AddAttribute(27, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(28, "<div class=\"my-2 mx-4 text-gray-800 text-base\">Choose Source:</div>");
            // The header shows its own loader while accounts load, in addition to the one in the
            // item area below.
            if (AccountsState.Value.LoadingValue == LoadingValue.Loading)
            {
                __builder2.OpenElement(29, "div");
                __builder2.AddAttribute(30, "class", "flex flex-grow items-center justify-center");
                __builder2.OpenComponent<VerticalLoader>(31);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
        }));
        __builder.AddAttribute(32, "Items", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(33, "div");
            __builder2.AddAttribute(34, "class", "max-h-48 overflow-y-auto");
            if (AccountsState.Value.LoadingValue == LoadingValue.Loading)
            {
                __builder2.OpenElement(35, "div");
                __builder2.AddAttribute(36, "class", "flex flex-grow items-center justify-center");
                __builder2.OpenComponent<VerticalLoader>(37);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            else if (AccountsState.Value.AccountsByPlatformMap.Any())
            {
                // Groups appear in the map's key enumeration order, and each platform is looked up
                // once per group.
                foreach (var platformId in AccountsState.Value.AccountsByPlatformMap.Keys)
                {
                    // An unknown platform id yields null here, so that group's items fall back to
                    // the placeholder icon.
                    var platform = PlatformState.Value.Platforms.GetValueOrDefault(platformId);
                    foreach (var account in AccountsState.Value.AccountsByPlatformMap[platformId])
                    {
                        // Selection is matched by Id; with no Account, no item is selected.
                        var selected = account.Id == Account?.Id;
                        __builder2.OpenComponent<MenuItem>(38);
                        __builder2.AddComponentParameter(39, "IsSelectedColorOverride", selected ? "text-primary-400" : "");
                        __builder2.AddComponentParameter(40, "ShowIconsOnRight", true);
                        // Unselected items get null for both icon and highlight, so only the
                        // selected account shows a check and the caution highlight.
                        __builder2.AddComponentParameter(41, "Icon", selected ? IconType.CircleCheck : null);
                        __builder2.AddComponentParameter(42, "HighlightType", selected ? DisplayType.Caution : null);
                        // Each foreach iteration has its own account variable, so every item's
                        // callback selects its own account.
                        __builder2.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ =>
                        {
                            // Only the service is told about the choice; this component never
                            // assigns Account itself.
                            ImportService.SelectAccount(account.Id);
                        }));
                        __builder2.AddAttribute(44, "ChildContent", (RenderFragment)(__builder3 =>
                        {
                            __builder3.OpenElement(45, "div");
                            __builder3.AddAttribute(46, "class", "flex flex-row text-lg text-gray-950");
                            if (platform?.IconUrl != null)
                            {
                                __builder3.OpenElement(47, "img");
                                __builder3.AddAttribute(48, "class", "w-4 h-4 mr-2 rounded-full");
                                __builder3.AddAttribute(49, "src", platform.IconUrl);
                                // Item icons use the platform name as alt text, while the
                                // expander's icon has an empty alt.
                                __builder3.AddAttribute(50, "alt", platform.Name);
                                __builder3.CloseElement();
                            }
                            else
                            {
                                __builder3.OpenElement(51, "div");
                                __builder3.AddAttribute(52, "class", "flex items-center justify-center w-4 h-4 border border-gray-200 bg-white rounded-full mr-2");
                                __builder3.OpenComponent<Icon>(53);
                                __builder3.AddComponentParameter(54, "Type", IconType.Account);
                                __builder3.AddComponentParameter(55, "Size", Size.XSmall);
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                            }
                            __builder3.AddContent(56, account.Name);
                            __builder3.CloseElement();
                        }));
                        __builder2.CloseComponent();
                    }
                }
            }
            __builder2.CloseElement();
        }));
        // The footer renders whatever the loading state, so an account can always be added from
        // the menu.
        __builder.AddAttribute(57, "Footer", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(58, "div");
            __builder2.AddAttribute(59, "class", "border-gray-200 border-t p-4");
            __builder2.OpenComponent<AddNewAccountButton>(60);
            __builder2.AddComponentParameter(61, "Size", Size.XSmall);
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        // Registered last among the Menu's attributes; it assigns the field that the expander's
        // click handler and chevron logic rely on.
        __builder.AddComponentReferenceCapture(62, __value => _menuRef = (Menu)__value);
        __builder.CloseComponent();
    }
}
