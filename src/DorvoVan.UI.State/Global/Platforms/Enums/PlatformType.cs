/*
 * Platform kinds, with None as zero default; DeFi is marked obsolete in favour of Blockchain.
 */
namespace DorvoVan.UI.State.Features.Global.Platforms.Enums;

using System;

public enum PlatformType
{
    None,
    Exchange,
    Wallet,
    [Obsolete("Use Blockchain instead")]
    DeFi,
    Blockchain,
}
