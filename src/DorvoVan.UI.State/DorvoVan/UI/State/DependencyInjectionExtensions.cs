/*
 * Registers the UI state layer with Microsoft.Extensions.DependencyInjection. AddState is the
 * entry point: it wires state loaders and their dependency handlers, a SignalR realtime service
 * with its hub address and event list, browser local storage, utility and classification services,
 * and, through AddAdapters, the mappers from API client models to UI models. No service is built
 * here, because the container resolves each registration only when something first asks for it.
 * Order matters only where one service type is registered more than once: a single-instance
 * request gets the last registration, and an IEnumerable request gets all of them in registration
 * order. Adapters are transient, while loaders, handlers, providers and utilities are scoped and
 * shared within one DI scope.
 */
using DorvoVan.Messaging.ReportService;
using DorvoVan.Messaging.ReportService.AssetHoldings;
using DorvoVan.Messaging.ReportService.Export;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.Messaging.TransactionsService.Features.Ledger;
using DorvoVan.Messaging.TransactionsService.Features.PortfolioTracking;
using DorvoVan.Messaging.TransactionsService.Features.Settings;
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Security;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Agent.Core.Store;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Adapters;
using DorvoVan.UI.State.Features.Global.Billing.Adapters;
using DorvoVan.UI.State.Features.Global.Billing.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Adapters;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Adapters;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Adapters;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Billing.Adapter;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Adapters;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Checkout.ExpertReview.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Services;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Adapters;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;
using DorvoVan.UI.State.Features.Individual.CountryStrategy.Services;
using DorvoVan.UI.State.Features.Individual.Import.Core.Adapters;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Adapters;
using DorvoVan.UI.State.Features.Individual.Onboarding.CoinStats.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Adapters;
using DorvoVan.UI.State.Features.Individual.Onboarding.MetaMask.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Features.Individual.Partner.Services;
using DorvoVan.UI.State.Features.Individual.Portfolio.Adapters;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Features.Individual.Report.Adapters;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Adapters;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Models;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Adapters;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Adapters;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.Support.Core.Adapters;
using DorvoVan.UI.State.Features.Support.Core.Models;
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Adapters;
using DorvoVan.UI.State.Features.User.Core.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Adapters;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Features.User.Invitations.Store;
using DorvoVan.UI.State.Features.User.Promoter.Adapters;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Features.User.SingleInvitation.Store;
using DorvoVan.UI.State.Infrastructure.Loading;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Realtime;
using DorvoVan.UI.State.Infrastructure.Realtime.Abstractions;
using DorvoVan.UI.State.Infrastructure.Realtime.Options;
using DorvoVan.UI.State.Infrastructure.Services.StateStorage;
using DorvoVan.UI.State.Services;
using Microsoft.Extensions.DependencyInjection;
using Blazored.LocalStorage;

using ImportHistory = DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory;
using ImportMethodType = DorvoVan.UI.State.Features.Individual.Import.Core.Enums.ImportMethodType;
using ImportToken = DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportToken;
using SelectedUser = DorvoVan.UI.State.Features.Support.Core.Models.SelectedUser;
using SettingsFilter = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.SettingsFilter;
using TransactionRecord = DorvoVan.UI.State.Features.Individual.Transactions.Models.TransactionRecord;
using WalletBalanceDetails = DorvoVan.UI.State.Features.Individual.Transactions.Models.WalletBalanceDetails;
using HistoricalValueDetails = DorvoVan.UI.State.Features.Individual.Transactions.Models.HistoricalValueDetails;
using AuthenticationMethod = DorvoVan.UI.State.Features.User.Core.Models.AuthenticationMethod;
using Experiment = DorvoVan.UI.State.Features.Individual.Core.Models.Experiment;
using TaxLossHarvesting = DorvoVan.UI.State.Features.Individual.Report.Models.TaxLossHarvesting;
using Classification = DorvoVan.TransactionModel.Classification;
using DiscountCode = DorvoVan.UI.State.Features.Global.Billing.Models.DiscountCode;
using ClassificationAdapter = DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ClassificationAdapter;
using HistoricalValueDetailsAdapter = DorvoVan.UI.State.Features.Individual.Transactions.Adapters.HistoricalValueDetailsAdapter;
using BalanceDetailsAdapter = DorvoVan.UI.State.Features.Individual.Transactions.Adapters.BalanceDetailsAdapter;
using AuthenticationProvider = DorvoVan.UI.State.Features.User.Core.Models.AuthenticationProvider;
using Transaction = DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction;
using Platform = DorvoVan.UI.State.Features.Global.Platforms.Models.Platform;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;
using ReportServiceAdapters = DorvoVan.UI.State.Features.Individual.Transactions.Adapters.ReportService;

