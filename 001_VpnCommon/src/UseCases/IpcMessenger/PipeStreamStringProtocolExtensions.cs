/*
 * Frames strings for pipe streams: each message is a 4-byte big-endian length followed by that
 * many bytes of little-endian UTF-16 text. WriteString produces this frame and ReadString consumes
 * it, so both ends must use these two methods.
 */
using System;
using System.IO;
using System.Text;

namespace Vpn.Common.UseCases.IpcMessenger
{
    internal static class PipeStreamStringProtocolExtensions
    {
        private static readonly UnicodeEncoding StreamEncoding = new UnicodeEncoding();

        public static string ReadString(this Stream stream)
        {
            // The four length bytes are read one at a time; -1 from any of them means the stream
            // ended.
            int b0 = stream.ReadByte();
            int b1 = stream.ReadByte();
            int b2 = stream.ReadByte();
            int b3 = stream.ReadByte();
            if (b0 < 0 || b1 < 0 || b2 < 0 || b3 < 0)
            {
                throw new EndOfStreamException("Stream ended before the message length was read.");
            }

            // Combines the bytes in big-endian order. For example, 00 00 00 0A gives 10, which is
            // five UTF-16 characters.
            int len = (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
            // A first byte of 0x80 or more makes the shifted value negative, and that is rejected.
            if (len < 0)
            {
                throw new InvalidDataException("Invalid message length.");
            }

            using (var inBuffer = new MemoryStream())
            {
                // Reads in chunks of at most 4096 bytes; a length of 0 makes an empty array, the
                // loop never runs and the result is an empty string.
                var chunk = new byte[Math.Min(len, 4096)];
                int remaining = len;
                while (remaining > 0)
                {
                    int read = stream.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                    if (read <= 0)
                    {
                        // If the stream ends early, the loop stops and whatever bytes arrived are
                        // decoded, with no exception thrown.
                        break;
                    }

                    inBuffer.Write(chunk, 0, read);
                    remaining -= read;
                }

                // GetBuffer can be longer than the data written, so only the first Length bytes
                // are decoded.
                return StreamEncoding.GetString(inBuffer.GetBuffer(), 0, (int)inBuffer.Length);
            }
        }

        public static int WriteString(this Stream stream, string str)
        {
            // GetBytes adds no byte-order mark, so the length counts only the text. For example,
            // "abc" gives 6 bytes.
            byte[] outBuffer = StreamEncoding.GetBytes(str);
            int len = outBuffer.Length;
            stream.WriteByte((byte) (len >> 24));
            stream.WriteByte((byte) (len >> 16));
            stream.WriteByte((byte) ((len >>  8) & 0xFF));
            stream.WriteByte((byte) (len & 0xFF));
            stream.Write(outBuffer, 0, len);
            stream.Flush();

            // Returns the total bytes sent including the prefix; for "abc" that is 6 + 4 = 10.
            return outBuffer.Length + 4;
        }
    }
}
