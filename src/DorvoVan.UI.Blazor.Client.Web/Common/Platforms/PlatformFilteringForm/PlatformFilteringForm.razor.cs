/*
 * Filters platforms by search text and platform type by dispatching a Fluxor search action on each
 * change and reading the results from the shared platform search state. On initialization it
 * searches all three offered types with no search term. After that, edits to the text or type
 * toggles dispatch again with the current term and selection. The displayed list puts the
 * emphasized platforms first, followed by the search results minus excluded ids and emphasized
 * duplicates. A spinner renders while the search state reports loading.
 */
#nullable enable
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Platforms.Actions.SearchPlatforms;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ListExtensions = DorvoVan.UI.Common.Extensions.ListExtensions;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Platforms.PlatformFilteringForm;

public partial class PlatformFilteringForm : StatefulComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public IState<PlatformSearchState> PlatformSearchState { get; set; } = null!;

    [Parameter]
    public IEnumerable<int> PlatformIdsToExclude { get; set; } = ImmutableArray<int>.Empty;

    [Parameter]
    public IEnumerable<Platform> PlatformsToEmphasize { get; set; } = ImmutableArray<Platform>.Empty;

    [Parameter]
    public RenderFragment<Platform> GridItem { get; set; } = null!;

    private IEnumerable<PlatformType> SelectedPlatformTypes { get; set; } = new List<PlatformType>();

    /// <summary>
    /// The platform types offered as filters; the first search covers all of them.
    /// </summary>
    private static readonly IEnumerable<PlatformType> PlatformTypes = [PlatformType.Exchange, PlatformType.Wallet, PlatformType.Blockchain];

    /// <summary>
    /// An empty selection stands for all types rather than none.
    /// </summary>
    private bool AllSelected => !SelectedPlatformTypes.Any();

    private string? SearchTerm { get; set; }

    private IEnumerable<Platform> FilteredPlatforms =>
        PlatformsToEmphasize.ToList().Concat(SearchedPlatforms);

    /// <summary>
    /// A result is dropped if its id is excluded or equals an emphasized id; with emphasized id 2
    /// and excluded id 5, results 1, 2, 5, 7 become 1, 7, and the displayed list is 2, 1, 7.
    /// </summary>
    private IEnumerable<Platform> SearchedPlatforms =>
        PlatformSearchState.Value.Platforms.Where(o =>
            !PlatformIdsToExclude.Contains(o.Id) && 
            PlatformsToEmphasize.All(p => p.Id != o.Id));
    
    private RenderFragment RenderLoadingIcon()
    {
        return builder =>
        {
            // The loading check runs each time the fragment renders, not when RenderLoadingIcon is
            // called, so the spinner follows the current loading value.
            if (PlatformSearchState.Value.LoadingValue == LoadingValue.Loading)
            {
                builder.OpenComponent<Icon>(0);
                builder.AddAttribute(1, nameof(Icon.Spin), true);
                builder.AddAttribute(2, nameof(Icon.Type), IconType.FillLoader);
                builder.AddAttribute(3, nameof(Icon.Size), Size.MD);
                builder.AddAttribute(4, nameof(Icon.Class), "mr-4");
                builder.CloseComponent();
            }
        };
    }

    private void SearchPlatforms(string searchTerm, IEnumerable<PlatformType> platformTypes)
    {
        Dispatcher.Dispatch(new SearchPlatformsActionRequest(searchTerm, platformTypes));
    }

    private void HandleSearchTermChange(string? searchTerm)
    {
        SearchTerm = searchTerm;
        // SearchTerm can still be null here; the null-forgiving operator only silences the
        // warning, and null is passed on to the request.
        SearchPlatforms(SearchTerm!, SelectedPlatformTypes);
    }

    private Action<ToggleEvent<string?>> HandlePlatformChange(PlatformType? type)
    {
        return evt =>
        {
            // A null type is the "all" toggle: turning it on clears the selection, turning it off
            // leaves it unchanged, and a search is dispatched either way.
            if (type == null)
            {
                if (evt.Toggled)
                {
                    SelectedPlatformTypes = new List<PlatformType>();
                }
            }
            else
            {
                // Append and Where build lazy sequences over the previous selection, and
                // untoggling a type removes every occurrence of it.
                SelectedPlatformTypes = evt.Toggled
                    ? SelectedPlatformTypes.Append(type.Value)
                    : SelectedPlatformTypes.Where(t => t != type);    
            }
            SearchPlatforms(SearchTerm!, SelectedPlatformTypes);
        };
    }

    public class AccountForm
    {
        public string? Search { get; set; }
    }

    private AccountForm _formModel = null!;

    private EditContext _context = null!;

    protected override void OnInitialized()
    {
        _formModel = new AccountForm();
        _context = new EditContext(_formModel);
        
        // The first search passes the full type list rather than the empty selection, together
        // with a null search term.
        SearchPlatforms(SearchTerm!, PlatformTypes);
        
        base.OnInitialized();
    }

    private string WrapperClass => "xs:mx-auto xs:max-w-sm md:max-w-full md:w-full mb-3.5";
    private string GridClass => "grid grid-cols-1 xs:grid-cols-2 md:grid-cols-3 lg:grid-cols-5 justify-items-center gap-0 xs:gap-4 md:gap-6 w-full xs:mx-auto";
    private string TypeFiltersClass => "flex flex-row flex-wrap mt-3 mb-5.5 space-x-2 gap-y-2";
    private string TypeFilterEmptyStateClass => "flex items-center text-primary-400 text-base mt-2";
}
