/*
 * Holds the text keys that local settings are stored under. They cover Business Central connection
 * and company details, the signed-in user, device identity and approval, sync timing and status,
 * the active cart snapshot, the licence check time and the receipt printer.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public static class LocalSettingsKeys
{
    /// <summary>
    /// Each value is the stored key itself, so changing one leaves settings already saved under the
    /// old text unread.
    /// </summary>
    public const string BcTenantId = "bc.tenantId";
    public const string BcEnvironmentName = "bc.environmentName";
    public const string BcSelectedCompanyId = "bc.selectedCompanyId";
    public const string BcSelectedCompanyName = "bc.selectedCompanyName";
    public const string BcCompanyCurrencyCode = "bc.companyCurrencyCode";
    public const string BcSignedInUserEmail = "bc.signedInUserEmail";
    public const string BcSignedInUserName = "bc.signedInUserName";
    public const string BcLastConnectedAt = "bc.lastConnectedAt";
    public const string BcInitialized = "bc.initialized";
    /// <summary>
    /// Stored under the bc. stem even though the constant's name starts with Pos.
    /// </summary>
    public const string PosCashAccount = "bc.posCashAccount";
    public const string PosCashRoundingUnit = "pos.cashRoundingUnit";
    public const string PosDeviceId = "pos.deviceId";
    public const string PosDeviceApprovalStatus = "pos.deviceApprovalStatus";
    public const string SyncPollIntervalSeconds = "sync.pollIntervalSeconds";
    /// <summary>
    /// These four end in a dot and are stems, not whole keys, unlike every other constant here.
    /// </summary>
    public const string SyncScopePrefix = "sync.scope.";
    public const string SyncResumeLinkPrefix = "sync.resume.link.";
    public const string SyncResumeStartedPrefix = "sync.resume.started.";
    public const string SyncResumeMaxPrefix = "sync.resume.max.";
    public const string SyncPlanError = "sync.planError";
    public const string SyncPlanMissingLists = "sync.planMissingLists";
    public const string BcFirstSyncComplete = "bc.firstSyncComplete";
    public const string BcLastSyncAt = "bc.lastSyncAt";
    public const string SyncLastDownloadSuccessAt = "sync.lastDownloadSuccessAt";
    public const string SyncLastUploadSuccessAt = "sync.lastUploadSuccessAt";
    public const string SyncLastErrorMessage = "sync.lastError.message";
    public const string SyncLastErrorReference = "sync.lastError.reference";
    public const string SyncLastErrorAt = "sync.lastError.at";
    public const string ActiveCartSnapshot = "pos.activeCartSnapshot";
    public const string LicenceLastSeenUtc = "licence.lastSeenUtc";
    public const string ReceiptPrinterName = "pos.receiptPrinterName";
}
