/*
 * Defines a tab panel that registers itself with the enclosing Tabs component, which it receives
 * as a cascading value, and renders only its own body. It joins the parent's panel list when
 * initialized and asks the parent to redraw after its first render. On disposal it leaves the
 * list. The parent draws this panel's header from Title, HeaderContent, Disabled and Visible, and
 * raises OnClick and OnActivated. The panel shows ChildContent either only while it is active or,
 * with RenderAllTabs, always, with inactive panels hidden by CSS.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Tabs
{
    public class TabPanel : ComponentBase, IClickable, IDisabled, IDisposable
    {
        /// <summary>
        /// Supplied by the CascadingValue that Tabs renders around its children; the lifecycle
        /// calls below use null-conditional access on it.
        /// </summary>
        [CascadingParameter]
        private Tabs? Parent { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public RenderFragment? HeaderContent { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnClick { get; set; }

        [Parameter]
        public bool Disabled { get; set; }

        [Parameter]
        public string Title { get; set; } = string.Empty;

        [Parameter]
        public bool Visible { get; set; } = true;

        [Parameter]
        public EventCallback OnActivated { get; set; }
        
        /// <summary>
        /// Assigned by the parent while it renders this panel's header div, so it refers to the
        /// header element, not to the panel body.
        /// </summary>
        public ElementReference TabPanelReference;

        /// <summary>
        /// Makes removal from the parent happen at most once.
        /// </summary>
        private bool _disposed;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            if (firstRender)
            {
                // Lets the parent redraw its headers once this panel exists; the parent ignores
                // the call until its own first render has finished.
                Parent?.SetPanelReference();
            }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // Registration order sets this panel's index in the parent, and the first panel
            // registered becomes active.
            Parent?.AddPanel(this);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Parent?.RemovePanel(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Without RenderAllTabs, an inactive panel emits nothing, so its content leaves the
            // render tree and is rebuilt when the panel is activated again.
            if (!Parent!.RenderAllTabs)
            {
                if (Parent?.ActivePanel == this)
                {
                    builder.AddContent(0, ChildContent);
                }

                return;
            }

            builder.OpenElement(1, "div");
            // Every panel's content stays in the tree, and inactive panels are collapsed to zero
            // height and made invisible instead of being removed.
            builder.AddAttribute(2, "class", Parent?.ActivePanel == this ? "h-full" : "invisible h-0 overflow-hidden");
            builder.AddContent(3, ChildContent);

            builder.CloseElement();
        }
    }
}
