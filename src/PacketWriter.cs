/*
 * Builds one message at a time in memory and then frames it onto a stream. BeginMessage records
 * the message kind and empties the buffer, and the Write overloads append values through a
 * BinaryWriter. EndMessage then writes one kind byte, a four-byte little-endian body length and
 * the buffered body, and resets the kind to Invalid. Calls must follow that order for each
 * message.
 */
using System.IO;
using System.Text;

public class PacketWriter
{
    private BinaryWriter writer;
    private MemoryStream packet;
    /// <summary>
    /// 128 &lt;&lt; 10 is 131072 bytes, reused as the scratch buffer handed to Utils.CopyToStream
    /// on every EndMessage.
    /// </summary>
    private byte[] buffer = new byte[128 << 10];
    private RemoteMessage message;

    public PacketWriter()
    {
        packet = new MemoryStream();
        writer = new BinaryWriter(packet);
        message = RemoteMessage.Invalid;
    }

    public void BeginMessage(RemoteMessage message)
    {
        this.message = message;
        // Both the position and the length are reset, so a shorter message never carries trailing
        // bytes from the previous one.
        packet.Position = 0;
        packet.SetLength(0);
    }

    public void EndMessage(Stream stream)
    {
        stream.WriteByte((byte) message);

        // Low byte first: a 300-byte body (0x12C) goes out as 0x2C, 0x01, 0x00, 0x00.
        uint l = (uint) packet.Length;
        stream.WriteByte((byte) ((l >> 0) & 255));
        stream.WriteByte((byte) ((l >> 8) & 255));
        stream.WriteByte((byte) ((l >> 16) & 255));
        stream.WriteByte((byte) ((l >> 24) & 255));

        // Rewinds because the writes left the position at the end of the body.
        packet.Position = 0;
        Utils.CopyToStream(packet, stream, buffer, (int) packet.Length);

        message = RemoteMessage.Invalid;
    }

    public void Write(bool value) { writer.Write(value); }
    public void Write(int value) { writer.Write(value); }
    public void Write(uint value) { writer.Write(value); }
    public void Write(long value) { writer.Write(value); }
    public void Write(ulong value) { writer.Write(value); }
    public void Write(float value) { writer.Write(value); }
    public void Write(double value) { writer.Write(value); }
    public void Write(byte[] value) { writer.Write(value); }

    public void Write(string value)
    {
        // The uint prefix is value.Length, a count of UTF-16 chars, and the UTF-8 bytes follow
        // with no byte count of their own; a null value throws here.
        writer.Write((uint) value.Length);
        writer.Write(System.Text.Encoding.UTF8.GetBytes(value));
    }
}
