/*
 * Reports window measurements on request or through resize events; GetWindowMeasurements may reuse
 * cached values unless useCache is false.
 */
using System;
using System.Threading.Tasks;
using DorvoVan.UI.Common.Models;

namespace DorvoVan.UI.Blazor.Components.Services.Window;

public interface IWindowService
{
    event Action<WindowMeasurements> OnWindowResize;

    Task Initialize();

    ValueTask<WindowMeasurements> GetWindowMeasurements(bool useCache = true);
}
