/*
 * Picks what to show for content that may still be loading: LoadedContent once LoadedExpression is
 * true, otherwise LoadingContent if given, otherwise a built-in loader in a centered flex div, or
 * nothing when ShowLoader is false.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.ContentLoading
{
    public class ContentLoader : ComponentBase
    {
        [Parameter]
        public RenderFragment? LoadedContent { get; set; }

        [Parameter]
        public RenderFragment? LoadingContent { get; set; }

        /// <summary>
        /// Checked first: when true, LoadedContent renders even if it is null, and nothing else is
        /// shown.
        /// </summary>
        [Parameter]
        public bool LoadedExpression { get; set; }

        [Parameter]
        public string? LoaderClass { get; set; }

        [Parameter]
        public LoaderType LoaderType { get; set; } = LoaderType.Vertical;

        [Parameter]
        public bool ShowLoader { get; set; } = true;

        private const string LoadingCommonClass = "flex flex-grow items-center justify-center";
        /// <summary>
        /// A null LoaderClass leaves only the common classes plus a trailing space.
        /// </summary>
        private string LoadingClass => $"{LoadingCommonClass} {LoaderClass}";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (LoadedExpression is true)
            {
                builder.AddContent(0, LoadedContent);
                return;
            }

            // A supplied LoadingContent wins even when ShowLoader is false.
            if (LoadingContent is not null)
            {
                builder.AddContent(1, LoadingContent);
                return;
            }

            if (ShowLoader is true)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", LoadingClass);

                // Only Horizontal and Vertical render a loader component; any other LoaderType
                // leaves the centered div empty.
                switch (LoaderType)
                {
                    case LoaderType.Horizontal:
                        builder.OpenComponent<Loaders.HorizontalLoader>(5);
                        builder.CloseComponent();
                        break;
                    case LoaderType.Vertical:
                        builder.OpenComponent<Loaders.VerticalLoader>(4);
                        builder.CloseComponent();
                        break;
                }

                builder.CloseElement();
            }
        }
    }
}
