/*
 * Carries a user's DUZ and display name, with no logic of its own.
 */
namespace  VELVOVO.EHRDisplay.Common
{
    public class UserDescriptor
    {
        public string DUZ { get; set; }
        public string Name { get; set; }
    }
}
