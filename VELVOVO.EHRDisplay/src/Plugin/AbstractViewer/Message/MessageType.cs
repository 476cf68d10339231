/*
 * Tokens that pair senders and receivers on the default messenger.
 */
namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.Message
{
    public enum MessageType
    {
        LogMessage
    }
}
