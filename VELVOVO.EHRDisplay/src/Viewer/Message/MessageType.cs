/*
 * Names the viewer's messenger messages. Each value is the token its message class sends and
 * registers with, and the signal messages also carry their own value as payload.
 */
namespace VELVOVO.EHRDisplay.Viewer.Message
{
    public enum MessageType
    {
        AbstractSelectMessage,
        EntityCloseMessage,
        EntityDisplayMessage,
        EntityLoadMessage,
        EntityViewMessage,
        ReadSettingsMessage,
        SaveSettingsMessage,
        ViewerClosingMessage,
        ViewerReadyMessage
    }
}
