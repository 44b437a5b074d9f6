/*
 * Shows a caution-styled "Need help?" alert on the import pane, but only when the given platform
 * has no automatic import method types and is either the custom platform or a non-native one. The
 * lead sentence depends on which of those two cases applies. It is followed by a link to a CSV
 * template guide and a second link to download a copy of the template, and both links open in a
 * new tab. When the condition fails, nothing is rendered at all.
 */
using DorvoVan.UI.Blazor.Components.Common.Alert;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

public class ImportPaneAlert : ComponentBase
{
    [Parameter]
    public Platform Platform { get; set; } = null!;
    
    /// <summary>
    /// Only an Id of exactly 1000 counts as custom; this and the other computed flags read Platform
    /// directly, so the parameter must be set before rendering.
    /// </summary>
    private bool IsCustomPlatform => Platform.Id == 1000;
    
    /// <summary>
    /// Any platform whose IsNative is false counts as partially supported; the property pattern
    /// also yields false for a null Platform.
    /// </summary>
    private bool IsPartiallySupportedPlatform => Platform is { IsNative: false };
    
    /// <summary>
    /// Example: a non-native platform with one automatic import method type gives false and no
    /// alert, while the custom platform with zero methods gives true.
    /// </summary>
    private bool ShowAlert => 
        (IsCustomPlatform || IsPartiallySupportedPlatform) &&
        Platform.AutomaticImportMethodTypes.Count == 0;
    
    /// <summary>
    /// Both texts end mid-sentence because the first link is appended after a non-breaking space,
    /// e.g. "mapping them to our" then "Universal CSV Template".
    /// </summary>
    private string AlertText => IsCustomPlatform ? 
        $"Enter transactions manually with the" : 
        $"Import your {Platform.Name} transactions by mapping them to our";
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (ShowAlert)
        {
            __builder.OpenComponent<Alert>(0);
            __builder.AddComponentParameter(1, "HeaderText", "Need help?");
            // The header is hidden for partially supported platforms; every shown alert starts
            // expanded, but only the custom platform's can be collapsed.
            __builder.AddComponentParameter(2, "HideHeader", IsPartiallySupportedPlatform);
            __builder.AddComponentParameter(3, "DisplayType", DisplayType.Caution);
            __builder.AddComponentParameter(4, "Icon", IconType.Info);
            __builder.AddComponentParameter(5, "Expanded", true);
            __builder.AddComponentParameter(6, "Expandable", IsCustomPlatform);
            __builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(8, AlertText);
                // The non-breaking space keeps the lead text from wrapping away from the link that
                // follows.
                __builder2.AddContent(9, "\u00A0");
                __builder2.OpenComponent<TextLink>(10);
                __builder2.AddComponentParameter(11, "Href", "https://help.example/en/articles/2584884-manual-import-guide");
                __builder2.AddComponentParameter(12, "Target", Target.Blank);
                __builder2.AddComponentParameter(13, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(14, "Universal CSV Template");
                }));
                __builder2.CloseComponent();
                // Raw markup closes the first sentence and starts "Download here."; the embedded
                // newline and indentation collapse to a single space in HTML.
                __builder2.AddMarkupContent(15, ".\n            Download ");
                __builder2.OpenComponent<TextLink>(16);
                __builder2.AddComponentParameter(17, "Href", "https://docs.google.com/spreadsheets/u/1/d/1qxX6_YJosFM6RieDCUxh3BSfxFfhnVFcipMVBOA8oCs/copy");
                __builder2.AddComponentParameter(18, "Target", Target.Blank);
                __builder2.AddComponentParameter(19, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(20, "here.");
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
