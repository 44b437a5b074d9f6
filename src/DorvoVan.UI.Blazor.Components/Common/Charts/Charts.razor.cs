/*
 * Holds the enums charts use to choose a time range and how the range selector is displayed.
 */
namespace DorvoVan.UI.Blazor.Components.Common.Charts
{
    using static DorvoVan.UI.Blazor.Components.Common.Charts.ChartEnums;

    public class ChartEnums
    {
        public enum ChartTimeSpan
        {
            Month,
            ThreeMonths,
            SixMonths,
            Year,
            /// <summary>
            /// Aliases that are equal to ThreeMonths and SixMonths.
            /// </summary>
            ThreeMonth = ThreeMonths,
            SixMonth = SixMonths
        }

        public enum ChartTimeSpanDisplayMode
        {
            Button,
            Select,
            Long,
            Short
        }
    }
}
