namespace DorvoVan.Blockchain.Protocols;

/// <summary>
/// An on-chain protocol (DEX, marketplace, staking service …) a transaction was made through.
/// </summary>
public record Protocol(int Value, string Name);
