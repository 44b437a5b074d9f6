/*
 * A Blazor card that shows a header (an icon and a title) above a body. Until LoadingValue equals
 * Loaded, both parts are replaced by skeleton placeholders. DisplayType feeds two switch
 * expressions that pick matching background and text colour classes for the icon wrapper, the icon
 * and the title. BuildRenderTree builds the markup by hand with fixed sequence numbers, and the
 * header and body pick their branches from the same isLoaded flag.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Troubleshooting
{
    public class TroubleshootingCard : ComponentBase
    {
        private const string CardInnerWrapperClass = "h-full flex flex-col bg-white border rounded p-6";
        private const string CardBodyClass = "text-lg mt-2.5 font-regular text-gray-900 h-full";
        private const string CardHeaderWrapperClass = "flex items-center";
        [Parameter]
        public string Title { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public string Class { get; set; }
        [Parameter]
        public LoadingValue LoadingValue { get; set; }
        /// <summary>
        /// Used only once loaded; while loading, the header shows a circle skeleton instead.
        /// </summary>
        [Parameter]
        public IconType IconType { get; set; } = IconType.Alert;
        [Parameter]
        public DisplayType DisplayType { get; set; } = DisplayType.Normal;
        [Parameter]
        public AnimationDuration AnimationDuration { get; set; } = AnimationDuration.Normal_300;

        /// <summary>
        /// Joins the caller's Class with the animation class that ExpandAnimation returns for
        /// AnimationDuration. For example, Class "mb-4" gives "mb-4 &lt;animation class&gt;
        /// h-full". A null Class concatenates as empty, leaving a leading space.
        /// </summary>
        private string CardOuterWrapperClass => Class + " " + ExpandAnimation[AnimationDuration] + " h-full";

        private string CardHeaderImageWrapperClass =>
            BackgroundColor
            + " flex flex-shrink-0 items-center justify-center my-auto rounded-full overflow-hidden h-5 w-5";

        private string CardHeaderImageClass => TextColor + " flex flex-shrink-0 items-center justify-center my-auto "
                                                         + "rounded-full overflow-hidden h-3 w-3";

        private string CardHeaderTitleClass => TextColor + " ml-2 text-xl font-semibold";

        /// <summary>
        /// Any DisplayType not listed falls back to the same gray as Normal. For example, Warning
        /// puts the icon on bg-warning-200.
        /// </summary>
        private string BackgroundColor => (DisplayType) switch
        {
            DisplayType.Critical => "bg-danger-100",
            DisplayType.Normal => "bg-gray-200",
            DisplayType.Success => "bg-success-100",
            DisplayType.Warning => "bg-warning-200",
            DisplayType.Info => "bg-primary-200",
            _ => "bg-gray-200"
        };

        /// <summary>
        /// Unlike BackgroundColor, the fallback here (text-primary-900) differs from Normal's
        /// text-gray-900. Warning colours both the icon and the title text-warning-400.
        /// </summary>
        private string TextColor => (DisplayType) switch
        {
            DisplayType.Critical => "text-danger-300",
            DisplayType.Normal => "text-gray-900",
            DisplayType.Success => "text-success-400",
            DisplayType.Warning => "text-warning-400",
            DisplayType.Info => "text-primary-400",
            _ => "text-primary-900"
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Any value other than Loaded, including an unset parameter, renders the skeleton
            // branches.
            var isLoaded = LoadingValue == LoadingValue.Loaded;

            // Sequence numbers are fixed literals that Blazor's diff uses to match frames between
            // renders. When editing, keep each one constant and unique in this method; don't
            // compute or reuse them. The two header branches use separate ranges (6–15 and 16–24)
            // so the switch from skeleton to content is seen as new content.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CardOuterWrapperClass);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", CardInnerWrapperClass);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", CardHeaderWrapperClass);
            if (!isLoaded)
            {
                builder.OpenComponent<Skeleton>(6);
                builder.AddComponentParameter(7, "SkeletonType", SkeletonType.Circle);
                builder.AddComponentParameter(8, "Height", "h-5");
                builder.AddComponentParameter(9, "Width", "w-5");
                builder.CloseComponent();
                // Literal whitespace between the two skeletons, kept so spacing matches the loaded
                // layout's inline gaps.
                builder.AddMarkupContent(10, "\n                ");
                builder.OpenComponent<Skeleton>(11);
                builder.AddComponentParameter(12, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(13, "Height", "h-4");
                builder.AddComponentParameter(14, "Width", "w-1/3");
                builder.AddComponentParameter(15, "Class", "ml-2");
                builder.CloseComponent();
            }
            else
            {
                // The icon sits inside a 5×5 coloured circle, and the icon itself is held to 3×3
                // by CardHeaderImageClass.
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", CardHeaderImageWrapperClass);
                builder.OpenComponent<Icon>(18);
                builder.AddComponentParameter(19, "Type", IconType);
                builder.AddComponentParameter(20, "Class", CardHeaderImageClass);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(21, "\n                ");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", CardHeaderTitleClass);
                builder.AddContent(24, Title);
                builder.CloseElement();
            }
            // Closes the header wrapper opened at sequence 4; each Open call must be matched, or
            // later elements nest in the wrong parent.
            builder.CloseElement();

            builder.AddMarkupContent(25, "\n        ");

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", CardBodyClass);
            if (!isLoaded)
            {
                // Three identical full-width text bars stand in for lines of body text, narrowing
                // to two thirds on xl screens.
                builder.OpenComponent<Skeleton>(28);
                builder.AddComponentParameter(29, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(30, "Height", "h-4");
                builder.AddComponentParameter(31, "Width", "w-full xl:w-2/3");
                builder.AddComponentParameter(32, "Class", "mt-2");
                builder.CloseComponent();
                builder.AddMarkupContent(33, "\n                ");
                builder.OpenComponent<Skeleton>(34);
                builder.AddComponentParameter(35, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(36, "Height", "h-4");
                builder.AddComponentParameter(37, "Width", "w-full xl:w-2/3");
                builder.AddComponentParameter(38, "Class", "mt-2");
                builder.CloseComponent();
                builder.AddMarkupContent(39, "\n                ");
                builder.OpenComponent<Skeleton>(40);
                builder.AddComponentParameter(41, "SkeletonType", SkeletonType.Text);
                builder.AddComponentParameter(42, "Height", "h-4");
                builder.AddComponentParameter(43, "Width", "w-full xl:w-2/3");
                builder.AddComponentParameter(44, "Class", "mt-2");
                builder.CloseComponent();
            }
            else
            {
                // The caller's body content is rendered only after loading, so it is not built
                // while skeletons show.
                builder.AddContent(45, ChildContent);
            }
            builder.CloseElement();

            // Closes the inner wrapper, then the outer one, in reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
