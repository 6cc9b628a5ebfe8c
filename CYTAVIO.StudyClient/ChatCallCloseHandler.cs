/*
 * Declares the callback signature used when a chat call closes, carrying a text message.
 */
namespace CYTAVIO.StudyClient
{
    public delegate void ChatCallCloseHandler(string message);
}