namespace DorvoVan.UI.State;
/// <summary>
/// Static, so its public methods work as extension methods on IServiceCollection; the private
/// helpers can be reached only through AddState.
/// </summary>
public static class DependencyInjectionExtensions
{
    /// <summary>
    /// baseHostAddress must be an absolute URI string. It is parsed inside the options delegate,
    /// not here, so a null or relative value throws ArgumentNullException or UriFormatException
    /// when SignalrOptions is first read from the container, not while AddState runs at startup.
    /// </summary>
    public static IServiceCollection AddState(
        this IServiceCollection services, string baseHostAddress)
    {
        // The helpers can be called in any order: resolution is lazy, so a StateLoader<T>
        // registered before its dependency handler still finds the handler when it is built.
        services.AddStateLoaders();
        services.AddDependencyHandlers();
        services.AddIdentityResolvers();
        services.AddAuthorizationHandlers();
        // Transient: every consumer that injects IRealtimeService gets its own SignalrService
        // instance, so two components never share one. A scoped consumer keeps its instance for
        // the life of that scope.
        services.AddTransient<IRealtimeService, SignalrService>();
        // Configure only queues this delegate. It runs when IOptions<SignalrOptions>.Value is
        // first built, and that singleton options value is cached afterwards, so the delegate is
        // not re-run for later consumers.
        services.Configure<SignalrOptions>(options =>
        {
            // The two-argument Uri constructor resolves "events" relative to the base the way a
            // browser resolves a link. A base path ending in "/app/" gives "/app/events", but
            // "/app" without the trailing slash replaces the last segment and gives "/events". The
            // trailing slash on baseHostAddress therefore decides the hub path.
            options.HubUri = new Uri(new Uri(baseHostAddress), "events");
            // Eighteen event types are registered, one call each. Whatever SignalrOptions does
            // with them, it sees only the types named in this block, so a new server event type
            // needs its own line here.
            options.RegisterEvent<ImportTokenUpdated>();
            options.RegisterEvent<InvitationChanged>();
            options.RegisterEvent<ReportUpdated>();
            options.RegisterEvent<GenerateSearchTransactionsCompleted>();
            options.RegisterEvent<ExportChanged>();
            // Ledger update success and failure are separate types, so each needs its own
            // registration; leaving one out keeps it out of the options.
            options.RegisterEvent<LedgerUpdateSuccess>();
            options.RegisterEvent<LedgerUpdateFailed>();
            options.RegisterEvent<ReportSyncCompleted>();
            options.RegisterEvent<AuthenticationMethodsUpdated>();
            // Asset holdings generation has three outcome types (generated, failed, in progress),
            // each registered separately for the same reason.
            options.RegisterEvent<AssetHoldingsGenerated>();
            options.RegisterEvent<AssetHoldingsGenerationFailed>();
            options.RegisterEvent<AssetHoldingsGenerationInProgress>();
            options.RegisterEvent<MarketValueTimeSeriesUpdated>();
            options.RegisterEvent<CostBasisTimeSeriesUpdated>();
            options.RegisterEvent<GenerateAssetBalancesCompleted>();
            options.RegisterEvent<TransactionSettingsChanged>();
            options.RegisterEvent<CreateSharedSymbolSettingValidationError>();
            options.RegisterEvent<EmailVerified>();
        });
        // Scoped: one StateUtils and one ImportUtils per DI scope, shared by all consumers
        // resolved in that scope.
        services.AddScoped<IStateUtils, StateUtils>();
        services.AddScoped<IImportUtils, ImportUtils>();
        // AddAdapters is public and can also be called on its own. Calling it again after AddState
        // would register every adapter a second time: single-instance requests would still get the
        // last, equivalent mapping, but IEnumerable requests would see each adapter twice.
        services.AddAdapters();

        // WriteIndented makes the JSON written to browser local storage pretty-printed. It is
        // easier to read in developer tools, but the stored strings are larger and count against
        // the browser's storage quota.
        services.AddBlazoredLocalStorage(config =>
            config.JsonSerializerOptions.WriteIndented = true
        );
        // Registered after the local storage services. Nothing is resolved yet, so the container
        // needs both present only by the time StateStorageService is first requested, not in this
        // order.
        services.AddScoped<IStateStorageService, StateStorageService>();

        // Scoped, so each scope has one classification provider and one classify-mode provider,
        // shared by every consumer in that scope.
        services.AddScoped<IClassificationProvider, ClassificationProvider>();
        services.AddScoped<IClassifyModeProvider, ClassifyModeProvider>();

        // Returns the same collection so the caller can chain more registrations.
        return services;
    }

