/*
 * Looks up wallet activity for an address. The qualified type name avoids clashing with the
 * WalletActivity namespace.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.State.Infrastructure.Services.WalletActivity;

public interface IWalletActivityService
{
    Task<Features.Global.Platforms.Models.WalletActivity> GetWalletActivity(string address, CancellationToken ct = default);
}
