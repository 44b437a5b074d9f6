/*
 * Renders a table header cell that forwards clicks through OnClick. When SortEnabled is false,
 * each click reports null arguments. When it is true, each click advances SortDirection and
 * reports it together with SortIdentifier. In sort mode an up or down arrow sits beside the
 * content once a direction is set, and the content turns bold. SortIconPlacement decides which
 * side the arrow takes: Left puts it before the content, and any other value puts it after.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Table
{
    public class TableHeaderCell : CLComponentBase
    {
        public record SortEventArgs(string SortIdentifier, SortDirection SortDirection);

        [Parameter] public string? ContentClass { get; set; }
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public Placement SortIconPlacement { get; set; } = Placement.Right;
        [Parameter] public string? SortIdentifier { get; set; }
        [Parameter] public bool SortEnabled { get; set; } = false;
        [Parameter] public SortDirection? SortDirection { get; set; }
        [Parameter] public EventCallback<SortEventArgs> OnClick { get; set; }

        /// <summary>
        /// The cycle is null to Ascending, Ascending to Descending, and Descending back to
        /// Ascending. The component writes its own SortDirection parameter, so a parent that
        /// re-renders with a different value replaces the local one. That is how other columns can
        /// be cleared.
        /// </summary>
        private void HandleTableHeaderCellClick()
        {
            if (!SortEnabled)
            {
                OnClick.InvokeAsync(null);
                return;
            }

            SortDirection = SortDirection switch
            {
                null => DorvoVan.UI.Common.Enums.SortDirection.Ascending,
                DorvoVan.UI.Common.Enums.SortDirection.Ascending => DorvoVan.UI.Common.Enums.SortDirection.Descending,
                DorvoVan.UI.Common.Enums.SortDirection.Descending => DorvoVan.UI.Common.Enums.SortDirection.Ascending,
                _ => DorvoVan.UI.Common.Enums.SortDirection.Ascending
            };

            // SortDirection always has a value here, since the switch above never yields null.
            OnClick.InvokeAsync(new SortEventArgs(SortIdentifier!, SortDirection.Value));
        }

        private string ContentWrapperClass => $"{ContentClass} {ContentPointerClass} {ContentSortClass} flex items-center";
        /// <summary>
        /// Bold appears only while sorting is enabled and a direction is set, meaning the column is
        /// the active sort.
        /// </summary>
        private string? ContentSortClass => SortEnabled ? (SortDirection is not null ? "font-bold" : null) : null;
        private string? ContentPointerClass => SortEnabled ? "cursor-pointer" : null;
        /// <summary>
        /// The margin sits on the icon's side that faces the content: right margin for a left icon,
        /// left margin for a right icon.
        /// </summary>
        private string? SortIconClass => SortIconPlacement switch
        {
            Placement.Left => "mr-0.5",
            Placement.Right => "ml-0.5",
            _ => null
        };

        private RenderFragment SortIcon(IconType type) => iconBuilder =>
        {
            iconBuilder.OpenComponent<Icon.Icon>(0);
            iconBuilder.AddComponentParameter(1, "Type", type);
            iconBuilder.AddComponentParameter(2, "Size", (Size?)Size.Small);
            iconBuilder.AddComponentParameter(3, "Class", SortIconClass);
            iconBuilder.CloseComponent();
        };

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "th");
            __builder.AddAttribute(1, "class", Class);
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleTableHeaderCellClick));
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", ContentWrapperClass);
            if (SortEnabled)
            {
                // No icon is drawn while SortDirection is null, so an unsorted column shows only
                // its content.
                RenderFragment? sortIcon = SortDirection switch
                {
                    DorvoVan.UI.Common.Enums.SortDirection.Ascending => SortIcon(IconType.ArrowUp),
                    DorvoVan.UI.Common.Enums.SortDirection.Descending => SortIcon(IconType.ArrowDown),
                    _ => null
                };

                switch (SortIconPlacement)
                {
                    case Placement.Left:
                        __builder.AddContent(5, sortIcon);
                        __builder.AddContent(6, ChildContent);
                        break;
                    case Placement.Right:
                        __builder.AddContent(7, ChildContent);
                        __builder.AddContent(8, sortIcon);
                        break;
                    // Placement values other than Left and Right render like Right, with content
                    // first and then the icon.
                    default:
                        __builder.AddContent(9, ChildContent);
                        __builder.AddContent(10, sortIcon);
                        break;
                }
            }
            else
            {
                __builder.AddContent(11, ChildContent);
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
