using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services
{
    // The licence-signing public keys this build of the till accepts, by key id.
    //
    // The keys below are PUBLIC PEMs and are safe in source.
    internal static class LicencePublicKeys
    {
        /// <summary>
        /// Key ids are compared ordinally, so case and culture matter: "braratia-dev-1" and
        /// "BRARATIA-DEV-1" are different ids. Only the ids listed here are present in this
        /// dictionary, and the property returns this one read-only instance every time.
        /// </summary>
        public static IReadOnlyDictionary<string, string> All { get; } =
            new Dictionary<string, string>(System.StringComparer.Ordinal)
            {
                ["braratia-dev-1"] = @"-----BEGIN PUBLIC KEY-----
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEArvYWzHmrRZS0NlOgypRR
3swmL9S7zkhCbROZGCa9wYdP7jkA3JSkgpRcwRPq+OT+X9vH0f9VkH3pDOx4jp3h
XvPGaZzNvQ5djETsOgQMfBWzmx9+4Kj3VKCGIzh8jBAW1UN/TGAdZzzBFe5uXU/N
fTxQDaftHkjW5Kg3ocs+qXNeNyRZAZS0FZ4jFvcrZ+P7Z+FPkEdAK78o5Yz/JBCA
MIY2ZuG3U9/91KeD73IVrpet2BJ6dyHZ9nv0r2u3xEk2gkZ+jJV1RvVg22n5HBDD
HFaMrzkAq5FpJw48d3/GILKCDcf9loHMRYUWM3Lz7W8kE0wcGQ6U4EdYVeInxG4M
GwIDAQAB
-----END PUBLIC KEY-----",
            };
    }

    // The result of asking whether this till may sell, by reason.
    public sealed record LicenceStatus(
        bool Valid,
        string? Reason,         // the text shown to the cashier; null when valid
        DateTime? ValidUntil,
        DateTime? WarnFrom);
}
