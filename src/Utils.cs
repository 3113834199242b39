/*
 * Stream helpers shared by the network code.
 */
using System.IO;

public static class Utils
{
	/// <summary>
	/// Copies count bytes from source to destination through buffer, in buffer-sized pieces.
	/// Stops early if source ends first.
	/// </summary>
	public static void CopyToStream(Stream source, Stream destination, byte[] buffer, int count)
	{
		while (count > 0)
		{
			int read = source.Read(buffer, 0, System.Math.Min(buffer.Length, count));
			if (read <= 0)
			{
				break;
			}
			destination.Write(buffer, 0, read);
			count -= read;
		}
	}
}
