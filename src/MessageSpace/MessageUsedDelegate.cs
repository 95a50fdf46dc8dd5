/*
 * Signature for a callback that receives one IMessage.
 */
namespace MessageSpace {

    public delegate void MessageUsedDelegate(IMessage message);
}