    /// <summary>
    /// Each adapter is registered under IAdapter&lt;TUi, TApi&gt;, a separate closed generic
    /// service per pair. The source type, not the UI type alone, picks the adapter. For example,
    /// Transaction has three: from the report service's TransactionModel, from the transactions
    /// service's TxResult, and from its TransactionModel. A consumer must ask for the exact pair it
    /// needs.
    /// </summary>
    public static IServiceCollection AddAdapters(this IServiceCollection services)
    {
        // Source types are written with their path under API.Clients because several services
        // define types whose short names match each other or a UI model, such as PriceItem,
        // Record, Asset and AssetHoldingsModel. The using aliases at the top of the file pin
        // UI-side names such as Platform and Transaction in the same way.
        services.AddTransient<IAdapter<Platform, API.Clients.PlatformsService.CryptoPlatformDTO>,PlatformAdapter>();
        // ImportMethodType has two sources: a plain int here and the transactions service's
        // ImportMethod further down. Two different classes both named ImportMethodAdapter handle
        // them and are told apart only by namespace.
        services.AddTransient<IAdapter<ImportMethodType, int>, Features.Global.Platforms.Adapters.ImportMethodAdapter>();
        services.AddTransient<IAdapter<Asset, API.Clients.AssetService.Asset>, AssetAdapter>();
        services.AddTransient<IAdapter<UserScopedAsset, API.Clients.AssetService.UserScopedAsset>, UserScopedAssetAdapter>();
        // UserScopedAsset from the asset service maps to both UserScopedAsset and Asset, each
        // through its own adapter. A consumer wanting Asset must pick between this source and the
        // asset service's Asset registered two lines above.
        services.AddTransient<IAdapter<Asset, API.Clients.AssetService.UserScopedAsset>, UserScopedAssetToAssetAdapter>();
        services.AddTransient<IAdapter<DiscountCode, API.Clients.BillingService.DiscountModel>, DiscountAdapter>();
        services.AddTransient<IAdapter<LineItem, API.Clients.BillingService.LineItemModel>, LineItemAdapter>();
        services.AddTransient<IAdapter<Purchase, API.Clients.BillingService.PurchaseModel>, PurchaseAdapter>();
        services.AddTransient<IAdapter<Profile, API.Clients.BillingService.Profile>, ProfileAdapter>();
        services.AddTransient<IAdapter<Promoter, API.Clients.BillingService.Promoter>, PromoterAdapter>();
        services.AddTransient<IAdapter<Promotion, API.Clients.BillingService.Promotion>, PromotionAdapter>();
        services.AddTransient<IAdapter<Offer, API.Clients.BillingService.Offer>, OfferAdapter>();
        services.AddTransient<IAdapter<Balance, API.Clients.BillingService.Balance>, BalanceAdapter>();
        services.AddTransient<IAdapter<SocialAccounts, API.Clients.BillingService.SocialAccounts>, SocialAccountsAdapter>();
        services.AddTransient<IAdapter<SocialAccount, API.Clients.BillingService.SocialAccount>, SocialAccountAdapter>();
        services.AddTransient<IAdapter<Campaign, API.Clients.BillingService.Campaign>, CampaignAdapter>();
        services.AddTransient<IAdapter<Payout, API.Clients.BillingService.Payout>, PayoutAdapter>();
        services.AddTransient<IAdapter<BillingTierProgress, API.Clients.BillingService.BillingTierProgress>, BillingTierProgressAdapter>();
        services.AddTransient<IAdapter<ReportTier, API.Clients.BillingService.ReportTierModel>, ReportTierAdapter>();
        services.AddTransient<IAdapter<AddOn, API.Clients.BillingService.AddOnModel>, AddOnAdapter>();
        services.AddTransient<IAdapter<ReportBundleOffer, API.Clients.BillingService.ReportBundleOfferModel>, ReportBundleOfferAdapter>();
        services.AddTransient<IAdapter<AddressLabel, API.Clients.BlockchainImporterService.AddressLabel>, BlockchainAddressLabelAdapter>();
        // CalculationMethod also has two sources, this report-service CalculationMethod and the
        // CalculationMethodEnumObject registered further down, each with a different adapter
        // class.
        services.AddTransient<IAdapter<CalculationMethod, API.Clients.ReportService.CalculationMethod>, ReportCalculationMethodAdapter>();
        services.AddTransient<IAdapter<CapitalGain, API.Clients.ReportService.CapitalGain>, CapitalGainAdapter>();
        services.AddTransient<IAdapter<EndOfYearPosition, API.Clients.ReportService.AssetClosingPositionDto>, EndOfYearPositionAdapter>();
        services.AddTransient<IAdapter<ExportStatusResult, API.Clients.ReportService.ExportStatusResult>, ExportStatusResultAdapter>();
        // MissingBasisReconciliation is built from two report shapes, a single CapitalGain and a
        // GroupedCapitalGain, with one adapter each. CapitalGain is also mapped to the UI
        // CapitalGain model just above, so the same API type feeds two UI types.
        services.AddTransient<IAdapter<MissingBasisReconciliation, API.Clients.ReportService.CapitalGain>, MissingBasisReconciliationAdapter>();
        services.AddTransient<IAdapter<MissingBasisReconciliation, API.Clients.ReportService.GroupedCapitalGain>, GroupedMissingBasisReconciliationAdapter>();
        services.AddTransient<IAdapter<OverviewValues, API.Clients.ReportService.ReportSummaryResponse>, OverviewValuesAdapter>();
        // ReportData likewise has two sources, the full ReportResponse and the lighter
        // BasicReportInfoDTO. The caller's choice of source type decides which adapter fills it.
        services.AddTransient<IAdapter<ReportData, API.Clients.ReportService.ReportResponse>, ReportDataAdapter>();
        services.AddTransient<IAdapter<ReportData, API.Clients.ReportService.BasicReportInfoDTO>, BasicReportInfoAdapter>();
        services.AddTransient<IAdapter<ReportDownloadCategory, API.Clients.ReportService.ExportCategoryEnumObject>, ReportDownloadCategoryAdapter>();
        services.AddTransient<IAdapter<ReportDownloadOption, API.Clients.ReportService.ExportOption>, ReportDownloadOptionAdapter>();
        // Incoming and outgoing report entries both become ReportEntryValues. The UI handles both
        // through one model, and the entry direction picks the adapter.
        services.AddTransient<IAdapter<ReportEntryValues, API.Clients.ReportService.IncomingEntry>, TaxableIncomeAdapter>();
        services.AddTransient<IAdapter<ReportEntryValues, API.Clients.ReportService.OutgoingEntry>, OutgoingTaxableIncomeAdapter>();
        services.AddTransient<IAdapter<ReportOverridesModel, API.Clients.ReportService.UserReportOverridesModel>, ReportOverridesModelAdapter>();
        services.AddTransient<IAdapter<SortDirection, API.Clients.ReportService.SortOrder>, SortDirectionAdapter>();
        services.AddTransient<IAdapter<TaxLossHarvesting, API.Clients.ReportService.AssetLossHarvesting>, TaxLossHarvestingAdapter>();
        // The ReportServiceAdapters alias selects the report-service variants in
        // Transactions.Adapters.ReportService. PriceItemAdapter, RecordAdapter and
        // TransactionModelAdapter also exist in Transactions.Adapters for the transactions service
        // types, so the prefix is what keeps the two sets apart.
        services.AddTransient<IAdapter<TransactionCapitalGainsModel, API.Clients.ReportService.TransactionCapitalGain>, ReportServiceAdapters.TransactionCapitalGainAdapter>();
        services.AddTransient<IAdapter<TransactionPortfolioData, API.Clients.ReportService.TransactionPortfolioData>, ReportServiceAdapters.TransactionPortfolioDataAdapter>();
        services.AddTransient<IAdapter<ExportStatusResult, API.Clients.ReportService.ExportStatusResult>, ExportStatusResultAdapter>();
        services.AddTransient<IAdapter<ReportOverridesModel, API.Clients.ReportService.UserReportOverridesModel>, ReportOverridesModelAdapter>();
        services.AddTransient<IAdapter<TimeZone, API.Clients.ReportService.TimeZone>, TimeZoneAdapter>();
        services.AddTransient<IAdapter<PriceItem, API.Clients.ReportService.PriceItem>, ReportServiceAdapters.PriceItemAdapter>();
        services.AddTransient<IAdapter<TransactionRecord, API.Clients.ReportService.Record>, ReportServiceAdapters.RecordAdapter>();
        services.AddTransient<IAdapter<Transaction, API.Clients.ReportService.TransactionModel>, ReportServiceAdapters.TransactionModelAdapter>();
        services.AddTransient<IAdapter<TaxActivityValue, API.Clients.ReportService.TaxActivitySummaryResponse>, TaxActivityValueAdapter>();
        services.AddTransient<IAdapter<AssetValue, API.Clients.ReportService.AssetValue>, ReportServiceAdapters.AssetValueAdapter>();
        services.AddTransient<IAdapter<AppliedFee, API.Clients.ReportService.AppliedFee>, ReportServiceAdapters.AppliedFeeAdapter>();
        services.AddTransient<IAdapter<AssetHoldingsModel, API.Clients.ReportService.AssetHoldingsModel>, AssetHoldingsModelAdapter>();
        services.AddTransient<IAdapter<AssetHoldingsEntry, API.Clients.ReportService.AssetHoldingsEntry>, AssetHoldingsEntryAdapter>();
        services.AddTransient<IAdapter<AssetHoldingsBreakdownModel, API.Clients.ReportService.AssetHoldingsWalletBreakdownModel>, AssetHoldingsBreakdownModelAdapter>();
        services.AddTransient<IAdapter<AssetHoldingsBreakdownEntry, API.Clients.ReportService.AssetHoldingsWalletBreakdownEntry>, AssetHoldingsBreakdownEntryAdapter>();
        // The safe-harbor allocation option enum from the report service becomes the UI
        // ReallocationMethod, one more enum-to-enum mapping like the sort direction above.
        services.AddTransient<IAdapter<ReallocationMethod, API.Clients.ReportService.SafeHarborGlobalAllocationOptionEnumObject>, ReallocationMethodAdapter>();
        services.AddTransient<IAdapter<Account, API.Clients.TransactionsService.CryptoPlatformAccountDTO>, AccountAdapter>();
        services.AddTransient<IAdapter<Classification, API.Clients.TransactionsService.ClassificationReference>, ClassificationAdapter>();
        services.AddTransient<IAdapter<CredentialToken, API.Clients.TransactionsService.CredentialToken>, CredentialTokenAdapter>();
        services.AddTransient<IAdapter<ImportHistory, API.Clients.TransactionsService.ImportDetail>, ImportHistoryAdapter>();
        services.AddTransient<IAdapter<Transaction, API.Clients.TransactionsService.TxResult>, TransactionAdapter>();
        services.AddTransient<IAdapter<TransactionBase, API.Clients.TransactionsService.Transaction>, TransactionBaseAdapter>();
        services.AddTransient<IAdapter<StashedTransaction, API.Clients.TransactionsService.StashedTransaction>, StashedTransactionAdapter>();
        services.AddTransient<IAdapter<ImportMethodType, API.Clients.TransactionsService.ImportMethod>, Features.Individual.Import.Core.Adapters.ImportMethodAdapter>();
        // These are the transactions-service counterparts of the report-service PriceItem, Record
        // and TransactionModel adapters. The UI types are the same and the source types differ, so
        // both sets coexist under distinct closed generic interfaces.
        services.AddTransient<IAdapter<PriceItem, API.Clients.TransactionsService.PriceItem>, Features.Individual.Transactions.Adapters.PriceItemAdapter>();
        services.AddTransient<IAdapter<TransactionRecord, API.Clients.TransactionsService.Record>, Features.Individual.Transactions.Adapters.RecordAdapter>();
        services.AddTransient<IAdapter<Transaction, API.Clients.TransactionsService.TransactionModel>, Features.Individual.Transactions.Adapters.TransactionModelAdapter>();
        services.AddTransient<IAdapter<BalanceEntry, API.Clients.TransactionsService.BalanceEntry>, BalanceEntryAdapter>();
        services.AddTransient<IAdapter<UnmappedTransactionsWarning, API.Clients.TransactionsService.UnmappedTransactionsWarning>, UnmappedTransactionsWarningAdapter>();
        // Warning severity from the transactions service is mapped onto the UI DisplayType enum,
        // not onto a model.
        services.AddTransient<IAdapter<DisplayType, API.Clients.TransactionsService.WarningSeverity>, SeverityToDisplayTypeAdapter>();
        services.AddTransient<IAdapter<InflowMissingBasisWarning, API.Clients.TransactionsService.InflowMissingBasisWarning>, InflowMissingBasisWarningAdapter>();
        services.AddTransient<IAdapter<EmptyPlatformAccountWarning, API.Clients.TransactionsService.EmptyPlatformAccountWarning>, EmptyPlatformAccountWarningAdapter>();
        services.AddTransient<IAdapter<DuplicateImport, API.Clients.TransactionsService.DuplicateImport>, DuplicateImportAdapter>();
        services.AddTransient<IAdapter<DuplicateDataWarning, API.Clients.TransactionsService.DuplicateDataWarning>, DuplicateDataWarningAdapter>();
        services.AddTransient<IAdapter<DuplicateBlockchainAddressWarning, API.Clients.TransactionsService.DuplicateBlockchainAddressWarning>, DuplicateBlockchainAddressWarningAdapter>();
        services.AddTransient<IAdapter<ImportLimitationWarning, API.Clients.TransactionsService.ImportLimitationWarning>, ImportLimitationWarningAdapter>();
        services.AddTransient<IAdapter<ReviewDepositsWarning, API.Clients.TransactionsService.ReviewDepositsWarning>, ReviewDepositsWarningAdapter>();
        // Two partner-specific sync responses both map to PartnerSyncResult, through different
        // adapter classes registered here and a few lines below.
        services.AddTransient<IAdapter<PartnerSyncResult, API.Clients.TransactionsService.CoinStatsSyncResult>, CoinStatsSyncResultAdapter>();
        services.AddTransient<IAdapter<TransactionTypeCounts, API.Clients.TransactionsService.TransactionTypeCounts>, TransactionTypeCountsAdapter>();
        // AddressLabel has two sources: the blockchain importer's AddressLabel and this
        // transactions-service wallet label response.
        services.AddTransient<IAdapter<AddressLabel, API.Clients.TransactionsService.GetIndividualWalletLabelResponse>, TransactionAddressLabelAdapter>();
        services.AddTransient<IAdapter<TransactionNote, API.Clients.TransactionsService.TransactionNote>, TransactionNoteAdapter>();
        services.AddTransient<IAdapter<AssetBalanceReportEntry, API.Clients.TransactionsService.AssetBalanceReportEntry>, AssetBalanceReportEntryAdapter>();
        services.AddTransient<IAdapter<PartnerSyncResult, API.Clients.TransactionsService.MetaMaskPortfolioSyncResult>, PartnerSyncResultAdapter>();
        services.AddTransient<IAdapter<MissingAssetPriceInfo, API.Clients.TransactionsService.MissingAssetPriceInfo>, MissingAssetPriceInfoAdapter>();
        services.AddTransient<IAdapter<TransactionPriceItem, API.Clients.TransactionsService.TransactionPriceItemModel>, TransactionPriceItemAdapter>();
        services.AddTransient<IAdapter<SettingsFilter, API.Clients.TransactionsService.SettingsFilter>, SettingsFilterAdapter>();
        services.AddTransient<IAdapter<AssetMap, API.Clients.TransactionsService.SharedSymbolSetting>, AssetMapAdapter>();
        services.AddTransient<IAdapter<CalculationMethod, API.Clients.ReportService.CalculationMethodEnumObject>, CalculationMethodAdapter>();
        services.AddTransient<IAdapter<Country, API.Clients.ReportService.CountryEnumObject>, CountryAdapter>();
        services.AddTransient<IAdapter<DefaultSetting, API.Clients.ReportService.DefaultCountrySettings>, CountryDefaultSettingsAdapter>();
        services.AddTransient<IAdapter<FiatCurrency, API.Clients.ReportService.SupportedFiatEnumObject>, FiatCurrencyAdapter>();
        services.AddTransient<IAdapter<Invitation, API.Clients.UserService.Invitation>, InvitationAdapter>();
        services.AddTransient<IAdapter<IndividualSettings, API.Clients.UserService.Individual>, IndividualSettingsAdapter>();
        services.AddTransient<IAdapter<ImportToken, API.Clients.TransactionsService.ImportToken>, ImportTokenAdapter>();
        // One GetTransactionDetailsResponse feeds two UI models, balance details and historical
        // value details, each through its own adapter. The target type the consumer asks for picks
        // which view is built.
        services.AddTransient<IAdapter<WalletBalanceDetails, API.Clients.TransactionsService.GetTransactionDetailsResponse>, BalanceDetailsAdapter>();
        services.AddTransient<IAdapter<HistoricalValueDetails, API.Clients.TransactionsService.GetTransactionDetailsResponse>, HistoricalValueDetailsAdapter>();
        services.AddTransient<IAdapter<SelectedUser, API.Clients.UserService.ApplicationUserDto>, SelectedUserAdapter>();
        services.AddTransient<IAdapter<AuthenticationMethod, API.Clients.UserService.AuthenticationMethod>, AuthenticationMethodAdapter>();
        services.AddTransient<IAdapter<AuthenticationProvider, API.Clients.UserService.AuthenticationProvider>, AuthenticationProviderAdapter>();
        services.AddTransient<IAdapter<Experiment, API.Clients.UserService.ExperimentEntry>, ExperimentAdapter>();
        // Scoped, so one IndividualProvider instance is shared within a scope.
        services.AddScoped<IIndividualProvider, IndividualProvider>();
        // PartnerStrategy is registered once. The eight IPartnerProvider registrations that follow
        // all stay in the container: resolving IEnumerable<IPartnerProvider> yields all eight in
        // this order, while a request for a single IPartnerProvider yields only the last one
        // registered.
        services.AddScoped<IPartnerStrategy, PartnerStrategy>();
        services.AddScoped<IPartnerProvider, DorvoVanPartnerProvider>();
        services.AddScoped<IPartnerProvider, VoyagerPartnerProvider>();
        services.AddScoped<IPartnerProvider, CoinStatsPartnerProvider>();
        services.AddScoped<IPartnerProvider, CoinRulePartnerProvider>();
        services.AddScoped<IPartnerProvider, ZengoPartnerProvider>();
        services.AddScoped<IPartnerProvider, BydFiPartnerProvider>();
        services.AddScoped<IPartnerProvider, PionexPartnerProvider>();
        services.AddScoped<IPartnerProvider, MetaMaskPartnerProvider>();

        // Country providers follow the same pattern: six ICountryProvider implementations, the
        // default first and five country-specific ones after it. IEnumerable<ICountryProvider>
        // yields them in this order, and a single-instance request gets the last, the United
        // Kingdom provider.
        services.AddScoped<ICountryStrategy, CountryStrategy>();
        services.AddScoped<ICountryProvider, DefaultCountryProvider>();
        services.AddScoped<ICountryProvider, UnitedStatesCountryProvider>();
        services.AddScoped<ICountryProvider, AustraliaCountryProvider>();
        services.AddScoped<ICountryProvider, CanadaCountryProvider>();
        services.AddScoped<ICountryProvider, PolandCountryProvider>();
        services.AddScoped<ICountryProvider, UnitedKingdomCountryProvider>();

        // Returned so AddAdapters can be chained on its own, as AddState is.
        return services;

    }

