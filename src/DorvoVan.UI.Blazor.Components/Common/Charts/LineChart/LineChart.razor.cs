/*
 * Renders a bare canvas and, once the canvas is in the DOM after the first render, calls
 * ChartJsInterop.setup with the id and display settings so JavaScript can draw a line chart on it.
 * Interop failures are logged as warnings instead of being thrown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Common.Charts.LineChart
{
    public class LineChart : ComponentBase
    {
        /// <summary>
        /// A fresh GUID per instance keeps canvas ids distinct when several charts share a page;
        /// setup receives this same Id.
        /// </summary>
        [Parameter]
        public string Id { get; set; } = $"line_chart_{Guid.NewGuid()}";
        [Parameter]
        public string CrosshairColor { get; set; } = string.Empty;
        [Parameter]
        public List<int> CrosshairPattern { get; set; } = [0, 100000000];
        [Parameter]
        public string TimeUnit { get; set; } = "month";
        [Parameter]
        public bool DisplayScales { get; set; } = true;
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;
        [Inject]
        public ILogger<LineChart> Logger { get; set; } = default!;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Setup runs once, so parameter changes on later renders are not sent to JavaScript.
            if (firstRender is true)
            {
                try
                {
                    await JSRuntime.InvokeVoidAsync(
                        "ChartJsInterop.setup",
                        // pass in our object or values
                        new { Id, CrosshairColor, CrosshairPattern, TimeUnit, DisplayScales }
                    );
                }
                catch (JSException jsException)
                {
                    Logger.LogWarning(jsException.Message, jsException);
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "canvas");
            builder.AddAttribute(1, "id", Id);
            builder.CloseElement();
        }
    }
}
