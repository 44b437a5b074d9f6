/*
 * Fetches the platform list from the platforms service, adds locally defined notes to each
 * platform, and dispatches the result as a single Fluxor action together with a fixed catalogue of
 * import methods. Fluxor routes a LoadPlatformsActionRequest through ShouldReactToAction and
 * HandleAsync. HandleAsync runs HandleRequestAsync, which converts each DTO with the adapter and
 * then lets MapWarningsToPlatforms copy every platform and attach notes from the static tables
 * below, matched by platform Id. Those tables are read-only after type initialization and are
 * shared by all instances. Transport failures are turned into ApiException values with an
 * HTTP-style status code and passed to the error handler and then to OnError.
 */
using System.Collections.Immutable;
using System.Text.Json;
using DorvoVan.Common.Enums;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.PlatformsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;

namespace DorvoVan.UI.State.Features.Global.Platforms.Actions.LoadPlatforms
{
    /// <summary>
    /// Implements both the typed IApiEffect contract and Fluxor's untyped IEffect. The IEffect
    /// members filter and unwrap the incoming action, then call the typed HandleRequestAsync and
    /// OnError members.
    /// </summary>
    public class LoadPlatformsEffect : IApiEffect<LoadPlatformsActionRequest>, IEffect
    {
        /// <summary>
        /// Converts each CryptoPlatformDTO from the service into the local Platform model before
        /// notes are attached.
        /// </summary>
        private readonly IAdapter<Platform, CryptoPlatformDTO> _adapter;
        /// <summary>
        /// Service client whose GetPlatformListAsync supplies the raw platform list. Its exceptions
        /// are left to the catch blocks in HandleAsync.
        /// </summary>
        private readonly PlatformsServiceClient _client;
        /// <summary>
        /// Receives every failure caught in HandleAsync before OnError runs. Its boolean result is
        /// passed to OnError as the handled flag.
        /// </summary>
        private IApiRequestErrorHandler _apiRequestErrorHandler;

        /// <summary>
        /// All three dependencies are injected and stored as they are. No other member assigns
        /// them.
        /// </summary>
        public LoadPlatformsEffect(IAdapter<Platform, CryptoPlatformDTO> adapter, PlatformsServiceClient client, IApiRequestErrorHandler apiRequestErrorHandler)
        {
            _adapter = adapter;
            _client = client;
            _apiRequestErrorHandler = apiRequestErrorHandler;
        }

        /// <summary>
        /// On success, dispatches exactly one LoadPlatformsAction. The request action's own
        /// contents are not read here.
        /// </summary>
        public async Task HandleRequestAsync(LoadPlatformsActionRequest action, IDispatcher dispatcher)
        {
            // If this call or the adapter throws, nothing is dispatched and the exception
            // propagates to the caller. When called through HandleAsync, only ApiException,
            // TaskCanceledException and HttpRequestException are caught there. The HashSet
            // collapses platforms only as far as Platform's own equality says they are equal.
            var localPlatforms = (await _client.GetPlatformListAsync())
                .Select(o => _adapter.ToLocal(o))
                .ToHashSet();

            // Produces a new Id-keyed map in which every platform is a copy carrying all note
            // kinds, not only warnings. Ids must be unique, because ToImmutableDictionary rejects
            // a repeated key whose value differs.
            var platformsById = MapWarningsToPlatforms(localPlatforms);
            
            // Platforms and import methods travel in one action, so reducers receive both in the
            // same dispatch.
            dispatcher.Dispatch(new LoadPlatformsAction()
            {
                Platforms = platformsById, 
                ImportMethods = _importMethods.ToImmutableHashSet()
            });
        }

        /// <summary>
        /// Fluxor asks this before calling HandleAsync, so this effect only ever receives
        /// LoadPlatformsActionRequest instances.
        /// </summary>
        bool IEffect.ShouldReactToAction(object action) => action is LoadPlatformsActionRequest;

