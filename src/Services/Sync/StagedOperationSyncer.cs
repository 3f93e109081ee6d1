/*
 * Pulls remote processing results for operations staged locally, then reconciles the local staged
 * rows. The abstract base narrows each pull to rows of its own kind that are still pending.
 * HasWorkAsync checks for such rows, PrepareAsync snapshots their client keys for Accept, and
 * BuildExtraFilterAsync turns the same keys into a remote filter. Apply copies status fields onto
 * the matched row. OnSyncCompletedAsync then re-evaluates every row of the kind, deletes posted
 * ones, reports errors and stuck jobs once each, and saves. Each sealed subclass maps its DTO's
 * fields, and the transfer syncer also rolls back or resets local transfer orders when an
 * operation fails.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

public abstract class StagedOperationSyncerBase<TDto> : PullSyncerBase<TDto, StagedOperation>
    where TDto : PullDtoBase
{
    /// <summary>
    /// These status values are compared with remote statuses and job queue states; Ready and In
    /// Process count as a job still processing.
    /// </summary>
    private const string ReadyStatus = "Ready";
    private const string InProcessStatus = "In Process";
    private const string PostedStatus = "Posted";
    private const string ErrorStatus = "Error";
    private const string ClientKeyField = "clientKey";

    protected abstract string Kind { get; }

    protected override DbSet<StagedOperation> Set(BraratiaDbContext db) => db.StagedOperations;

    protected abstract Guid ClientKeyOf(TDto dto);

    protected abstract string StatusOf(TDto dto);

    protected abstract string LastErrorOf(TDto dto);

    protected abstract string JobStatusOf(TDto dto);

    protected abstract bool JobOverdueOf(TDto dto);

    protected abstract DateTime? ProcessedAtOf(TDto dto);

    protected override bool UseDeltaSync => false;

    protected override string BusinessKeyOf(TDto dto) => ClientKeyOf(dto).ToString();

    /// <summary>
    /// A pulled DTO updates the existing staged row that has the same client key.
    /// </summary>
    protected override Task<StagedOperation?> MatchByBusinessKeyAsync(BraratiaDbContext db, TDto dto, CancellationToken ct) =>
        db.StagedOperations.FirstOrDefaultAsync(s => s.ClientKey == ClientKeyOf(dto), ct);

    /// <summary>
    /// This snapshot is filled by PrepareAsync. While it is empty, Accept rejects every DTO.
    /// </summary>
    private HashSet<Guid> _pendingKeys = new();

    /// <summary>
    /// DTOs whose key was not pending when the snapshot was taken are dropped, even if the remote
    /// filter returned them.
    /// </summary>
    protected override bool Accept(TDto dto) => _pendingKeys.Contains(ClientKeyOf(dto));

    protected override async Task<bool> HasWorkAsync(BraratiaDbContext db, CancellationToken ct) =>
        await PendingRows(db).AnyAsync(ct);

    protected override async Task PrepareAsync(BraratiaDbContext db, CancellationToken ct) =>
        _pendingKeys = (await PendingRows(db).Select(s => s.ClientKey).ToListAsync(ct)).ToHashSet();

    protected override async Task<string?> BuildExtraFilterAsync(SyncContext ctx, BraratiaDbContext db, CancellationToken ct)
    {
        // For example, two pending keys a and b give "clientKey eq a or clientKey eq b". With no
        // pending rows the result is null and no extra filter is added.
        var keys = await PendingRows(db).Select(s => s.ClientKey).ToListAsync(ct);
        return keys.Count == 0
            ? null
            : string.Join(" or ", keys.Select(k => $"{ClientKeyField} eq {k}"));
    }

    protected override void Apply(StagedOperation e, TDto dto)
    {
        e.ClientKey = ClientKeyOf(dto);
        e.Kind = Kind;
        // Remote status is normalised case-insensitively: "posted" becomes Posted and "ERROR"
        // becomes Error. Anything else, null included, becomes Pending.
        e.Outcome = OutcomeOf(StatusOf(dto));
        // Null text from the DTO is stored as an empty string, so the comparisons below never see
        // null.
        e.LastError = LastErrorOf(dto) ?? string.Empty;
        e.JobQueueStatus = JobStatusOf(dto) ?? string.Empty;
        e.JobOverdue = JobOverdueOf(dto);
        e.ProcessedAtUtc = ProcessedAtOf(dto);
    }

    protected override async Task OnSyncCompletedAsync(
        BraratiaDbContext db, List<TDto> syncedDtos, ILogger logger, CancellationToken ct)
    {
        // The bus is null when there is no context or no registered service, and Publish then only
        // logs.
        var bus = Context?.Services.GetService<IUiMessageBus>();
        // Every row of this kind is re-checked, not only the rows touched by this pull.
        var rows = await db.StagedOperations.Where(s => s.Kind == Kind).ToListAsync(ct);

        foreach (var row in rows)
        {
            // A posted row that was earlier reported as stuck gets a recovery message. It is then
            // removed, because nothing more needs tracking.
            if (row.Outcome == PostedStatus)
            {
                if (row.ReportedOutcome == "Stuck")
                {
                    Publish(bus, logger, row, StagedOperationMessages.Recovered(row));
                }

                db.StagedOperations.Remove(row);
                continue;
            }

            if (row.Outcome == ErrorStatus)
            {
                // ReportedOutcome makes sure an error is handled and announced only once. Once it
                // is set to Error, PendingRows excludes the row, so it is no longer pulled.
                if (row.ReportedOutcome != ErrorStatus)
                {
                    await OnErrorAsync(db, row, ct);
                    Publish(bus, logger, row, StagedOperationMessages.Error(row));
                    row.ReportedOutcome = ErrorStatus;
                }

                continue;
            }

            var processing = string.Equals(row.JobQueueStatus, ReadyStatus, StringComparison.OrdinalIgnoreCase)
                || string.Equals(row.JobQueueStatus, InProcessStatus, StringComparison.OrdinalIgnoreCase);

            // A row is marked stuck only when it has a SystemId and its job is either not Ready or
            // In Process, or is overdue. For example, a job status of "" or "In Process" with
            // JobOverdue set both give Stuck. A row with a null SystemId keeps the outcome Apply
            // gave it.
            if (row.SystemId is not null && (!processing || row.JobOverdue))
            {
                // Stuck lasts only until the next Apply recomputes Outcome from the remote status.
                // ReportedOutcome keeps the memory needed to send the recovery message.
                row.Outcome = "Stuck";
                if (row.ReportedOutcome != "Stuck")
                {
                    Publish(bus, logger, row, StagedOperationMessages.Stuck(row, processing));
                    row.ReportedOutcome = "Stuck";
                }
            }
        }

        // This single save commits the removals, the outcome and report flags, and any tracked
        // changes made by OnErrorAsync.
        await db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// This hook does nothing by default. It runs before the error message is published.
    /// </summary>
    protected virtual Task OnErrorAsync(BraratiaDbContext db, StagedOperation row, CancellationToken ct) =>
        Task.CompletedTask;

    /// <summary>
    /// Pending means not posted and no error reported yet. Stuck rows and errors that have not been
    /// reported stay pending.
    /// </summary>
    private IQueryable<StagedOperation> PendingRows(BraratiaDbContext db) =>
        db.StagedOperations.Where(s => s.Kind == Kind && s.Outcome != PostedStatus && s.ReportedOutcome != ErrorStatus);

    private static string OutcomeOf(string status)
    {
        if (string.Equals(status, PostedStatus, StringComparison.OrdinalIgnoreCase)) return PostedStatus;
        if (string.Equals(status, ErrorStatus, StringComparison.OrdinalIgnoreCase)) return ErrorStatus;
        return "Pending";
    }

    /// <summary>
    /// The details go to the log as a warning. When a bus exists they are also published under the
    /// bcOperationOutcome topic.
    /// </summary>
    private static void Publish(IUiMessageBus? bus, ILogger logger, StagedOperation row, string message)
    {
        logger.LogWarning(
            "Staged {Kind} {Operation} {Reference} ({ClientKey}) outcome {Outcome}, job {JobStatus}, overdue {Overdue}: {Message}",
            row.Kind,
            row.Operation,
            row.Reference,
            row.ClientKey,
            row.Outcome,
            row.JobQueueStatus,
            row.JobOverdue,
            message);

        bus?.Publish(
            "bcOperationOutcome",
            new { row.Kind, row.Operation, row.Reference, row.Outcome, Message = message });
    }
}

public sealed class TransferOperationsSyncer : StagedOperationSyncerBase<TransferOperationDto>
{
    public override string EntityName => "TransferOperations";

    public override string EntitySet => "posTransferOperations";

    protected override string Kind => "Transfer";

    protected override Guid ClientKeyOf(TransferOperationDto dto) => dto.ClientKey;

    protected override string StatusOf(TransferOperationDto dto) => dto.ProcessingStatus;

    protected override string LastErrorOf(TransferOperationDto dto) => dto.LastError;

    protected override string JobStatusOf(TransferOperationDto dto) => dto.JobQueueStatus;

    protected override bool JobOverdueOf(TransferOperationDto dto) => dto.JobOverdue;

    protected override DateTime? ProcessedAtOf(TransferOperationDto dto) => dto.ProcessedDateTime;

    protected override async Task OnErrorAsync(BraratiaDbContext db, StagedOperation row, CancellationToken ct)
    {
        // A failed create removes the local transfer order outright. The lines are deleted before
        // the header, and ExecuteDeleteAsync runs at once rather than waiting for the caller's
        // save.
        if (row.Operation == "Create")
        {
            await db.TransferOrderLines.Where(l => l.DocumentNo == row.Reference).ExecuteDeleteAsync(ct);
            await db.TransferOrders.Where(t => t.No == row.Reference).ExecuteDeleteAsync(ct);
            return;
        }

        // For any other operation, the header and lines get a minimum modified time. The sync
        // cursors of both entities are also cleared, so the next transfer pull is not limited by a
        // stored cursor. These tracked changes are saved by OnSyncCompletedAsync.
        var header = await db.TransferOrders.FirstOrDefaultAsync(t => t.No == row.Reference, ct);
        if (header is not null)
        {
            header.SystemModifiedAt = DateTime.MinValue;
        }

        var lines = await db.TransferOrderLines.Where(l => l.DocumentNo == row.Reference).ToListAsync(ct);
        foreach (var line in lines)
        {
            line.SystemModifiedAt = DateTime.MinValue;
        }

        foreach (var entityName in new[] { "TransferOrders", "TransferOrderLines" })
        {
            var state = await db.SyncStates.FindAsync(new object?[] { entityName }, ct);
            if (state is not null)
            {
                state.LastCursor = null;
            }
        }
    }
}

/// <summary>
/// The cash entry DTO fields are mapped one for one. With no error hook, a reported error here only
/// logs and publishes.
/// </summary>
public sealed class CashEntryOperationsSyncer : StagedOperationSyncerBase<CashEntryOperationDto>
{
    public override string EntityName => "CashEntryOperations";

    public override string EntitySet => "posCashEntryOperations";

    protected override string Kind => "CashEntry";

    protected override Guid ClientKeyOf(CashEntryOperationDto dto) => dto.ClientKey;

    protected override string StatusOf(CashEntryOperationDto dto) => dto.ProcessingStatus;

    protected override string LastErrorOf(CashEntryOperationDto dto) => dto.LastError;

    protected override string JobStatusOf(CashEntryOperationDto dto) => dto.JobQueueStatus;

    protected override bool JobOverdueOf(CashEntryOperationDto dto) => dto.JobOverdue;

    protected override DateTime? ProcessedAtOf(CashEntryOperationDto dto) => dto.ProcessedDateTime;
}

/// <summary>
/// The order payment DTO fields map directly, and a reported error only logs and publishes.
/// </summary>
public sealed class OrderPaymentOperationsSyncer : StagedOperationSyncerBase<OrderPaymentOperationDto>
{
    public override string EntityName => "OrderPaymentOperations";

    public override string EntitySet => "posOrderPaymentOperations";

    protected override string Kind => "OrderPayment";

    protected override Guid ClientKeyOf(OrderPaymentOperationDto dto) => dto.ClientKey;

    protected override string StatusOf(OrderPaymentOperationDto dto) => dto.ProcessingStatus;

    protected override string LastErrorOf(OrderPaymentOperationDto dto) => dto.LastError;

    protected override string JobStatusOf(OrderPaymentOperationDto dto) => dto.JobQueueStatus;

    protected override bool JobOverdueOf(OrderPaymentOperationDto dto) => dto.JobOverdue;

    protected override DateTime? ProcessedAtOf(OrderPaymentOperationDto dto) => dto.ProcessedDateTime;
}

/// <summary>
/// The customer operation DTO fields map directly, and no local data is rolled back on error.
/// </summary>
public sealed class CustomerOperationsSyncer : StagedOperationSyncerBase<CustomerOperationDto>
{
    public override string EntityName => "CustomerOperations";

    public override string EntitySet => "posCustomerOperations";

    protected override string Kind => "Customer";

    protected override Guid ClientKeyOf(CustomerOperationDto dto) => dto.ClientKey;

    protected override string StatusOf(CustomerOperationDto dto) => dto.ProcessingStatus;

    protected override string LastErrorOf(CustomerOperationDto dto) => dto.LastError;

    protected override string JobStatusOf(CustomerOperationDto dto) => dto.JobQueueStatus;

    protected override bool JobOverdueOf(CustomerOperationDto dto) => dto.JobOverdue;

    protected override DateTime? ProcessedAtOf(CustomerOperationDto dto) => dto.ProcessedDateTime;
}
