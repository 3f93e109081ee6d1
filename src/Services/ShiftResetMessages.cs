/*
 * One fixed notice telling the cashier that shift totals omit records unsent before a reset.
 */
namespace BRARATIA.App.Services;

public static class ShiftResetMessages
{
    public const string Notice =
        "This till's records were reset during this shift. The totals include only what was saved in Business Central before the reset. Anything that had not been sent yet is missing. Count the drawer and record the difference with a reason.";
}
