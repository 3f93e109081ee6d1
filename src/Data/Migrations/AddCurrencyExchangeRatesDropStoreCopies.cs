/*
 * Moves a SQLite schema forward and back through Entity Framework Core. Up creates a shared
 * exchange-rate table keyed by currency and starting date, then adds a block of nullable setting
 * columns to StoreCloudProperties and message columns to PaymentNotificationLogs. It also swaps
 * out one message column and finally drops the JSON rate column; Down reverses each of those
 * steps. The two methods share no state: the migrations runner calls Up when applying and Down
 * when reverting, and the Migration attribute's ID fixes where this step sits among the context's
 * other migrations. No step copies data between shapes, so JSON-held rates never reach the new
 * table, and a revert brings dropped columns back empty.
 */
using System;
using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CS1591, CA1305

namespace BRARATIA.App.Data.Migrations
{
    /// <summary>
    /// Replaces <c>StoreCloudProperties.CurrencyExchangeRatesJson</c> with a normalized per-day
    /// FX table <c>CurrencyExchangeRates</c> keyed by (CurrencyCode, StartingDate); drops the JSON
    /// column (SQLite table-rebuild handled by EF). Previously-fetched per-store FX copies are
    /// dropped rather than saved per store.
    /// </summary>
    [DbContext(typeof(BraratiaDbContext))]
    [Migration("20260927192410_AddCurrencyExchangeRatesDropStoreCopies")]
    public partial class AddCurrencyExchangeRatesDropStoreCopies : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The table is created before any column changes and has no foreign key to
            // StoreCloudProperties, so one row serves every store. Column types follow the SQLite
            // provider's mapping: decimal, DateOnly and DateTime become TEXT, and bool becomes
            // INTEGER 0 or 1. Because ExchangeRateAmount is TEXT, a comparison or ORDER BY on it
            // inside SQL works on strings, so "10.5" sorts before "9.2". All five columns are NOT
            // NULL with no default, so every insert must supply each of them.
            migrationBuilder.CreateTable(
                name: "CurrencyExchangeRates",
                columns: table => new
                {
                    CurrencyCode = table.Column<string>(type: "TEXT", nullable: false),
                    StartingDate = table.Column<DateOnly>(type: "TEXT", nullable: false),
                    ExchangeRateAmount = table.Column<decimal>(type: "TEXT", nullable: false),
                    CurrencyFreezed = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedAtUtc = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows one row per currency per starting date: a second
                    // insert with the same CurrencyCode and StartingDate fails with a constraint
                    // error, while the same code on a different date is a new row. StartingDate is
                    // written as yyyy-MM-dd text, which sorts in calendar order, so rows for one
                    // currency ordered by key come out oldest first. CurrencyCode is compared with
                    // SQLite's default case-sensitive collation, so codes that differ only in
                    // letter case count as different keys.
                    table.PrimaryKey("PK_CurrencyExchangeRates", x => new { x.CurrencyCode, x.StartingDate });
                });

