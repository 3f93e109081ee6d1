/*
 * Turns JSON or plain string arguments from a caller into calls on scoped services and returns a
 * JSON string with a success flag and error text, or the requested data. Transfer shipment and
 * receipt follow the same path: validate the request, require a selected company, check each
 * requested line against its local row, call the API client, then update the local order and
 * lines, save, and record the operation. Shift and drawer methods parse amounts with the invariant
 * culture and pass them to the shift service, some of them after a readiness gate. Each method
 * creates its own DI scope, so the database context and services live for one call only. Most
 * methods catch exceptions and return their message as errorText, but the readiness, login and
 * open-shift queries let exceptions propagate.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Services.Sync;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

public partial class BraratiaBridge
{
    /// <summary>
    /// Steps run in a fixed order: validation, company check, per-line guard, stock check, API
    /// call, local update, save, staged-operation record, pending-shipment record. Nothing local is
    /// changed until the API call succeeds, so any earlier refusal leaves the database untouched.
    /// </summary>
    public async Task<string> ShipTransferOrderAsync(string requestJson)
    {
        try
        {
            var request = System.Text.Json.JsonSerializer.Deserialize<ShipTransferOrderRequest>(requestJson, JsonOptions);
            // An empty Lines list is rejected. If Lines deserializes as null, Count throws and the
            // outer catch returns that exception's message instead.
            if (request is null || string.IsNullOrEmpty(request.DocumentNo) || request.Lines.Count == 0)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = "Invalid request" }, JsonOptions);
            }

            // The scope is disposed when the method returns, which ends the database context and
            // every service resolved from it.
            using var scope = _scopeFactory.CreateScope();
            var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // The selected company id is required for the API call, so a missing value stops the
            // request before the database is read.
            var companyId = await localSettings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = "Not connected to Business Central." }, JsonOptions);
            }

            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            // The order row may be absent. Later code then uses an empty transfer-from code and
            // DirectTransfer false, and stores no status.
            var localOrder = await db.TransferOrders.FirstOrDefaultAsync(t => t.No == request.DocumentNo);
            var localLines = await db.TransferOrderLines.Where(l => l.DocumentNo == request.DocumentNo)
                .ToListAsync();

            // A requested line with no matching local row gets no guard check but is still sent to
            // the API. The first line that fails ShipGuard stops the whole request.
            foreach (var requested in request.Lines)
            {
                var localLine = localLines.FirstOrDefault(l => l.LineNo == requested.LineNo);
                var guardError = localLine is null ? null : TransferOrderRules.ShipGuard(localLine, requested.Qty);
                if (guardError is not null)
                {
                    return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = guardError }, JsonOptions);
                }
            }

            // Only lines that match a local row are stock-checked. Item, variant and unit come
            // from the local row, and the quantity comes from the request. GetService is used, so
            // a missing availability service is passed as null.
            var stockCheck = await TransferStockCheck.CheckAsync(
                db,
                scope.ServiceProvider.GetService<IStockAvailabilityService>(),
                localOrder?.TransferFromCode ?? string.Empty,
                request.Lines
                    .Select(r => (Line: r, Local: localLines.FirstOrDefault(l => l.LineNo == r.LineNo)))
                    .Where(x => x.Local is not null)
                    .Select(x => new TransferStockLine(x.Local!.ItemNo, x.Local.VariantCode, x.Local.UnitOfMeasureCode, x.Line.Qty)),
                request.DocumentNo);
            if (!stockCheck.Ok)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = stockCheck.Message }, JsonOptions);
            }

            var apiClient = scope.ServiceProvider.GetRequiredService<IBcApiClient>();
            // This is reached only after every guard and the stock check pass.
            var result = await apiClient.ShipTransferOrderAsync(companyId, request.DocumentNo, request.Lines);
            if (!result.Success || result.Data is null)
            {
                // TransferRefusal builds the error text from the failed result, labelled with the
                // operation name.
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = TransferRefusal(scope, result, "transfer shipment") }, JsonOptions);
            }

            var directTransfer = localOrder?.DirectTransfer ?? false;
            // A queued result or a blank status is stored as "Released"; otherwise the status
            // returned by the API is kept. For example, Queued true with Status "Shipped" gives
            // "Released".
            var status = result.Data.Queued || string.IsNullOrWhiteSpace(result.Data.Status) ? "Released" : result.Data.Status;
            if (localOrder is not null)
            {
                localOrder.Status = status;
                localOrder.SystemModifiedAt = DateTime.UtcNow;
            }
            // Shipped quantities are applied only to lines with a local match, using the order's
            // direct-transfer flag.
            foreach (var postedLine in request.Lines)
            {
                var localLine = localLines.FirstOrDefault(l => l.LineNo == postedLine.LineNo);
                if (localLine is not null)
                {
                    TransferOrderRules.ApplyShipment(localLine, postedLine.Qty, directTransfer);
                    localLine.SystemModifiedAt = DateTime.UtcNow;
                }
            }
            // Order and line changes are saved before the two record calls, which receive the same
            // context.
            await db.SaveChangesAsync();
            // The total counts every requested line, including unmatched ones. For example, lines
            // of 3 and 2 record 5.
            await StagedOperations.RecordAsync(db, "Transfer", "Ship", result.Data.ClientKey, request.DocumentNo, request.Lines.Sum(l => l.Qty));
            // One pending-shipment line is recorded per matched line, keyed by the client key
            // returned from the API together with the transfer-from code.
            await PendingTransferShipments.RecordAsync(
                db,
                request.DocumentNo,
                localOrder?.TransferFromCode ?? string.Empty,
                result.Data.ClientKey,
                request.Lines
                    .Select(r => (Line: r, Local: localLines.FirstOrDefault(l => l.LineNo == r.LineNo)))
                    .Where(x => x.Local is not null)
                    .Select(x => new TransferShipmentLine(x.Line.LineNo, x.Local!.ItemNo, x.Local.VariantCode, x.Local.UnitOfMeasureCode, x.Line.Qty)));

            // When the API returns no document number, the requested number is echoed back.
            return System.Text.Json.JsonSerializer.Serialize(new { success = true, docNo = result.Data.DocumentNo ?? request.DocumentNo, status }, JsonOptions);
        }
        catch (Exception ex)
        {
            // Malformed JSON, database errors and API exceptions all end here as plain errorText.
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Mirrors the shipment flow, but uses ReceiveGuard and ApplyReceipt, has no stock check and
    /// records no pending shipment.
    /// </summary>
    public async Task<string> ReceiveTransferOrderAsync(string requestJson)
    {
        try
        {
            var request = System.Text.Json.JsonSerializer.Deserialize<ReceiveTransferOrderRequest>(requestJson, JsonOptions);
            if (request is null || string.IsNullOrEmpty(request.DocumentNo) || request.Lines.Count == 0)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = "Invalid request" }, JsonOptions);
            }

            using var scope = _scopeFactory.CreateScope();
            var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var companyId = await localSettings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = "Not connected to Business Central." }, JsonOptions);
            }

            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var localOrder = await db.TransferOrders.FirstOrDefaultAsync(t => t.No == request.DocumentNo);
            var localLines = await db.TransferOrderLines.Where(l => l.DocumentNo == request.DocumentNo)
                .ToListAsync();

            // As with shipment, unmatched lines skip the guard and the first failure stops the
            // request.
            foreach (var requested in request.Lines)
            {
                var localLine = localLines.FirstOrDefault(l => l.LineNo == requested.LineNo);
                var guardError = localLine is null ? null : TransferOrderRules.ReceiveGuard(localLine, requested.Qty);
                if (guardError is not null)
                {
                    return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = guardError }, JsonOptions);
                }
            }

            var apiClient = scope.ServiceProvider.GetRequiredService<IBcApiClient>();
            var result = await apiClient.ReceiveTransferOrderAsync(companyId, request.DocumentNo, request.Lines);
            if (!result.Success || result.Data is null)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = TransferRefusal(scope, result, "transfer receipt") }, JsonOptions);
            }

            var directTransfer = localOrder?.DirectTransfer ?? false;
            // Uses the same status rule as shipment: queued or blank becomes "Released".
            var status = result.Data.Queued || string.IsNullOrWhiteSpace(result.Data.Status) ? "Released" : result.Data.Status;
            if (localOrder is not null)
            {
                localOrder.Status = status;
                localOrder.SystemModifiedAt = DateTime.UtcNow;
            }
            foreach (var postedLine in request.Lines)
            {
                var localLine = localLines.FirstOrDefault(l => l.LineNo == postedLine.LineNo);
                if (localLine is not null)
                {
                    TransferOrderRules.ApplyReceipt(localLine, postedLine.Qty, directTransfer);
                    localLine.SystemModifiedAt = DateTime.UtcNow;
                }
            }
            await db.SaveChangesAsync();

            // The staged quantity is the sum over all requested lines, matched or not.
            await StagedOperations.RecordAsync(db, "Transfer", "Receive", result.Data.ClientKey, request.DocumentNo, request.Lines.Sum(l => l.Qty));

            return System.Text.Json.JsonSerializer.Serialize(new { success = true, docNo = result.Data.DocumentNo ?? request.DocumentNo, status }, JsonOptions);
        }
        catch (Exception ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Gated by the licence rather than the startup gate. The outer try has only a finally, so
    /// exceptions from the licence check or the settings read propagate to the caller; only the
    /// posting call itself is caught.
    /// </summary>
    public async Task<string> PostIncomeExpenseAsync(string storeId, int staffId, string reasonCode, decimal amount, string notes, string? shiftId = null, string? drawerId = null, string? type = null)
    {
        // The scope is created without using, and the finally block disposes it on every return
        // path.
        var scope = _scopeFactory.CreateScope();
        try
        {
            var licenceService = scope.ServiceProvider.GetRequiredService<ILicenceService>();
            var status = await licenceService.EvaluateAsync();
            if (!status.Valid)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = status.Reason }, JsonOptions);
            }

            var service = scope.ServiceProvider.GetRequiredService<IIncomeExpenseService>();
            var localSettings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // The device id is passed to the posting service; without it nothing is posted.
            var deviceId = await localSettings.GetAsync("pos.deviceId");
            if (string.IsNullOrEmpty(deviceId))
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = "Device ID not found in local settings." }, JsonOptions);
            }

            try
            {
                // Success is derived from the result: an empty or null ErrorText means success.
                // Error text from both the result and a thrown exception goes through
                // CleanRawErrorMessage.
                var result = await service.PostTransactionAsync(storeId, staffId, deviceId, reasonCode, amount, notes, shiftId, drawerId, type);
                return System.Text.Json.JsonSerializer.Serialize(new
                {
                    success = string.IsNullOrEmpty(result.ErrorText),
                    assignedDocNo = result.AssignedDocumentNo,
                    errorText = BcApiClient.CleanRawErrorMessage(result.ErrorText)
                }, JsonOptions);
            }
            catch (Exception ex)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = BcApiClient.CleanRawErrorMessage(ex.Message) }, JsonOptions);
            }
        }
        finally
        {
            scope?.Dispose();
        }
    }

    /// <summary>
    /// Records an "Add to Drawer", "Removed from Drawer", "Safe Drop" or "Bank Drop" on an open
    /// shift. The amount is parsed as in OpenShiftAsync, and the entry passes the same startup gate
    /// (the licence) as opening the shift.
    /// </summary>
    public async Task<string> PostDrawerEntryAsync(string shiftId, string type, string amountStr, string? reasonCode = null, string? comment = null)
    {
        try
        {
            // Only digits, a decimal point and a leading sign are accepted, read with the
            // invariant culture: "-12.50" parses to -12.50, while "1,000" or " 5" throw
            // FormatException and are returned as errorText. Parsing happens before any scope or
            // service work.
            var amount = decimal.Parse(amountStr, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

            using var scope = _scopeFactory.CreateScope();
            // When the gate is not ready, its reason is returned and no entry is recorded.
            var readiness = await scope.ServiceProvider.GetRequiredService<IStartupGateService>().EvaluateAsync();
            if (!readiness.Ready)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = readiness.Reason }, JsonOptions);
            }

            var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
            // A null reason code or comment is passed as an empty string. The warning is read from
            // the same service instance right after this call, so it reflects this entry.
            var entry = await shiftService.RecordDrawerEntryAsync(shiftId, type, amount, reasonCode ?? string.Empty, comment ?? string.Empty);
            return System.Text.Json.JsonSerializer.Serialize(new
            {
                success = true,
                entryId = entry.Id,
                reference = entry.Comment,
                warning = shiftService.LastDrawerEntryWarning
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Returns a fixed string without touching any service. The await keeps the method async.
    /// </summary>
    public async Task<string> Ping()
    {
        await Task.CompletedTask;
        return "pong from .NET 8 shell";
    }

    /// <summary>
    /// The report is evaluated for the signed-in user's email, or for null when no user is signed
    /// in.
    /// </summary>
    public async Task<string> GetTillReadinessAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var service = scope.ServiceProvider.GetRequiredService<ITillReadinessService>();
        return SerializeReadiness(await service.EvaluateAsync(_authService.CurrentUser?.UserEmail));
    }

    /// <summary>
    /// RunSyncAsync completes before readiness is evaluated again, so the report reflects freshly
    /// synced data.
    /// </summary>
    public async Task<string> CheckTillReadinessAgainAsync()
    {
        await RunSyncAsync();
        return await GetTillReadinessAsync();
    }

    /// <summary>
    /// Only the code and message of each blocking issue and warning are exposed.
    /// </summary>
    private static string SerializeReadiness(TillReadinessReport report) =>
        System.Text.Json.JsonSerializer.Serialize(new
        {
            ready = report.Ready,
            blocking = report.Blocking.Select(i => new { code = i.Code, message = i.Message }),
            warnings = report.Warnings.Select(i => new { code = i.Code, message = i.Message })
        }, JsonOptions);

    /// <summary>
    /// Login is refused while the till is not ready, and the detail is the first blocking issue's
    /// message. Exceptions are not caught here.
    /// </summary>
    public async Task<string> LoginOperatorAsync(int staffId, string password)
    {
        using var scope = _scopeFactory.CreateScope();
        var readiness = scope.ServiceProvider.GetRequiredService<ITillReadinessService>();
        var report = await readiness.EvaluateAsync(_authService.CurrentUser?.UserEmail);
        if (!report.Ready)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, reason = NotReadyReason, detail = report.Blocking[0].Message }, JsonOptions);
        }

        var operatorAuth = scope.ServiceProvider.GetRequiredService<IOperatorAuthService>();
        var result = await operatorAuth.LoginAsync(staffId, password);

        // A success returns staff, store and drawer details, and a failure returns the reason's
        // enum name. Any other result type throws InvalidOperationException.
        return result switch
        {
            OperatorLoginResult.Success s => System.Text.Json.JsonSerializer.Serialize(new
            {
                success = true,
                staffId = s.Staff.Id,
                staffName = s.Staff.Name,
                storeId = s.Store.Id,
                storeName = s.Store.Name,
                drawer = s.Staff.Drawer
            }, JsonOptions),
            OperatorLoginResult.Failure f => System.Text.Json.JsonSerializer.Serialize(new { success = false, reason = f.Reason.ToString() }, JsonOptions),
            _ => throw new InvalidOperationException()
        };
    }

    /// <summary>
    /// With no open shift, only hasOpenShift false is returned. The start time uses the round-trip
    /// "O" format.
    /// </summary>
    public async Task<string> GetOpenShiftAsync(int staffId)
    {
        using var scope = _scopeFactory.CreateScope();
        var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
        var open = await shiftService.GetOpenShiftForStaffAsync(staffId);
        if (open == null)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { hasOpenShift = false }, JsonOptions);
        }
        return System.Text.Json.JsonSerializer.Serialize(new
        {
            hasOpenShift = true,
            shiftId = open.ShiftId,
            startDateTime = open.StartDateTime.ToString("O"),
            startingAmount = open.StartingAmount
        }, JsonOptions);
    }

    /// <summary>
    /// Exposes each gate condition alongside the overall result and its reason, so the caller can
    /// tell which one failed.
    /// </summary>
    public async Task<string> GetSetupReadinessAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var gate = scope.ServiceProvider.GetRequiredService<IStartupGateService>();
        var readiness = await gate.EvaluateAsync();
        
        return System.Text.Json.JsonSerializer.Serialize(new
        {
            isReady = readiness.Ready,
            reason = readiness.Reason,
            deviceBound = readiness.DeviceBound,
            companySelected = readiness.CompanySelected,
            tenantResolved = readiness.TenantResolved,
            firstSyncComplete = readiness.FirstSyncComplete
        }, JsonOptions);
    }

    public async Task<string> OpenShiftAsync(int staffId, string storeId, string startingAmountStr, bool printStartingReceipt = true)
    {
        try
        {
            // Uses the same parsing rules as the drawer entry: no thousands separators or
            // surrounding whitespace.
            var amount = decimal.Parse(startingAmountStr, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

            using var scope = _scopeFactory.CreateScope();
            var gate = scope.ServiceProvider.GetRequiredService<IStartupGateService>();
            var readiness = await gate.EvaluateAsync();
            if (!readiness.Ready)
            {
                // Both a gate refusal and DeviceNotBoundException set isUnprovisioned; other
                // exceptions do not.
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = readiness.Reason, isUnprovisioned = true }, JsonOptions);
            }

            var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
            
            // LastStartingAmountWarning is read from the same service instance immediately after
            // opening the shift.
            var shift = await shiftService.OpenShiftAsync(staffId, storeId, amount, printStartingReceipt);
            
            return System.Text.Json.JsonSerializer.Serialize(new
            {
                success = true,
                shiftId = shift.ShiftId,
                startDateTime = shift.StartDateTime.ToString("O"),
                warning = shiftService.LastStartingAmountWarning
            }, JsonOptions);
        }
        catch (DeviceNotBoundException ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message, isUnprovisioned = true }, JsonOptions);
        }
        catch (Exception ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// No readiness gate is checked here. Failure is reported when Success is false or no shift
    /// comes back, and a null reason becomes "Unknown error".
    /// </summary>
    public async Task<string> RecordClosingAmountAsync(string shiftId, string amountStr)
    {
        try
        {
            var amount = decimal.Parse(amountStr, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

            using var scope = _scopeFactory.CreateScope();
            var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
            
            var result = await shiftService.RecordClosingAmountAsync(shiftId, amount);
            
            if (!result.Success || result.Shift == null)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = result.ErrorReason ?? "Unknown error" }, JsonOptions);
            }

            return System.Text.Json.JsonSerializer.Serialize(new
            {
                success = true,
                shiftId = result.Shift.ShiftId,
                closingAmount = result.Shift.ClosingAmount
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Follows the closing-amount flow, returning the stored starting amount on success.
    /// </summary>
    public async Task<string> RecordStartingAmountAsync(string shiftId, string amountStr)
    {
        try
        {
            var amount = decimal.Parse(amountStr, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);

            using var scope = _scopeFactory.CreateScope();
            var shiftService = scope.ServiceProvider.GetRequiredService<IShiftService>();
            
            var result = await shiftService.RecordStartingAmountAsync(shiftId, amount);
            
            if (!result.Success || result.Shift == null)
            {
                return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = result.ErrorReason ?? "Unknown error" }, JsonOptions);
            }

            return System.Text.Json.JsonSerializer.Serialize(new
            {
                success = true,
                shiftId = result.Shift.ShiftId,
                startingAmount = result.Shift.StartingAmount
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return System.Text.Json.JsonSerializer.Serialize(new { success = false, errorText = ex.Message }, JsonOptions);
        }
    }

}
