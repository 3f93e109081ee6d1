/*
 * Enumerations for shifts, sales documents, retail lines, staff roles, number counters, reasons
 * and suspensions; none sets explicit values, so members are numbered from zero in declaration
 * order, and inserting or reordering members renumbers the later ones.
 */
namespace BRARATIA.App.Data.Entities;

public enum ShiftStatus { Open, Closed, Suspended }
public enum PosStatus { Completed, Voided, Suspended }
public enum DocumentType { Sale, Return, CustomerOrder, Layaway }

public enum RetailLinePosStatus { Closed, InUse, Suspended, Paid }
public enum RetailLineStatus { Sale, Void }
public enum RetailLineTransactionType { Sales, Void }
public enum StaffRole { Cashier, Manager, Admin }
/// <summary>
/// Seven counter kinds, from Receipt at zero to BankDrop at six.
/// </summary>
public enum NumberCounterType { Receipt, Shift, Transaction, ReturnReceipt, Suspend, SafeDrop, BankDrop }

public enum ReasonType
{
    VoidLine,
    VoidTransaction,
    DiscountLine,
    DiscountTransaction,
    ReturnLine,
    ReturnTransaction
}

public enum ReasonPurpose
{
    All,
    Void,
    Drawer,
    Return,
    NegAdjustment,
    Income,
    Expense
}

public enum SuspendStatus { Active, Expired, Recalled, Cancelled }
public enum IncomeExpenseType { Expense, Income }
