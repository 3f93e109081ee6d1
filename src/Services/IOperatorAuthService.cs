namespace BRARATIA.App.Services
{
    /// <summary>
    /// Authenticates a BC operator by <paramref name="staffId"/> + plaintext
    /// <paramref name="password"/>. Collapses the 3-call flow observed in
    /// workspace/api-captures/handshake-live-nav.jsonl (2026-04-24):
    ///
    ///   1. GET  POS Device by External_POS_Device_ID  →  Current_POS_Store
    ///   2. POST ADMIN?operation=getStaffSalt  {staffId}  →  salt
    ///   3. bc-sha512(secret, staffId + salt + password)
    ///   4. POST ADMIN?operation=verifyLogin   {staffId, secret}
    ///
    /// Response success=true means the operator is authenticated; the caller
    /// then pulls role + POS-access via a subsequent /posOperators query.
    /// </summary>
    public interface IOperatorAuthService
    {
        /// <summary>
        /// Takes the plaintext password and runs the salt, hash and verify steps. Success only
        /// proves identity; role and POS access come from a later query.
        /// </summary>
        Task<OperatorLoginResult> LoginAsync(int staffId, string password);
    }
}
