/*
 * The kinds of event string CPRSMessage tells apart.
 */
namespace VELVOVO.EHRDisplay.Plugin.CPRS
{
    public enum CPRSMessageType
    {
        Unknown,
        Patient,
        RadiologyReport,
        TIUNote
    }
}