        /// <summary>
        /// Runs the request and turns the three expected failure kinds into ApiException values.
        /// Each caught failure passes first through the error handler and then through OnError with
        /// the same exception and request. Any other exception type is not caught here.
        /// </summary>
        async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
        {
            try
            {
                // The cast cannot fail in normal Fluxor dispatch because ShouldReactToAction has
                // already checked the type.
                await HandleRequestAsync((LoadPlatformsActionRequest)action, dispatcher);
            }
            catch (ApiException apiException)
            {
                // ApiException is already in the shape the handler expects, so it is forwarded
                // without wrapping. The handler's result tells OnError whether the error was dealt
                // with.
                var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
                // OnError is reached through the interface cast because it belongs to IApiEffect
                // and is not declared on this class.
                await ((IApiEffect<LoadPlatformsActionRequest>)this).OnError(apiException, handled, (LoadPlatformsActionRequest)action, dispatcher);
            }
            catch (TaskCanceledException canceledException)
            {
                // .NET's HttpClient reports its own timeout as a TaskCanceledException whose inner
                // exception is a TimeoutException, which maps to 408. Any other cancellation, such
                // as a cancelled token, has no TimeoutException inside and maps to 499.
                var statusCode = canceledException.InnerException is TimeoutException ? 408 : 499;
                // The original exception is kept as the inner exception, so the cancellation
                // details stay available to the handler and to OnError.
                var apiException = new ApiException(canceledException.Message, statusCode, canceledException);
                var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
                await ((IApiEffect<LoadPlatformsActionRequest>)this).OnError(apiException, handled, (LoadPlatformsActionRequest)action, dispatcher);
            }
            catch (HttpRequestException requestException)
            {
                // Every HttpRequestException becomes status 500 whatever its real cause, because
                // no response status is read here.
                var apiException = new ApiException(requestException.Message, 500, requestException);
                var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
                await ((IApiEffect<LoadPlatformsActionRequest>)this).OnError(apiException, handled, (LoadPlatformsActionRequest)action, dispatcher);
            }
        }
        
        /// <summary>
        /// Builds the dictionary that LoadPlatformsAction carries. Each entry is a new Platform
        /// whose fields are copied from the fetched one, plus five note properties looked up by Id
        /// in the static tables. Only fetched platforms appear, so table entries for Ids the
        /// service did not return are ignored. Each of the three list scans visits the whole table
        /// once per platform. For example, platform 1 gets one warning, one import note and one
        /// file-upload note, and its ApiImportNote and BlockchainImportNote stay at their default.
        /// </summary>
        private static ImmutableDictionary<int, Platform> MapWarningsToPlatforms(ISet<Platform> platforms)
        {
            // The three list-based note properties drop entries whose Content is null or empty, so
            // a platform whose only warning is blank, such as Id 3, gets an empty Notes set. They
            // then sort with PlatformNote's default comparer, and a sorted set keeps only one of
            // any notes that comparer ranks as equal. Id 64 has two non-empty warnings, and both
            // reach Notes unless the comparer treats them as equal. ApiImportNote and
            // BlockchainImportNote take the type's default value when the Id has no entry in its
            // dictionary.
            return platforms.ToImmutableDictionary(o => o.Id, o => new Platform {
                Id = o.Id,
                IconUrl = o.IconUrl,
                Name = o.Name,
                Status = o.Status,
                Type = o.Type,
                ImportMethodTypes = o.ImportMethodTypes,
                HelpGuideUrls = o.HelpGuideUrls,
                CredentialSchemaTokens = o.CredentialSchemaTokens,
                IsNative = o.IsNative,
                Notes = _platformNotes.Where(x => x.Id == o.Id && !string.IsNullOrEmpty(x.Note.Content)).Select(x => x.Note).ToImmutableSortedSet(),
                ImportNotes = _platformImportNotes.Where(x => x.Id == o.Id && !string.IsNullOrEmpty(x.Note.Content)).Select(x => x.Note).ToImmutableSortedSet(),
                FileUploadNotes = _platformFileUploadNotes.Where(x => x.Id == o.Id && !string.IsNullOrEmpty(x.Note.Content)).Select(x => x.Note).ToImmutableSortedSet(),
                ApiImportNote = _platformApiImportNotesById.GetValueOrDefault(o.Id),
                BlockchainImportNote = _blockchainImportNotesById.GetValueOrDefault(o.Id),
            });
        }
        
        /// <summary>
        /// Being a const, this value is available to _platformImportNotes regardless of the order
        /// in which static fields are initialized.
        /// </summary>
        private const string PlatformImportTitle = "Your transactions are being imported";

