using System.Collections.Concurrent;
using System.IO;
using System.Linq.Expressions;
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Reports;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// JS bridge exposed to the POS UI. Every method here is what the web view calls directly.
    /// </summary>
    public partial class BraratiaBridge
    {
        /// <summary>Reset the local state for a new sign-in, then disconnect the device. If the
        /// reset fails, the device stays connected and a failure result is returned.</summary>
        public Task<string> RestartSetupAsync()
        {
            // The reset and disconnect run on a worker thread, not on the web view's callback
            // thread, so a slow reset or disconnect never holds up the page's calls.
            return Task.Run(RestartSetupCoreAsync);
        }

        private async Task<string> RestartSetupCoreAsync()
        {
            using (var scope = _scopeFactory.CreateScope())
            {
                // This scope is closed before the disconnect starts. A failed reset returns early,
                // so the device is never disconnected while the local state is only partly reset.
                var success = await scope.ServiceProvider.GetRequiredService<IInitialSyncService>().ResetForNewSignInAsync();
                if (!success)
                    return JsonSerializer.Serialize(new { success = false }, JsonOptions);
            }

            // This runs only after the reset reported success, and outside the reset's scope.
            return await DisconnectFromBcAsync();
        }

        /// <summary>Persist the POS screen's UI preferences sent by the page as JSON.</summary>
        public async Task<string> SaveUiPreferencesAsync(string preferencesJson)
        {
            try
            {
                var preferences = JsonSerializer.Deserialize<UiPreferences>(preferencesJson);
                // A JSON body of the literal null deserializes to null and is reported as a
                // failure instead of being saved.
                if (preferences == null) return JsonSerializer.Serialize(new { success = false }, JsonOptions);

                using (var scope = _scopeFactory.CreateScope())
                {
                    await scope.ServiceProvider.GetRequiredService<IUiPreferencesStore>().SaveAsync(preferences);
                    return JsonSerializer.Serialize(new { success = true }, JsonOptions);
                }
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
            {
                // JsonException: the page sent malformed JSON. IOException/UnauthorizedAccessException:
                // the preferences could not be written.
                return JsonSerializer.Serialize(new { success = false }, JsonOptions);
            }
        }

        /// <summary>Close the application. Dispatched — and the reply returned first — so the
        /// calling web view is never waiting on its own window going away.</summary>
        public Task<string> ExitApplicationAsync()
        {
            // InvokeAsync is not awaited. Shutdown is queued on the dispatcher and runs after this
            // reply has been handed back, so the page gets its answer before the window closes.
            System.Windows.Application.Current.Dispatcher.InvokeAsync(
                () => System.Windows.Application.Current.Shutdown());
            return Task.FromResult(JsonSerializer.Serialize(new { success = true }, JsonOptions));
        }

        /// <summary>Delete one specific suspended transaction by its SuspendId.</summary>
        public async Task<bool> DeleteSuspendedSaleAsync(string suspendId)
        {
            using var scope = _scopeFactory.CreateScope();
            // The bool is returned directly, not as a JSON string like the other replies.
            return await scope.ServiceProvider.GetRequiredService<ISuspendService>().DeleteAsync(suspendId);
        }

        /// <summary>Hold the current sale as a suspended sale.</summary>
        public async Task<string> SuspendSaleAsync(string requestJson)
        {
            try
            {
                var request = JsonSerializer.Deserialize<SuspendRequest>(requestJson, JsonOptions);
                if (request == null) return JsonSerializer.Serialize(new { success = false, error = "Invalid request" }, JsonOptions);
                using var scope = _scopeFactory.CreateScope();
                var result = await scope.ServiceProvider.GetRequiredService<ISuspendService>().SuspendAsync(request);
                return JsonSerializer.Serialize(result, JsonOptions);
            }
            catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
        }

        /// <summary>Bring a suspended sale back onto the till with its lines; success is false when
        /// it is no longer there to recall (already recalled, or claimed by another till).</summary>
        public async Task<string> RecallSuspendedSaleAsync(string suspendId, int recallingStaffId)
        {
            try
            {
                using var scope = _scopeFactory.CreateScope();
                var sale = await scope.ServiceProvider.GetRequiredService<ISuspendService>().RecallAsync(suspendId, recallingStaffId);
                return JsonSerializer.Serialize(new { success = sale != null, sale }, JsonOptions);
            }
            catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions); }
        }

        public async Task<string> GetActiveSuspendedTransactionsAsync(string storeId, int? staffId = null)
        {
            using var scope = _scopeFactory.CreateScope();
            var transactions =
                await scope.ServiceProvider.GetRequiredService<ISuspendService>().GetActiveTransactionsAsync(storeId, staffId);
            return JsonSerializer.Serialize(transactions, JsonOptions);
        }

        /// <summary>
        /// Nothing is returned; a failure reaches the page only as a faulted task.
        /// </summary>
        public async Task DeleteAllSuspendedSalesAsync(string storeId, int? staffId = null)
        {
            using var scope = _scopeFactory.CreateScope();
            await scope.ServiceProvider.GetRequiredService<ISuspendService>().DeleteAllActiveAsync(storeId, staffId);
        }

        public async Task<string> GetStaffForCurrentDeviceAsync()
        {
            // Prefer the running process's signed-in user. Fall back to the persisted
            // local setting when no user is signed in yet in this process.
            string? email = _authService.CurrentUser?.UserEmail;
            using var scope = _scopeFactory.CreateScope();
            // An empty email from the current user also falls back to the persisted setting, not
            // just a missing user.
            if (string.IsNullOrEmpty(email))
                email = await scope.ServiceProvider.GetRequiredService<ILocalSettingsService>()
                    .GetAsync("bc.signedInUserEmail");

            // The dev-mode flag is read from configuration and passed through; the service's
            // result decides the devMode value the page receives.
            bool devMode = _configService.IsDevMode;
            var result = await scope.ServiceProvider.GetRequiredService<IOperatorListingService>()
                .GetStaffForCurrentDeviceAsync(email, devMode);
            return JsonSerializer.Serialize(new
            {
                devMode = result.DevMode,
                needsDevicePick = result.NeedsDevicePick,
                storeId = result.StoreId,
                storeName = result.StoreName,
                devices = result.Devices.Select(d => new { deviceId = d.DeviceId, deviceName = d.DeviceName, storeId = d.StoreId, storeName = d.StoreName }),
                staff = result.Staff.Select(s => new { id = s.Id, name = s.Name }),
            }, JsonOptions);
        }

        /// <summary>The oldest open shift belonging to any of the signed-in user's staff codes —
        /// used to resume a till after the app was closed mid-shift. Only meaningful once the
        /// device is bound and a user is signed in.</summary>
        public async Task<string> GetResumableShiftAsync()
        {
            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var identity = scope.ServiceProvider.GetRequiredService<IUserIdentityResolver>();

            // pos.deviceId decides whether this till has been claimed at all.
            var deviceId = await settings.GetAsync("pos.deviceId");
            // A whitespace-only device id counts as unclaimed, the same as a missing one.
            if (string.IsNullOrWhiteSpace(deviceId))
                return JsonSerializer.Serialize(new { found = false }, JsonOptions);

            var email = _authService.CurrentUser?.UserEmail;
            // The email may be null here when no user is signed in in this process. Unlike the
            // staff listing, there is no fallback to the persisted setting.
            var staffIds = await identity.GetStaffCodesForSignedInUserAsync(email);
            // No staff codes means no shift can match, so the shift lookups are skipped.
            if (staffIds.Count == 0)
                return JsonSerializer.Serialize(new { found = false }, JsonOptions);

            var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
            BRARATIA.App.Data.Entities.Shift? oldest = null;
            // Every staff code is checked. The shift with the earliest StartDateTime wins, and
            // because the comparison is strict, a tie keeps the shift found first in staffIds
            // order.
            foreach (var staffId in staffIds)
            {
                var shift = await shiftService.GetOpenShiftForStaffAsync(staffId);
                if (shift != null && (oldest == null || shift.StartDateTime < oldest.StartDateTime))
                    oldest = shift;
            }

            if (oldest == null)
                return JsonSerializer.Serialize(new { found = false }, JsonOptions);

            return JsonSerializer.Serialize(new
            {
                found = true,
                shiftId = oldest.ShiftId,
                shiftCode = oldest.BcShiftCode,
                storeId = oldest.StoreId,
                staffId = oldest.StaffId,
                ownerUserName = oldest.OwnerUserName,
                startDateTime = oldest.StartDateTime.ToString("O"),
                startingAmount = oldest.StartingAmount,
            }, JsonOptions);
        }

        public async Task<string> GetPosDevicesAsync()
        {
            using var scope = _scopeFactory.CreateScope();
            var devices = await scope.ServiceProvider.GetRequiredService<IDeviceResolutionService>().GetDevicesAsync();
            return JsonSerializer.Serialize(
                devices.Select(d => new { deviceId = d.DeviceId, deviceName = d.DeviceName, storeId = d.StoreId, storeName = d.StoreName }),
                JsonOptions);
        }

        /// <summary>Registration state of this device — a read of the cached state, not a
        /// trigger of an online check.</summary>
        public async Task<string> GetDeviceRegistrationStateAsync()
        {
            using var scope = _scopeFactory.CreateScope();
            var state = await scope.ServiceProvider.GetRequiredService<IDeviceRegistrationService>().GetCachedStateAsync();
            return JsonSerializer.Serialize(new
            {
                known = state.Known,
                registered = state.Registered,
                approved = state.Approved,
                approvalStatus = state.ApprovalStatus,
                detail = state.Detail,
            }, JsonOptions);
        }

        /// <summary>Builds and prints the X-report for the given shift.</summary>
        public async Task PrintXReportAsync(string shiftId)
        {
            using var scope = _scopeFactory.CreateScope();
            var report = await scope.ServiceProvider.GetRequiredService<IXReportService>().BuildAsync(shiftId);
            await scope.ServiceProvider.GetRequiredService<IXReportPrinter>().PrintAsync(report);
        }

        /// <summary>Bind this computer to the chosen registered POS device. Dispatched to a worker
        /// thread rather than run on the web view's callback thread, so a long-running bind never
        /// blocks the UI dispatcher.</summary>
        public Task<string> SetSelectedDeviceAsync(string deviceId)
        {
            return Task.Run(() => SetSelectedDeviceCoreAsync(deviceId));
        }

        private async Task<string> SetSelectedDeviceCoreAsync(string deviceId)
        {
            using var scope = _scopeFactory.CreateScope();
            var logger = scope.ServiceProvider.GetRequiredService<Microsoft.Extensions.Logging.ILoggerFactory>()
                .CreateLogger<BraratiaBridge>();
            logger.LogInformation(
                "DEVICE-BIND: SetSelectedDeviceAsync entry deviceId={DeviceId} managedThreadId={ThreadId} threadPool={IsThreadPool}",
                DescribeArg(deviceId),
                System.Threading.Thread.CurrentThread.ManagedThreadId,
                System.Threading.Thread.CurrentThread.IsThreadPoolThread);
            try
            {
                var ok = await scope.ServiceProvider.GetRequiredService<IDeviceResolutionService>()
                    .BindDeviceAsync(deviceId);
                logger.LogInformation("DEVICE-BIND: BindDeviceAsync returned {Result}", ok);
                // Post-condition probe: confirm the selected device was persisted.
                if (ok)
                {
                    // This readback only feeds the log. A mismatch does not change the ok value
                    // returned to the page.
                    var persisted = await scope.ServiceProvider.GetRequiredService<ILocalSettingsService>()
                        .GetAsync("pos.deviceId");
                    logger.LogInformation(
                        "DEVICE-BIND: readback value={Readback} matchesRequested={Matches}",
                        DescribeArg(persisted),
                        string.Equals(persisted, deviceId, StringComparison.Ordinal));
                }
                return JsonSerializer.Serialize(new { ok }, JsonOptions);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "DEVICE-BIND: SetSelectedDeviceAsync threw for deviceId={DeviceId}", DescribeArg(deviceId));
                // After logging, the exception is rethrown, so the page's call fails instead of
                // receiving an ok=false result.
                throw;
            }
        }

        /// <summary>
        /// Quoting the value and giving its length keeps null, empty and whitespace ids apart in
        /// the log. For example, null logs as &lt;null&gt;, "" logs as "" (len=0), and "D1" logs as
        /// "D1" (len=2).
        /// </summary>
        private static string DescribeArg(string? value) => value is null ? "<null>" : $"\"{value}\" (len={value.Length})";

        /// <summary>List installed printers and the persisted receipt printer selection for the setup screen.</summary>
        public async Task<string> GetReceiptPrintersAsync()
        {
            string? selectedName;
            // The settings scope is disposed before the worker starts. The worker opens its own
            // scope, so no scoped service is shared across threads.
            using (var scope = _scopeFactory.CreateScope())
            {
                selectedName = await scope.ServiceProvider.GetRequiredService<ILocalSettingsService>()
                    .GetAsync("pos.receiptPrinterName");
            }

            // Probing installed printers can block on network/port timeouts for offline printers — keep it off the UI thread.
            var printers = await Task.Run(() =>
            {
                using var scope = _scopeFactory.CreateScope();
                return scope.ServiceProvider.GetRequiredService<IReceiptPrintDevice>().GetInstalledPrinters()
                    .Select(p => new { name = p.Name, isDefault = p.IsDefault })
                    .ToList();
            });

            return JsonSerializer.Serialize(new { selected = selectedName, printers }, JsonOptions);
        }

        /// <summary>Save (or clear, when empty) the receipt printer selection.</summary>
        public async Task<string> SetReceiptPrinterAsync(string printerName)
        {
            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // Whitespace-only names clear the selection in the same way an empty name does.
            if (string.IsNullOrWhiteSpace(printerName))
                await settings.RemoveAsync("pos.receiptPrinterName");
            else
                await settings.SetAsync("pos.receiptPrinterName", printerName);
            return JsonSerializer.Serialize(new { ok = true }, JsonOptions);
        }

        /// <summary>Print a self-contained test page. Returns the failure message rather than throwing, so the setup screen can show it.</summary>
        public async Task<string> TestReceiptPrinterAsync(string printerName)
        {
            try
            {
                using var scope = _scopeFactory.CreateScope();
                await scope.ServiceProvider.GetRequiredService<IReceiptPrintDevice>()
                    .PrintTestPageAsync(string.IsNullOrWhiteSpace(printerName) ? null : printerName);
                return JsonSerializer.Serialize(new { ok = true }, JsonOptions);
            }
            catch (Exception ex)
            {
                // Any exception, not just a printer failure, becomes ok=false. Its message is
                // passed to the page as it is.
                return JsonSerializer.Serialize(new { ok = false, error = ex.Message }, JsonOptions);
            }
        }

        public async Task<string> CanSelfApproveAsync(int operatorStaffId, string operation, string storeId)
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IManagerOverrideService>()
                .CanSelfApproveAsync(operatorStaffId, operation, storeId);
            return JsonSerializer.Serialize(new { selfApprove = result }, JsonOptions);
        }

        public async Task<string> GetRejectedSaleCountAsync()
        {
            using var scope = _scopeFactory.CreateScope();
            var count = await scope.ServiceProvider.GetRequiredService<IUploadRetryService>().CountRejectedSalesAsync();
            return JsonSerializer.Serialize(new { count }, JsonOptions);
        }

        public async Task<string> RetryRejectedSaleAsync(string transactionNo)
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IUploadRetryService>().RetrySaleAsync(transactionNo);
            // The outcome is serialized as the service returns it, with no mapping in between.
            return JsonSerializer.Serialize(new { outcome = result }, JsonOptions);
        }

        public async Task<string> RetryRejectedSalesAsync()
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IUploadRetryService>().RetryAllSalesAsync();
            return JsonSerializer.Serialize(new { outcome = result }, JsonOptions);
        }

        public async Task<string> RetryRejectedDrawerEntryAsync(int entryId)
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IUploadRetryService>().RetryDropAsync(entryId);
            return JsonSerializer.Serialize(new { outcome = result }, JsonOptions);
        }

        public async Task<string> RequestManagerOverrideOnlineAsync(int approverStaffId, string approverPassword, string operation, string storeId)
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IManagerOverrideService>()
                .RequestAsync(approverStaffId, approverPassword, operation, storeId);
            return JsonSerializer.Serialize(new
            {
                status = result.Status.ToString(),
                approvedByStaffId = result.ApprovedByStaffId,
                reason = result.Reason,
            }, JsonOptions);
        }

        public async Task<string> RequestManagerOverrideByNameOnlineAsync(string approverName, string approverPassword, string operation, string storeId)
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IManagerOverrideService>()
                .RequestByNameAsync(approverName, approverPassword, operation, storeId);
            return JsonSerializer.Serialize(new
            {
                status = result.Status.ToString(),
                approvedByStaffId = result.ApprovedByStaffId,
                reason = result.Reason,
            }, JsonOptions);
        }

        // --- till reconciliation ---

        /// <summary>Loads a full reconciliation detail for the shown shift. Read-only against the
        /// local LocalDrawerEntries/RetailTransactions tables. <paramref name="shiftId"/> may be the
        /// shift's own ShiftId or its BcShiftCode.</summary>
        public async Task<string> GetShiftReconcileAsync(string shiftId)
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            var summary = await BuildShiftReconcileAsync(db, shiftId);
            return JsonSerializer.Serialize(summary, JsonOptions);
        }

        /// <summary>Pure over <paramref name="db"/>: looks up the shift, reads its drawer entries
        /// and transactions, resolves the cash code and builds the reconciliation summary.</summary>
        internal static async Task<ShiftReconcileSummary> BuildShiftReconcileAsync(
            BraratiaDbContext db, string shiftId)
        {
            // The same input is matched against both ShiftId and BcShiftCode, so the caller may
            // pass either one.
            var shift = await db.Shifts.FirstOrDefaultAsync(s =>
                s.ShiftId == shiftId || s.BcShiftCode == shiftId);
            // When no shift matches, the raw input is used as the local id. Drawer entries and
            // transactions are still read by that value, and the starting amount falls back to 0.
            var localShiftId = shift?.ShiftId ?? shiftId;

            var entries = await db.LocalDrawerEntries
                .Where(e => e.ShiftNo == localShiftId)
                .ToListAsync();
            var transactions = await db.RetailTransactions
                .Include(t => t.Payments)
                .Where(t => t.ShiftId == localShiftId)
                .ToListAsync();

            // A missing shift gives an empty store id, so the cash code is resolved without a
            // store.
            var cashCode = await ResolveCashCodeAsync(db, shift?.StoreId ?? string.Empty);

            var summary = ShiftReconcileBuilder.Build(shift?.StartingAmount ?? 0m, entries, transactions, cashCode);
            // The builder's summary is copied with only ResetNotice changed. The notice is set
            // only when the shift is flagged RestoredAfterReset; otherwise it stays null.
            return summary with
            {
                ResetNotice = shift?.RestoredAfterReset == true
                    ? "This till's records were reset during this shift. The totals include only "
                      + "what was saved in Business Central before the reset. Anything that had not "
                      + "been sent yet is missing. Count the drawer and record the difference with a "
                      + "reason."
                    : null,
            };
        }

        /// <summary>Check whether an item/variant can be sold at zero price before committing a line.
        /// Returns the refusal, or null when the sale may proceed.</summary>
        public async Task<string> GetZeroPriceRefusalAsync(string itemNo, string variantCode)
        {
            using var scope = _scopeFactory.CreateScope();
            var cartSvc = scope.ServiceProvider.GetRequiredService<ICartLineService>();
            // An empty variant code is passed on as null, so an empty string and no variant are
            // treated alike.
            var refusal = await cartSvc.GetZeroPriceRefusalAsync(itemNo, string.IsNullOrEmpty(variantCode) ? null : variantCode);
            return JsonSerializer.Serialize(new { refusal }, JsonOptions);
        }

        /// <summary>Reads the selected store's hide flag for the shift view's drawer insights.
        /// Read-only against the local database.</summary>
        public async Task<string> GetHideDrawerInsightsAsync(string storeId)
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            // No store row at all (never synced, or wrong id) reads as "show".
            var hide = await db.Stores.AsNoTracking()
                .Where(s => s.Id == storeId)
                .Select(s => s.HideDrawerInsights)
                .FirstOrDefaultAsync();

            // The result is serialized as a bare true or false, not wrapped in an object like most
            // other replies here.
            return JsonSerializer.Serialize(hide, JsonOptions);
        }
    }
}
