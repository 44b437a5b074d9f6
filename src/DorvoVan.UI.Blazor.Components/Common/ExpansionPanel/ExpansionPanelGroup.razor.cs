/*
 * Wraps its child content in a fixed cascading value so nested ExpansionPanels can find the group,
 * register themselves, and be collapsed together when one of them opens. It also holds the index
 * of the expanded panel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.ExpansionPanel
{
    public class ExpansionPanelGroup : ComponentBase
    {
        private List<ExpansionPanel> _panels = [];

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        private int? _expandedIndex;

        public int? ExpandedIndex
        {
            get => _expandedIndex;
            set
            {
                _expandedIndex = value;
                _ = InvokeAsync(StateHasChanged);
            }
        }

        internal void AddPanel(ExpansionPanel panel)
        {
            _panels.Add(panel);

            // Indexes are 1-based and follow registration order; panels are only ever added to the
            // list here, never removed.
            panel._index = _panels.Count;

            StateHasChanged();
        }

        public void CloseAllExcept(ExpansionPanel panel)
        {
            // Collapse(false) leaves ExpandedIndex as the opening panel set it.
            foreach (ExpansionPanel expansionPanel in _panels.Where(p => p != panel && p.Expanded is true))
            {
                expansionPanel.Collapse(false);
            }

            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenComponent<CascadingValue<ExpansionPanelGroup>>(1);
            builder.AddAttribute(2, "Value", this);
            // With IsFixed set, descendants read the group once and do not subscribe to changes of
            // the value.
            builder.AddAttribute(3, "IsFixed", true);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.AddContent(5, ChildContent);
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
