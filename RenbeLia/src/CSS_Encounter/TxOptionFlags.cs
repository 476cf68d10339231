/*
 * Option values for ICSS_Encounter.Prepare, where each nonzero member is a distinct power of two
 * so they combine with bitwise OR.
 */
using System.Runtime.InteropServices;

namespace CSS_Encounter
{
    [Guid("3ED2FA10-D23D-4C6E-BA6B-7516D5269871")]
    public enum TxOptionFlags
    {
        ofAll = 0,
        ofProvider = 1,
        ofSuppress = 2,
        ofNotLocked = 4,
        ofValidateOnly = 8,
        ofPromptOnInvalid = 16,
        ofForceVisit = 32,
        SVCAllPro = 64,
        createEncounter = 128,
        noRemind = 256,
    }
}
