/*
 * Fetches a wallet address's per-chain activity from the Covalent API and maps it into the UI
 * state's wallet activity model. GetWalletActivity builds the request Uri with
 * CovalentRequestBuilder and hands it to FetchWalletActivity. FetchWalletActivity sends a GET,
 * reads the JSON envelope and returns its data only when the error flag is false. The nested
 * private records mirror the envelope's JSON shape, and each chain item is mapped to a Blockchain
 * and then to a SupportedPlatform where possible. Failures while building the Uri or fetching are
 * logged and turned into a null result instead of being thrown.
 */
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Builders;
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;
using System.Net.Http.Json;

namespace DorvoVan.UI.State.Infrastructure.Services.WalletActivity
{
    using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;
    /// <summary>
    /// Service for fetching wallet activity data.
    /// </summary>
    public class WalletActivityService : IWalletActivityService
    {
        /// <summary>
        /// Used to create a client for each fetch.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;

        private readonly ILogger<WalletActivityService> _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="WalletActivityService"/> class.
        /// </summary>
        public WalletActivityService(IHttpClientFactory httpHttpClientFactory, ILogger<WalletActivityService> logger)
        {
            _httpClientFactory = httpHttpClientFactory;
            _logger = logger;
        }

        /// <summary>
        /// Fetches wallet address activity from the Covalent API.
        /// </summary>
        /// <param name="address">Wallet Address</param>
        /// <param name="ct">CancellationToken.</param>
        public async Task<Features.Global.Platforms.Models.WalletActivity?> GetWalletActivity(
            string address,
            CancellationToken ct)
        {
            // A null or empty address yields null before any request is built, and nothing is
            // logged.
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            Uri requestUri;

            try
            {
                var builder = CovalentRequestBuilder.WithAddress(address)
                    .Build();
                requestUri = builder;
            }
            catch (Exception e)
            {
                // A builder failure is logged and reported as null, the same as a failed fetch.
                _logger.LogError(e, "Failed to build Covalent request Uri");
                return null;
            }

            // Null here covers a failed request, an error envelope, or a successful envelope whose
            // Data is null.
            WalletActivity? response = await this.FetchWalletActivity(requestUri, ct);

            if (response == null)
            {
                return null;
            }

            // If Items is null, the null-conditional leaves Chains null rather than an empty set.
            Features.Global.Platforms.Models.WalletActivity walletActivity = new()
                {
                    Address = response.Address,
                    UpdatedAt = response.Updated_At,
                    Chains = response.Items?
                        .Select(chain =>
                        {
                            // Enum.TryParse also accepts numeric strings, so an id such as "5"
                            // parses even when no CovalentBlockchain member has that value. The
                            // Platform.CovalentBlockchain lookup then decides whether a Blockchain
                            // exists, and any failed step leaves it null.
                            Blockchain? blockchain = chain.Chain_Id != null &&
                                                     Enum.TryParse(
                                                         chain.Chain_Id,
                                                         out CovalentBlockchain covalentBlockchain) &&
                                                     Platform.CovalentBlockchain.TryGetValue(
                                                         covalentBlockchain,
                                                         out Blockchain value)
                                ? value
                                : null;

                            int? platformId = blockchain.HasValue ? blockchain.Value.GetPlatformId() : null;
                            // Enum.IsDefined guards the cast so an id with no SupportedPlatform
                            // member becomes null instead of an undefined enum value.
                            SupportedPlatform? platform = platformId.HasValue &&
                                                          Enum.IsDefined(
                                                              typeof(SupportedPlatform),
                                                              platformId.Value)
                                ? (SupportedPlatform)platformId.Value
                                : null;

                            // Raw fields are copied unchanged, so ChainId keeps the original
                            // string even when Blockchain could not be resolved.
                            return new Features.Global.Platforms.Models.Chain()
                            {
                                Blockchain = blockchain,
                                Platform = platform,
                                Label = chain.Label,
                                Name = chain.Name,
                                CategoryLabel = chain.Category_Label,
                                ChainId = chain.Chain_Id,
                                IsAppchain = chain.Is_Appchain,
                                IsTestnet = chain.Is_Testnet,
                                LogoUrl = chain.Logo_Url,
                                BlackLogoUrl = chain.Black_Logo_Url,
                                DbSchemaName = chain.Db_Schema_Name,
                                LastSeenAt = chain.Last_Seen_At,
                                WhiteLogoUrl = chain.White_Logo_Url,
                            };
                        })
                        .ToImmutableHashSet(),
                };

            return walletActivity;
        }

