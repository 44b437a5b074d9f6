/*
 * Renders a collapsible section whose header click toggles its body between max-h-0 and
 * MaxExpandedHeight, with expand or collapse animation classes and a rotating chevron. Inside an
 * ExpansionPanelGroup, the panel registers itself on initialization to get a position, and
 * expanding it makes the group collapse the others. The group's ExpandedIndex lets neighbouring
 * panels adjust their borders and rounding around the open one. Outside a group, the panel renders
 * as a standalone rounded box.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.ExpansionPanel
{
    public class ExpansionPanel : CLComponentBase, Abstractions.IExpanded
    {
        /// <summary>
        /// Cascaded by an enclosing ExpansionPanelGroup; it is null when the panel stands alone,
        /// and then all group logic is skipped.
        /// </summary>
        [CascadingParameter]
        public ExpansionPanelGroup? Parent { get; set; }
        [Parameter]
        public required string HeaderText { get; set; }
        [Parameter]
        public IconType? HeaderIcon { get; set; }
        [Parameter]
        public RenderFragment? Header { get; set; }
        [Parameter]
        public RenderFragment? Body { get; set; }
        [Parameter]
        public string HeaderClass { get; set; } = string.Empty;
        [Parameter]
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Returning on an unchanged value avoids re-raising ExpandedChanged and re-closing
                // siblings on every parent render.
                if (_expanded == value)
                {
                    return;
                }

                _expanded = value;

                if (Parent is not null)
                {
                    // Recorded before siblings are collapsed; they collapse with updateParent
                    // false and so leave this index in place.
                    Parent.ExpandedIndex = _expanded ? _index : null;
                }

                if (_expanded is true)
                {
                    Parent?.CloseAllExcept(this);
                }

                _ = ExpandedChanged.InvokeAsync(_expanded);
            }
        }
        [Parameter]
        public string IconStyleClasses { get; set; } = "text-gray-700";
        [Parameter]
        public string MaxExpandedHeight { get; set; } = "max-h-80";
        [Parameter]
        public bool ExpanderIconAtStart { get; set; }
        [Parameter]
        public EventCallback<bool> ExpandedChanged { get; set; }
        [Parameter]
        public DisplayType HeaderDisplayType { get; set; } = DisplayType.Primary;
        [Parameter]
        public DisplayType HeaderIconDisplayType { get; set; } = DisplayType.Primary;
        [Parameter]
        public bool ShowDivisor { get; set; } = true;


        /// <summary>
        /// These compare _index with a nullable value, so with no group or no expanded panel the
        /// result is null and the comparison is false. Example: ExpandedIndex 3 makes panel 2 one
        /// above and panel 4 one below.
        /// </summary>
        private bool OneAboveExpanded => _index == (Parent?.ExpandedIndex - 1);
        private bool OneBelowExpanded => _index == (Parent?.ExpandedIndex + 1);
        private bool HasGroup => Parent is not null;
        private bool _animatedIn;
        private bool _animatedOut;
        private bool _expanded;
        /// <summary>
        /// Set by the group to the panel's 1-based registration position.
        /// </summary>
        public int _index;


        /// <summary>
        /// Flips the field directly, collapses siblings when opening, waits for ExpandedChanged,
        /// then sets the animation flags and re-renders.
        /// </summary>
        public async Task ToggleExpansion()
        {
            _expanded = !_expanded;

            if (_expanded is true)
            {
                Parent?.CloseAllExcept(this);
            }

            await ExpandedChanged.InvokeAsync(_expanded);

            Animate();
        }

        /// <summary>
        /// With updateParent true, the call goes through the Expanded setter and clears the group's
        /// ExpandedIndex. With false, as the group uses in CloseAllExcept, only this panel changes,
        /// so the index just set by the expanding panel survives.
        /// </summary>
        public void Collapse(bool updateParent = true)
        {
            if (updateParent == true)
            {
                Expanded = false;
            }
            else
            {
                _expanded = false;
                _ = ExpandedChanged.InvokeAsync(_expanded);
            }

            Animate();
        }

        private void Animate()
        {
            // Exactly one flag is set after any call; until the first call both are false, so the
            // initial render carries no animation class.
            if (Expanded is true)
            {
                _animatedIn = true;
                _animatedOut = false;
            }
            else
            {
                _animatedIn = false;
                _animatedOut = true;
            }

            StateHasChanged();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Registration assigns _index, which the border logic depends on.
            Parent?.AddPanel(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", WrapperClasses);

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", HeaderClasses);
            // The whole header row is the click target for toggling.
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleExpansion));

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "flex items-center w-full");

            if (ExpanderIconAtStart is true)
            {
                builder.OpenComponent<Icon.Icon>(7);
                builder.AddAttribute(8, "Type", IconType.ChevronRight);
                builder.AddAttribute(9, "Size", (Size?)Size.ExtraLarge);
                builder.AddAttribute(10, "Class", IconClasses);
                builder.CloseComponent();
            }

            // A Header fragment replaces both HeaderIcon and HeaderText.
            if (Header is not null)
            {
                builder.AddContent(11, Header);
            }
            else
            {
                if (HeaderIcon.HasValue)
                {
                    builder.OpenComponent<Icon.Icon>(12);
                    builder.AddAttribute(13, "Type", HeaderIcon.Value);
                    builder.AddAttribute(14, "Size", (Size?)Size.ExtraLarge);
                    builder.AddAttribute(15, "Class", HeaderIconClass);
                    builder.CloseComponent();
                }

                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "text-lg text-gray-950 font-semibold");
                builder.AddContent(18, HeaderText);
                builder.CloseElement();
            }

            builder.CloseElement();

            if (ExpanderIconAtStart is false)
            {
                builder.OpenComponent<Icon.Icon>(19);
                builder.AddAttribute(20, "Type", IconType.ChevronRight);
                builder.AddAttribute(21, "Size", (Size?)Size.ExtraLarge);
                builder.AddAttribute(22, "Class", IconClasses);
                builder.CloseComponent();
            }

            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", BodyClasses);
            builder.AddContent(26, Body);
            builder.CloseElement();

            builder.CloseElement();
        }

        private string WrapperClasses => $"transition-spacing duration-500 ease-in-out {BorderClasses} {Class}";
        private string BorderClasses => $"border-solid border-l border-r border-t {BorderGroupClasses}";
        private string BorderGroupClasses => HasGroup
                ? $"first:rounded-t last:border-b last:rounded-b {ExtraBorderClasses}"
                : "rounded border-b";

        /// <summary>
        /// The expanded panel gets vertical margin and a full rounded border, and its direct
        /// neighbours round the edge facing that gap. Other grouped panels share half-width
        /// borders.
        /// </summary>
        private string ExtraBorderClasses => _expanded is true
                ? "my-6 border-b rounded"
                : OneAboveExpanded ? "border-b rounded-b" :
                OneBelowExpanded ? "border-t rounded-t" :
                "rounded-none border-b-1/2 border-t-1/2";

        private string HeaderClasses => $"{HeaderClass} flex items-center justify-between w-full cursor-pointer {HeaderBorderClass}";


        private string HeaderBorderClass => Expanded is true && ShowDivisor is true ? "border-b" : "";
        private string IconClasses => $"transition transform duration-500 {IconStyleClasses} {IconExpandedClass}";
        /// <summary>
        /// The chevron rotates 90 degrees when expanded.
        /// </summary>
        private string IconExpandedClass => Expanded is false ? "rotate-0" : "rotate-90";
        private string HeaderIconClass => $"mr-2 {HeaderIconColorClass}";

        /// <summary>
        /// DisplayType values without a case get no colour class.
        /// </summary>
        private string? HeaderIconColorClass => HeaderIconDisplayType switch
        {
            DisplayType.Primary => "text-primary-400",
            DisplayType.Success => "text-success-400",
            DisplayType.Danger => "text-danger-400",
            DisplayType.Warning => "text-warning-400",
            DisplayType.Secondary => "text-gray-700",
            _ => null
        };

        /// <summary>
        /// The expand or collapse animation is chosen from the flags Animate sets; with neither
        /// set, no animation class is added.
        /// </summary>
        private string? AnimationClasses => _animatedIn is true && _animatedOut is false
            ? Attributes.ExpandAnimation[AnimationDuration.Long]
            : _animatedOut is true && _animatedIn is false ? Attributes.CollapseAnimation[AnimationDuration.Long]
            : null;

        private string BodyClasses => $"{ExpandedClasses} {AnimationClasses}";
        /// <summary>
        /// Collapsed bodies are clipped to zero height; expanded ones are capped by
        /// MaxExpandedHeight.
        /// </summary>
        private string ExpandedClasses => Expanded is false ? "max-h-0 overflow-hidden" : MaxExpandedHeight;
    }
}
