/*
 * Renders a bar showing the content held by the injected ITopBarService, coloured by its
 * DisplayType, and renders nothing while that content is null. It subscribes to the service's
 * ContentUpdated event on initialization and unsubscribes on disposal. A change made through the
 * service then redraws each mounted bar.
 */
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace DorvoVan.UI.Blazor.Components.Common.TopBar
{
    public class TopBar : ComponentBase, IDisposable
    {
        [Inject]
        public ITopBarService TopBarService { get; set; } = null!;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            
            TopBarService.ContentUpdated += OnContentUpdated;
        }

        private void OnContentUpdated()
        {
            // InvokeAsync runs StateHasChanged on the component's dispatcher, so the event can be
            // raised from outside the renderer's context.
            InvokeAsync(StateHasChanged);
        }

        public void Dispose()
        {
            // Removes the handler so the service no longer holds this disposed component.
            TopBarService.ContentUpdated -= OnContentUpdated;
        }

        private string TopBarClasses => "w-full h-auto md:h-10 flex items-center px-2 " + ColorClasses;

        /// <summary>
        /// A DisplayType with no arm adds no colour classes, leaving the bar unstyled.
        /// </summary>
        private string? ColorClasses => TopBarService.DisplayType switch
        {
            DisplayType.Danger => "bg-danger-300 text-white",
            DisplayType.Notice => "bg-primary-400 text-white",
            DisplayType.Success => "bg-success-300 text-white",
            _ => null
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (TopBarService.Content is null)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", TopBarClasses);
            builder.AddContent(2, TopBarService.Content);
            builder.CloseElement();
        }
    }
}
