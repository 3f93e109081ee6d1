/*
 * Declares one asynchronous check that reports the app's startup readiness as a StartupReadiness
 * value.
 */
using System.Net.Http;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

public interface IStartupGateService
{
    Task<StartupReadiness> EvaluateAsync();
}
