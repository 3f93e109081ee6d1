using System.Text.RegularExpressions;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public sealed class TillReadinessService : ITillReadinessService
{
    private static readonly Regex WordBoundary = new("(?<=[a-z0-9])(?=[A-Z])", RegexOptions.Compiled);

    private const string GuestMarker = "#EXT#";

    private readonly BraratiaDbContext _db;
    private readonly IConfigService _config;
    private readonly ILocalSettingsService _settings;
    private readonly IUserIdentityResolver _identity;
    private readonly ILicenceService _licence;

    public TillReadinessService(BraratiaDbContext db, IConfigService config, ILocalSettingsService settings,
        IUserIdentityResolver identity, ILicenceService licence)
    {
        _db = db;
        _config = config;
        _settings = settings;
        _identity = identity;
        _licence = licence;
    }

    // ----- Sign-in gate ------------------------------------------------------

    public async Task<TillReadinessReport> EvaluateAsync(string? signedInEmail, CancellationToken ct = default)
    {
        // In dev mode every check is skipped and the till is always reported as ready.
        if (_config.IsDevMode)
        {
            return TillReadinessReport.Empty;
        }

        List<ReadinessItem> blocking = [];
        List<ReadinessItem> warnings = [];

        await CheckLicenceAsync(blocking, warnings);

        string? deviceId = await _settings.GetAsync("pos.deviceId");
        PosDevice? device = string.IsNullOrWhiteSpace(deviceId)
            ? null
            : await _db.PosDevices.AsNoTracking().FirstOrDefaultAsync(d => d.DeviceId == deviceId, ct);

        Store? store = await CheckDeviceStoreAsync(device, blocking, ct);
        await CheckListsAsync(blocking, warnings, ct);
        // The user check takes the device and store so it can compare the staff member's store
        // against the store this till trades on.
        await CheckUserAsync(signedInEmail, device, store, blocking, warnings, ct);

        // Store checks need a received store. When the device or store is missing, that problem is
        // already reported as blocking, so these checks are not repeated.
        if (store != null)
        {
            // Without a staff member in the store, opening the shift cannot succeed.
            await CheckStoreStaffAsync(store, blocking, ct);
            await CheckStoreFieldsAsync(store, blocking, warnings, ct);
        }

        return new TillReadinessReport(blocking, warnings);
    }

    // ----- Licence -----------------------------------------------------------

    // An invalid licence blocks the till; one inside its warning period only warns.
    private async Task CheckLicenceAsync(List<ReadinessItem> blocking, List<ReadinessItem> warnings)
    {
        LicenceStatus status = await _licence.EvaluateAsync();

        if (!status.Valid)
        {
            blocking.Add(new ReadinessItem("LicenceInvalid",
                status.Reason ?? "This till has no valid licence. Connect to Business Central and run a sync, or contact Solrelia support."));
            // A licence that is not valid stops here, so it never also produces an expiry warning.
            return;
        }

        DateTime now = DateTime.UtcNow;

        // A warning is given only when both dates are set and the warning period has started. If
        // either date is missing, a valid licence raises nothing.
        if (status.ValidUntil is { } validUntil && status.WarnFrom is { } warnFrom && now >= warnFrom)
        {
            // Days are rounded up and floored at zero. With 1.2 days left this gives 2; once past
            // ValidUntil it gives 0.
            int daysLeft = Math.Max(0, (int)Math.Ceiling((validUntil - now).TotalDays));
            warnings.Add(new ReadinessItem("LicenceExpiring", LicenceMessages.Expiring(daysLeft)));
        }
    }

    // ----- Till-close gate ---------------------------------------------------

    public async Task<string?> SeriesBlockAsync(string storeId, TillSeriesAction action, CancellationToken ct = default)
    {
        Store? store = await _db.Stores.AsNoTracking().FirstOrDefaultAsync(s => s.Id == storeId, ct);

        // A store that has not been received counts as a block, and so does a blank series for the
        // chosen action.
        return SeriesBlock(store, storeId, action);
    }

    /// <summary>Pure version of <see cref="SeriesBlockAsync"/>, public so it can be tested.</summary>
    public static string? SeriesBlock(Store? store, string storeId, TillSeriesAction action)
    {
        if (store == null)
        {
            return TillReadinessMessages.StoreNotReceived(storeId);
        }

        (string value, string label) = action switch
        {
            TillSeriesAction.SafeDrop => (store.SafeDropNo, "Safe Drop No."),
            TillSeriesAction.BankDrop => (store.BankDropNo, "Bank Drop No."),
            TillSeriesAction.Income => (store.IncomeNo, "Income No."),
            _ => (store.ExpenseNo, "Expense No."),
        };

        return string.IsNullOrWhiteSpace(value)
            ? TillReadinessMessages.StoreFieldBlank(label, store.Id)
            : null;
    }

    // ----- The device and its store -----------------------------------------

    // A device without a store, or whose store was never received, has nothing to run on.
    private async Task<Store?> CheckDeviceStoreAsync(PosDevice? device, List<ReadinessItem> blocking,
        CancellationToken ct)
    {
        if (device == null)
        {
            blocking.Add(new ReadinessItem("DeviceNotConfigured", TillReadinessMessages.DeviceNotConfigured()));

            return null;
        }

        if (string.IsNullOrWhiteSpace(device.StoreId))
        {
            blocking.Add(new ReadinessItem("DeviceHasNoStore",
                TillReadinessMessages.DeviceHasNoStore(device.DeviceId)));

            return null;
        }

        Store? store = await _db.Stores.AsNoTracking().FirstOrDefaultAsync(s => s.Id == device.StoreId, ct);

        if (store == null)
        {
            blocking.Add(new ReadinessItem("StoreNotReceived",
                TillReadinessMessages.StoreNotReceived(device.StoreId)));
        }

        return store;
    }

    // ----- Lists that did not come down -------------------------------------

    // `SyncState.BcRefusal` is BC's own reason a list was refused, surfaced by list name.
    private async Task CheckListsAsync(List<ReadinessItem> blocking, List<ReadinessItem> warnings,
        CancellationToken ct)
    {
        // Only lists that failed and carry a refusal reason are blocking. A failed list with no
        // reason is not reported here.
        var failed = await _db.SyncStates
            .AsNoTracking()
            .Where(s => s.Status == SyncStatus.Failed && s.BcRefusal != null && s.BcRefusal != string.Empty)
            .OrderBy(s => s.EntityName)
            .Select(s => new { s.EntityName, s.BcRefusal })
            .ToListAsync(ct);

        foreach (var list in failed)
        {
            blocking.Add(new ReadinessItem("ListFailed",
                TillReadinessMessages.ListFailed(ListName(list.EntityName), list.BcRefusal!)));
        }

        string? planError = await _settings.GetAsync("sync.planError");

        if (!string.IsNullOrWhiteSpace(planError))
        {
            warnings.Add(new ReadinessItem("SyncPlanMissing",
                TillReadinessMessages.SyncPlanMissing(planError)));
        }

        // Without the receipt paper settings received from Business Central the till is blocked.
        if (!await ReceiptPaperSettings.ApplyAsync(_db, ct))
        {
            blocking.Add(new ReadinessItem("ReceiptPaperMissing",
                "The receipt paper settings have not been received from Business Central. Sync the till, then print again."));
        }

        string? missing = await _settings.GetAsync("sync.planMissingLists");

        if (!string.IsNullOrWhiteSpace(missing))
        {
            // This warning shares its code with the plan-error warning, so one report can hold two
            // SyncPlanMissing entries.
            warnings.Add(new ReadinessItem("SyncPlanMissing", missing));
        }
    }

    // ----- The person scanning in -------------------------------------------

    private async Task CheckUserAsync(string? signedInEmail, PosDevice? device, Store? store,
        List<ReadinessItem> blocking, List<ReadinessItem> warnings, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(signedInEmail))
        {
            blocking.Add(new ReadinessItem("NotSignedIn", TillReadinessMessages.NotSignedIn()));
            return;
        }

        // Until the user list has been received, there is nothing to match the sign-in against.
        if (!await _identity.UsersReceivedAsync(ct))
        {
            blocking.Add(new ReadinessItem("UsersNotReceived", TillReadinessMessages.UsersNotReceived()));
            return;
        }

        // The address is trimmed before it is resolved and before it is reported.
        string email = signedInEmail.Trim();
        HashSet<string> userNames = await _identity.ResolveUserNamesAsync(email, ct);

        if (userNames.Count == 0)
        {
            // Accounts marked as guests get their own message, since they will never match a user
            // name. Any other account with no match is reported as not being a user in Business
            // Central.
            blocking.Add(email.Contains(GuestMarker, StringComparison.OrdinalIgnoreCase)
                ? new ReadinessItem("GuestAccount", TillReadinessMessages.GuestAccount(email))
                : new ReadinessItem("UserNotInBc", TillReadinessMessages.UserNotInBc(email)));

            return;
        }

        // Every link row is loaded and then filtered in memory, because the user names are a
        // case-insensitive set built here and the database comparison may differ. For the same
        // reason, the guest check above compares with OrdinalIgnoreCase rather than relying on Contains.
        var links = (await _db.UserStaffLinks
                .AsNoTracking()
                .Select(l => new { l.UserId, l.StaffCode })
                .ToListAsync(ct))
            .Where(l => userNames.Contains(l.UserId))
            .ToList();

        foreach (string user in userNames.OrderBy(u => u, StringComparer.OrdinalIgnoreCase))
        {
            if (!links.Any(l => string.Equals(l.UserId, user, StringComparison.OrdinalIgnoreCase)))
            {
                blocking.Add(new ReadinessItem("NoStaffLinked", TillReadinessMessages.NoStaffLinked(user)));
            }
        }

        // With no links at all, every user name has already been reported as blocking in the loop
        // above. There are then no staff records to look up.
        if (links.Count == 0)
        {
            return;
        }

        List<int> codes = links.Select(l => l.StaffCode).Distinct().ToList();

        List<Staff> staff = await _db.Staff
            .AsNoTracking()
            .Where(s => codes.Contains(s.Id))
            .ToListAsync(ct);

        // One user can be linked to more than one staff member. Any one of those that the till
        // would let them sign in as is good enough; if none of them qualifies, every one is
        // blocking, because there is then no way for this person to trade at all.
        List<ReadinessItem> perLink = [];
        bool anyLinkUsable = false;

        foreach (var link in links.OrderBy(l => l.StaffCode))
        {
            Staff? s = staff.FirstOrDefault(x => x.Id == link.StaffCode);

            if (s == null)
            {
                perLink.Add(new ReadinessItem("LinkedStaffNotReceived",
                    TillReadinessMessages.LinkedStaffNotReceived(link.UserId, link.StaffCode)));

                continue;
            }

            bool usable = true;

            if (s.Status != StaffStatus.Active)
            {
                perLink.Add(new ReadinessItem("LinkedStaffBlocked",
                    TillReadinessMessages.LinkedStaffBlocked(s.Name, s.Id, link.UserId)));

                usable = false;
            }

            // The other-store check runs only when both the device and its store are known. With
            // no device, a staff member from any store counts as usable here.
            if (device != null && store != null &&
                !string.Equals(s.Store, store.Id, StringComparison.OrdinalIgnoreCase))
            {
                perLink.Add(new ReadinessItem("LinkedStaffOtherStore",
                    TillReadinessMessages.LinkedStaffOtherStore(s.Name, s.Id, link.UserId, s.Store, device.DeviceId, store.Id)));

                usable = false;
            }

            if (string.IsNullOrEmpty(s.Password))
            {
                perLink.Add(new ReadinessItem("StaffHasNoPassword",
                    TillReadinessMessages.StaffHasNoPassword(s.Name, s.Id)));

                usable = false;
            }

            // Each staff record is checked on its own, and one usable record is enough. The flag
            // never goes back to false once it is set.
            anyLinkUsable |= usable;
        }

        // The link problems are blocking if the user can sign in as no one at all, and are
        // otherwise noise about a record they are not using — not worth stopping the sale for.
        (anyLinkUsable ? warnings : blocking).AddRange(perLink);
    }

    // ----- The store that will be traded on ---------------------------------

    // A store with no active staff member who has a password is one the attendant cannot sign in to.
    private async Task CheckStoreStaffAsync(Store store, List<ReadinessItem> blocking, CancellationToken ct)
    {
        bool anyone = await _db.Staff
            .AsNoTracking()
            .AnyAsync(s => s.Store == store.Id && s.Status == StaffStatus.Active && s.Password != string.Empty, ct);

        if (!anyone)
        {
            blocking.Add(new ReadinessItem("StoreHasNoStaffWithPassword",
                TillReadinessMessages.StoreHasNoStaffWithPassword(store.Id)));
        }
    }

    // ----- The store's own numbering and list ------------------------------

    private async Task CheckStoreFieldsAsync(Store store, List<ReadinessItem> blocking, List<ReadinessItem> warnings,
        CancellationToken ct)
    {
        // Each of these has to be filled in for the till to open.
        (string? value, string label)[] series =
        [
            (store.TillReceiptNoFormat,       TillNumberMessages.FieldCaption(NumberCounterType.Receipt)),
            (store.TillReturnReceiptNoFormat, TillNumberMessages.FieldCaption(NumberCounterType.ReturnReceipt)),
            (store.TillTransactionNoFormat,   TillNumberMessages.FieldCaption(NumberCounterType.Transaction)),
            (store.TillShiftNoFormat,         TillNumberMessages.FieldCaption(NumberCounterType.Shift)),
            (store.TillSuspendNoFormat,       TillNumberMessages.FieldCaption(NumberCounterType.Suspend)),
            (store.TillSafeDropNoFormat,      "Till Safe Drop No. Format"),
            (store.TillBankDropNoFormat,      "Till Bank Drop No. Format"),
            (store.TillSequenceLength <= 0 ? string.Empty : store.TillSequenceLength.ToString(System.Globalization.CultureInfo.InvariantCulture),
                "Till Sequence Length"),
            (store.PosCustomerProfile,        "Default Customer Profile"),
            (store.LocationCode,              "Location Code"),
            (store.SalesReceiptNo,            "Sales Receipt No."),
            (store.ReturnReceiptNo,           "Return Receipt No."),
            (store.ShiftNo,                   "Shift No."),
        ];

        // The suspended sales series is only required where the store suspends sales as invoices.
        List<(string? Value, string Label)> all = series.ToList();
        // The suspended sales series is added only when the store suspends sales as invoices, so
        // it is checked with the same blank rule as the others.
        if (store.SuspendedSalesInvoice) all.Add((store.SuspendedSalesNo, "Suspended Sales No."));
        series = all.ToArray();

        foreach ((string? value, string label) in series)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                blocking.Add(new ReadinessItem("StoreFieldBlank",
                    TillReadinessMessages.StoreFieldBlank(label, store.Id)));
            }
        }

        List<string?> roles = await _db.StorePaymentMethods
            .AsNoTracking()
            .Where(m => m.StoreId == store.Id)
            .Select(m => m.DefaultFunction)
            .ToListAsync(ct);

        // At least one payment method in this store must have the cash role, otherwise opening the
        // till is blocked.
        bool hasCashRole = roles.Any(f => TenderRoleService.Matches(f, "Cash"));

        if (!hasCashRole)
        {
            blocking.Add(new ReadinessItem("NoCashPaymentMethod",
                TillReadinessMessages.NoCashPaymentMethod(store.Id)));
        }

        // A missing drop, income or expense series is only a warning.
        (string? Value, string Label)[] drops =
        [
            (store.SafeDropNo, "Safe Drop No."),
            (store.BankDropNo, "Bank Drop No."),
            (store.IncomeNo, "Income No."),
            (store.ExpenseNo, "Expense No."),
        ];

        foreach (var drop in drops)
        {
            if (string.IsNullOrWhiteSpace(drop.Value))
            {
                warnings.Add(new ReadinessItem("StoreFieldBlank",
                    TillReadinessMessages.StoreFieldBlank(drop.Label, store.Id)));
            }
        }
    }

    // Splits a PascalCase entity name into words.
    private static string ListName(string entityName) => WordBoundary.Replace(entityName, " ");
}
