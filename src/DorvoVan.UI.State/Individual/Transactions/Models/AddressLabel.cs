/*
 * Holds a display name for an address, optionally tied to a blockchain, a platform and an account;
 * each link is nullable, so any of them can be absent.
 */
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Global.Assets.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public class AddressLabel
{
    public Guid Id { get; set; }

    public string Address { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public Blockchain? BlockchainId { get; set; }
    public SupportedPlatform? PlatformId { get; set; }
    public Guid? AccountId { get; set; }
}
