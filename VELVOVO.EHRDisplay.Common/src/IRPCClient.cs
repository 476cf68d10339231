/*
 * Declares what a remote procedure call client provides: calls that return text or list results,
 * named parameters, and display of responses and status.
 */
namespace VELVOVO.EHRDisplay.Common
{
    public interface IRPCClient
    {
        string CallRPCText(string RPCName, object Param);

        string CallRPCList(string RPCName, object Param);

        void SetParam(string name, string value);

        void DisplayResponse(string Response);

        void DisplayStatus(string status, string eventName = "STATUS");
    }
}
