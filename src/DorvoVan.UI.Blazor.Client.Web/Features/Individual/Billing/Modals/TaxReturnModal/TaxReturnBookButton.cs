/*
 * Renders a large tertiary button inside a div and loads the Typeform embed script after the first
 * render. The data-tf attributes on the button are read by that script, not by Blazor. The
 * attribute dictionary goes to the Button as its Attributes parameter, and the surrounding div
 * carries the data-tf-live attribute.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.TaxReturnModal;

public class TaxReturnBookButton : ComponentBase
{
    /// <summary>
    /// Built once per instance and passed unchanged to the Button on every render. The embed
    /// script, not Blazor, interprets these keys.
    /// </summary>
    private IDictionary<string, object> _attributes = new Dictionary<string, object>
    {
        { "data-tf-popup", "TYPEFORM_FORM_ID" },
        { "data-tf-opacity", 100 },
        { "data-tf-size", 100 },
        { "data-tf-iframe-props", "title=Done For You Intake" },
        { "data-tf-transitive-search-params", "" },
        { "data-tf-medium", "snippet" }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "data-tf-live", "TYPEFORM_LIVE_ID");

        builder.OpenComponent<Button>(2);
        builder.AddComponentParameter(3, "DisplayType", (DisplayType?)DisplayType.Tertiary);
        builder.AddComponentParameter(4, "Size", (Size?)Size.ExtraLarge);
        builder.AddComponentParameter(5, "Attributes", _attributes);
        builder.AddAttribute(6, "ChildContent",
            (RenderFragment)(content => content.AddMarkupContent(7, "\n        Book Free Consultation\n    ")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The firstRender guard appends the script tag once per component instance rather than on
        // every re-render. A second instance of this component would still append its own copy.
        if (firstRender)
        {
            // The script is loaded after the first render so that the button is already in the DOM when
            // the script runs.
            await JSRuntime.InvokeVoidAsync("eval",
                "var s = document.createElement('script'); s.src = '//embed.typeform.com/next/embed.js'; document.body.appendChild(s);");
        }
    }
}
