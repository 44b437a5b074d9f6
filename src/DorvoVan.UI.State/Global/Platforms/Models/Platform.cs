/*
 * An immutable record describing one platform that data can be imported from: its identity, icon,
 * status, several note sets, the import methods it offers, help guide URLs for each method, and
 * credential tokens. Instances sort with Id 0 first, then by ordinal name. Derived values all come
 * from Id. IsEvmChain checks Id against a fixed list, DefaultBlockchainOption maps Id through
 * SupportedPlatform with Ethereum as the fallback, and GetBlockchain searches the Blockchain enum
 * for a member whose platform id matches. A shared static table translates CovalentBlockchain
 * values into Blockchain values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.Common;
using DorvoVan.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Global.Platforms.Models
{
    using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;
    /// <summary>
    /// Equality is the record's memberwise value equality, but CompareTo looks only at Name and
    /// whether Id is zero. Two different platforms with the same Name therefore compare as 0, and a
    /// sorted collection keyed on this ordering keeps only one of them.
    /// </summary>
    public record Platform : IComparable<Platform>
    {
        public const int Custom = 1000;
        public const int Manual = 1001;

        /// <summary>
        /// Id drives every derived member here: the EVM list lookup, the cast to SupportedPlatform,
        /// the GetBlockchain search, and the Unknown-first rule in CompareTo.
        /// </summary>
        public int Id { get; init; }
        public string Name { get; init; } = string.Empty;
        /// <summary>
        /// The null-forgiving default only silences nullability warnings. An instance created
        /// without initializing IconUrl holds null, so readers cannot assume a string.
        /// </summary>
        public string IconUrl { get; init; } = null!;
        public PlatformType Type { get; init; }
        public PlatformStatus Status { get; init; }
        /// <summary>
        /// The property is typed as the interface, so an initializer may supply any immutable set.
        /// The enumeration order then depends on the supplied implementation, not on this sorted
        /// default.
        /// </summary>
        public IImmutableSet<PlatformNote> Notes { get; init; } = ImmutableSortedSet<PlatformNote>.Empty;
        public IImmutableSet<ImportMethodType> ImportMethodTypes { get; init; } = ImmutableHashSet<ImportMethodType>.Empty;
        /// <summary>
        /// Keyed by import method, so each entry of ImportMethodTypes can point to its own guide. A
        /// method without an entry simply has no key here.
        /// </summary>
        public IImmutableDictionary<ImportMethodType, string> HelpGuideUrls { get; init; } = ImmutableDictionary<ImportMethodType, string>.Empty;
        public IImmutableSet<CredentialSchemaToken> CredentialSchemaTokens { get; init; } = ImmutableHashSet<CredentialSchemaToken>.Empty;
        public IImmutableSet<PlatformNote> ImportNotes { get; init; } = ImmutableSortedSet<PlatformNote>.Empty;
        public IImmutableSet<PlatformNote> FileUploadNotes { get; init; } = ImmutableSortedSet<PlatformNote>.Empty;
        /// <summary>
        /// As with IconUrl, this default is null until an initializer sets it. The same holds for
        /// BlockchainImportNote below.
        /// </summary>
        public PlatformNote ApiImportNote { get; init; } = null!;
        public PlatformNote BlockchainImportNote { get; init; } = null!;
        public bool IsNative { get; init; }
        /// <summary>
        /// The array is built anew and scanned linearly on every read. The result is true only when
        /// Id equals one of the listed values: Id 75 gives true, while Id 0 or any unlisted Id
        /// gives false.
        /// </summary>
        public bool IsEvmChain => new[]
        {
            75, 79, 84, 439, 437, 78, 83, 505, 504, 441, 458, 563, 486, 85, 481, 495, 484, 601,
            497, 502, 442, 479, 483, 498, 440, 494, 493, 503, 599, 477, 501, 600, 438, 496, 499,
        }.Contains(Id);

        /// <summary>
        /// Returns a negative value, zero or a positive value in the usual IComparable sense. For
        /// example, Id 0 named "zeta" against Id 5 named "alpha" gives -1, because the Unknown
        /// check runs before names are compared.
        /// </summary>
        public int CompareTo(Platform? other)
        {
            if (other == null) return 1; // Default object is alphabetically first
            // When either side is Unknown (Id 0), Unknown sorts first whatever the names. Two
            // Unknown entries compare by name from whichever side is asked.
            if (Id == 0 && other.Id != 0) return -1; // Unkown is first
            if (other.Id == 0 && Id != 0) return 1; // Unkown is first
            // Ordinal comparison is case-sensitive and goes by code unit, so "Zeta" sorts before
            // "alpha". A null Name sorts before any non-null one.
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        
        /// <summary>
        /// A single static mutable dictionary shared by all instances, exposed as IDictionary, so a
        /// write through it changes the table for every caller. The field has the same name as the
        /// enum type. For that reason the entries spell out full namespaces, so that each key binds
        /// to the enum member rather than to this field. Reading a missing key with the indexer
        /// throws KeyNotFoundException. Some names differ between the two enums, for example
        /// BnbSmartChain maps to BinanceSmartChain.
        /// </summary>
        public static readonly IDictionary<CovalentBlockchain, Blockchain> CovalentBlockchain = new Dictionary<CovalentBlockchain, Blockchain>
        {
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Bitcoin, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Bitcoin },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Ethereum, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Ethereum },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Polygon, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Polygon },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.BnbSmartChain, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.BinanceSmartChain },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.AvalancheCChain, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Avalanche },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Optimism, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Optimism },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Fantom, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Fantom },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Moonbeam, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Moonbeam },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Moonriver, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Moonriver },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Rootstock, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.RootstockRSK },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Arbitrum, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Arbitrum },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Palm, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Palm },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Klaytn, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Klaytn },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Heco, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Heco },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.AxieRonin, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Ronin },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Evmos, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Evmos },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Astar, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Astar },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.IoTex, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.IoTeX },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Harmony, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Harmony },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Cronos, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Cronos },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Aurora, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Aurora },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Oasis, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Oasis },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.BobaBobabeam, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.BobaNetwork },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Skale, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Skale },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Dexalot, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Dexalot },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Metis, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Metis },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Solana, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Solana },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Meter, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Meter },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.ArbitrumNova, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.ArbitrumNova },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Canto, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Canto },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.BitTorrent, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.BitTorrent },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Flare, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.FlareNetwork },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Songbird, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Songbird },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Oasys, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Oasys },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Findora, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Findora },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.SxNetwork, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.SXNetwork },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Energi, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Energi },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Zora, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Zora },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Base, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Base },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.StepNetwork, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.StepNetwork },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Gnosis, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Gnosis },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Telos, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Telos },
            { DorvoVan.UI.State.Features.Global.Assets.Enums.CovalentBlockchain.Celo, DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain.Celo },
        };

        /// <summary>
        /// A new dictionary is built on every read, and Id is cast to SupportedPlatform even when
        /// no member has that value. Any Id whose cast matches no key falls back to Ethereum, so
        /// the nullable result is never null. Several platforms share a target, for instance
        /// Bitcoin. If two listed members had the same underlying value, the initializer would
        /// throw ArgumentException on each read.
        /// </summary>
        public Blockchain? DefaultBlockchainOption => new Dictionary<SupportedPlatform, Blockchain>
        {
            { SupportedPlatform.Cardano, Blockchain.Cardano },
            { SupportedPlatform.BitcoinDash, Blockchain.Bitcoin },
            { SupportedPlatform.Cosmos, Blockchain.Cosmos },
            { SupportedPlatform.BitcoinStorm, Blockchain.Bitcoin },
            { SupportedPlatform.BitcoinVault, Blockchain.Cardano },
            { SupportedPlatform.BitcoinInterest, Blockchain.Bitcoin },
            { SupportedPlatform.BitcoinRhodium, Blockchain.Bitcoin },
            { SupportedPlatform.New, Blockchain.Cardano },
            { SupportedPlatform.PACGlobal, Blockchain.Polkadot },
            { SupportedPlatform.IOTA, Blockchain.IOTA },
            { SupportedPlatform.Hedera, Blockchain.HederaHashgraph },
            { SupportedPlatform.Anva, Blockchain.Cosmos },
            { SupportedPlatform.BoundlessXCASH, Blockchain.Stellar },
            { SupportedPlatform.Cash2, Blockchain.Bitcoin },
            { SupportedPlatform.Cuckooo, Blockchain.Cardano },
            { SupportedPlatform.NEO, Blockchain.NEO },
            { SupportedPlatform.USDD, Blockchain.Algorand },
            { SupportedPlatform.SolanaAriadne, Blockchain.Solana },
            { SupportedPlatform.Polkadot, Blockchain.Polkadot },
            { SupportedPlatform.Decred, Blockchain.Bitcoin },
            { SupportedPlatform.Amun, Blockchain.Solana },
            { SupportedPlatform.AXIO, Blockchain.Terra },
            { SupportedPlatform.HyperCash, Blockchain.Ripple },
            { SupportedPlatform.SORA, Blockchain.Cardano },
            { SupportedPlatform.BitcoinGold, Blockchain.Bitcoin },
        }.GetValueOrDefault((SupportedPlatform)Id, Blockchain.Ethereum);
        
        /// <summary>
        /// Returns null when no Blockchain member reports this Id from GetPlatformId. Unlike
        /// DefaultBlockchainOption, there is no fallback.
        /// </summary>
        public Blockchain? GetBlockchain()
        {
            Blockchain? result = null;
            // Enum.GetValues yields members sorted by the unsigned magnitude of their values,
            // which fixes the order in which matches are found.
            foreach (var blockchain in Enum.GetValues(typeof(Blockchain)).Cast<Blockchain>())
            {
                if (blockchain.GetPlatformId() == Id)
                {
                    // The loop does not stop at the first match, so if several members report the
                    // same platform id, the one with the largest value wins.
                    result = blockchain;
                }
            }
            return result;
        }

        /// <summary>
        /// Intersect yields the distinct methods that appear in both ImportMethodTypes and the four
        /// automatic kinds, in ImportMethodTypes' enumeration order. A new list is produced on each
        /// read. For example, a platform offering Blockchain and OAuth plus other methods gets a
        /// list holding just those two, and one offering none of the four gets an empty list.
        /// </summary>
        public List<ImportMethodType> AutomaticImportMethodTypes =>
            ImportMethodTypes
                .Intersect(new List<ImportMethodType>
                {
                    ImportMethodType.API,
                    ImportMethodType.Blockchain,
                    ImportMethodType.OAuth,
                    ImportMethodType.Partner,
                }).ToList();
    }
}
