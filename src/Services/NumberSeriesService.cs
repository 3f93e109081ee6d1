/*
 * Issues per-device document numbers (receipts, return receipts, transactions, shifts, suspended
 * sales, safe drops and bank drops), each made of a store-configured prefix and a zero-padded
 * sequence. Both public methods find the bound device id and the store's format first. They then
 * reconcile the stored counter with the highest sequence already found in local records for that
 * device and prefix. PeekNextAsync only reads and returns the would-be next number.
 * ReserveNextAsync advances the tracked counter, skips candidates that already exist and saves
 * only when it finds a free number. Configuration and length problems are thrown as
 * InvalidOperationException.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class NumberSeriesService : INumberSeriesService
{
    private const string StoreToken = "{STORE}";
    private const string DeviceToken = "{DEVICE}";
    /// <summary>
    /// Upper bound on consecutive existing-number collisions that ReserveNextAsync tolerates before
    /// it throws.
    /// </summary>
    private const int MaxUniqueAttempts = 1000;

    private readonly BraratiaDbContext _db;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<NumberSeriesService> _logger;

    public NumberSeriesService(BraratiaDbContext db, ILocalSettingsService settings, ILogger<NumberSeriesService> logger)
    {
        _db = db;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>
    /// Uses an untracked query, so nothing is saved. Unlike ReserveNextAsync it does not check
    /// whether the candidate already exists, so a collision during reservation can make the
    /// reserved number differ from the peeked one.
    /// </summary>
    public async Task<string> PeekNextAsync(NumberCounterType type, string storeId, CancellationToken ct = default)
    {
        var deviceId = await RequireDeviceIdAsync();
        var format = await ResolveFormatAsync(storeId, deviceId, type, ct);
        var counter = await _db.NumberCounters.AsNoTracking()
            .FirstOrDefaultAsync(c => c.DeviceId == deviceId && c.CounterType == type, ct);
        var last = await ReconcileLastValueAsync(counter, type, deviceId, format.Prefix, ct);
        var next = Compose(format.Prefix, last + 1, format.SequenceLength);
        // Compose pads but never truncates: with sequence length 4 and last value 9999 the next
        // value 10000 gives "R01-10000", which can exceed MaxLength and throw here.
        if (next.Length > format.MaxLength)
            throw new InvalidOperationException(TillNumberMessages.NumberTooLong(next, format.MaxLength, storeId));
        return next;
    }

    public async Task<string> ReserveNextAsync(NumberCounterType type, string storeId, CancellationToken ct = default)
    {
        var deviceId = await RequireDeviceIdAsync();
        var format = await ResolveFormatAsync(storeId, deviceId, type, ct);

        // Tracked query, so the Prefix and LastValue edits below are written by SaveChangesAsync
        // once a free number is found.
        var counter = await _db.NumberCounters
            .FirstOrDefaultAsync(c => c.DeviceId == deviceId && c.CounterType == type, ct);

        var baseline = await ReconcileLastValueAsync(counter, type, deviceId, format.Prefix, ct);
        if (counter is null)
        {
            counter = new NumberCounter
            {
                DeviceId = deviceId,
                CounterType = type,
                Prefix = format.Prefix,
                LastValue = baseline,
                BlockCeiling = 0,
                UpdatedAt = DateTime.UtcNow
            };
            _db.NumberCounters.Add(counter);
        }
        else
        {
            // Storing the current prefix means later reconciliations compare against it, so a
            // prefix change restarts from the record maximum only once.
            counter.Prefix = format.Prefix;
            counter.LastValue = baseline;
        }

        var attempts = 0;
        while (true)
        {
            // Increment before composing, so the first candidate is baseline + 1. For example,
            // baseline 45 gives 46.
            counter.LastValue += 1;
            var formatted = Compose(format.Prefix, counter.LastValue, format.SequenceLength);
            if (formatted.Length > format.MaxLength)
                throw new InvalidOperationException(TillNumberMessages.NumberTooLong(formatted, format.MaxLength, storeId));
            if (!await NumberExistsAsync(type, formatted, ct))
            {
                counter.UpdatedAt = DateTime.UtcNow;
                // Saving only here means the counter row is persisted only with a number that was
                // actually returned.
                await _db.SaveChangesAsync(ct);
                return formatted;
            }

            _logger.LogWarning("Candidate number {Candidate} for {Type} already exists. Skipping to the next sequence value.",
                formatted, type);
            // Each collided value stays consumed. If 46 and 47 already exist, the third pass
            // returns 48.
            attempts++;
            if (attempts >= MaxUniqueAttempts)
                throw new InvalidOperationException(TillNumberMessages.NoUniqueNumber(
                    TillNumberMessages.FieldCaption(type), storeId, MaxUniqueAttempts));
        }
    }

    private async Task<string> RequireDeviceIdAsync()
    {
        // The setting value is trimmed; a missing, empty or whitespace-only value means the device
        // is not bound and the call throws.
        var id = (await _settings.GetAsync("pos.deviceId"))?.Trim();
        if (string.IsNullOrWhiteSpace(id))
            throw new DeviceNotBoundException();
        return id;
    }

    private async Task<long> ReconcileLastValueAsync(NumberCounter? counter, NumberCounterType type, string deviceId, string prefix, CancellationToken ct)
    {
        // With no counter row yet, the baseline comes purely from existing records that carry the
        // current prefix.
        if (counter is null)
            return await SeedLastValueAsync(type, deviceId, ct, prefix);

        // A changed prefix means the old range is no longer valid; restart from the DB maximum.
        var maxForType = await SeedLastValueAsync(type, deviceId, ct, prefix);
        // Same prefix: the higher of counter and records wins. For example, counter 41 and record
        // maximum 45 give 45. A different prefix ignores the old counter entirely.
        return string.Equals(counter.Prefix, prefix, StringComparison.Ordinal)
            ? Math.Max(counter.LastValue, maxForType)
            : maxForType;
    }

    /// <summary>
    /// The custom format of sequenceLength zeros pads the value: ("R01-", 42, 6) gives
    /// "R01-000042".
    /// </summary>
    private static string Compose(string prefix, long value, int sequenceLength)
        => prefix + value.ToString(new string('0', sequenceLength));

    /// <summary>
    /// Prefix is already token-resolved; SequenceLength and MaxLength are known to be positive.
    /// </summary>
    private readonly record struct ResolvedFormat(string Prefix, int SequenceLength, int MaxLength);

    // Series configuration (format templates, max length) comes from the synced Store row; its
    // {STORE}/{DEVICE} tokens are resolved locally and the sequence length is stored numerically
    // on the same row.
    private async Task<ResolvedFormat> ResolveFormatAsync(string storeId, string deviceId, NumberCounterType type, CancellationToken ct)
    {
        // Null becomes empty and padding is trimmed before the lookup; the trimmed id is also what
        // tokens and messages use.
        var store = (storeId ?? string.Empty).Trim();
        var series = await _db.Stores.Where(s => s.Id == store)
            .Select(s => new
            {
                s.TillReceiptNoFormat,
                s.TillReturnReceiptNoFormat,
                s.TillTransactionNoFormat,
                s.TillShiftNoFormat,
                s.TillSuspendNoFormat,
                s.TillSafeDropNoFormat,
                s.TillBankDropNoFormat,
                s.TillSequenceLength,
                s.MaxNumberLength
            })
            .FirstOrDefaultAsync(ct);
        if (series is null)
            throw new InvalidOperationException(TillNumberMessages.StoreNotSynced(store));

        var format = type switch
        {
            NumberCounterType.Receipt => series.TillReceiptNoFormat,
            NumberCounterType.ReturnReceipt => series.TillReturnReceiptNoFormat,
            NumberCounterType.Transaction => series.TillTransactionNoFormat,
            NumberCounterType.Shift => series.TillShiftNoFormat,
            NumberCounterType.Suspend => series.TillSuspendNoFormat,
            NumberCounterType.SafeDrop => series.TillSafeDropNoFormat,
            NumberCounterType.BankDrop => series.TillBankDropNoFormat,
            _ => null
        };
        if (string.IsNullOrWhiteSpace(format))
            throw new InvalidOperationException(TillNumberMessages.FieldNotFilledIn(TillNumberMessages.FieldCaption(type), store));
        // A non-positive sequence length or max length counts as not configured and throws.
        if (series.TillSequenceLength <= 0)
            throw new InvalidOperationException(TillNumberMessages.FieldNotFilledIn("Till Sequence Length", store));
        if (series.MaxNumberLength <= 0)
            throw new InvalidOperationException(TillNumberMessages.MaxLengthNotReceived(store));

        var prefix = ApplyTokens(format, store, deviceId);
        // Fails early when even the shortest padded number cannot fit: a prefix of 5 characters,
        // sequence length 6 and max length 10 give 11 > 10.
        if (prefix.Length + series.TillSequenceLength > series.MaxNumberLength)
        {
            throw new InvalidOperationException(TillNumberMessages.FormatTooLong(
                TillNumberMessages.FieldCaption(type), store, prefix.Length, series.TillSequenceLength, series.MaxNumberLength));
        }

        return new ResolvedFormat(prefix, series.TillSequenceLength, series.MaxNumberLength);
    }

    /// <summary>
    /// Tokens match case-insensitively and values are upper-cased: "R{store}-{Device}-" with store
    /// "s01" and device "t2" gives "RS01-T2-".
    /// </summary>
    private static string ApplyTokens(string format, string storeId, string deviceId)
        => format.Replace(StoreToken, storeId.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase)
                 .Replace(DeviceToken, deviceId.ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Receipt and return-receipt candidates are checked against both No and ReceiptNo. These
    /// checks are not limited to the current device, unlike seeding. Safe drop and bank drop fall
    /// to false, so their first candidate is always accepted.
    /// </summary>
    private async Task<bool> NumberExistsAsync(NumberCounterType type, string candidate, CancellationToken ct)
    {
        return type switch
        {
            NumberCounterType.Receipt => await _db.RetailTransactions.AnyAsync(
                t => t.DocumentType != DocumentType.Return && (t.No == candidate || t.ReceiptNo == candidate), ct),
            NumberCounterType.ReturnReceipt => await _db.RetailTransactions.AnyAsync(
                t => t.DocumentType == DocumentType.Return && (t.No == candidate || t.ReceiptNo == candidate), ct),
            NumberCounterType.Transaction => await _db.RetailTransactions.AnyAsync(t => t.No == candidate, ct),
            NumberCounterType.Shift => await _db.Shifts.AnyAsync(s => s.ShiftId == candidate, ct),
            NumberCounterType.Suspend => await _db.SuspendedSales.AnyAsync(s => s.DocumentNo == candidate, ct),
            _ => false
        };
    }

    private async Task<long> SeedLastValueAsync(NumberCounterType type, string deviceId, CancellationToken ct,
        string? prefixFilter = null)
    {
        // Each type reads the number column for this device's records, except suspended sales,
        // which are read for all devices. Safe drop and bank drop get an empty list and so seed
        // from 0.
        List<string> numbers = type switch
        {
            NumberCounterType.Receipt => await _db.RetailTransactions
                .Where(t => t.DeviceId == deviceId && t.DocumentType != DocumentType.Return)
                .Select(t => t.ReceiptNo).ToListAsync(ct),
            NumberCounterType.ReturnReceipt => await _db.RetailTransactions
                .Where(t => t.DeviceId == deviceId && t.DocumentType == DocumentType.Return)
                .Select(t => t.ReceiptNo).ToListAsync(ct),
            NumberCounterType.Transaction => await _db.RetailTransactions
                .Where(t => t.DeviceId == deviceId)
                .Select(t => t.No).ToListAsync(ct),
            NumberCounterType.Shift => await _db.Shifts
                .Where(s => s.DeviceId == deviceId)
                .Select(s => s.ShiftId).ToListAsync(ct),
            NumberCounterType.Suspend => await _db.SuspendedSales
                .Where(s => s.DocumentNo != null)
                .Select(s => s.DocumentNo!).ToListAsync(ct),
            _ => new List<string>()
        };

        // Keeps only numbers that start with the current prefix, ignoring case, so numbers issued
        // under an older prefix do not raise the baseline.
        if (!string.IsNullOrWhiteSpace(prefixFilter))
            numbers = numbers.Where(v => !string.IsNullOrWhiteSpace(v)
                && v.StartsWith(prefixFilter, StringComparison.OrdinalIgnoreCase)).ToList();

        long max = 0;
        foreach (var number in numbers)
        {
            // The prefix is cut off before the trailing digits are read. With prefix "R01-", the
            // number "r01-000123" becomes "000123", which gives 123.
            var trailing = TrailingSequence(!string.IsNullOrWhiteSpace(prefixFilter) ? number[prefixFilter.Length..] : number);
            if (trailing > max) max = trailing;
        }
        return max;
    }

    private static long TrailingSequence(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return 0;
        var end = value.Length;
        var start = end;
        while (start > 0 && char.IsDigit(value[start - 1])) start--;
        if (start == end) return 0;
        return long.TryParse(value[start..end], out var part) ? part : 0;
    }
}
