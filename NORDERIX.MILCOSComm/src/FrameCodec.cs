/*
 * Packs a five-byte command into a ten-byte frame and unpacks it again. BuildRequest patches the
 * command's first byte; BuildFrame then writes the four header bytes, an execute flag and the
 * command split into nibbles, and adds a four-bit checksum. On receipt, ExtractPayload first calls
 * IsValidFrame, which checks the header and recomputes the same checksum, then reverses the nibble
 * split. Both directions share HEADER_BYTES and ComputeChecksum, so changing either affects sent
 * and received frames alike.
 */
using NORDERIX.MILCOSComm.Properties;
using System;

namespace NORDERIX.MILCOSComm
{
    internal static class FrameCodec
    {
        internal const int FrameLength = 10;

        private static readonly byte[] HEADER_BYTES = { 0x23, 0xcb, 0x14, 0x52 };
        private static readonly byte[] DUMMY_BYTES = new byte[5];

        private static readonly byte[] REQUEST_PREFIX = { 0x20, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Only the length of this array is read: it sets how many payload bytes ExtractPayload
        /// rebuilds (five).
        /// </summary>
        private static readonly byte[] RESPONSE_PREFIX = { 0x30, 0x00, 0x00, 0x00, 0x00 };

        #region public 部
        /// <summary>
        /// 送信用のコマンドを作成します。
        /// </summary>
        /// <param name="commandCategory">区分コード</param>
        /// <param name="commandsValue">コマンドの値</param>
        /// <param name="commandsActualValBytes">コマンドのバイト配列（5バイト以上）</param>
        /// <param name="setValue">コマンドの値を設定する場合はtrue、区分コードを設定する場合はfalse</param>
        /// <param name="commandExec">コマンド実行の有無</param>
        /// <returns>作成したコマンドのバイト配列</returns>
        internal static byte[] BuildRequest(byte commandCategory, byte commandsValue, byte[] commandsActualValBytes, bool setValue, bool commandExec)
        {
            // Only an array of exactly five bytes yields a frame, because BuildFrame returns null
            // for any other length.
            if (commandsActualValBytes == null || commandsActualValBytes.Length < 5)
            {
                return null;
            }
            try
            {
                if (setValue)
                {
                    CommandBuilder.SetByteAtOffset(commandsValue, commandsActualValBytes, 0);
                }
                else
                {
                    CommandBuilder.MergeNibble(commandCategory, commandsActualValBytes, 0);
                }
                return FrameCodec.BuildFrame(commandsActualValBytes, commandExec);
            }
            catch (Exception e)
            {
                // Exceptions from patching or framing are wrapped with
                // CREATE_SEND_DATA_FAILURE_MESSAGE. A bad length gives null rather than an
                // exception.
                throw new MILCOSCommException(NORDERIX.MILCOSComm.Properties.Resources.CREATE_SEND_DATA_FAILURE_MESSAGE, e);
            }
        }

        /// <summary>
        /// コントロールコマンドからヘッダー、コマンド実行の有無、チェックサムを含む送信データを作成します。
        /// </summary>
        /// <param name="data">コントロールコマンド配列（5バイト）</param>
        /// <param name="commandExec">コマンド実行の有無</param>
        /// <returns>整形した送信データ</returns>
        internal static byte[] BuildFrame(byte[] data, bool commandExec)
        {
            byte[] result = null;
            if (data == null || data.Length != 5)
            {
                return null;
            }
            try
            {
                result = new byte[FrameCodec.FrameLength];
                int headerLength = FrameCodec.HEADER_BYTES.Length;
                byte checksum;

                for (int i = 0; i < headerLength; i++)
                {
                    result[i] = FrameCodec.HEADER_BYTES[i];
                }
                //コマンド実行する場合は1、コマンド実行しない場合は0
                if (commandExec)
                {
                    // The flag is written before the loop because the loop ORs the first command
                    // nibble into the upper half of this same byte. The flag stays in its lower
                    // half.
                    result[headerLength] = 0x01;
                }
                else
                {
                    result[headerLength] = 0x00;
                }
                // Each command byte is spread over two frame bytes. Its low nibble becomes the
                // high nibble of byte 4+i, and its high nibble becomes the low nibble of byte 5+i.
                // For data[0]=0xAB with execution on, byte 4 becomes 0xB1 and byte 5 gets 0x0A;
                // the next loop step ORs data[1]'s low nibble into byte 5's upper half.
                for (int i = 0; i < data.Length; i++)
                {
                    int j = i + headerLength;
                    //整形
                    result[j] |= (byte)((data[i] & 0x0F) << 4);
                    result[j + 1] |= (byte)((data[i] & 0xF0) >> 4);
                }
                // This runs after all nibbles are placed. The last command byte fills only the low
                // nibble of byte 9, so the OR drops the checksum into a high nibble that is still
                // zero.
                checksum = FrameCodec.ComputeChecksum(result);
                result[9] |= checksum;

                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 受信データのヘッダーとチェックサムを検証します。
        /// </summary>
        /// <param name="data">IoT機器から送信されたバイト配列データ</param>
        /// <returns>正しいデータの場合はtrue</returns>
        internal static bool IsValidFrame(byte[] data)
        {
            if (data == null || data.Length != FrameCodec.FrameLength)
            {
                return false;
            }
            byte checksum;
            for (int i = 0; i < FrameCodec.HEADER_BYTES.Length; i++)
            {
                if (data[i] != FrameCodec.HEADER_BYTES[i])
                {
                    return false;
                }
            }
            checksum = FrameCodec.ComputeChecksum(data);
            // Only the high nibble of byte 9 is compared. ComputeChecksum never reads that nibble,
            // so the received checksum does not feed its own recomputation.
            if ((byte)(data[9] & 0xF0) != checksum)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IoT機器から送信されたバイト配列のデータの整形を行います。
        /// </summary>
        /// <param name="data">IoT機器から送信されたバイト配列データ</param>
        /// <returns>整形したコントロールコマンド</returns>
        internal static byte[] ExtractPayload(byte[] data)
        {
            try
            {
                if (data == null || data.Length != FrameCodec.FrameLength)
                {
                    // These throws land in the catch below and are wrapped again. The caller then
                    // gets a MILCOSCommException whose inner exception is another one.
                    throw new MILCOSCommException(NORDERIX.MILCOSComm.Properties.Resources.GET_RESPONSE_FAILURE_MESSAGE);
                }
                if (!FrameCodec.IsValidFrame(data))
                {
                    throw new MILCOSCommException(NORDERIX.MILCOSComm.Properties.Resources.GET_RESPONSE_FAILURE_MESSAGE);
                }
                byte[] result = new byte[FrameCodec.RESPONSE_PREFIX.Length];
                int dataLength = FrameCodec.HEADER_BYTES.Length;
                // Reverses BuildFrame's split. The high nibble of byte 4+i moves down and the low
                // nibble of byte 5+i moves up. Frame bytes 0xB1, 0x0A give 0xAB, and the execute
                // flag in byte 4 is dropped.
                for (int i = 0; i < FrameCodec.RESPONSE_PREFIX.Length; i++)
                {
                    int j = i + dataLength;
                    //整形
                    result[i] = (byte)((data[j] & 0xF0) >> 4);
                    result[i] |= (byte)((data[j + 1] & 0x0F) << 4);
                }

                return result;
            }
            catch (Exception e)
            {
                throw new MILCOSCommException(NORDERIX.MILCOSComm.Properties.Resources.GET_RESPONSE_FAILURE_MESSAGE, e);
            }
        }
        #endregion

        #region private 部

        /// <summary>
        /// データのチェックサムを計算します。チェックサムは上位4ビットに格納されます。
        /// </summary>
        /// <param name="data">10バイトのデータ</param>
        /// <returns>チェックサム（データが不正な場合は0xFF）</returns>
        private static byte ComputeChecksum(byte[] data)
        {
            // 0xFF can never match a computed checksum, because real results always have a zero
            // low nibble.
            byte result = 0xFF;
            if (data == null || data.Length != FrameCodec.FrameLength)
            {
                return result;
            }
            uint sum = 0u;
            // Sums the high nibbles of bytes 2–8 and the low nibbles of bytes 3–9. That is
            // fourteen nibbles, leaving out the low nibble of byte 2 and the checksum nibble
            // itself.
            for (int i = 0; i < data.Length; i++)
            {
                if (i >= 2 && i <= 8)
                {
                    sum += (uint)((data[i] & 0xF0) >> 4);
                }
                if (i >= 3 && i <= 9)
                {
                    sum += (uint)(data[i] & 0x0F);
                }
            }
            // Takes the four-bit two's complement of the sum and moves it to the upper nibble. A
            // sum of 0x2D has low bits 0xD, whose complement is 3, giving 0x30; the summed nibbles
            // plus the checksum then total a multiple of 16.
            result = (byte)(((~(sum & 0x0Fu) + 1u) & 0x0Fu) << 4);
            return result;
        }
        #endregion
    }
}
