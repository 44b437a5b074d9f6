/*
 * Draws a placeholder table row while account breakdown data loads, with one cell per configured
 * column whose skeleton shapes mirror what AccountBreakdownRow draws for the same column type. The
 * caller passes the same Columns list and Colspan it gives real rows, so the placeholder lines up
 * with the header. After the column cells, a filler cell can be added to pad the row out to the
 * table's full width.
 */
using System.Collections.Generic;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation.TestHelper;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdownTable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AccountBreakdown;

public class AccountBreakdownLoader : ComponentBase
{
    #region Parameters
    /// <summary>
    /// Column definitions in display order; each one produces exactly one td, and its Type selects
    /// the skeleton inside it.
    /// </summary>
    [Parameter] public required IList<AccountBreakdownTableColumn> Columns { get; set; }
    /// <summary>
    /// Total number of columns the table spans, used here only to size the trailing filler cell.
    /// </summary>
    [Parameter] public required int Colspan { get; set; }
    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // One cell per column; a Type not handled by the switch below yields an empty cell, so the
        // number of cells always equals Columns.Count.
        foreach (var column in Columns)
        {
            {
                __builder.OpenElement(0, "td");
                __builder.AddAttribute(1, "class", column.CellClasses);
                // Keys the cell by its column record so Blazor can match cells across renders when
                // columns change. Records compare by value, so two columns with identical
                // properties count as the same key, and Blazor does not allow duplicate keys among
                // siblings.
                __builder.SetKey(column);
                switch (column.Type)
                {
                    case AccountBreakdownColumnType.Account:
                        {
                            // Account column: a round icon-sized skeleton next to a text bar, the
                            // same footprint as the platform icon and account name in a loaded
                            // row.
                            __builder.OpenElement(2, "div");
                            __builder.AddAttribute(3, "class", $"{column.InnerClasses} flex items-center gap-x-2.5");
                            __builder.OpenComponent<Skeleton>(4);
                            __builder.AddComponentParameter(5, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Circular);
                            __builder.AddComponentParameter(6, "Height", "h-6");
                            __builder.AddComponentParameter(7, "Width", "w-6");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(8, "\n                    ");
                            __builder.OpenComponent<Skeleton>(9);
                            __builder.AddComponentParameter(10, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Text);
                            __builder.AddComponentParameter(11, "Height", "h-3.5");
                            __builder.AddComponentParameter(12, "Width", "w-28");
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            break;
                        }
                    case AccountBreakdownColumnType.Allocation:
                        {
                            // Allocation column: a stretching bar standing in for the progress
                            // bar, then a narrow bar for the percentage text.
                            __builder.OpenElement(13, "div");
                            __builder.AddAttribute(14, "class", $"{column.InnerClasses} flex");
                            __builder.OpenComponent<Skeleton>(15);
                            __builder.AddComponentParameter(16, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Text);
                            __builder.AddComponentParameter(17, "Height", "h-3.5");
                            __builder.AddComponentParameter(18, "Width", "min-w-[100px] w-full");
                            __builder.AddComponentParameter(19, "Class", "mr-2");
                            __builder.CloseComponent();
                            __builder.AddMarkupContent(20, "\n                    ");
                            __builder.OpenComponent<Skeleton>(21);
                            __builder.AddComponentParameter(22, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Text);
                            __builder.AddComponentParameter(23, "Height", "h-3.5");
                            __builder.AddComponentParameter(24, "Width", "w-5");
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            break;
                        }
                    case AccountBreakdownColumnType.CalculatedBalance:
                        {
                            // Balance column: a single short bar pushed to the right edge,
                            // matching the right-aligned balance link; the left margin only
                            // applies from the lg breakpoint.
                            __builder.OpenElement(25, "div");
                            __builder.AddAttribute(26, "class", $"{column.InnerClasses} flex justify-end ml-0 lg:ml-12");
                            __builder.OpenComponent<Skeleton>(27);
                            __builder.AddComponentParameter(28, "SkeletonType", DorvoVan.UI.Blazor.Components.Enums.SkeletonType.Text);
                            __builder.AddComponentParameter(29, "Width", "w-14");
                            __builder.AddComponentParameter(30, "Height", "h-3.5");
                            __builder.CloseComponent();
                            __builder.CloseElement();
                            break;
                        }
                }
                __builder.CloseElement();
            }
        }

        {
            // Adds the filler cell only when the table spans more than three columns. Its colspan
            // is Colspan minus the column count; for example, Colspan 5 with 3 columns gives a
            // cell spanning 2.
            if (Colspan > 3)
            {
                __builder.OpenElement(31, "td");
                __builder.AddAttribute(32, "class", $"w-0");
                __builder.AddAttribute(33, "colspan", Colspan - Columns.Count);
                __builder.CloseElement();
            }

        }
    }
}
