// Stand-in for the lighting controllers: the 10-byte frame they exchange, for tests and trying the
// library without devices. Written from the protocol: header 23 CB 14 52; byte 4 holds the execute
// flag in its low nibble; each of the five payload bytes is split over two frame bytes (its low
// nibble in the high half of byte 4+i, its high nibble in the low half of byte 5+i); the high half
// of byte 9 is the checksum nibble, the two's complement of the sum of the high nibbles of bytes
// 2..8 and the low nibbles of bytes 3..9.
namespace ControllerStandIn
{
    internal static class Frame
    {
        internal const int Length = 10;

        private static readonly byte[] Header = { 0x23, 0xCB, 0x14, 0x52 };

        /// <summary>Returns the five payload bytes, or null for a wrong length, header or checksum.</summary>
        internal static byte[] Decode(byte[] frame)
        {
            if (frame == null || frame.Length != Length)
            {
                return null;
            }
            for (int i = 0; i < Header.Length; i++)
            {
                if (frame[i] != Header[i])
                {
                    return null;
                }
            }
            if ((frame[9] & 0xF0) != Checksum(frame))
            {
                return null;
            }
            byte[] payload = new byte[5];
            for (int i = 0; i < payload.Length; i++)
            {
                payload[i] = (byte)((frame[4 + i] >> 4) | ((frame[5 + i] & 0x0F) << 4));
            }
            return payload;
        }

        /// <summary>Frames five payload bytes as a reply (execute flag 0).</summary>
        internal static byte[] Encode(byte[] payload)
        {
            byte[] frame = new byte[Length];
            Header.CopyTo(frame, 0);
            for (int i = 0; i < payload.Length; i++)
            {
                frame[4 + i] |= (byte)((payload[i] & 0x0F) << 4);
                frame[5 + i] |= (byte)(payload[i] >> 4);
            }
            frame[9] |= Checksum(frame);
            return frame;
        }

        private static byte Checksum(byte[] frame)
        {
            int sum = 0;
            for (int i = 2; i <= 8; i++)
            {
                sum += frame[i] >> 4;
            }
            for (int i = 3; i <= 9; i++)
            {
                sum += frame[i] & 0x0F;
            }
            return (byte)(((-sum) & 0x0F) << 4);
        }
    }
}
