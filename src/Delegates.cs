/*
 * Callback types: StatusChangedHandler carries a new status string, and Logger carries one line of
 * log text.
 */
namespace DBusListener
{
    public delegate void StatusChangedHandler(string param);
    public delegate void Logger(string msg);
}
