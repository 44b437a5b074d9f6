global using System;
global using System.Net.Http;
global using System.Threading.Tasks;
global using System.Collections.Generic;
global using System.Linq;
global using Microsoft.AspNetCore.Components.Forms;
global using Microsoft.AspNetCore.Components.Routing;
global using Microsoft.AspNetCore.Components.Web;
global using Microsoft.AspNetCore.Components.Web.Virtualization;
global using Microsoft.AspNetCore.Components.WebAssembly.Http;
global using Microsoft.JSInterop;
global using Microsoft.JSInterop.Implementation;
global using static Microsoft.AspNetCore.Components.Web.RenderMode;
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Authorization;
global using Microsoft.Extensions.Logging;
namespace DorvoVan.UI.Blazor.Client.Web;

/// <summary>
/// Holds the project-wide global usings. The empty class only anchors this namespace; its other
/// part is generated from _Imports.razor.
/// </summary>
public partial class _Imports
{
}
