using DorvoVan.Numerics;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets.Models;

/// <summary>
///   A combination of an asset and its cost basis impact in the selected fiat currency.
/// </summary>
/// <param name="Asset">
///   The asset whose missing cost basis impact is being measured.
/// </param>
/// <param name="MissingBasisImpact">
///   If <see langword="null"/>, the asset has no impact (e.g., if it has no unmatched quantity).  Otherwise,
///   the impact of this asset's missing cost basis in the selected fiat currency.
/// </param>
public record AssetMissingBasisImpact(Asset Asset, BigDecimal? MissingBasisImpact);
