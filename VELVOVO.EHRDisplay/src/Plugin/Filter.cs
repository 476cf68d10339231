/*
 * Which entities the abstract view is for: the desktop's tab context sets it (Radiology for the
 * imaging tab, Notes for progress notes), Undefined until a context is known.
 */
namespace VELVOVO.EHRDisplay.Plugin
{
    public enum Filter
    {
        Undefined,
        All,
        Radiology,
        Notes
    }
}
