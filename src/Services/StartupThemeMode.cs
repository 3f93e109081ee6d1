/*
 * Picks a light or dark theme; Light is the default value, zero.
 */
namespace BRARATIA.App.Services;

public enum StartupThemeMode
{
    Light,
    Dark
}
