/*
 * Changes the schema in three ways on Up. It adds flag, text and rounding-precision columns to
 * several tables, and it widens each listed money and quantity decimal from two to five places
 * after the point while keeping precision 18. It also creates two indexes, one of them unique. The
 * Items price is replaced rather than altered: UnitPriceExclTax is dropped and a new UnitPrice
 * column is added at the new scale, and neither direction copies values between the two. Down
 * reverses every step, dropping the indexes first, narrowing the decimals back to scale 2,
 * restoring UnitPriceExclTax and then dropping the added columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace BRARATIA.App.Data.Migrations
{
    /// <inheritdoc />
    public partial class WidenMoneyScaleAndSyncRoundingPrecisions : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Required booleans added here are stored as INTEGER with default false, so every
            // existing row in RetailTransactions, and in Stores for the next column, gets 0 when
            // the column is created; nothing is derived from other columns.
            migrationBuilder.AddColumn<bool>(
                name: "BcPostedStatus",
                table: "RetailTransactions",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SuspendedSalesInvoice",
                table: "Stores",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // SuspendedSalesNos and TillSuspendNoFormat are required TEXT columns with no declared
            // maxLength, and every existing Stores row receives an empty string for both.
            migrationBuilder.AddColumn<string>(
                name: "SuspendedSalesNos",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "TillSuspendNoFormat",
                table: "Stores",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Existing suspended sales start with PushedToRemote false, the same 0 default used
            // for the other added flags.
            migrationBuilder.AddColumn<bool>(
                name: "PushedToRemote",
                table: "SuspendedSales",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // SalesPersonCode (50 characters) and SalesPersonName (100 characters) are the only
            // columns this migration adds as nullable, so existing SuspendedSales rows get NULL
            // and no defaultValue is given.
            migrationBuilder.AddColumn<string>(
                name: "SalesPersonCode",
                table: "SuspendedSales",
                type: "TEXT",
                maxLength: 50,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SalesPersonName",
                table: "SuspendedSales",
                type: "TEXT",
                maxLength: 100,
                nullable: true);

            // The old Items price column is dropped here and its values are not read or copied.
            // The UnitPrice column added further down starts at 0 for every item, so items show 0
            // there until something writes a price.
            migrationBuilder.DropColumn(
                name: "UnitPriceExclTax",
                table: "Items");

            // Each AlterColumn from here keeps precision 18 and raises scale from 2 to 5, which
            // leaves 13 digits before the point instead of 16. The largest value the declared type
            // holds drops from 9999999999999999.99 to 9999999999999.99999, so an amount with more
            // than 13 integer digits would exceed the new type.
            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "VoidedTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // A discount of 0.33333 could be held only as 0.33 under decimal(18,2); under
            // decimal(18,5) all five decimal places are kept.
            migrationBuilder.AlterColumn<decimal>(
                name: "TransactionDiscountAmount",
                table: "SuspendedSales",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // The nullable flag is given both for the new and the old shape, so the column stays
            // required exactly as before; only the scale moves.
            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "SuspendedSales",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // UomPriceBasis, MaxReturnAmount and ClosingAmount are the nullable decimals in this
            // list; nullable true together with oldNullable true keeps them nullable, so NULLs
            // already stored stay NULL across the change of scale.
            migrationBuilder.AlterColumn<decimal>(
                name: "UomPriceBasis",
                table: "SuspendedSaleLines",
                type: "decimal(18,5)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldNullable: true);

            // A unit price of 1.23456 now fits exactly; three of them make 3.70368, a value a
            // two-place column could not hold without rounding.
            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPriceExclTax",
                table: "SuspendedSaleLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Quantities also move to five places, so fractional amounts such as 0.125 or 2.00375
            // fit as they are; at scale 2 both would need rounding.
            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "SuspendedSaleLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // The suspended line columns that share a name with RetailTransactionLines columns
            // further down (UnitPriceExclTax, Quantity, LineDiscountAmount) all end up
            // decimal(18,5) in both tables.
            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountAmount",
                table: "SuspendedSaleLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // MaxReturnAmount widens like the rest and, being nullable before and after, keeps any
            // store without a value at NULL.
            migrationBuilder.AlterColumn<decimal>(
                name: "MaxReturnAmount",
                table: "Stores",
                type: "decimal(18,5)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldNullable: true);

            // A percentage such as 2.375 now keeps its third decimal; PaymentMethods gets the same
            // two columns, SurchargePct and MaximumOvertender, widened the same way further down.
            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargePct",
                table: "StorePaymentMethods",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // MaximumOvertender stays required; only its scale changes, so existing values are
            // kept and simply gain trailing decimal room.
            migrationBuilder.AlterColumn<decimal>(
                name: "MaximumOvertender",
                table: "StorePaymentMethods",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Both Shifts amounts move to scale 5; StartingAmount stays required while
            // ClosingAmount, just below, stays nullable.
            migrationBuilder.AlterColumn<decimal>(
                name: "StartingAmount",
                table: "Shifts",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // A shift row whose ClosingAmount is NULL stays NULL here, because the nullable flag
            // is unchanged on both sides of the alteration.
            migrationBuilder.AlterColumn<decimal>(
                name: "ClosingAmount",
                table: "Shifts",
                type: "decimal(18,5)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldNullable: true);

            // The RetailTransactions totals and the RetailTransactionLines amounts further down
            // all end up decimal(18,5), so values read from either table carry the same number of
            // decimal places.
            migrationBuilder.AlterColumn<decimal>(
                name: "TransactionDiscountAmount",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "TenderDiscountAmount",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // TaxAmount on the transaction header widens the same way as TaxAmount on the lines
            // below, so the two columns keep matching declared types.
            migrationBuilder.AlterColumn<decimal>(
                name: "TaxAmount",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // RoundedOff gains three places as well; a difference such as 0.00375 can now be
            // stored, where decimal(18,2) can express nothing finer than 0.01.
            migrationBuilder.AlterColumn<decimal>(
                name: "RoundedOff",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountTotal",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // AmountInclTax and AmountExclTax are widened together, so both header amounts keep
            // the same declared type after the change.
            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountExclTax",
                table: "RetailTransactions",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Every RetailTransactionLines decimal listed here moves from scale 2 to scale 5 with
            // precision 18 unchanged, the same step applied to the header table above.
            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPriceExclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "TaxAmount",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Line quantities share the five-place scale of suspended line quantities, so a
            // quantity of 0.125 is stored as written in either table.
            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountAmount",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // LineAmountInclTax and LineAmountExclTax both become decimal(18,5); for example 3
            // units at 1.23456 give 3.70368, which now fits without rounding.
            migrationBuilder.AlterColumn<decimal>(
                name: "LineAmountInclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineAmountExclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // The two rounding-precision settings are decimals declared with the TEXT store type,
            // not decimal(18,5) like the columns around them; being required, every existing
            // ReconciliationConfigs row gets 0 for both.
            migrationBuilder.AddColumn<decimal>(
                name: "AmountRoundingPrecision",
                table: "ReconciliationConfigs",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "UnitAmountRoundingPrecision",
                table: "ReconciliationConfigs",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // QuickCashButtons amounts widen to five places like every other money column in this
            // migration.
            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "QuickCashButtons",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Prices keeps UnitPrice and MinimumQuantity at the same declared type by widening
            // both here.
            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPrice",
                table: "Prices",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "MinimumQuantity",
                table: "Prices",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // The PaymentMethods pair widens the same way as the StorePaymentMethods pair above,
            // keeping the two tables at matching scales for these columns.
            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargePct",
                table: "PaymentMethods",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "MaximumOvertender",
                table: "PaymentMethods",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // All five PaymentLines amounts move to scale 5; a tender of 20 against 17.12345
            // leaves a difference of 2.87655, which only the five-place type holds exactly.
            migrationBuilder.AlterColumn<decimal>(
                name: "TenderDiscount",
                table: "PaymentLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargeAmount",
                table: "PaymentLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "ChangeGiven",
                table: "PaymentLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountTendered",
                table: "PaymentLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountApplied",
                table: "PaymentLines",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // LocalDrawerEntries.Amount widens here and Drawers.Amount further down, so both
            // drawer-related amount columns end up decimal(18,5).
            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "LocalDrawerEntries",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // QtyByLocation on ItemVariants and Inventory on Items are quantities and are widened
            // together, so both stock columns keep five decimal places.
            migrationBuilder.AlterColumn<decimal>(
                name: "QtyByLocation",
                table: "ItemVariants",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Inventory",
                table: "Items",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // UnitPrice replaces the dropped UnitPriceExclTax and is created directly as
            // decimal(18,5); being required with default 0m, every existing item reads 0 until
            // written.
            migrationBuilder.AddColumn<decimal>(
                name: "UnitPrice",
                table: "Items",
                type: "decimal(18,5)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "Drawers",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Discounts, Denominations and Customers each have one decimal column widened here,
            // completing the list of columns moved from scale 2 to scale 5.
            migrationBuilder.AlterColumn<decimal>(
                name: "Amounts",
                table: "Discounts",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "PayValue",
                table: "Denominations",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // BalanceLcy widens like the others; it keeps 13 integer digits, still far above
            // ordinary balances, while gaining three decimal places.
            migrationBuilder.AlterColumn<decimal>(
                name: "BalanceLcy",
                table: "Customers",
                type: "decimal(18,5)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Non-unique index on ShiftReconciliationId, so lookups of lines by that column can
            // use the index instead of scanning the table; duplicate values stay allowed.
            migrationBuilder.CreateIndex(
                name: "IX_ShiftReconciliationLines_ShiftReconciliationId",
                table: "ShiftReconciliationLines",
                column: "ShiftReconciliationId");

            // Unique composite index: creating it fails if two ShipToAddresses rows already share
            // the same CustomerNo and Code, and afterwards inserting such a pair is rejected.
            // CustomerNo comes first, so the index can also serve lookups by CustomerNo alone.
            migrationBuilder.CreateIndex(
                name: "IX_ShipToAddresses_CustomerNo_Code",
                table: "ShipToAddresses",
                columns: new[] { "CustomerNo", "Code" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up's last steps first, removing both indexes before any column changes;
            // dropping the unique one lifts the rule that CustomerNo and Code pairs must be
            // distinct.
            migrationBuilder.DropIndex(
                name: "IX_ShiftReconciliationLines_ShiftReconciliationId",
                table: "ShiftReconciliationLines");

            migrationBuilder.DropIndex(
                name: "IX_ShipToAddresses_CustomerNo_Code",
                table: "ShipToAddresses");

            // The rounding-precision settings and Items.UnitPrice are dropped outright, discarding
            // their values; the UnitPriceExclTax column restored further down does not receive
            // them.
            migrationBuilder.DropColumn(
                name: "AmountRoundingPrecision",
                table: "ReconciliationConfigs");

            migrationBuilder.DropColumn(
                name: "UnitAmountRoundingPrecision",
                table: "ReconciliationConfigs");

            migrationBuilder.DropColumn(
                name: "UnitPrice",
                table: "Items");

            // Each AlterColumn from here narrows a decimal from scale 5 back to 2, with type and
            // oldType swapped relative to Up. Digits past the second place cannot fit the narrower
            // type: 1.23456 comes back as 1.23 or 1.24 depending on how the database converts it,
            // so a rollback can change stored amounts.
            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "VoidedTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // Narrowing the scale frees integer room again (16 digits instead of 13), so any value
            // that fit after Up fits before the point after Down; only the fraction can lose
            // digits.
            migrationBuilder.AlterColumn<decimal>(
                name: "TransactionDiscountAmount",
                table: "SuspendedSales",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "SuspendedSales",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // UomPriceBasis stays nullable on the way back as well, since nullable and oldNullable
            // are both true.
            migrationBuilder.AlterColumn<decimal>(
                name: "UomPriceBasis",
                table: "SuspendedSaleLines",
                type: "decimal(18,2)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)",
                oldNullable: true);

            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPriceExclTax",
                table: "SuspendedSaleLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // A quantity of 0.125 written after Up cannot survive this step unchanged, because two
            // places give at most 0.12 or 0.13.
            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "SuspendedSaleLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountAmount",
                table: "SuspendedSaleLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // MaxReturnAmount narrows back while staying nullable, so NULLs are kept and only
            // non-null values can lose decimal places.
            migrationBuilder.AlterColumn<decimal>(
                name: "MaxReturnAmount",
                table: "Stores",
                type: "decimal(18,2)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)",
                oldNullable: true);

            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargePct",
                table: "StorePaymentMethods",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "MaximumOvertender",
                table: "StorePaymentMethods",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // Both Shifts amounts return to two places; ClosingAmount, next, keeps its nullable
            // flag.
            migrationBuilder.AlterColumn<decimal>(
                name: "StartingAmount",
                table: "Shifts",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "ClosingAmount",
                table: "Shifts",
                type: "decimal(18,2)",
                nullable: true,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)",
                oldNullable: true);

            migrationBuilder.AlterColumn<decimal>(
                name: "TransactionDiscountAmount",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "TenderDiscountAmount",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "TaxAmount",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // A rounding difference of 0.00375 has no two-place form, so after this step it no
            // longer reads 0.00375.
            migrationBuilder.AlterColumn<decimal>(
                name: "RoundedOff",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountTotal",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountInclTax",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountExclTax",
                table: "RetailTransactions",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // The RetailTransactionLines columns narrow in the same order Up widened them, each
            // back to decimal(18,2).
            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPriceExclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "TaxAmount",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineDiscountAmount",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineAmountInclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "LineAmountExclTax",
                table: "RetailTransactionLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // QuickCashButtons, Prices and PaymentMethods columns return to scale 2 here, the
            // reverse of their widening in Up.
            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "QuickCashButtons",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "UnitPrice",
                table: "Prices",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "MinimumQuantity",
                table: "Prices",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargePct",
                table: "PaymentMethods",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "MaximumOvertender",
                table: "PaymentMethods",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // The five PaymentLines amounts narrow back; a difference such as 2.87655 stored after
            // Up cannot stay exact at two places.
            migrationBuilder.AlterColumn<decimal>(
                name: "TenderDiscount",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "SurchargeAmount",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "ChangeGiven",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountTendered",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "AmountApplied",
                table: "PaymentLines",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "LocalDrawerEntries",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // Stock quantities narrow back too, so fractional stock such as 0.125 loses its third
            // decimal place.
            migrationBuilder.AlterColumn<decimal>(
                name: "QtyByLocation",
                table: "ItemVariants",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Inventory",
                table: "Items",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // UnitPriceExclTax comes back as a required decimal(18,2) column with default 0m; the
            // values from the dropped UnitPrice are not copied into it, so every item reads 0
            // after the rollback.
            migrationBuilder.AddColumn<decimal>(
                name: "UnitPriceExclTax",
                table: "Items",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // Drawers, Discounts, Denominations and Customers columns narrow back last, completing
            // the reverse of every scale change in Up.
            migrationBuilder.AlterColumn<decimal>(
                name: "Amount",
                table: "Drawers",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Amounts",
                table: "Discounts",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "PayValue",
                table: "Denominations",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            migrationBuilder.AlterColumn<decimal>(
                name: "BalanceLcy",
                table: "Customers",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,5)");

            // The columns Up added to SuspendedSales, Stores and RetailTransactions are dropped
            // last, in exactly the reverse of the order Up added them, discarding any values
            // written since.
            migrationBuilder.DropColumn(
                name: "SalesPersonName",
                table: "SuspendedSales");

            migrationBuilder.DropColumn(
                name: "SalesPersonCode",
                table: "SuspendedSales");

            migrationBuilder.DropColumn(
                name: "PushedToRemote",
                table: "SuspendedSales");

            migrationBuilder.DropColumn(
                name: "TillSuspendNoFormat",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SuspendedSalesNos",
                table: "Stores");

            migrationBuilder.DropColumn(
                name: "SuspendedSalesInvoice",
                table: "Stores");

            // BcPostedStatus is the last column removed, after which RetailTransactions, Stores
            // and SuspendedSales have only the columns they had before Up.
            migrationBuilder.DropColumn(
                name: "BcPostedStatus",
                table: "RetailTransactions");
        }
    }
}
