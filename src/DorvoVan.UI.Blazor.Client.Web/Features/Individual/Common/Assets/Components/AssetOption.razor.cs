using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

public partial class AssetOption : CLSelectOptionBase<string, Asset>
{

}
