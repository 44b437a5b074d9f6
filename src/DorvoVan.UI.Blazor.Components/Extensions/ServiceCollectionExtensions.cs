/*
 * Registers the component library's services for dependency injection. It gives the snackbar,
 * modal and action bar their default option values and registers each service as a singleton, so
 * one instance serves every consumer resolved from the container.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Blazor.Components.Services.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.TopBar;
using DorvoVan.UI.Blazor.Components.Services.Window;
using Microsoft.Extensions.DependencyInjection;

namespace DorvoVan.UI.Blazor.Components.Extensions;

public static class ServiceCollectionExtensions
{
  public static void AddComponentServices(this IServiceCollection services)
  {
    // Configure callbacks run in registration order, so an application that calls Configure for
    // these option types after this method overrides these defaults.
    services.Configure<SnackbarOptions>(options =>
    {
      options.VisibleDuration = 5000;
      options.ShowTransitionDuration = 500;
      options.HideTransitionDuration = 500;
      options.MaxVisible = 3;
    });
    services.AddSingleton<ISnackbarService, SnackbarService>();

    services.Configure<ModalOptions>(options =>
    {
      options.DisableAutoClose = false;
      options.Fullscreen = false;
      options.HideCloseButton = false;
      options.HideHeader = false;
      options.Width = "w-2/3 md:w-1/3";
      options.MinimalWidth = "min-w-5/6 sm:min-w-min";
      options.Padding = "p-8";
      options.AnimationDuration = AnimationDuration.Medium;
    });
    services.AddSingleton<IModalService, ModalService>();

    services.Configure<ActionBarOptions>(options =>
    {
      // The transition durations are copied onto each action bar item, whose fields are in
      // milliseconds. MaxVisible 3 is the limit ActionBarService uses when it decides which older
      // item to hide.
      options.VisibleDuration = 5000;
      options.ShowTransitionDuration = 500;
      options.HideTransitionDuration = 500;
      options.MaxVisible = 3;
    });
    services.AddSingleton<IActionBarService, ActionBarService>();
    
    services.AddSingleton<ITopBarService, TopBarService>();
    services.AddSingleton<IWindowService, WindowService>();
    services.AddSingleton<IFixedService, FixedService>();
  }
}
