using BRARATIA.App.Configuration;
using BRARATIA.App.Data;
using BRARATIA.App.Services;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App;

/// <summary>
/// Every service registration of the program, as App's host builder hands them in. Kept out of
/// the WPF App class so a host can be built the same way where WPF does not run; App adds the two
/// WPF registrations (MainWindow and the receipt print device) itself.
/// </summary>
public static class AppServices
{
    public static void Configure(IServiceCollection services, EnvironmentDbContextFactory dbFactory,
        IConfigService configService, IEnvironmentInstanceSlot instanceSlot)
    {
        services.AddSingleton(dbFactory);
        services.AddSingleton<IDbContextFactory<BraratiaDbContext>>(dbFactory);
        // Each scope gets its own context from the same factory, so scoped services share
        // one context per scope. The factory itself is registered under both its concrete
        // type and the EF interface.
        services.AddScoped<BraratiaDbContext>(_ => dbFactory.CreateDbContext());
        // Transient, so options are read from dbFactory.ActiveOptions each time they are
        // resolved rather than captured once at registration.
        services.AddTransient<Microsoft.EntityFrameworkCore.DbContextOptions<BraratiaDbContext>>(_ => dbFactory.ActiveOptions);
        services.AddSingleton<IEnvironmentInstanceSlot>(instanceSlot);
        services.AddSingleton<IEnvironmentLogging, AppLogging>();
        // The "active environment changed?" detector — polls the live environment signal
        // (LocalSettings + the config git branch) and raises EnvironmentChanged so the top
        // shell can move the operator to the Environment Network page.
        services.AddSingleton<IEnvironmentSwitchService, EnvironmentSwitchService>();
        services.AddSingleton<IUiPreferencesStore, UiPreferencesStore>();
        services.AddScoped<IOperatorAuthService, OperatorAuthService>();
        services.AddScoped<INumberSeriesService, NumberSeriesService>();
        services.AddScoped<IDeviceRegistrationService, DeviceRegistrationService>();
        services.AddScoped<IShiftService, ShiftService>();
        services.AddScoped<IShiftPushService, ShiftPushService>();
        services.AddScoped<ICashDropPushService, CashDropPushService>();
        services.AddScoped<IDrawerEntryPushService, DrawerEntryPushService>();
        services.AddScoped<ICustomerPushService, CustomerPushService>();
        services.AddScoped<IShipToPushService, ShipToPushService>();
        services.AddScoped<IIncomeExpensePushService, IncomeExpensePushService>();
        services.AddScoped<ITransactionPushService, TransactionPushService>();
        // Per-document retry service. Scoped because it resolves the scoped
        // BraratiaDbContext; constructed on demand by UploadRetryWindow and the drain
        // service's accounting, never during standalone or open-gate work.
        services.AddScoped<IUploadRetryService, UploadRetryService>();
        services.AddScoped<IReturnPushService, ReturnPushService>();
        services.AddScoped<ISuspendPushService, SuspendPushService>();
        services.AddScoped<IStartupGateService, StartupGateService>();
        services.AddScoped<ILicenceService, LicenceService>();
        services.AddScoped<IItemSearchService, ItemSearchService>();
        services.AddScoped<IPosSettingsService, PosSettingsService>();
        services.AddScoped<IReasonService, ReasonService>();
        services.AddScoped<IStockAvailabilityService, StockAvailabilityService>();
        // Synced settings the runtime holds in memory get a coherent
        // post-sync refresh, hooked into each download syncer's fetch goodbye.
        services.AddScoped<IReconciliationSettingsRefresher, ReconciliationSettingsRefresher>();
        services.AddScoped<ISaleCompletionService, SaleCompletionService>();
        services.AddScoped<ICustomerOrderService, CustomerOrderService>();
        services.AddScoped<ISuspendService, SuspendService>();
        services.AddScoped<IReturnsService, ReturnsService>();
        services.AddScoped<ICloseShiftService, CloseShiftService>();
        services.AddScoped<IZReportService, ZReportService>();
        services.AddScoped<IZReportPrinter, ZReportPrinter>();
        services.AddScoped<IXReportService, XReportService>();
        services.AddScoped<IXReportPrinter, XReportPrinter>();
        services.AddScoped<IReceiptPrinter, ReceiptPrinter>();
        services.AddScoped<IReceiptPrinterService, ReceiptPrinterService>();
        services.AddScoped<ILocalSettingsService, LocalSettingsService>();
        services.AddScoped<IBcApiClient, BcApiClient>();
        services.AddScoped<IIncomeExpenseService, IncomeExpenseService>();

        // Singleton so MainWindow / token-aware services can DI it. ConfigService itself resolves
        // from BraratiaConfig, so the container only needs the instance here.
        services.AddSingleton<IConfigService>(configService);
        services.AddSingleton<IBcAuthService, BcAuthService>();
        services.AddScoped<PdfGeneratorService>();
        // Data sync: download syncers, shipped in per-area
        // groups (Company first so its syncer's config toggle lands before anything syncs),
        // the /Sales upload syncer, and the orchestrator the Sync-now button and
        // the App's open-blocks flow drive.
        services.AddSingleton<IEntitySyncer, CompanyFetchSyncer>();
        // Store first of the Store slice, so the store-derived config keys are set before
        // the other Store syncers consult them.
        services.AddSingleton<IEntitySyncer, StoresSyncer>();
        services.AddSingleton<IEntitySyncer, StoreMultiCurrenciesSyncer>();
        services.AddSingleton<IEntitySyncer, CurrencyExchangeRatesSyncer>();
        services.AddSingleton<IEntitySyncer, PaymentMethodsSyncer>();
        services.AddSingleton<IEntitySyncer, StorePaymentMethodsSyncer>();
        services.AddSingleton<IEntitySyncer, SalesPersonsSyncer>();
        services.AddSingleton<IEntitySyncer, VatSetupsSyncer>();
        services.AddSingleton<IEntitySyncer, StoreFulfillmentLocationsSyncer>();
        services.AddSingleton<IEntitySyncer, TransferOrdersSyncer>();
        services.AddSingleton<IEntitySyncer, TransferOrderLinesSyncer>();
        services.AddSingleton<IEntitySyncer, TransferOperationsSyncer>();
        services.AddSingleton<IEntitySyncer, CashEntryOperationsSyncer>();
        services.AddSingleton<IEntitySyncer, OrderPaymentOperationsSyncer>();
        services.AddSingleton<IEntitySyncer, CustomerOperationsSyncer>();
        services.AddSingleton<IEntitySyncer, StaffSyncer>();
        services.AddSingleton<IEntitySyncer, DevicesSyncer>();
        services.AddSingleton<IEntitySyncer, PosUsersSyncer>();
        services.AddSingleton<IEntitySyncer, PosShiftsSyncer>();
        services.AddSingleton<IEntitySyncer, UserSetupSyncer>();
        services.AddSingleton<IEntitySyncer, UserStaffSyncer>();
        services.AddSingleton<IEntitySyncer, StoreOverrideRulesSyncer>();
        services.AddSingleton<IEntitySyncer, CardTypesSyncer>();
        services.AddSingleton<IEntitySyncer, DenominationsSyncer>();
        services.AddSingleton<IEntitySyncer, SalesProfilesSyncer>();
        services.AddSingleton<IEntitySyncer, DrawersSyncer>();
        services.AddSingleton<IEntitySyncer, ReasonCodesSyncer>();
        services.AddSingleton<IEntitySyncer, ItemsSyncer>();
        services.AddSingleton<IEntitySyncer, ItemReferencesSyncer>();
        services.AddSingleton<IEntitySyncer, CustomersSyncer>();
        services.AddSingleton<IEntitySyncer, CustomerTemplatesSyncer>();
        services.AddSingleton<IEntitySyncer, CountryRegionsSyncer>();
        services.AddSingleton<IEntitySyncer, CompanyLogoSyncer>();
        services.AddSingleton<IEntitySyncer, PricesSyncer>();
        services.AddSingleton<IEntitySyncer, ItemVariantsSyncer>();
        services.AddSingleton<IEntitySyncer, ItemUnitsOfMeasureSyncer>();
        services.AddSingleton<IEntitySyncer, AllPriceGroupsSyncer>();
        // PricingPriorities before PriceGroupStores so the store->group lookup the error
        // table consults is populated in the same cycle.
        services.AddSingleton<IEntitySyncer, PricingPrioritiesSyncer>();
        services.AddSingleton<IEntitySyncer, PriceGroupStoresSyncer>();
        services.AddSingleton<IEntitySyncer, PriceGroupDiscountsSyncer>();
        services.AddSingleton<IEntitySyncer, ValidationsSyncer>();
        services.AddSingleton<IEntitySyncer, ValidationListsSyncer>();
        services.AddSingleton<IEntitySyncer, DiscountsSyncer>();
        services.AddSingleton<IEntitySyncer, ThresholdsSyncer>();
        services.AddSingleton<IEntitySyncer, DiscountLinespartsSyncer>();
        services.AddSingleton<IEntitySyncer, AdministrationsSyncer>();
        services.AddSingleton<IEntitySyncer, IncomeExpenseAccountSyncer>();
        services.AddSingleton<IEntitySyncer, ReconciliationConfigSyncer>();
        services.AddSingleton<IEntitySyncer, ReconciliationStoreEnrollmentSyncer>();
        // CashDiscrepancy before CashupSnapshotHeaders (FK parent-first).
        services.AddSingleton<IEntitySyncer, CashDiscrepancyReasonsSyncer>();
        // Document sync, composite IDs.
        services.AddSingleton<IEntitySyncer, CustomerOrderHeadersSyncer>();
        services.AddSingleton<IEntitySyncer, CustomerOrderLinesSyncer>();
        services.AddSingleton<IEntitySyncer, CustomerOrderInvoicesSyncer>();
        services.AddSingleton<IEntitySyncer, SalesUploadSyncer>();
        // Registered concretely first, and the IEntitySyncer entry forwards to that same
        // singleton, so the orchestrator and any direct consumer share one instance
        // instead of getting two.
        services.AddSingleton<ReturnWindowBackfillSyncer>();
        services.AddSingleton<IEntitySyncer>(sp => sp.GetRequiredService<ReturnWindowBackfillSyncer>());
        services.AddSingleton<SyncOrchestrator>();
        services.AddScoped<IPosLineResolver, PosLineResolver>();
        // Discount resolution: ranked Discount-by-Quantity, groups and
        // validation-lists resolved from the synced rule tables; plus the per-line input
        // guard.
        services.AddScoped<ILineDiscountResolver, LineDiscountResolver>();
        // Mixed-payment prorate, mirroring BC's PaymentLineApplyDiscount.ProrateDiscount.
        services.AddScoped<ITenderDiscountResolver, TenderDiscountResolver>();
        services.AddScoped<ICartLineService, CartLineService>();

        // Online/offline/unknown tracker — singleton, transition-raising.
        services.AddSingleton<IConnectivityService, ConnectivityService>();

        // Cross-page UI message bus — singleton, so MainWindow's middle-pane title,
        // the shell's Logout button, and every page Resolve one shared instance.
        services.AddSingleton<IUiMessageBus, UiMessageBus>();

        // Operator + device identity. Scoped: resolves the operator's BC SDP
        // id as of now (carried on every uploaded row), resolves this device's Devices code from
        // the OS hostname, and lists BC's PosUsers — each reads BRARATIA-owned data.
        services.AddScoped<IUserIdentityResolver, UserIdentityResolver>();
        services.AddScoped<IDeviceResolutionService, DeviceResolutionService>();
        services.AddScoped<IOperatorListingService, OperatorListingService>();
        // Startup till-readiness gate (shift opening to work).
        services.AddScoped<ITillReadinessService, TillReadinessService>();
        // The open-shift manager-approve gate (POS_ALLOW_DIFFERENT_*) and the
        // shift-close gates (level + trading denominations).
        services.AddScoped<IManagerOverrideService, ManagerOverrideService>();

        // Connectivity backgrounds: the ICMP polling loop, and the offline→online drain that
        // pushes queued shifts and cash drops (the drawer controller's
        // one-drain-path integration).
        services.AddHostedService<ConnectivityBackgroundService>();
        services.AddHostedService<ShiftSyncDrainService>();
        services.AddHostedService<DrawerSyncDrainService>();
        services.AddHostedService<CustomerSyncDrainService>();
        services.AddHostedService<ShipToSyncDrainService>();
        services.AddHostedService<ReceiptStatusWatchService>();
        services.AddHostedService<TransactionSyncDrainService>();

        // Control-plane pull: the device/version gate at the top of every sync hop
        // (a just-approved device comes online at once); it is not an IHostedService —
        // ConnectivityBackgroundService owns the fixed cadence.
        services.AddScoped<ISyncControlClient, SyncControlClient>();
        services.AddSingleton<IControlPlaneSyncService, ControlPlaneSyncService>();

        // First-download trigger: on device approval (control-plane poll +
        // Settings device-status refresh) and on a new environment for an authorised
        // operator, run the applicable trigger's full-cycle selection once (opening-gate
        // modal gates trading until the cycle is current).
        services.AddSingleton<IInitialSyncService, InitialSyncService>();
        services.AddHostedService<SyncControlRunnerService>();

        // Lets Vue send JSON messages to C# (printReceipt etc.) via Physical QZ-bridge.
        services.AddSingleton<BraratiaBridge>();
    }
}
