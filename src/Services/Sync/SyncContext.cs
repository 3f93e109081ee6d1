/*
 * Carries per-run sync settings; BatchSize and InitialDownload default to 0 and false.
 */
using System;

namespace BRARATIA.App.Services.Sync;

public sealed record SyncContext(
    string CompanyId,
    Guid CorrelationId,
    IServiceProvider Services,
    int BatchSize = 0,
    bool InitialDownload = false);
