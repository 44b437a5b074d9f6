namespace DorvoVan.UI.State.Features.Individual.Partner.Abstractions;

/// <summary>
/// Resolves the partner provider for a partner.
/// </summary>
public interface IPartnerStrategy
{
    /// <summary>
    /// Two lookups: by the partner key string, or by a nullable numeric id.
    /// </summary>
    IPartnerProvider Resolve(string partner);
    IPartnerProvider Resolve(int? partnerId);
}
