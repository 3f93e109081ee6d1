/*
 * Two print results: printed, or the printer was unavailable.
 */
namespace BRARATIA.App.Services;

public enum PrintOutcome
{
    Printed,
    PrinterUnavailable
}
