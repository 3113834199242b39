/*
 * The kind of a message that PacketWriter frames. EndMessage writes it as one byte, and Invalid is
 * the kind between messages.
 */
public enum RemoteMessage : byte
{
	Invalid = 0
}