        /// <summary>
        /// Warning notes as Id–note pairs rather than a dictionary, so one Id may hold several
        /// notes, as 64 does. Entries with empty Content are kept in the list but filtered out
        /// during mapping, so they never reach a platform. Id 32 uses the YellowMarkdown display
        /// type, and every other entry uses Warning.
        /// </summary>
        private static readonly List<(int Id, PlatformNote Note)> _platformNotes = new()
        {
            (Id: 1, new PlatformNote(){Title = "Warning", Content = "API import for Binance can take 30+ minutes to complete. Fiat purchases and Convert transactions are not included. Review the Binance guide for instructions on importing those separately.", DisplayType = DisplayType.Warning}),
            (Id: 2, new PlatformNote(){Title = "Warning", Content = "Bitfinex file import only pulls in spot trades. If you had margin or futures trades on Bitfinex you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 3, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 4, new PlatformNote(){Title = "Warning", Content = "Coinbase is a separate exchange from Coinbase Pro. If you used both exchanges you will need to run separate imports.", DisplayType = DisplayType.Warning}),
            (Id: 5, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 6, new PlatformNote(){Title = "Warning", Content = "Gemini OAuth import does not include Gemini Earn rewards.", DisplayType = DisplayType.Warning}),
            (Id: 7, new PlatformNote(){Title = "Warning", Content = "Kraken file import only pulls in spot trades. If you had margin or futures trades on Kraken you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 8, new PlatformNote(){Title = "Warning", Content = "Poloniex file import only pulls in spot trades. If you had futures trades on Poloniex you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 9, new PlatformNote(){Title = "Warning", Content = "KuCoin file import only pulls in spot trades. If you had futures trades on KuCoin you can log a feature request with our support team. KuCoin API only returns the last 6 months of trades so we do not offer API import at this time. ", DisplayType = DisplayType.Warning}),
            (Id: 10, new PlatformNote(){Title = "Warning", Content = "Loan transactions on Exodus are not included at this time. To log a feature request for loan transactions send a message to our support team.", DisplayType = DisplayType.Warning}),
            (Id: 11, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 12, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 13, new PlatformNote(){Title = "Warning", Content = "Abra does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 14, new PlatformNote(){Title = "Warning", Content = "Changelly does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 15, new PlatformNote(){Title = "Warning", Content = "GateHub does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 16, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 17, new PlatformNote(){Title = "Warning", Content = "Gate.io file import only pulls in spot trades. If you had margin trades on Gate.io you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 18, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 19, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 20, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 21, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 22, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 23, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 24, new PlatformNote(){Title = "Warning", Content = "CoinJar has two different exchange platforms. If you used CoinJar Exchange you will need to import those transactions separately via API.", DisplayType = DisplayType.Warning}),
            (Id: 25, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 26, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 27, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 28, new PlatformNote(){Title = "Warning", Content = "Cash App does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 29, new PlatformNote(){Title = "Warning", Content = "CoinBene does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 30, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 31, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 32, new PlatformNote(){Title = "Binance", Content = "API import does not include fiat purchases, to auto-import these transaction types please switch to file import. Binance.US is a separate exchange from Binance. If you used both exchanges you will need to run separate imports.", DisplayType = DisplayType.YellowMarkdown}),
            (Id: 33, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 34, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 35, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 36, new PlatformNote(){Title = "Warning", Content = "Mercatox does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 37, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 38, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 39, new PlatformNote(){Title = "Warning", Content = "The file that OKEx exports only includes trades from the last 6 months. If you had trades before that you will need to send a message to OKEx support to get a complete transaction history. OKEx API only returns the last 3 months of trades so we do not offer API import at this time. ", DisplayType = DisplayType.Warning}),
            (Id: 40, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 41, new PlatformNote(){Title = "Warning", Content = "Crypto.com does not support API import at this time. Crypto.com has two different trading platforms. This import is for Crypto.com app. If you used the Crypto.com desktop exchange you will need to import those transactions separately via the Other Exchange template.", DisplayType = DisplayType.Warning}),
            (Id: 43, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 44, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 45, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 46, new PlatformNote(){Title = "Warning", Content = "Voyager does not support API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 47, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 48, new PlatformNote(){Title = "Warning", Content = "Loan transactions on Celsius are not included at this time. To log a feature request for loan transactions send a message to our support team.", DisplayType = DisplayType.Warning}),
            (Id: 49, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 50, new PlatformNote(){Title = "Warning", Content = "Loan transactions on BlockFi are not included at this time. To log a feature request for loan transactions send a message to our support team. BlockFi does not support API import at this time. ", DisplayType = DisplayType.Warning}),
            (Id: 51, new PlatformNote(){Title = "Warning", Content = "Loan transactions on Nexo are not included at this time. To log a feature request for loan transactions send a message to our support team.", DisplayType = DisplayType.Warning}),
            (Id: 52, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 53, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 54, new PlatformNote(){Title = "Warning", Content = "FTX file import only pulls in spot trades. If you had margin or futures trades on FTX you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 55, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 56, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 57, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 58, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 59, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 60, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 61, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 62, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 63, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 64, new PlatformNote(){Title = "Warning", Content = "Phemex file import only pulls in spot trades. If you had margin trades on Phemex you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 64, new PlatformNote(){Title = "Warning", Content = "Phemex API only returns the last 3 months of trades so we do not offer API import at this time.", DisplayType = DisplayType.Warning}),
            (Id: 65, new PlatformNote(){Title = "Warning", Content = "Bibox only exports files that include transaction history from the last 4 months. If you have transactions before that date you will need to contact Bibox support and request an XLSX file. Read our Bibox guide which outlines the next steps.", DisplayType = DisplayType.Warning}),
            (Id: 66, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 67, new PlatformNote(){Title = "Warning", Content = "Due to a limitation in BitMart's API, only the trades made in the past 30 days are able to be imported. Read our BitMart guide for instructions on importing your full BitMart transaction history.", DisplayType = DisplayType.Warning}),
            (Id: 68, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 69, new PlatformNote(){Title = "Warning", Content = "FTX.US file import only pulls in spot trades. If you had margin trades on FTX.US you can log a feature request with our support team.", DisplayType = DisplayType.Warning}),
            (Id: 70, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
            (Id: 1000, new PlatformNote(){Title = "Warning", Content = "", DisplayType = DisplayType.Warning}),
        };
        
        /// <summary>
        /// The fixed catalogue of import methods dispatched with every platform load, one entry per
        /// ImportMethodType. The API and OAuth entries share a name and description and differ only
        /// in their type. Whether the set keeps all five entries depends on PlatformImportMethod's
        /// equality.
        /// </summary>
        private static readonly ISet<PlatformImportMethod> _importMethods = new HashSet<PlatformImportMethod>
        {
            new()
            {
                ImportMethodType = ImportMethodType.File,
                Name = "Upload File",
                Description = "Upload a transaction history file from your exchange."
            },
            new()
            {
                ImportMethodType = ImportMethodType.API,
                Name = "Auto-Import",
                Description = "Connect your exchange account via read-only API."
            },
            new()
            {
                ImportMethodType = ImportMethodType.OAuth,
                Name = "Auto-Import",
                Description = "Connect your exchange account via read-only API."
            },
            new()
            {
                ImportMethodType = ImportMethodType.Blockchain,
                Name = "Sync Wallet",
                Description = "Connect and import your history."
            },
            new()
            {
                ImportMethodType = ImportMethodType.Manual,
                Name = "Add Single Transaction",
                Description = "Add transaction info manually."
            }
        };
        
        /// <summary>
        /// Notes with the shared import title and the Pending display type, matched to platforms by
        /// Id in the same way as the warnings. The table includes Ids absent from the warning list,
        /// such as 75 and 437, and those notes still attach when the service returns such a
        /// platform.
        /// </summary>
        private static readonly List<(int Id, PlatformNote Note)> _platformImportNotes = new()
        {
            (Id: 1, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of Binance’s API, this can take upwards of 15+ minutes to complete. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 3, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that the import may take a few minutes depending on the number of transactions.", DisplayType = DisplayType.Pending}),
            (Id: 4, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of Coinbase’s API, this can take upwards of 15+ minutes to complete. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 5, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that the import may take up to 20 minutes, depending on the number of transactions.", DisplayType = DisplayType.Pending}),
            (Id: 7, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that the import may take up to 10-15 minutes, depending on the number of transactions.", DisplayType = DisplayType.Pending}),
            (Id: 9, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of KuCoin’s API, this can take upwards of 50+ minutes to complete. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 17, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of Gate.io’s API, this may take up to 15 minutes. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 32, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of BinanceUS’s API, this can take upwards of 15-20 minutes to complete. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 41, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of Crypto.com’s API, this can take upwards of 60+ minutes to complete.", DisplayType = DisplayType.Pending}),
            (Id: 67, new PlatformNote(){Title = PlatformImportTitle, Content = "Due to limitations of BitMart’s API, this can take up to 5-10 minutes to complete and only includes trade history from the last 30 days.", DisplayType = DisplayType.Pending}),
            (Id: 75, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Ethereum wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 78, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 79, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Polygon wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 80, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Solana wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 81, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Cardano wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 437, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Arbitrum wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
            (Id: 439, new PlatformNote(){Title = PlatformImportTitle, Content = "Please note that importing your Optimism wallet can take some time depending on the number of transactions. You will get an email as soon as your import finishes.", DisplayType = DisplayType.Pending}),
        };
                
        /// <summary>
        /// File-upload hints that set only Content, so Title and DisplayType keep their default
        /// values. Their text carries inline HTML tags. The list is not in Id order, which does not
        /// matter because mapping filters by Id and the result is sorted.
        /// </summary>
        private static readonly List<(int Id, PlatformNote Note)> _platformFileUploadNotes = new()
        {
            (Id: 1, new PlatformNote(){Content = "<b>Binance.com</b> and <b>Binance US</b> are different platforms. For USA, please select Binance US as your platform."}),
            (Id: 32, new PlatformNote(){Content = "Make sure to upload a BinanceUS file, not a Binance file."}),
            (Id: 4, new PlatformNote(){Content = "If you use <b>Coinbase Advanced</b>, we recommend using the API import method."}),
            (Id: 9, new PlatformNote(){Content = "Make sure you download your file from the 'Trade History' tab instead of the 'Order History' tab."}),
            (Id: 62, new PlatformNote(){Content = "Make sure to export trades in the GMT timezone."}),
            (Id: 64, new PlatformNote(){Content = "Make sure to export the Spot Trade History file, not Spot Order History."}),
            (Id: 17, new PlatformNote(){Content = "Make sure you download your file from the ‘Trade History’ page, instead of the ‘Billing Details’ page."}),
            (Id: 50, new PlatformNote(){Content = "Make sure you upload the <b>All Transactions</b> file, not the Trading or Tax Documents file."}),
        };
        
        /// <summary>
        /// At most one API-import note per platform, so a dictionary is used and looked up directly
        /// by Id. Because the collection initializer calls Add, a repeated key would throw during
        /// type initialization and make the whole effect type unusable.
        /// </summary>
        private static readonly IImmutableDictionary<int, PlatformNote> _platformApiImportNotesById = new Dictionary<int, PlatformNote>()
        {
            {
                54, new PlatformNote(){Content = "<b>FTX</b> and <b>FTX US</b> are different platforms. " +
                    "For US users, please select <b>FTX US</b> as your platform."} 
            },
            {
                69, new()
                {
                    Content = "<b>FTX US</b> and <b>FTX</b> are different platforms. " +
                        "For non-US users, please select <b>FTX</b> as your platform."
                }
            }
        }.ToImmutableDictionary();
        
        /// <summary>
        /// At most one blockchain-import note per platform Id, with the same duplicate-key rule as
        /// the API-import dictionary. The content includes HTML markup, including an anchor element
        /// with styling classes.
        /// </summary>
        private static readonly IImmutableDictionary<int, PlatformNote> _blockchainImportNotesById = new Dictionary<int, PlatformNote>()
        {
            {
                81, new()
                {
                    Content = "<b>Cardano</b> supports importing from staking addresses. " 
                              + "Paste your <b>stake address</b> to automatically import staking rewards or if you have multiple Shelley addresses."
                }
            },
            {
                466, new()
                {
                    Content = "<b>Polkadot</b> addresses use the <a class=\"text-primary-400 cursor-pointer hover:underline hover:underline-offset-[0.1875rem]\" href=\"https://wiki.polkadot.network/docs/learn-account-advanced\" target=\"_blank\">SSS58</a> address format and always start with <b>1</b>."
                }
            },
            {
                467, new()
                {
                    Content = "DorvoVan supports importing transactions from the <b>Cosmos</b> zone. These addresses have the prefix <b>cosmos</b>."
                }
            },
            {
                606, new()
                {
                    Content = "DorvoVan supports importing transactions from the <b>Osmosis</b> zone. These addresses have the prefix <b>osmo</b>."
                }
            },
            {
                609, new()
                {
                    Content = "DorvoVan supports importing transactions from the <b>Celestia</b> zone. These addresses have the prefix <b>celestia</b>."
                }
            },
            {
                565, new()
                {
                    Content = "DorvoVan supports importing transactions from the <b>Sei</b> zone. Both Native addresses (prefix <b>sei</b>) and EVM address (prefix <b>0x</b>) can be used as input."
                }
            },
        }.ToImmutableDictionary();
    }
}
