/*
 * Lowercase string keys for partners. Ordinal comparisons against them are case-sensitive.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Models;

public static class Partners
{
    public const string Voyager = "voyager";
    public const string CoinStats = "coinstats";
    public const string CoinRule = "coinrule";
    public const string Zengo = "zengo";
    public const string BydFi = "bydfi";
    public const string Pionex = "pionex";
    public const string MetaMask = "metamask";
}
