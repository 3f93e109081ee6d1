/*
 * Lowercase ingest status strings; NotFound's value is hyphenated, unlike its member name.
 */
namespace BRARATIA.App.Services;

public static class BcIngestStatus
{
    public const string Ok = "ok";
    public const string Rejected = "rejected";
    public const string Error = "error";
    public const string NotFound = "not-found";
}
