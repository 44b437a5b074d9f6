/*
 * Renders a generic table with a header row from Header, body rows from RowTemplate, and optional
 * skeleton rows in a separate tbody above or below the body. The body is built in one of three
 * ways. With Virtualize and GetItems, a Virtualize component pulls pages through
 * VirtualizeItemsProvider. With Virtualize alone, Virtualize gets Items as a list. Otherwise Items
 * is walked directly, and ExpandTemplate is added after each IExpandable item that is Expanded.
 * Skeleton rows show while ItemsLoaded is false, and in provider mode until the first provider
 * call returns, which clears _firstLoad. Row clicks are forwarded to OnItemClicked.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Common.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DorvoVan.UI.Blazor.Components.Common.Table
{
    public class Table<T> : CLTableBase
    {
        [Parameter] public IEnumerable<T> Items { get; set; } = Enumerable.Empty<T>();
        [Parameter] public RenderFragment<T> RowTemplate { get; set; } = default!;
        [Parameter] public RenderFragment<T> ExpandTemplate { get; set; } = default!;
        [Parameter] public RenderFragment Placeholder { get; set; } = default!;
        [Parameter] public int FirstPagePlaceholderCount { get; set; } = 10;
        [Parameter] public Enums.Placement PlaceholderPlacement { get; set; } = Enums.Placement.Top;
        [Parameter] public bool ItemsLoaded { get; set; } = true;
        [Parameter] public bool Virtualize { get; set; }
        [Parameter] public int ItemSize { get; set; } = 50;
        [Parameter] public int OverscanCount { get; set; } = 10;
        [Parameter] public EventCallback<T>? OnItemClicked { get; set; }
        [Parameter] public Func<ItemsProviderRequest, Task<ItemsProviderResult<T>>>? GetItems { get; set; }
        /// <summary>
        /// Filled by the reference capture in either virtualized mode; it stays default when
        /// Virtualize is false.
        /// </summary>
        public Virtualize<T> VirtualizedContainer { get; set; } = default!;

        /// <summary>
        /// Cleared only by VirtualizeItemsProvider, so it stays true in the other modes, where
        /// ShowPlaceholderRows does not consult it.
        /// </summary>
        private bool _firstLoad = true;

        private string TableClasses => $"{Class} {TableClass} {TableCommonClass}";
        private string HeaderClasses => $"{HeaderClass} {HeaderCommonClass}";
        private string HeaderRowClasses => $"{HeaderRowClass} {HeaderRowCommonClass}";
        private string BodyClasses => $"{BodyClass} {BodyCommonClass}";
        private string PlaceholderClasses => $"{BodyRowClass} {BodyRowHeightClasses} {PlaceholderClass}";

        private const string TableCommonClass = "w-full bg-white";
        private const string HeaderCommonClass = "text-gray-900 font-medium text-base text-left";
        private const string HeaderRowCommonClass = "h-11 border-gray-200 border-0 border-t";
        private const string BodyCommonClass = "text-base font-medium";
        private const string PlaceholderClass = "border-gray-200 border-0 border-b";

        /// <summary>
        /// For example, Virtualize with GetItems shows skeleton rows before the first page arrives,
        /// even when ItemsLoaded is true. Without Virtualize they depend only on ItemsLoaded.
        /// </summary>
        private bool ShowPlaceholderRows => (Virtualize && GetItems != null && _firstLoad) || !ItemsLoaded;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            #region Init

            // The default placeholder cell is a single td spanning the row, with a Skeleton bar
            // inside.
            RenderFragment placeholder = cellBuilder =>
            {
                cellBuilder.OpenElement(0, "td");
                cellBuilder.AddAttribute(1, "colspan", "100%");
                cellBuilder.AddAttribute(2, "class", "h-10");
                cellBuilder.OpenElement(3, "div");
                cellBuilder.AddAttribute(4, "class", "px-6");
                cellBuilder.OpenComponent<Skeleton.Skeleton>(5);
                cellBuilder.AddComponentParameter(6, "Height", "h-4.5");
                cellBuilder.CloseComponent();
                cellBuilder.CloseElement();
                cellBuilder.CloseElement();
            };

            // Emits FirstPagePlaceholderCount rows keyed by index; a count of zero or less yields
            // an empty tbody. A caller-supplied Placeholder replaces the default cell in every
            // row.
            RenderFragment placeholderRows = rowsBuilder =>
            {
                rowsBuilder.OpenElement(0, "tbody");
                for (var i = 0; i < FirstPagePlaceholderCount; i++)
                {
                    rowsBuilder.OpenElement(1, "tr");
                    rowsBuilder.AddAttribute(2, "class", PlaceholderClasses);
                    rowsBuilder.SetKey(i);
                    if (Placeholder != null)
                    {
                        rowsBuilder.AddContent(3, Placeholder);
                    }
                    else
                    {
                        rowsBuilder.AddContent(4, placeholder);
                    }
                    rowsBuilder.CloseElement();
                }
                rowsBuilder.CloseElement();
            };

            // Handed to Virtualize for rows whose data has not arrived yet; the PlaceholderContext
            // is ignored, so every pending row looks the same.
            RenderFragment<PlaceholderContext> virtualizePlaceholder = _ => rowBuilder =>
            {
                rowBuilder.OpenElement(0, "tr");
                if (Placeholder != null)
                {
                    rowBuilder.AddContent(1, Placeholder);
                }
                else
                {
                    rowBuilder.AddContent(2, placeholder);
                }
                rowBuilder.CloseElement();
            };

            // Virtualize<T>.ItemSize is a float, so the int parameter is converted before it is
            // passed as a component parameter value.
            float itemSize = ItemSize;

            #endregion

            #region Table

            __builder.OpenElement(10, "table");
            __builder.AddAttribute(11, "class", TableClasses);
            __builder.OpenElement(12, "thead");
            __builder.AddAttribute(13, "class", HeaderClasses);
            __builder.OpenElement(14, "tr");
            __builder.AddAttribute(15, "class", HeaderRowClasses);
            __builder.AddContent(16, Header);
            __builder.CloseElement();
            __builder.CloseElement();
            // Top placement puts the skeleton tbody between the header and the real body.
            if (ShowPlaceholderRows && PlaceholderPlacement == Enums.Placement.Top)
            {
                __builder.AddContent(17, placeholderRows);
            }
            __builder.OpenElement(18, "tbody");
            __builder.AddAttribute(19, "class", BodyClasses);
            if (Virtualize)
            {
                if (GetItems != null)
                {
                    __builder.OpenComponent<Virtualize<T>>(20);
                    // The provider is wrapped so the first result can switch off the skeleton
                    // rows.
                    __builder.AddComponentParameter(21, "ItemsProvider", new ItemsProviderDelegate<T>(VirtualizeItemsProvider));
                    __builder.AddComponentParameter(22, "OverscanCount", OverscanCount);
                    __builder.AddComponentParameter(23, "ItemSize", itemSize);
                    __builder.AddComponentParameter(24, "ItemContent", new RenderFragment<T>(BodyRow));
                    __builder.AddComponentParameter(25, "Placeholder", virtualizePlaceholder);
                    __builder.AddComponentReferenceCapture(26, reference => VirtualizedContainer = (Virtualize<T>)reference);
                    __builder.CloseComponent();
                }
                else
                {
                    __builder.OpenComponent<Virtualize<T>>(27);
                    // Virtualize's Items parameter takes an ICollection, so the enumerable is
                    // materialized into a new list on every render.
                    __builder.AddComponentParameter(28, "Items", Items.ToList());
                    __builder.AddComponentParameter(29, "OverscanCount", OverscanCount);
                    __builder.AddComponentParameter(30, "ItemSize", itemSize);
                    __builder.AddComponentParameter(31, "ItemContent", new RenderFragment<T>(BodyRow));
                    __builder.AddComponentParameter(32, "Placeholder", virtualizePlaceholder);
                    __builder.AddComponentReferenceCapture(33, reference => VirtualizedContainer = (Virtualize<T>)reference);
                    __builder.CloseComponent();
                }
            }
            else
            {
                // Each expanded item's ExpandTemplate row is emitted directly after that item's
                // own row. Items that are not IExpandable never get one.
                foreach (var item in Items)
                {
                    __builder.AddContent(34, BodyRow(item));
                    if (ExpandTemplate != null)
                    {
                        if (item is IExpandable expandable)
                        {
                            if (expandable.Expanded)
                            {
                                __builder.AddContent(35, ExpandTemplate(item));
                            }
                        }
                    }
                }
            }
            __builder.CloseElement();
            // Bottom placement puts the skeleton tbody after the real body, still inside the
            // table.
            if (ShowPlaceholderRows && PlaceholderPlacement == Enums.Placement.Bottom)
            {
                __builder.AddContent(36, placeholderRows);
            }
            __builder.CloseElement();

            #endregion
        }

        #region Methods

        /// <summary>
        /// Builds one body row keyed by the item itself. The click handler stops propagation, so a
        /// row click does not bubble to enclosing elements. The handler is attached even when
        /// OnItemClicked is unset; HandleRowClick then does nothing.
        /// </summary>
        private RenderFragment BodyRow(T item) => rowBuilder =>
        {
            rowBuilder.OpenElement(0, "tr");
            rowBuilder.AddAttribute(1, "class", BodyRowClasses(item));
            rowBuilder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleRowClick(item)));
            rowBuilder.AddEventStopPropagationAttribute(3, "onclick", true);
            rowBuilder.SetKey(item);
            rowBuilder.AddContent(4, RowTemplate(item));
            rowBuilder.CloseElement();
        };

        private async Task HandleRowClick(T item)
        {
            if (OnItemClicked.HasValue)
            {
                await OnItemClicked.Value.InvokeAsync(item);
            }
        }

        /// <summary>
        /// Only wired up when GetItems is non-null, which backs the null-forgiving call. On the
        /// first result it clears _firstLoad and requests a re-render, so ShowPlaceholderRows turns
        /// false and the skeleton tbody is removed.
        /// </summary>
        private async ValueTask<ItemsProviderResult<T>> VirtualizeItemsProvider(ItemsProviderRequest request)
        {
            var items = await GetItems!.Invoke(request);

            if(_firstLoad)
            {
                _firstLoad = false;
                StateHasChanged();
            }

            return items;
        }

        /// <summary>
        /// Combines base, height, click-affordance, expansion border and background classes, plus
        /// the group class on every row.
        /// </summary>
        private string BodyRowClasses(T item) => $"{BodyRowClass} {BodyRowHeightClasses} {BodyRowInteractivityClasses} {BodyRowBorderClass(item)} {BodyRowBackgroundClass(item)} group";

        private static string BodyRowBorderClass(T item)
        {
            // An expanded row gets a highlighted border with no bottom edge. Other rows get only a
            // thin top border.
            return item is IExpandable { Expanded: true } ? "border border-b-0 border-primary-400" : "border-gray-200 border-0 border-t";
        }

        private static string BodyRowBackgroundClass(T item)
        {
            return item is IExpandable { Expanded: true } ? "bg-gray-50" : string.Empty;
        }

        private string BodyRowInteractivityClasses
        {
            get
            {
                // Hover and pointer styling appear only when an OnItemClicked callback has been
                // assigned.
                return OnItemClicked.HasValue ? "cursor-pointer hover:bg-gray-50" : "cursor-auto";
            }
        }

        /// <summary>
        /// Falls back to h-11 when no row height class is given; the skeleton rows use the same
        /// height.
        /// </summary>
        private string BodyRowHeightClasses => BodyRowHeightClass ?? "h-11";
        #endregion
    }
}