            // Every store column added here is nullable with no default, so SQLite can append it
            // with a plain ADD COLUMN and existing rows hold NULL until a value is written.
            // String-typed _Flag columns such as this one hold whatever text is stored, since the
            // schema puts no limit on their values.
            migrationBuilder.AddColumn<string>(
                name: "AddonsPaymentHandlingFee_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Percentages are decimals stored as TEXT, so they come back as decimal without binary
            // floating-point rounding. This one pairs with the string flag above, and either may
            // be NULL while the other holds a value.
            migrationBuilder.AddColumn<decimal>(
                name: "AddonsPaymentHandlingFee_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Boolean flags are nullable INTEGER columns with three states: NULL on rows that
            // existed before this migration, 0 for false and 1 for true. Because of this, an unset
            // setting stays distinguishable from one set to false.
            migrationBuilder.AddColumn<bool>(
                name: "AutoAddSeatToTable_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "AutoCleanTableAfterDays_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            // Cart fee columns repeat the Addons pattern: a TEXT flag plus a decimal percentage
            // stored as TEXT, both NULL on existing rows.
            migrationBuilder.AddColumn<string>(
                name: "CartPaymentHandlingFee_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CartPaymentHandlingFee_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompulsoryFirstAddon_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DefaultSelectedCustomerType_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DefaultSelectedTableType_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Both kinds of _Flag column sit side by side in this block, some bool in INTEGER and
            // others string in TEXT. The CLR type in each call, not the name's suffix, decides how
            // the value is stored and read.
            migrationBuilder.AddColumn<bool>(
                name: "DeletePickupTimeSlotAfterDays_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DisablePOSPrintTicket_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EazySoftTenantClientID_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EnableBillDiscount_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EnablePrintingWithPayment_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "EnableRecallBill_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EnableTrackOrderStock_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "EnableTransactionReceiptV2_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ExtTenantClientID_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FaceDetectAgeVerification_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FacialAgeVerification_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // This percentage has no companion flag column added in this migration, so on existing
            // rows NULL is its only state.
            migrationBuilder.AddColumn<decimal>(
                name: "HQStoreFeeOnBillAmount_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "IdentificationNumber_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Maximum and minimum lengths are separate nullable INTEGER columns with no check
            // constraint linking them. The schema therefore accepts either one being NULL alone,
            // or a minimum larger than the maximum.
            migrationBuilder.AddColumn<int>(
                name: "IdentificationNumber_MaxLength",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "IdentificationNumber_MinLength",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            // Logo_Value is TEXT with no declared length, so the column takes a string of any size
            // the database allows.
            migrationBuilder.AddColumn<string>(
                name: "Logo_Value",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // This string flag pairs with the decimal percentage added next. Both are nullable, so
            // a store row may carry the flag with no percentage stored, or the reverse.
            migrationBuilder.AddColumn<string>(
                name: "MaximumRedeemableRewardPointInTransaction_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "MaximumRedeemableRewardPointInTransaction_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MemberPay_CancelTransaction_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MemberPay_CartTransaction_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MemberPay_MartTransaction_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MultipleCashierLogin_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "OutOfStockProductDisplay_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PaymentNotiDisplay_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "PrintDetailItemName_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "RedeemProfileDiscountOnFirstLogin_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RepurchaseDiscountCondition_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // The six ReturnZero flags added from here on are independent string columns, so a
            // store may have some set and the rest NULL.
            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroGatewayStatusCode_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroGatewayTrxAmount_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroGatewayTrxId_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroGatewayTrxMessage_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroValueTrxIfError_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReturnZeroValueTrxIfPaymentStuck_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RewardPointCalculationPriority_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RewardPointFormula_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // The formula percentage pairs with the string formula flag above, following the same
            // flag-plus-percentage pattern as the fee columns.
            migrationBuilder.AddColumn<decimal>(
                name: "RewardPointFormula_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // The four RewardPoints_ReturnGateway columns carry no _Flag suffix and are distinct
            // from the ReturnZeroGateway flags above, so writing one set leaves the other
            // untouched.
            migrationBuilder.AddColumn<string>(
                name: "RewardPoints_ReturnGatewayStatusCode",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RewardPoints_ReturnGatewayTrxAmount",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RewardPoints_ReturnGatewayTrxID",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RewardPoints_ReturnGatewayTrxMsg",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SalesTaxEnabled_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Slogan_Value",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SocketIOCallCounterEnabled_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SubscriptionItemForReal_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // This column and EnableTrackOrderStock_Flag are separate columns, and a value written
            // to one is not copied to the other.
            migrationBuilder.AddColumn<string>(
                name: "TrackOrderStock_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "UsingStorageCloud_Flag",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // The schema puts no range on this percentage, so a value outside 0 to 100 is stored
            // as given.
            migrationBuilder.AddColumn<decimal>(
                name: "VATLimit_Percentage",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "VechileInsurance_Flag",
                table: "StoreCloudProperties",
                type: "INTEGER",
                nullable: true);

            // Voucher rounding splits into a decimal amount in TEXT and a string availability
            // column added next. The amount can be set while availability stays NULL, or the other
            // way round.
            migrationBuilder.AddColumn<decimal>(
                name: "VoucherRoundToNearestAmount_Amount",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "VoucherRoundToNearestAmount_Availability",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Message columns on PaymentNotificationLogs are nullable TEXT, so existing log rows
            // get NULL for each until they are updated.
            migrationBuilder.AddColumn<string>(
                name: "AliPay_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Applepay_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Debit_Card_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EZ_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Google_Pay_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Mobile_OCT_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Octopus_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            // Dropping this column discards every message stored in it; under SQLite, EF carries
            // this out by rebuilding PaymentNotificationLogs and copying the remaining columns
            // into the new table. Down re-adds the column, but with NULL in every row.
            migrationBuilder.DropColumn(
                name: "FutureValueOfCorporateVoucherSalesDiscount_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.AddColumn<string>(
                name: "TApp_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ThreedPOSApp_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "UnionPay_International_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "UnionPay_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "WeChat_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);

            // Dropped last, after the new table exists. Nothing moves this JSON content into
            // CurrencyExchangeRates, so the new table starts empty and the stored JSON is gone
            // once this runs.
            migrationBuilder.DropColumn(
                name: "CurrencyExchangeRatesJson",
                table: "StoreCloudProperties");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting drops the rate table first, deleting every rate row. None of its data is
            // written back into the JSON column that is re-added at the end of this method.
            migrationBuilder.DropTable(
                name: "CurrencyExchangeRates");

            // Store columns are dropped in the same order Up added them. They do not depend on one
            // another, so the order does not change the result. Each drop removes that setting's
            // value for every store, so a revert loses whatever was written since Up ran.
            migrationBuilder.DropColumn(
                name: "AddonsPaymentHandlingFee_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "AddonsPaymentHandlingFee_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "AutoAddSeatToTable_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "AutoCleanTableAfterDays_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "CartPaymentHandlingFee_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "CartPaymentHandlingFee_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "CompulsoryFirstAddon_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "DefaultSelectedCustomerType_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "DefaultSelectedTableType_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "DeletePickupTimeSlotAfterDays_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "DisablePOSPrintTicket_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EazySoftTenantClientID_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EnableBillDiscount_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EnablePrintingWithPayment_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EnableRecallBill_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EnableTrackOrderStock_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "EnableTransactionReceiptV2_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ExtTenantClientID_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "FaceDetectAgeVerification_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "FacialAgeVerification_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "HQStoreFeeOnBillAmount_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "IdentificationNumber_Flag",
                table: "StoreCloudProperties");

            // The length pair is removed together, so after a revert no row keeps a half of it.
            migrationBuilder.DropColumn(
                name: "IdentificationNumber_MaxLength",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "IdentificationNumber_MinLength",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "Logo_Value",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MaximumRedeemableRewardPointInTransaction_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MaximumRedeemableRewardPointInTransaction_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MemberPay_CancelTransaction_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MemberPay_CartTransaction_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MemberPay_MartTransaction_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "MultipleCashierLogin_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "OutOfStockProductDisplay_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "PaymentNotiDisplay_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "PrintDetailItemName_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RedeemProfileDiscountOnFirstLogin_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RepurchaseDiscountCondition_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroGatewayStatusCode_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroGatewayTrxAmount_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroGatewayTrxId_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroGatewayTrxMessage_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroValueTrxIfError_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "ReturnZeroValueTrxIfPaymentStuck_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPointCalculationPriority_Flag",
                table: "StoreCloudProperties");

            // Each half of the reward formula pair is dropped on its own call, and the values in
            // both are lost for every store.
            migrationBuilder.DropColumn(
                name: "RewardPointFormula_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPointFormula_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPoints_ReturnGatewayStatusCode",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPoints_ReturnGatewayTrxAmount",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPoints_ReturnGatewayTrxID",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "RewardPoints_ReturnGatewayTrxMsg",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "SalesTaxEnabled_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "Slogan_Value",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "SocketIOCallCounterEnabled_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "SubscriptionItemForReal_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "TrackOrderStock_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "UsingStorageCloud_Flag",
                table: "StoreCloudProperties");

            // None of these store columns existed before Up, so Down only removes them and
            // restores no earlier column in their place.
            migrationBuilder.DropColumn(
                name: "VATLimit_Percentage",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "VechileInsurance_Flag",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "VoucherRoundToNearestAmount_Amount",
                table: "StoreCloudProperties");

            migrationBuilder.DropColumn(
                name: "VoucherRoundToNearestAmount_Availability",
                table: "StoreCloudProperties");

            // Message columns are dropped in a different order from the one Up used, which is
            // harmless because none depends on another. All twelve message columns added by Up are
            // removed here.
            migrationBuilder.DropColumn(
                name: "EZ_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "Octopus_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "Debit_Card_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "AliPay_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "UnionPay_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "WeChat_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "UnionPay_International_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "Applepay_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "Google_Pay_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "Mobile_OCT_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "TApp_SmsMessage",
                table: "PaymentNotificationLogs");

            migrationBuilder.DropColumn(
                name: "ThreedPOSApp_SmsMessage",
                table: "PaymentNotificationLogs");

            // Re-added as nullable TEXT with no default, so every store row gets NULL. A revert
            // restores the column's shape but not the JSON it held before Up ran.
            migrationBuilder.AddColumn<string>(
                name: "CurrencyExchangeRatesJson",
                table: "StoreCloudProperties",
                type: "TEXT",
                nullable: true);

            // Added last, after the twelve message columns from Up are gone. It comes back empty
            // in every log row, because the messages dropped by Up were not kept anywhere.
            migrationBuilder.AddColumn<string>(
                name: "FutureValueOfCorporateVoucherSalesDiscount_SmsMessage",
                table: "PaymentNotificationLogs",
                type: "TEXT",
                nullable: true);
        }
    }
}