    /// <summary>
    /// Registers the generic StateLoader&lt;T&gt; once per state type, each scoped so every
    /// consumer of IStateLoader&lt;T&gt; within a scope shares one loader. The 22 state types here
    /// match AddDependencyHandlers one for one and in the same order, which makes a missing pair
    /// easy to spot by comparing the two lists.
    /// </summary>
    private static void AddStateLoaders(this IServiceCollection services)
    {
        // Each line closes the generic for one state, so IStateLoader<T> resolves only for the T
        // listed here. For any other state type, GetService returns null, and GetRequiredService
        // or constructor injection throws.
        services.AddScoped<IStateLoader<AgentState>, StateLoader<AgentState>>();
        services.AddScoped<IStateLoader<GlobalBillingState>, StateLoader<GlobalBillingState>>();
        services.AddScoped<IStateLoader<PlatformsState>, StateLoader<PlatformsState>>();
        services.AddScoped<IStateLoader<AccountsState>, StateLoader<AccountsState>>();
        services.AddScoped<IStateLoader<AssetBalanceReportState>, StateLoader<AssetBalanceReportState>>();
        services.AddScoped<IStateLoader<BillingState>, StateLoader<BillingState>>();
        services.AddScoped<IStateLoader<CheckoutState>, StateLoader<CheckoutState>>();
        services.AddScoped<IStateLoader<ExpertReviewCheckoutState>, StateLoader<ExpertReviewCheckoutState>>();
        services.AddScoped<IStateLoader<IndividualState>, StateLoader<IndividualState>>();
        services.AddScoped<IStateLoader<CoinStatsOnboardingState>, StateLoader<CoinStatsOnboardingState>>();
        services.AddScoped<IStateLoader<MetaMaskOnboardingState>, StateLoader<MetaMaskOnboardingState>>();
        services.AddScoped<IStateLoader<PortfolioState>, StateLoader<PortfolioState>>();
        services.AddScoped<IStateLoader<ReportState>, StateLoader<ReportState>>();
        services.AddScoped<IStateLoader<ReviewState>, StateLoader<ReviewState>>();
        services.AddScoped<IStateLoader<ReviewWarningsState>, StateLoader<ReviewWarningsState>>();
        services.AddScoped<IStateLoader<SettingsState>, StateLoader<SettingsState>>();
        services.AddScoped<IStateLoader<OptionsState>, StateLoader<OptionsState>>();
        services.AddScoped<IStateLoader<TransactionsFilterDataState>, StateLoader<TransactionsFilterDataState>>();
        services.AddScoped<IStateLoader<TransactionWarningsState>, StateLoader<TransactionWarningsState>>();
        services.AddScoped<IStateLoader<UserState>, StateLoader<UserState>>();
        services.AddScoped<IStateLoader<InvitationsState>, StateLoader<InvitationsState>>();
        services.AddScoped<IStateLoader<PromoterState>, StateLoader<PromoterState>>();
    }
    /// <summary>
    /// Every state with a loader has a dependency handler here, which its StateLoader needs.
    /// PlatformSearchState, OnboardingState, VoyagerOnboardingState, SupportState and
    /// SingleInvitationState have none, so they get no loader either.
    /// </summary>
    private static void AddDependencyHandlers(this IServiceCollection services)
    {
        // Unlike the loaders, each handler is its own class per state. Adding a state takes a
        // handler class, a line here and the matching line in AddStateLoaders.
        services.AddScoped<IStateDependencyHandler<AgentState>, AgentStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<GlobalBillingState>, GlobalBillingStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<PlatformsState>, PlatformsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<AccountsState>, AccountsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<AssetBalanceReportState>, AssetBalanceReportStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<BillingState>, BillingStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<CheckoutState>, CheckoutStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<ExpertReviewCheckoutState>, ExpertReviewCheckoutStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<IndividualState>, IndividualStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<CoinStatsOnboardingState>, CoinStatsOnboardingStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<MetaMaskOnboardingState>, MetaMaskOnboardingStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<PortfolioState>, PortfolioStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<ReportState>, ReportStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<ReviewState>, ReviewStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<ReviewWarningsState>, ReviewWarningsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<SettingsState>, SettingsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<OptionsState>, OptionsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<TransactionsFilterDataState>, TransactionsFilterDataStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<TransactionWarningsState>, TransactionWarningsStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<UserState>, UserStateDependencyHandler>();
        services.AddScoped<IStateDependencyHandler<InvitationsState>, InvitationsStateDependencyHandler>();
        // Promoter ends both lists. Keeping this order identical to AddStateLoaders keeps the two
        // lists comparable line by line when a state is added or removed.
        services.AddScoped<IStateDependencyHandler<PromoterState>, PromoterStateDependencyHandler>();
    }
}
