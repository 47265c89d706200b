/*
 * The message passed to a MessageEvent handler (SCMessage.cs). It carries no data of its own.
 */

public class Message
{
}