        /// <summary>
        /// Fetches wallet activity information from the Covalent API
        /// for a given wallet address.
        /// </summary>
        private async Task<WalletActivity?> FetchWalletActivity(Uri requestUri, CancellationToken ct)
        {
            try
            {
                var httpClient = _httpClientFactory.CreateClient();

                var httpRequestMessage = new HttpRequestMessage
                {
                    Method = HttpMethod.Get,
                    RequestUri = requestUri,
                };

                // The HTTP status is not checked before reading, so error responses are still
                // parsed as the envelope. A body that is not JSON throws and lands in the general
                // catch.
                HttpResponseMessage response = await httpClient.SendAsync(httpRequestMessage, ct);

                var content = await response.Content.ReadFromJsonAsync<CovalentResponse>(ct);

                // The property pattern matches only when content is non-null and Error is false.
                if (content is { Error: false })
                {
                    return content.Data;
                }

                string errorMessage = content?.Error_Message ?? "Response from the Covalent API is an error response.";

                // The code prefers the envelope's Error_Code and falls back to the HTTP status
                // code. The exception is caught just below, so callers never see it.
                throw new ApiException(
                    errorMessage,
                    content?.Error_Code ?? (int)response.StatusCode,
                    new Exception(errorMessage));
            }
            catch (ApiException e)
            {
                _logger.LogError(e, "Error fetching Covalent address activity: {Name}", e.GetType().Name);
                return null;
            }
            catch (Exception e)
            {
                // Cancellation via ct is also caught here, so a cancelled fetch returns null
                // instead of propagating.
                _logger.LogError(e, "Error fetching Covalent address activity: {Name}", e.GetType().Name);
                return null;
            }
        }

        #nullable disable

        /// <summary>
        /// Deserialized through ReadFromJsonAsync, and the snake_case property names mirror the
        /// JSON keys. Nullable warnings are off, so any reference property may be null.
        /// </summary>
        private record CovalentResponse
        {
            /// <summary>
            /// Data can be null even when Error is false, and the caller then returns null.
            /// </summary>
            public WalletActivity Data { get; init; }

            public bool Error { get; init; }

            public string Error_Message { get; init; }

            /// <summary>
            /// Nullable so an absent code lets the HTTP status code stand in.
            /// </summary>
            public int? Error_Code { get; init; }
        }

        /// <summary>
        /// This private record shares its name with the public model, which is why
        /// GetWalletActivity spells out the full namespace for its return type.
        /// </summary>
        private record WalletActivity
        {
            public DateTime? Updated_At { get; init; }

            public string Address { get; init; }

            public List<Chain> Items { get; init; }
        }

        private record Chain
        {
            public string Name { get; init; }

            /// <summary>
            /// Kept as a string and parsed into CovalentBlockchain only during mapping.
            /// </summary>
            public string Chain_Id { get; init; }

            public bool Is_Testnet { get; init; }

            public bool Is_Appchain { get; init; }

            public string Db_Schema_Name { get; init; }

            public string Label { get; init; }

            public string Category_Label { get; init; }

            public string Logo_Url { get; init; }

            public string Black_Logo_Url { get; init; }

            public string White_Logo_Url { get; init; }

            public DateTime? Last_Seen_At { get; init; }
        }
    }
}
