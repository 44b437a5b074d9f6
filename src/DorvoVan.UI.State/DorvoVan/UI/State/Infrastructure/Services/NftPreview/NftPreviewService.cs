/*
 * Looks up an NFT's metadata from OpenSea and maps it to the app's preview model. GetPreview needs
 * a chain id, contract address and token id on the asset, builds the request URI with
 * OpenSeaRequestBuilder, and passes it to FetchNftPreview, which sends a GET and reads the JSON
 * body into the private response records. A URI build error, an HTTP or parse error, or a body
 * without an nft object is logged and turns into null, as does an asset missing any identifier,
 * though that case is not logged. Callers therefore handle null rather than exceptions.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Infrastructure.Builders;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;
using NftPreviewModel = DorvoVan.UI.State.Features.Global.Assets.Models.NftPreview;

namespace DorvoVan.UI.State.Infrastructure.Services.NftPreview;

/// <summary>
/// Service for retrieving NFT asset information from OpenSea.
/// </summary>
public class NftPreviewService : INftPreviewService
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ILogger<NftPreviewService> _logger;

    /// <summary>
    /// Constructor.
    /// </summary>
    public NftPreviewService(IHttpClientFactory httpClientFactory, ILogger<NftPreviewService> logger)
    {
        _httpClientFactory = httpClientFactory;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<NftPreviewModel?> GetPreview(Asset asset, CancellationToken ct)
    {
        // All three identifiers go into the URI; if any is missing, null is returned without a
        // request or a log entry.
        if (!asset.BlockchainId.HasValue
            || asset.BlockchainAddress is null
            || asset.TokenId is null)
        {
            return null;
        }

        Uri requestUri;
        try
        {
            // Builder exceptions are caught so that an unsupported chain or bad identifier yields
            // null instead of propagating to the caller.
            requestUri = OpenSeaRequestBuilder
                .WithBlockchain(asset.BlockchainId.Value)
                .WithContract(asset.BlockchainAddress)
                .WithIdentifier(asset.TokenId)
                .Build();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to build OpenSea request Uri");
            return null;
        }

        var nftPreview = await FetchNftPreview(requestUri, ct);

        if (nftPreview is null)
        {
            return null;
        }

        // The private record is copied field by field into the public model; Image_Url binds to an
        // image_url JSON property under the case-insensitive matching that ReadFromJsonAsync
        // applies by default.
        return new NftPreviewModel()
        {
            ImageLink = nftPreview.Image_Url,
            Name = nftPreview.Name,
            Description = nftPreview.Description,
            TokenId = nftPreview.Identifier,
            AssetContractAddress = nftPreview.Contract
        };
    }

    private async Task<NftPreview?> FetchNftPreview(Uri requestUri, CancellationToken ct)
    {
        // A client is created from the factory for each call, using the default unnamed client
        // configuration.
        var httpClient = _httpClientFactory.CreateClient();

        var request = new HttpRequestMessage()
        {
            Method = HttpMethod.Get,
            RequestUri = requestUri
        };

        try
        {
            // The status code is not checked before reading the body; success is decided only by
            // whether the parsed body contains an nft object.
            var response = await httpClient.SendAsync(request, ct);

            var nftPreviewResponse = await response.Content.ReadFromJsonAsync<NftPreviewResponse>(ct);

            if (nftPreviewResponse?.Nft is not null)
            {
                return nftPreviewResponse.Nft;
            }

            // Errors are concatenated with no separator, so ["a", "b"] becomes "ab"; when the body
            // or its Errors list is null, the fixed message is used instead.
            var errorMessage = string.Join(string.Empty, nftPreviewResponse?.Errors ?? ["Response from the OpenSea API is an error response."]);

            // This exception carries the HTTP status code and is caught by the handler just below,
            // which logs it and returns null.
            throw new ApiException(errorMessage, (int)response.StatusCode, new Exception(errorMessage));
        }
        catch (Exception ex)
        {
            // The exception's type name is logged as the structured Name value alongside the
            // exception itself.
            _logger.LogError(ex, "Error fetching NFT metadata: {Name}", ex.GetType().Name);
            return null;
        }
    }

    /// <summary>
    /// Response type for OpenSea API.
    /// </summary>
    private record NftPreviewResponse
    {
        /// <summary>
        /// The Nft.
        /// </summary>
        public NftPreview? Nft { get; init; }

        /// <summary>
        /// List of API errors.
        /// </summary>
        public List<string>? Errors { get; init; }
    }

    /// <summary>
    /// NftPreview.
    /// </summary>
    private record NftPreview
    {
        /// <summary>
        /// Gets the Token Id.
        /// </summary>
        public string Identifier { get; init; } = null!;
        /// <summary>
        /// Gets the Asset Contract Address.
        /// </summary>
        public string Contract { get; init; } = null!;
        /// <summary>
        /// Gets the Token Name.
        /// </summary>
        public string Name { get; init; } = null!;
        /// <summary>
        /// Gets the Description of the Asset.
        /// </summary>
        public string Description { get; init; } = null!;
        /// <summary>
        /// Gets the Image Link for the Asset.
        /// </summary>
        public string Image_Url { get; init; } = null!;
    }
}
