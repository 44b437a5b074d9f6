/*
 * Renders the highlighted secondary line of a transaction row, with separate layouts for the
 * Desktop and Mobile viewports. Its data comes from the TransactionBase base class: the cascaded
 * Props and Transaction, the debit and main asset id lists, and the summary texts. Both layouts
 * show the timestamp when one exists and then the main side's asset icons and summary. When
 * CreditAndDebitExist is true they first show the sent side and an arrow. The two branches use
 * separate sequence ranges, 0 to 30 and 31 to 69, so their frames never share numbers.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Services.CultureInfo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;


public class TransactionSecondaryRow : Base.TransactionBase
{
    [Inject]
    public required ICultureInfoProvider CultureInfoProvider { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Only Desktop and Mobile have branches, so any other viewport size renders nothing.
        if (Props.ViewportSize == ViewportSize.Desktop)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "flex items-center flex-grow-0 bg-gray-50 px-4 py-2.5 justify-between border-b border-primary-300 text-md font-medium text-gray-950");

            // A transaction without a timestamp simply omits the date block; the remaining layout
            // is unchanged.
            if (Transaction.Timestamp.HasValue)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "flex items-center flex-shrink-0");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "mr-2 font-medium");
                // Under US culture this gives an abbreviated month name, a two-digit day and a
                // four-digit year, then 12-hour time with an AM or PM marker.
                builder.AddContent(6, Transaction.Timestamp.Value.ToString("MMM dd, yyyy hh:mm tt", CultureInfoProvider.UsCultureInfo()));
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "flex items-center justify-end gap-x-3 min-w-0 grow");

            // When both a credit and a debit exist, the sent side comes first with the debit asset
            // ids and SentSummaryText, followed by a right arrow that points at the received side.
            if (CreditAndDebitExist)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "flex items-center md:ml-6 basis-full min-w-0 justify-end");
                builder.OpenComponent<TransactionRecordsIconGroup>(11);
                builder.AddComponentParameter(12, "AssetIds", DebitAssetIds);
                builder.AddComponentParameter(13, "TransactionDisplayMode", Props.DisplayMode);
                builder.CloseComponent();
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "line-clamp-1 break-all");
                builder.AddContent(17, SentSummaryText);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenComponent<Icon>(18);
                builder.AddComponentParameter(19, "Type", IconType.ArrowRight);
                builder.AddComponentParameter(20, "Size", (Size?)Size.Large);
                builder.AddComponentParameter(21, "Class", "text-gray-500 flex-shrink-0");
                builder.CloseComponent();
            }

            // The main side is always shown, using AssetIds and SummaryText.
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "flex items-center basis-full justify-end min-w-0");
            builder.OpenComponent<TransactionRecordsIconGroup>(24);
            builder.AddComponentParameter(25, "AssetIds", AssetIds);
            builder.AddComponentParameter(26, "TransactionDisplayMode", Props.DisplayMode);
            builder.CloseComponent();
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "line-clamp-1 break-all");
            builder.AddContent(30, SummaryText);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        // On mobile, the first line holds the date, time and platform. The second line spreads the
        // sent side, arrow and main side across the width.
        if (Props.ViewportSize == ViewportSize.Mobile)
        {
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "bg-gray-50 flex justify-between flex-wrap gap-y-2 px-3 py-2.5 border-b border-primary-300 text-base sm:text-md font-medium text-gray-950");

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "flex items-center flex-grow justify-between space-x-2 sm:space-x-6");

            if (Transaction.Timestamp.HasValue)
            {
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "flex items-center gap-x-0.5");
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "mr-2 font-medium");
                // "D" is the long date pattern under US culture, which spells out the weekday and
                // month.
                builder.AddContent(39, Transaction.Timestamp.Value.ToString("D", CultureInfoProvider.UsCultureInfo()));
                builder.CloseElement();
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "mr-2 font-normal text-gray-800");
                // No format provider is passed here, so the short time pattern comes from the
                // current thread culture, not the US culture used for the date.
                builder.AddContent(43, Transaction.Timestamp.Value.ToString("t"));
                builder.CloseElement();
                builder.CloseElement();
            }

            // The platform display sits beside the date; its popup opens below it.
            builder.OpenComponent<TransactionPlatformDisplay>(44);
            builder.AddComponentParameter(45, "Placement", (Placement?)Placement.Bottom);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "flex items-center flex-grow justify-between");

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "col-span-5 flex items-center");
            // The sent-side container is emitted even when there is no debit side; it is then
            // empty, which keeps the three-part layout the same.
            if (CreditAndDebitExist)
            {
                builder.OpenComponent<TransactionRecordsIconGroup>(51);
                builder.AddComponentParameter(52, "AssetIds", DebitAssetIds);
                builder.AddComponentParameter(53, "TransactionDisplayMode", Props.DisplayMode);
                builder.CloseComponent();
                builder.AddContent(54, SentSummaryText);
            }
            builder.CloseElement();

            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "col-span-1 mx-2 sm:mx-0");
            // Likewise, the arrow slot stays in place and is only filled when both a credit and a
            // debit exist.
            if (CreditAndDebitExist)
            {
                builder.OpenComponent<Icon>(58);
                builder.AddComponentParameter(59, "Type", IconType.ArrowRight);
                builder.AddComponentParameter(60, "Size", (Size?)Size.Large);
                builder.AddComponentParameter(61, "Class", "text-gray-500");
                builder.CloseComponent();
            }
            builder.CloseElement();

            // The main side always renders here and closes out the second line.
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "col-span-6 flex items-center");
            builder.OpenComponent<TransactionRecordsIconGroup>(65);
            builder.AddComponentParameter(66, "AssetIds", AssetIds);
            builder.AddComponentParameter(67, "TransactionDisplayMode", Props.DisplayMode);
            builder.CloseComponent();
            builder.AddContent(69, SummaryText);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
