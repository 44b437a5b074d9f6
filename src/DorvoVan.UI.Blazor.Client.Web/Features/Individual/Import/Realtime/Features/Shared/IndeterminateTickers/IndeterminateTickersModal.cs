/*
 * Asks the user which asset each shared ticker symbol refers to during an import. The Context's
 * SharedSymbolOptions are regrouped into a map from symbol to asset IDs, and that map feeds both
 * the header count and IndeterminateTickersForm. The form's submitted selections become a
 * non-cancelled result, while closing the dialog yields a cancelled one with no value.
 * Param.AllowSkip is passed through to the form unchanged.
 */
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers
{
    public class IndeterminateTickersModal : ModalParametersBase<IndeterminateTickersParameter, IndeterminateTickersResult>
    {
        [Parameter]
        public override IndeterminateTickersParameter Param { get; set; }

        /// <summary>
        /// Rebuilt on every read, and read by both HeaderSubText and the render, so it always
        /// reflects the current Param. For example, options {AAA: [1,2]} and {BBB: [3,4]} give a
        /// two-entry map and a header count of 2.
        /// </summary>
        private IImmutableDictionary<string, ImmutableHashSet<string>> IndeterminateTickerSymbols =>
            Param.Context.SharedSymbolOptions
                .ToImmutableDictionary(keySelector: o => o.TickerSymbol,
                                       elementSelector: o => o.AssetIds.ToImmutableHashSet());
        
        private string HeaderSubText =>
            $"We detected {IndeterminateTickerSymbols.Count} assets having a ticker symbol that is shared " +
            $"with other assets in our system. " +
            $"Please clarify which assets you have used for each of them.";
        
        /// <summary>
        /// Value is left null behind a null-forgiving operator, so callers must read Cancelled
        /// before touching Value.
        /// </summary>
        public override void OnClose() => SetResult(new IndeterminateTickersResult(Value: null!, Cancelled: true));

        /// <summary>
        /// Wraps the form's selections in a Result; an empty list still yields a non-cancelled
        /// result.
        /// </summary>
        private void HandleFormSubmit(List<AssetSelection> selectedAssets) =>
            SetResult(new IndeterminateTickersResult(new Result(selectedAssets), Cancelled: false));
        
        private string HeaderClass => "text-left";
        private string BodyClass => "w-full flex flex-col justify-center text-center " +
                                    "text-lg text-gray-700 leading-snug mb-2";
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Modal>(0);
            __builder.AddComponentParameter(1, "HeaderClass", HeaderClass);
            __builder.AddComponentParameter(2, "BodyClass", BodyClass);
            __builder.AddAttribute(3, "Header", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(4, "div");
                __builder2.AddAttribute(5, "class", "flex flex-col items-left px-3 md:px-8 pt-8 pb-1");
                __builder2.AddMarkupContent(6, "<h2>Shared Ticker Symbols Detected</h2>\n            ");
                __builder2.OpenElement(7, "p");
                __builder2.AddAttribute(8, "class", "text-md font-normal text-gray-700 pt-4");
                __builder2.AddContent(9, HeaderSubText);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(10, "Body", (RenderFragment)((__builder2) =>
            {
                // The form owns the selection UI; this modal only settles the result when
                // OnFormSubmit fires.
                __builder2.OpenComponent<IndeterminateTickersForm>(11);
                __builder2.AddComponentParameter(12, "AllowSkip", Param.AllowSkip);
                __builder2.AddComponentParameter(13, "IndeterminateTickerSymbols", IndeterminateTickerSymbols);
                __builder2.AddComponentParameter(14, "OnFormSubmit", EventCallback.Factory.Create<List<AssetSelection>>(this, HandleFormSubmit));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
