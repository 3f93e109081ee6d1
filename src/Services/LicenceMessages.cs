/*
 * Builds the texts the till shows for each licence state. Fixed cases are returned as constants.
 * Expiry, stale-sync and near-expiry cases are methods that put a date or a day count into a
 * sentence.
 */
using System;
using System.Globalization;

namespace BRARATIA.App.Services
{
    // The texts the till shows the cashier for each licence state.
    internal static class LicenceMessages
    {
        public const string Cancelled = "The subscription for this till has been cancelled. Contact Solrelia support to reactivate it.";
        public const string ClockMovedBack = "The date or time on this till has been moved back. Correct the Windows date and time, then try again.";
        public const string Invalid = "This till has no valid licence. Connect to Business Central and run a sync, or contact Solrelia support.";
        public const string NotReceived = "Licence not received from Business Central yet. Connect to Business Central and run a sync, or contact Solrelia support.";
        public const string NotTrusted = "The licence on this till was not issued by Solrelia. Contact Solrelia support.";
        public const string OtherSubscription = "The licence on this till belongs to a different subscription. Run a sync, or contact Solrelia support.";
        public const string OtherTenant = "The licence on this till belongs to a different Business Central tenant. Contact Solrelia support.";

        // The expiry date is shown in local time.
        public static string Expired(DateTime validUntilUtc)
        {
            // ToLocalTime treats an Unspecified-kind value as UTC and leaves a Local-kind value
            // unchanged. The invariant culture keeps the yyyy-MM-dd shape on every machine. An
            // instant late in the UTC day can show as the next local day.
            return "The licence for this till expired on "
                + validUntilUtc.ToLocalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                + ". Renew the subscription, then sync the till.";
        }

        public static string SyncNeeded(int offlineDays)
        {
            // The count is printed as given, so 30 reads "more than 30 days".
            return $"This till has not verified its licence for more than {offlineDays} days. Connect to Business Central and run a sync.";
        }

        public static string Expiring(int days)
        {
            // Every value except 1 takes the plural sentence, including 0 and negative counts, so
            // 0 gives "expires in 0 days".
            if (days != 1)
            {
                return $"The licence for this till expires in {days} days. Renew the subscription to keep selling.";
            }
            return "The licence for this till expires in 1 day. Renew the subscription to keep selling.";
        }
    }
}
