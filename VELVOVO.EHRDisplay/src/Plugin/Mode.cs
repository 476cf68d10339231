/*
 * How the abstract view shows an entity: the full thumbnail list, or a compact line whose list
 * opens in a popup.
 */
namespace VELVOVO.EHRDisplay.Plugin
{
    public enum Mode
    {
        Detailed,
        Compact
    }
}
