/*
 * Exercises staff sign-in and approvals end to end through the bridge, which takes plain arguments
 * and answers with JSON strings. The tests parse those strings and read properties from them. Two
 * tests run on a Dev till: they change the seeded staff, sales persons and override rules through
 * a scoped database context, then call the bridge. The third test runs a Live till, where the
 * listing, the overrides and the licence come from the connected ERP and the licence service. Each
 * test starts its own app, so changes never leak between tests.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services;
using BRARATIA.App.Tests.Live;
using BRARATIA.App.Tests.Support;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace BRARATIA.App.Tests.Jobs;

/// <summary>
/// Operators through the bridge: who may sign in on this till, the sign-in with its refusals, the sales
/// persons, self-approval and the manager override (offline on the till's synced staff, online
/// decided by the ERP stand-in).
/// </summary>
public class OperatorTests
{
    /// <summary>
    /// The bridge answers with a JSON string, so each reply is parsed once and read through its
    /// root element.
    /// </summary>
    private static JsonElement Json(string reply) => JsonDocument.Parse(reply).RootElement;

    /// <summary>
    /// Reads one string property from each element of a JSON array, keeping the array's order, so a
    /// whole listing can be compared with a single expected list.
    /// </summary>
    private static List<string?> Strings(JsonElement array, string name) =>
        array.EnumerateArray().Select(e => e.GetProperty(name).GetString()).ToList();

    /// <summary>
    /// Runs the change in its own service scope and saves it before returning, so the bridge's
    /// later calls, which read the database themselves, already see it.
    /// </summary>
    private static Task ChangeAsync(TestApp app, Func<BraratiaDbContext, Task> change) => app.InScopeAsync(async sp =>
    {
        var db = sp.GetRequiredService<BraratiaDbContext>();
        await change(db);
        await db.SaveChangesAsync();
    });

    [Fact]
    public async Task Operators_are_listed_sign_in_with_their_PIN_and_are_refused_for_a_wrong_PIN_an_unknown_id_or_a_block()
    {
        await using var app = await TestApp.StartAsync();
        // Staff 9 gets status 1, which the refusal loop below expects to come back as Blocked. The
        // sales persons include one blocked and one from store KHI, so the BWP listing must leave
        // both out.
        await ChangeAsync(app, async db =>
        {
            (await db.Staff.SingleAsync(s => s.Id == 9)).Status = 1;
            db.SalesPersons.AddRange(
                new SalesPerson { Code = "SP2", Name = "Zara", Store = "BWP" },
                new SalesPerson { Code = "SP1", Name = "Omar", Store = "BWP" },
                new SalesPerson { Code = "SP3", Name = "Gone", Store = "BWP", Blocked = true },
                new SalesPerson { Code = "SP4", Name = "Karachi", Store = "KHI" });
        });
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();

        // Dev mode lists every active operator of every store, by name.
        var listing = Json(await bridge.GetStaffForCurrentDeviceAsync());
        Assert.True(listing.GetProperty("devMode").GetBoolean());
        // The expected names are in alphabetical order, so this also checks the order the listing
        // returns.
        Assert.Equal(["Bilal", "Bilal Rana", "Hamza", "Hamza 01", "Hamza Qureshi", "Ravi", "Ravi Mehta", "Tariq"],
            Strings(listing.GetProperty("staff"), "name"));

        var login = Json(await bridge.LoginOperatorAsync(1, "1234"));
        Assert.True(login.GetProperty("success").GetBoolean());
        // After a successful sign-in, no staff row's stored password equals the typed PIN, so the
        // till keeps a derived value rather than the PIN itself.
        Assert.DoesNotContain("1234", await app.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().Staff.Select(s => s.Password).ToListAsync()));
        Assert.Equal(("Bilal", "BWP", "Bahawalpur store", "BWP"), (login.GetProperty("staffName").GetString(),
            login.GetProperty("storeId").GetString(), login.GetProperty("storeName").GetString(), login.GetProperty("drawer").GetString()));
        // Each case changes a single input: a wrong PIN for a known operator, an id with no staff
        // row, and staff 9 blocked above. Each reply names its own reason.
        foreach (var (id, pin, reason) in new[] { (1, "4321", "WrongPassword"), (99, "1234", "NotFound"), (9, "1234", "Blocked") })
        {
            var refused = Json(await bridge.LoginOperatorAsync(id, pin));
            Assert.False(refused.GetProperty("success").GetBoolean());
            Assert.Equal(reason, refused.GetProperty("reason").GetString());
        }

        // SP3 is blocked and SP4 belongs to KHI, so only SP1 and SP2 remain. SP1 comes first
        // although it was added after SP2, so the listing is not in insertion order.
        Assert.Equal(["SP1", "SP2"], Strings(Json(await bridge.GetSalesPersons("BWP")), "code"));
    }

    [Fact]
    public async Task Offline_a_manager_override_and_self_approval_follow_the_synced_rights_and_the_store_rule()
    {
        await using var app = await TestApp.StartAsync();
        // Offline overrides read rights from the till's synced staff rows, so granting the
        // void-line right on staff 2 here is what makes the approval below succeed.
        await ChangeAsync(app, async db => (await db.Staff.SingleAsync(s => s.Id == 2)).CanApproveVoidLine = true);
        var bridge = app.Services.GetRequiredService<BraratiaBridge>();

        // Staff 2 holds the right and gives the correct PIN, so the reply is Authorized and names
        // staff 2 as the approver.
        var approved = Json(await bridge.RequestManagerOverrideOnlineAsync(2, "1234", "VOID_LINE", "BWP"));
        Assert.Equal(("Authorized", 2), (approved.GetProperty("status").GetString(), approved.GetProperty("approvedByStaffId").GetInt32()));
        // The three refusals each come with their own text: a wrong PIN for staff 2, staff 1
        // without the right, and staff 4, who is not found, is inactive or is not assigned to BWP.
        foreach (var (id, pin, reason) in new[]
                 {
                     (2, "4321", "Incorrect password"),
                     (1, "1234", "Staff does not have permission for this operation"),
                     (4, "1234", "Staff not found, inactive, or not assigned to this store"),
                 })
        {
            var refused = Json(await bridge.RequestManagerOverrideOnlineAsync(id, pin, "VOIDLINE", "BWP"));
            Assert.Equal(("Rejected", reason), (refused.GetProperty("status").GetString(), refused.GetProperty("reason").GetString()));
        }

        async Task<bool> SelfApproves(int staffId) =>
            Json(await bridge.CanSelfApproveAsync(staffId, "VOIDLINE", "BWP")).GetProperty("selfApprove").GetBoolean();

        // Without a rule for the store the operation needs no approval; with one, only a holder of the right approves.
        Assert.True(await SelfApproves(1));
        // Adds a rule that ties VOIDLINE at BWP to permission set POS-VOID. From then on, staff 1
        // without the right loses self-approval, while staff 2 with the right keeps it.
        await ChangeAsync(app, db =>
        {
            db.StoreOverrideRules.Add(new StoreOverrideRule { StoreId = "BWP", SecurityOperation = "VOIDLINE", PermissionSet = "POS-VOID" });
            return Task.CompletedTask;
        });
        Assert.False(await SelfApproves(1));
        Assert.True(await SelfApproves(2));
    }

    [Fact]
    public async Task Online_the_till_lists_the_signed_in_users_staff_and_the_ERP_decides_overrides_while_the_licence_refuses_sign_in()
    {
        // The live till signs in a user whose login links to staff 7 at store S1, and talks to the
        // ERP for staff and override decisions.
        await using var till = await LiveTill.StartAsync();
        var bridge = till.Get<BraratiaBridge>();

        // Anna's M365 login is linked to staff 7 only; Max (8) works at the same store but is not hers.
        var listing = Json(await bridge.GetStaffForCurrentDeviceAsync());
        // Because the linked staff's store S1 is known, the till does not ask for a device to be
        // picked, and it lists only the linked staff.
        Assert.False(listing.GetProperty("needsDevicePick").GetBoolean());
        Assert.Equal("S1", listing.GetProperty("storeId").GetString());
        Assert.Equal(["Anna Berger"], Strings(listing.GetProperty("staff"), "name"));
        // Staff 8's stored password differs from the PIN 5678 that the override request below
        // uses, so synced rows do not hold the plain PIN.
        Assert.NotEqual("5678", await till.App.InScopeAsync(sp => sp.GetRequiredService<BraratiaDbContext>().Staff.Where(s => s.Id == 8).Select(s => s.Password).SingleAsync()));

        // Here the ERP makes the decisions. Staff 7 is authorized, the same staff with PIN 0000 is
        // rejected, and staff 8 lacks the right. Self-approval follows the same rights.
        var approved = Json(await bridge.RequestManagerOverrideOnlineAsync(7, "1234", "SafeDrop", "S1"));
        Assert.Equal(("Authorized", 7), (approved.GetProperty("status").GetString(), approved.GetProperty("approvedByStaffId").GetInt32()));
        var wrongPin = Json(await bridge.RequestManagerOverrideOnlineAsync(7, "0000", "SafeDrop", "S1"));
        Assert.Equal(("Rejected", "Incorrect password"), (wrongPin.GetProperty("status").GetString(), wrongPin.GetProperty("reason").GetString()));
        var noRight = Json(await bridge.RequestManagerOverrideOnlineAsync(8, "5678", "SafeDrop", "S1"));
        Assert.Equal("Staff does not have permission for this operation", noRight.GetProperty("reason").GetString());
        Assert.True(Json(await bridge.CanSelfApproveAsync(7, "SafeDrop", "S1")).GetProperty("selfApprove").GetBoolean());
        Assert.False(Json(await bridge.CanSelfApproveAsync(8, "SafeDrop", "S1")).GetProperty("selfApprove").GetBoolean());

        // The sign-in is refused as NotReady, and its detail equals the licence service's own
        // reason, so the refusal comes from the licence and not from the PIN.
        var login = Json(await bridge.LoginOperatorAsync(7, "1234"));
        var licence = await till.App.InScopeAsync(sp => sp.GetRequiredService<ILicenceService>().EvaluateAsync());
        Assert.False(login.GetProperty("success").GetBoolean());
        Assert.Equal(("NotReady", licence.Reason), (login.GetProperty("reason").GetString(), login.GetProperty("detail").GetString()));
    }
}
