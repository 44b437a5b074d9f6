/*
 * Picks the partner provider for a partner name or a platform id; when nothing matches, it falls
 * back to the provider whose name or id is null.
 */
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Partner.Services;
public class PartnerStrategy : IPartnerStrategy {
  private readonly IEnumerable<IPartnerProvider> _providers;

  public PartnerStrategy(IEnumerable<IPartnerProvider> providers) {
    _providers = providers;
  }

  public IPartnerProvider Resolve(string? partner) {
    var provider = _providers.FirstOrDefault(p => string.Equals(p.Partner(), partner, StringComparison.OrdinalIgnoreCase));
    // The name match ignores case. With no match, First picks the fallback provider and throws if
    // none returns null.
    provider ??= _providers.First(p => p.Partner() == null);
    
    return provider;
  }

  public IPartnerProvider Resolve(int? partnerId)
  {
    var provider = _providers
      .FirstOrDefault(p => p.PartnerPlatformId() == partnerId);

    // Resolve(46) returns the Voyager provider, and a null id selects the fallback provider
    // directly.
    provider ??= _providers
      .First(p => p.PartnerPlatformId() == null);

    return provider;
  }
}
