/*
 * Shows a loading placeholder for the asset breakdown table by emitting one table cell per
 * configured column, each holding grey skeleton shapes sized to look like that column's eventual
 * content. The column list is the only input, so the placeholder row lines up with the real table
 * as long as both are given the same columns. The component writes cells only, never a row
 * element, so whoever renders it must place it inside a table row.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown;

/// <summary>
/// Stateless component that rebuilds its whole cell list from Columns on every render, with no
/// lifecycle overrides or fields of its own.
/// </summary>
public class AssetBreakdownLoader : ComponentBase
{
  /// <summary>
  /// The order of this list is the order of the cells; an empty list renders nothing at all, and a
  /// null list throws when the loop starts.
  /// </summary>
  [Parameter]
  public required IList<AssetBreakdownTableColumn> Columns { get; set; }

  /// <summary>
  /// Sequence numbers are fixed per call site rather than per loop pass, so repeated iterations
  /// reuse the same numbers, and the key set on each cell lets the diff tell the cells apart.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder __builder)
  {
    foreach (var col in Columns)
    {
      __builder.OpenElement(0, "td");
      __builder.AddAttribute(1, "class", col.CellClasses);
      // Keying each cell by its column object lets Blazor move an existing cell, instead of
      // rebuilding it, when the same column instance changes position between renders.
      __builder.SetKey(col);

      // Each case builds a wrapper div whose classes are the column's InnerClasses plus fixed
      // layout classes, then adds one or two Skeleton components; a column type with no matching
      // case still gets an empty cell, so the cell count always equals Columns.Count.
      switch (col.Type)
      {
        case AssetBreakdownColumnType.Asset:
          __builder.OpenElement(2, "div");
          // The fixed classes start with a space so they stay separate from InnerClasses; for
          // example "px-4" becomes "px-4 flex items-center gap-x-2.5".
          __builder.AddAttribute(3, "class", col.InnerClasses + " flex items-center gap-x-2.5");

          // Circle followed by a bar stands in for an asset icon next to its name.
          __builder.OpenComponent<Skeleton>(4);
          __builder.AddComponentParameter(5, "SkeletonType", SkeletonType.Circle);
          __builder.AddComponentParameter(6, "Height", "h-6");
          __builder.AddComponentParameter(7, "Width", "w-6");
          __builder.CloseComponent();

          // Whitespace text node kept between the two skeletons, mirroring the markup layout of
          // the cell.
          __builder.AddMarkupContent(8, "\n                    ");

          __builder.OpenComponent<Skeleton>(9);
          __builder.AddComponentParameter(10, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(11, "Height", "h-3.5");
          __builder.AddComponentParameter(12, "Width", "w-28");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.Allocation:
          __builder.OpenElement(13, "div");
          __builder.AddAttribute(14, "class", col.InnerClasses + " flex");

          __builder.OpenComponent<Skeleton>(15);
          __builder.AddComponentParameter(16, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(17, "Height", "h-3.5");
          // The long bar stretches to fill the cell but never shrinks below 100px, and the short
          // second skeleton after it sits to the right with an mr-2 gap.
          __builder.AddComponentParameter(18, "Width", "min-w-[100px] w-full");
          __builder.AddComponentParameter(19, "Class", "mr-2");
          __builder.CloseComponent();

          __builder.AddMarkupContent(20, "\n                    ");

          __builder.OpenComponent<Skeleton>(21);
          __builder.AddComponentParameter(22, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(23, "Height", "h-3.5");
          __builder.AddComponentParameter(24, "Width", "w-5");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.Price:
          __builder.OpenElement(25, "div");
          __builder.AddAttribute(26, "class", col.InnerClasses + " flex justify-end");

          __builder.OpenComponent<Skeleton>(27);
          __builder.AddComponentParameter(28, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(29, "Height", "h-3.5");
          __builder.AddComponentParameter(30, "Width", "w-14");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.TwentyFourHourChange:
          __builder.OpenElement(31, "div");
          __builder.AddAttribute(32, "class", col.InnerClasses + " flex justify-end");

          __builder.OpenComponent<Skeleton>(33);
          __builder.AddComponentParameter(34, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(35, "Height", "h-3.5");
          __builder.AddComponentParameter(36, "Width", "w-12");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.CostBasis:
          __builder.OpenElement(37, "div");
          // The left margin applies only from the md breakpoint up, and the skeleton width grows
          // there too, from w-24 to w-52.
          __builder.AddAttribute(38, "class", col.InnerClasses + " flex justify-end ml-0 md:ml-20");

          __builder.OpenComponent<Skeleton>(39);
          __builder.AddComponentParameter(40, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(41, "Width", "w-24 md:w-52");
          __builder.AddComponentParameter(42, "Height", "h-3.5");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.MarketValue:
          __builder.OpenElement(43, "div");
          // Same pattern as cost basis, but the left margin switches on at the lg breakpoint
          // instead.
          __builder.AddAttribute(44, "class", col.InnerClasses + " flex justify-end ml-0 lg:ml-12");

          __builder.OpenComponent<Skeleton>(45);
          __builder.AddComponentParameter(46, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(47, "Width", "w-14");
          __builder.AddComponentParameter(48, "Height", "h-3.5");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.UnrealizedReturn:
          __builder.OpenElement(49, "div");
          __builder.AddAttribute(50, "class", col.InnerClasses + " flex justify-end ml-12");

          __builder.OpenComponent<Skeleton>(51);
          __builder.AddComponentParameter(52, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(53, "Width", "w-14");
          __builder.AddComponentParameter(54, "Height", "h-3.5");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.Last7:
          __builder.OpenElement(55, "div");
          __builder.AddAttribute(56, "class", col.InnerClasses + " flex justify-end");

          __builder.OpenComponent<Skeleton>(57);
          __builder.AddComponentParameter(58, "SkeletonType", SkeletonType.Rectangle);
          __builder.AddComponentParameter(59, "Height", "h-3.5");
          __builder.AddComponentParameter(60, "Width", "w-28");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
        case AssetBreakdownColumnType.TradingView:
          __builder.OpenElement(61, "div");
          __builder.AddAttribute(62, "class", col.InnerClasses + " flex justify-end");

          __builder.OpenComponent<Skeleton>(63);
          // The only column that uses the Rounded shape, a small w-6 pill rather than a bar.
          __builder.AddComponentParameter(64, "SkeletonType", SkeletonType.Rounded);
          __builder.AddComponentParameter(65, "Height", "h-3.5");
          __builder.AddComponentParameter(66, "Width", "w-6");
          __builder.CloseComponent();

          __builder.CloseElement();
          break;
      }

      // Closes the td opened at the top of the loop; every case must leave the builder back at
      // cell level for this to close the right element.
      __builder.CloseElement();
    }
  }
}
