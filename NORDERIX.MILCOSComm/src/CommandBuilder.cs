/*
 * Builds the five-byte frames sent to a device and decodes the five-byte replies it returns. There
 * are three builder families. Monitor commands copy MonitorTemplate and put their code in byte 3,
 * with any payload in byte 4. Read and set/order commands copy a zeroed base through
 * CopyWithCommandId, which puts the code in byte 0 and leaves bytes 1 to 4 for the specific
 * builder to fill. Every builder returns a fresh array, so the static templates stay untouched.
 * Each reply parser first calls IsValidResponse, then unpacks bytes 1 to 4 into out values and
 * returns false when a field is out of range.
 */
using System;

#pragma warning disable 1591
namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// All members are static. The only shared state is the three template arrays, and builders
    /// hand out copies, so no frame returned by one call is shared with another.
    /// </summary>
    internal static class CommandBuilder
    {
        #region フラグ群
        /// <summary>
        /// Frame size that every template here has, and the minimum length IsValidResponse accepts.
        /// The Index constants hold 0 to 4, which covers every valid position in such a frame.
        /// </summary>
        internal const int FrameLength = 5;
        internal const int IndexZero = 0;
        internal const int IndexOne = 1;
        internal const int IndexTwo = 2;
        internal const int IndexThree = 3;
        internal const int IndexFour = 4;

        /// <summary>
        /// Its raw byte value is written into byte 2 by CreateReadOutputMode. STOP is 0, so passing
        /// it leaves that byte as it was in the base.
        /// </summary>
        internal enum OutputMode : byte
        {
            STEP = 1,
            FORWARD = 2,
            STOP = 0
        }

        /// <summary>
        /// Cast to byte and written into byte 3 by CreateReadMode. STOP maps to 0.
        /// </summary>
        internal enum ControlMode : byte
        {
            SCHEDULE = 1,
            SPECIFIC_DAY_SCHEDULE = 2,
            LINKED_WITH_HUMAN_SENSOR = 3,
            STOP = 0
        }

        /// <summary>
        /// Codes written into byte 3 of a copy of MonitorTemplate. The values have gaps and are not
        /// declared in numeric order, so identify members by value rather than by position in the
        /// list.
        /// </summary>
        internal enum MonitorCommand : byte
        {
            QueryStatus = 18,
            QueryInfo = 19,
            PARA_10_R = 16,
            PARA_2F_R = 47,
            PARA_03_R = 3,
            PARA_11_R = 17,
            PARA_2C_R = 44,
            Code39 = 39,
            Code40 = 40,
            Code45 = 45,
            PARA_06_R = 6,
            PARA_05_R = 5,
            PARA_07_R = 7,
            PARA_08_R = 8,
            PARA_0A_R = 10,
            PARA_0B_R = 11,
            PARA_0C_R = 12,
            PARA_0D_R = 13,
            PARA_19_R = 25,
            Code21 = 21,
            Code32 = 32,
            Code22 = 22,
            Code23 = 23,
            Code24 = 24,
            Code34 = 34,
            Code35 = 35,
            Code36 = 36,
            Code37 = 37,
            Code26 = 26,
            PARA_29_R = 41,
            PARA_09_R = 9,
            PARA_30_R = 48,
            PARA_48_R = 72,
            PARA_49_R = 73,
            PARA_45_R = 69,
            PARA_4A_R = 74,
            PARA_46_R = 70,
            PARA_4B_R = 75,
            PARA_00_R = 0,
            PARA_2E_R = 46,
            PARA_37_R = 55,
            PARA_43_R = 67,
            PARA_44_R = 68,
            PARA_36_R = 54,
            Code42 = 42,
            PARA_3B_R = 59,
            PARA_39_R = 57,
            PARA_38_R = 56,
            PARA_47_R = 71,
            PARA_34_R = 52,
            PARA_2B_R = 43,
            PARA_26_R = 38,
            PARA_4C_R = 76,
            PARA_41_R = 65,
            PARA_32_R = 50,
            PARA_02_R = 2,
            PARA_3A_R = 58,
            PARA_1B_R = 27,
            PARA_3C_R = 60,
            PARA_3F_R = 63,
            PARA_40_R = 64,
            PARA_4E_R = 78,
            PARA_4F_R = 79,
            PARA_3E_R = 62,
            PARA_01_R = 1,
            Code80 = 80
        }

        /// <summary>
        /// Codes placed in byte 0 of a read frame by CreateReadCommand. The other four bytes start
        /// at zero and are filled by the specific read builders.
        /// </summary>
        internal enum ReadCommand : byte
        {
            Code35 = 35,
            Code37 = 37,
            Code32 = 32,
            Code161 = 161,
            Code160 = 160,
            Code170 = 170,
            Code167 = 167,
            Code168 = 168,
            Code169 = 169,
            Code164 = 164,
            Code165 = 165,
            Code171 = 171
        }

        /// <summary>
        /// Expected values of byte 0 of a reply. IsValidResponse rejects any reply whose first byte
        /// differs from the member passed in, so each parser refuses a reply that belongs to
        /// another parser.
        /// </summary>
        internal enum ResponseType : byte
        {
            Ack82 = 82,
            Ack83 = 83,
            Ack80 = 80,
            Ack104 = 104,
            Ack67 = 67,
            Ack81 = 81,
            Ack101 = 101,
            Ack96 = 96,
            Ack97 = 97,
            Ack102 = 102,
            Ack70 = 70,
            Ack69 = 69,
            Ack71 = 71,
            Ack72 = 72,
            Ack74 = 74,
            Ack75 = 75,
            Ack76 = 76,
            Ack77 = 77,
            Ack214 = 214,
            Ack85 = 85,
            Ack95 = 95,
            Ack86 = 86,
            Ack87 = 87,
            Ack88 = 88,
            Ack90 = 90,
            Ack91 = 91,
            Ack92 = 92,
            Ack93 = 93,
            Ack215 = 215,
            Ack98 = 98,
            Ack73 = 73,
            Ack105 = 105,
            Ack209 = 209,
            Ack210 = 210,
            Ack126 = 126,
            Ack211 = 211,
            Ack127 = 127,
            Ack212 = 212,
            Ack64 = 64,
            Ack103 = 103,
            Ack112 = 112,
            Ack124 = 124,
            Ack125 = 125,
            Ack111 = 111,
            Ack99 = 99,
            Ack116 = 116,
            Ack114 = 114,
            Ack113 = 113,
            Ack208 = 208,
            Ack109 = 109,
            Ack100 = 100,
            Ack94 = 94,
            Ack213 = 213,
            Ack122 = 122,
            Ack107 = 107,
            Ack66 = 66,
            Ack115 = 115,
            Ack218 = 218,
            Ack117 = 117,
            Ack120 = 120,
            Ack121 = 121,
            Ack217 = 217,
            Ack219 = 219,
            Ack119 = 119,
            Ack65 = 65,
            Ack222 = 222
        }
        #endregion

        /// <summary>
        /// ORs a small value into the low nibble of buffer[2 + offset] without clearing the bits
        /// already there. Only 1 and 2 change the buffer: 0 leaves it as it is, and any value above
        /// 2 returns early without touching it. For example, value 2 on a byte holding 128 gives
        /// 130. The buffer must be at least offset + 3 bytes long, or the write throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static void MergeNibble(byte value, byte[] buffer, int offset = 0)
        {
            if (value > 2)
            {
                buffer = null;
                return;
            }

            if (value != 0)
            {
                buffer[2 + offset] |= (byte)(value & 15);
            }
        }

        /// <summary>
        /// Overwrites buffer[1 + offset] outright. With the default offset it sets byte 1, the same
        /// slot the Row and Quad set/order builders write.
        /// </summary>
        internal static void SetByteAtOffset(byte value, byte[] buffer, int offset = 0)
        {
            buffer[1 + offset] = value;
        }

        #region モニタタスク

        /// <summary>
        /// Bases for set/order and read frames. They are default-filled five-byte arrays that
        /// CopyWithCommandId only reads, so every frame built from them starts from the same five
        /// bytes before its code goes into byte 0.
        /// </summary>
        private static readonly byte[] SetOrderBase = new byte[5];
        private static readonly byte[] ReadBase = new byte[5];

        /// <summary>
        /// Copies MonitorTemplate byte by byte into a new array, so callers can patch the result
        /// freely, then stores the command code in byte 3. Byte 4 keeps the template's value until
        /// a specific builder sets it. Any exception during the copy is rethrown as
        /// MILCOSCommException, with the original kept as the inner exception.
        /// </summary>
        private static byte[] CreateMonitorCommand(MonitorCommand command)
        {
            try
            {
                byte[] cmd = new byte[MonitorTemplate.Length];
                for (int i = 0; i < MonitorTemplate.Length; i++)
                {
                    cmd[i] = MonitorTemplate[i];
                }

                cmd[3] = (byte)command;
                return cmd;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(
                    NORDERIX.MILCOSComm.Properties.Resources.CREATE_MONITOR_COMMAND_FAILURE_MESSAGE,
                    ex);
            }
        }

        /// <summary>
        /// Builds a bare monitor frame only for codes outside the listed set. Each of the 17 listed
        /// codes returns null instead, and each has its own Create method in this class, so callers
        /// must test for null. Any other value, including a byte that is not a defined
        /// MonitorCommand member, goes straight to CreateMonitorCommand.
        /// </summary>
        internal static byte[] CreateCommandIfValid(MonitorCommand command)
        {
            switch (command)
            {
                case MonitorCommand.QueryStatus:
                case MonitorCommand.QueryInfo:
                case MonitorCommand.Code21:
                case MonitorCommand.Code22:
                case MonitorCommand.Code23:
                case MonitorCommand.Code24:
                case MonitorCommand.Code26:
                case MonitorCommand.Code32:
                case MonitorCommand.Code34:
                case MonitorCommand.Code35:
                case MonitorCommand.Code36:
                case MonitorCommand.Code37:
                case MonitorCommand.Code39:
                case MonitorCommand.Code40:
                case MonitorCommand.Code42:
                case MonitorCommand.Code45:
                case MonitorCommand.Code80:
                    return null;
            }
            return CreateMonitorCommand(command);
        }

        /// <summary>
        /// Builds the payload-free frame that CreateCommandIfValid refuses for this code: the
        /// template with 18 in byte 3 and byte 4 untouched. CreateQueryInfo does the same with 19.
        /// </summary>
        internal static byte[] CreateQueryStatus()
        {
            return CreateMonitorCommand(MonitorCommand.QueryStatus);
        }

        internal static byte[] CreateQueryInfo()
        {
            return CreateMonitorCommand(MonitorCommand.QueryInfo);
        }

        /// <summary>
        /// Copies the caller's byte unchecked into byte 4. The dimmer, relay, output,
        /// schedule-clear, reset and sync builders below follow the same pattern, each with its own
        /// code in byte 3.
        /// </summary>
        internal static byte[] CreatePowerLevel(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code32);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateDimmerLevel(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code22);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateDimmerStep(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code23);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateDimmerPreset(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code24);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateRelayState(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code34);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateRelayPulse(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code35);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateRelayToggle(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code36);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateRelayTimer(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code37);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateOutputSetting(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code26);
            cmd[4] = value;
            return cmd;
        }

        /// <summary>
        /// Sets bit 7 of byte 4 on top of the value when enabled is true. The value is not masked,
        /// so if it already has bit 7 set, both flag states produce the same byte. Value 5 enabled
        /// gives 133, and value 133 disabled also gives 133.
        /// </summary>
        internal static byte[] CreateOutputControl(bool enabled, byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code21);
            cmd[4] = value;
            if (enabled)
            {
                cmd[4] |= 128;
            }

            return cmd;
        }

        /// <summary>
        /// Packs two nibbles into byte 4: high in bits 4 to 7 and low in bits 0 to 3, so low 3 and
        /// high 2 give 35. low is ORed in without a mask, so a value above 15 overlaps the high
        /// nibble. Bits of high above bit 3 are cut off by the byte cast.
        /// </summary>
        internal static byte[] CreateScheduleEntry(byte low, byte high)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code39);
            cmd[4] = low;
            cmd[4] |= (byte)(high << 4);
            return cmd;
        }

        internal static byte[] CreateScheduleClear(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code40);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateResetCommand(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code45);
            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateSyncCommand(byte value)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code42);
            cmd[4] = value;
            return cmd;
        }

        /// <summary>
        /// Byte 4 becomes 1 when enabled is true and otherwise keeps the template's value.
        /// </summary>
        internal static byte[] CreateEnableCommand(bool enabled)
        {
            byte[] cmd = CreateMonitorCommand(MonitorCommand.Code80);
            if (enabled)
            {
                cmd[4] = 1;
            }

            return cmd;
        }

        #endregion

        #region 読み出しコマンド

        /// <summary>
        /// Copies the read base and puts the code in byte 0. The read builders below patch bytes 2
        /// to 4; monitor frames, by contrast, carry their code in byte 3.
        /// </summary>
        internal static byte[] CreateReadCommand(ReadCommand command)
        {
            return CopyWithCommandId((byte)command, ReadBase);
        }

        /// <summary>
        /// enabled maps directly into byte 3, where true gives 1. active is inverted into byte 4:
        /// true gives 0 and false gives 1. So enabled true with active true produces 1 in byte 3
        /// and 0 in byte 4.
        /// </summary>
        internal static byte[] CreateReadRelayStatus(bool enabled, bool active)
        {
            byte first;
            if (enabled)
            {
                first = 1;
            }
            else
            {
                first = 0;
            }

            byte second;
            if (active)
            {
                second = 0;
            }
            else
            {
                second = 1;
            }

            byte[] cmd = CreateReadCommand(ReadCommand.Code35);
            cmd[3] = first;
            cmd[4] = second;
            return cmd;
        }

        /// <summary>
        /// Byte 3 takes the value as it is. Byte 4 holds active inverted, as in
        /// CreateReadRelayStatus, so active false writes 1.
        /// </summary>
        internal static byte[] CreateReadDimmer(byte value, bool active)
        {
            byte flag;
            if (active)
            {
                flag = 0;
            }
            else
            {
                flag = 1;
            }

            byte[] cmd = CreateReadCommand(ReadCommand.Code37);
            cmd[3] = value;
            cmd[4] = flag;
            return cmd;
        }

        internal static byte[] CreateReadLevel(byte value)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code32);
            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// Splits the 16-bit value little-endian: the low byte goes into byte 3 and the high byte
        /// into byte 4. For 4660 that is 52 in byte 3 and 18 in byte 4, since 18 × 256 + 52 = 4660.
        /// Every Word builder uses the same split, and the ushort parsers reverse it.
        /// </summary>
        internal static byte[] CreateReadCounter(ushort value)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code161);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// Writes the mode's numeric value into byte 3. Enum casts are not range-checked, so a mode
        /// made from an undefined byte passes through unchanged.
        /// </summary>
        internal static byte[] CreateReadMode(ControlMode mode)
        {
            byte value = (byte)mode;
            byte[] cmd = CreateReadCommand(ReadCommand.Code160);
            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// Unlike CreateReadMode, this builder writes the mode into byte 2 and leaves bytes 3 and 4
        /// at their base values.
        /// </summary>
        internal static byte[] CreateReadOutputMode(OutputMode mode)
        {
            byte value = (byte)mode;
            byte[] cmd = CreateReadCommand(ReadCommand.Code170);
            cmd[2] = value;
            return cmd;
        }

        /// <summary>
        /// Only the true case writes byte 2, setting bit 4 (16); false leaves the base value.
        /// FlagB, FlagD and FlagE use bit 0 (1) in the same way.
        /// </summary>
        internal static byte[] CreateReadFlagA(bool flag)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code167);
            if (flag)
            {
                cmd[2] = 16;
            }

            return cmd;
        }

        internal static byte[] CreateReadFlagB(bool flag)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code168);
            if (flag)
            {
                cmd[2] = 1;
            }

            return cmd;
        }

        /// <summary>
        /// Byte 2 carries flag in bit 6 (64) and the low six bits of value in bits 0 to 5; bits 6
        /// and 7 of value are dropped. flag true with value 10 gives 74, and value 70 without the
        /// flag gives 6.
        /// </summary>
        internal static byte[] CreateReadFlagC(bool flag, byte value)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code169);
            if (flag)
            {
                cmd[2] = 64;
            }

            cmd[2] |= (byte)(value & 63);
            return cmd;
        }

        internal static byte[] CreateReadFlagD(bool flag)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code164);
            if (flag)
            {
                cmd[2] = 1;
            }

            return cmd;
        }

        internal static byte[] CreateReadFlagE(bool flag)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code165);
            if (flag)
            {
                cmd[2] = 1;
            }

            return cmd;
        }

        /// <summary>
        /// Only the low nibble of first is kept in byte 2, so 18 becomes 2. second goes into byte 3
        /// without a mask.
        /// </summary>
        internal static byte[] CreateReadPair(byte first, byte second)
        {
            byte[] cmd = CreateReadCommand(ReadCommand.Code171);
            cmd[2] = (byte)(first & 15);
            cmd[3] = second;
            return cmd;
        }

        #endregion

        #region 機器コマンド

        /// <summary>
        /// Base for every monitor frame: byte 0 comes from this table, byte 3 receives the code and
        /// byte 4 the payload. It is read only through copies in CreateMonitorCommand, so a change
        /// here alters every monitor frame.
        /// </summary>
        private static readonly byte[] MonitorTemplate = new byte[]
        {
            48,
            0,
            0,
            0,
            0
        };

        /// <summary>
        /// Codes written into byte 0 of a set/order frame by CreateSetOrderCommand. Code206 serves
        /// both CreateSetOrderNibble and CreateSetLanModeLegacy, which build identical frames.
        /// </summary>
        internal enum SetOrderCommand : byte
        {
            Code0 = 0,
            Code8 = 8,
            Code179 = 179,
            Code29 = 29,
            Code31 = 31,
            Code180 = 180,
            Code1 = 1,
            Code2 = 2,
            Code3 = 3,
            Code4 = 4,
            Code5 = 5,
            Code6 = 6,
            Code7 = 7,
            Code13 = 13,
            Code10 = 10,
            Code12 = 12,
            Code23 = 23,
            Code9 = 9,
            Code20 = 20,
            Code21 = 21,
            Code22 = 22,
            Code25 = 25,
            Code26 = 26,
            Code27 = 27,
            Code28 = 28,
            Code14 = 14,
            Code176 = 176,
            Code182 = 182,
            Code203 = 203,
            Code204 = 204,
            Code199 = 199,
            Code190 = 190,
            Code200 = 200,
            Code191 = 191,
            Code185 = 185,
            Code187 = 187,
            Code201 = 201,
            Code197 = 197,
            Code198 = 198,
            Code186 = 186,
            Code177 = 177,
            Code205 = 205,
            Code189 = 189,
            Code202 = 202,
            Code188 = 188,
            Code184 = 184,
            Code178 = 178,
            Code30 = 30,
            Code16 = 16,
            Code17 = 17,
            Code11 = 11,
            Code192 = 192,
            Code195 = 195,
            Code196 = 196,
            Code206 = 206,
            Code207 = 207,
            Code194 = 194,
            Code224 = 224,
            Code225 = 225,
        }

        /// <summary>
        /// Uses the same little-endian split as CreateReadCounter: low byte in byte 3, high byte in
        /// byte 4. WordE through WordK repeat it with other codes.
        /// </summary>
        internal static byte[] CreateSetOrderWordD(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code182);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderValueG(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code203);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderWordE(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code204);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderWordF(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code199);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderWordG(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code190);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderWordH(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code200);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderWordI(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code191);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// flag true sets bit 4 (16) of byte 2; false leaves byte 2 at its base value.
        /// </summary>
        internal static byte[] CreateSetOrderFlagB(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code12);
            if (flag)
            {
                cmd[2] = 16;
            }

            return cmd;
        }

        /// <summary>
        /// The local index is fixed at 1, so byte 2 always comes out as 16 (1 shifted into the high
        /// nibble), and byte 3 is explicitly set to 0. The frame takes no input.
        /// </summary>
        internal static byte[] CreateSetOrderDefault()
        {
            int index = 1;
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code185);
            cmd[2] = (byte)((index & 15) << 4);
            cmd[3] = 0;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueH(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code187);
            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// first and second go into bytes 2 and 3 in parameter order, without masks. Compare
        /// CreateSetOrderPairA, which places them in swapped order.
        /// </summary>
        internal static byte[] CreateSetOrderPairG(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code197);
            cmd[2] = first;
            cmd[3] = second;
            return cmd;
        }

        internal static byte[] CreateSetOrderPairH(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code198);
            cmd[2] = first;
            cmd[3] = second;
            return cmd;
        }

        internal static byte[] CreateSetOrderWordJ(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code186);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// Packs byte 2 as bit 7 for topFlag, bits 4 to 6 for upper (masked to three bits) and bits
        /// 0 to 3 for lower. lower is ORed in without a mask, so it must stay within 0 to 15 or it
        /// bleeds into upper and the top flag. topFlag true, upper 5, lower 3 gives 128 + 80 + 3 =
        /// 211. option sets byte 3 to 1, and value fills byte 4. TryGetComplexStatus reads back the
        /// same layout.
        /// </summary>
        internal static byte[] CreateSetOrderFlags(bool topFlag, byte upper, byte lower, bool option, byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code177);
            byte packed = 0;
            if (topFlag)
            {
                packed |= 128;
            }

            packed |= (byte)((upper & 7) << 4);
            packed |= lower;
            cmd[2] = packed;
            if (option)
            {
                cmd[3] = 1;
            }

            cmd[4] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderWordK(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code205);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// Puts the flag in bit 0 of byte 3, unlike FlagB, which uses bit 4 of byte 2. FlagD and
        /// FlagE follow this form with their own codes.
        /// </summary>
        internal static byte[] CreateSetOrderFlagC(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code189);
            if (flag)
            {
                cmd[3] = 1;
            }

            return cmd;
        }

        internal static byte[] CreateSetOrderFlagD(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code188);
            if (flag)
            {
                cmd[3] = 1;
            }

            return cmd;
        }

        internal static byte[] CreateSetOrderValueI(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code202);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueJ(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code184);
            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// Copies the three bytes in order into bytes 2 to 4, without masks.
        /// </summary>
        internal static byte[] CreateSetOrderTripleB(byte first, byte second, byte third)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code178);
            cmd[2] = first;
            cmd[3] = second;
            cmd[4] = third;
            return cmd;
        }

        /// <summary>
        /// Spreads four inputs over bytes 2 to 4. Byte 2 holds upper in bits 4 to 6 and the low
        /// nibble of mixed. Byte 3 always has bit 7 set, bits 4 and 5 of mixed moved up to bits 5
        /// and 6, and lower in bits 0 to 4. Byte 4 is value. Upper 3, lower 10 and mixed 37 give
        /// byte 2 = 53 and byte 3 = 202. Bits 6 and 7 of mixed are dropped. TryGetMixedFields
        /// unpacks the same arrangement.
        /// </summary>
        internal static byte[] CreateSetOrderPacked(byte upper, byte lower, byte value, byte mixed)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code30);
            byte second = 0;
            byte third = 0;
            second |= (byte)((upper & 7) << 4);
            second |= (byte)(mixed & 15);
            third |= 128;
            third |= (byte)((mixed & 48) << 1);
            third |= (byte)(lower & 31);

            cmd[2] = second;
            cmd[3] = third;
            cmd[4] = value;
            return cmd;
        }

        /// <summary>
        /// Writes the value into byte 1, the slot just after the code. RowB does the same with
        /// another code.
        /// </summary>
        internal static byte[] CreateSetOrderRowA(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code16);
            cmd[1] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderRowB(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code17);
            cmd[1] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderFlagE(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code201);
            if (flag)
            {
                cmd[3] = 1;
            }

            return cmd;
        }

        /// <summary>
        /// Returns a frame with only the code set in byte 0.
        /// </summary>
        internal static byte[] CreateSetOrderEmpty()
        {
            return CreateSetOrderCommand(SetOrderCommand.Code11);
        }

        /// <summary>
        /// Fills all four bytes after the code in parameter order, without masks. QuadB, QuadC and
        /// QuadD differ only in the code.
        /// </summary>
        internal static byte[] CreateSetOrderQuadA(byte first, byte second, byte third, byte fourth)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code192);
            cmd[1] = first;
            cmd[2] = second;
            cmd[3] = third;
            cmd[4] = fourth;
            return cmd;
        }

        internal static byte[] CreateSetOrderQuadB(byte first, byte second, byte third, byte fourth)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code195);
            cmd[1] = first;
            cmd[2] = second;
            cmd[3] = third;
            cmd[4] = fourth;
            return cmd;
        }

        internal static byte[] CreateSetOrderQuadC(byte first, byte second, byte third, byte fourth)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code196);
            cmd[1] = first;
            cmd[2] = second;
            cmd[3] = third;
            cmd[4] = fourth;
            return cmd;
        }

        /// <summary>
        /// Keeps only the low nibble in byte 2, so 20 becomes 4.
        /// </summary>
        internal static byte[] CreateSetOrderNibble(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code206);
            cmd[2] = (byte)(value & 15);
            return cmd;
        }

        /// <summary>
        /// Builds exactly the same bytes as CreateSetOrderNibble. The Obsolete attribute has no
        /// error flag, so call sites only get a compiler warning.
        /// </summary>
        [System.Obsolete("Use CreateSetLANCommunicationModeCommand method.")]
        internal static byte[] CreateSetLanModeLegacy(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code206);
            cmd[2] = (byte)(value & 15);
            return cmd;
        }

        /// <summary>
        /// Unlike most Value builders, which fill byte 3, this one writes the value unmasked into
        /// byte 2.
        /// </summary>
        internal static byte[] CreateSetOrderValueK(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code207);
            cmd[2] = value;
            return cmd;
        }

        /// <summary>
        /// Sets bit 0 of byte 2 when true. FlagG repeats this with Code225.
        /// </summary>
        internal static byte[] CreateSetOrderFlagF(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code224);
            if (flag)
            {
                cmd[2] = 1;
            }

            return cmd;
        }

        internal static byte[] CreateSetOrderFlagG(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code225);
            if (flag)
            {
                cmd[2] = 1;
            }

            return cmd;
        }

        internal static byte[] CreateSetOrderQuadD(byte first, byte second, byte third, byte fourth)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code194);
            cmd[1] = first;
            cmd[2] = second;
            cmd[3] = third;
            cmd[4] = fourth;
            return cmd;
        }

        /// <summary>
        /// Copies source element by element, so the shared base arrays are never handed out, then
        /// overwrites byte 0 with the code. The copy has the source's length, five bytes for both
        /// bases. Any failure, such as a null source, is rethrown as MILCOSCommException with the
        /// original as the inner exception. Read and set/order builders both end up here, so both
        /// report the same message resource.
        /// </summary>
        private static byte[] CopyWithCommandId(byte commandId, byte[] source)
        {
            try
            {
                byte[] cmd = new byte[source.Length];
                for (int i = 0; i < source.Length; i++)
                {
                    cmd[i] = source[i];
                }

                cmd[0] = commandId;
                return cmd;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(
                    NORDERIX.MILCOSComm.Properties.Resources.CREATE_SET_OR_ORDER_COMMAND_FAILURE_MESSAGE,
                    ex);
            }
        }

        /// <summary>
        /// 制御コマンドを生成する。
        /// </summary>
        internal static byte[] CreateSetOrderCommand(SetOrderCommand command)
        {
            return CopyWithCommandId((byte)command, SetOrderBase);
        }

        /// <summary>
        /// The flag sense is inverted: bit 7 of byte 2 is set when enabled is false and left clear
        /// when it is true. Parsers such as TryGetStatusLevel read that bit the same way and report
        /// active only when it is clear.
        /// </summary>
        internal static byte[] CreateSetOrderWithFlag(byte value, bool enabled)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code0);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// Combines the inverted enable bit in byte 2 with the little-endian word in bytes 3 and 4.
        /// </summary>
        internal static byte[] CreateSetOrderWord(ushort value, bool enabled)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code1);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        internal static byte[] CreateSetOrderValueA(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code2);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueB(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code3);
            cmd[3] = value;
            return cmd;
        }

        /// <summary>
        /// Byte 2 collects two settings: bit 7 when not enabled, and one mode bit, 16 for mode 1 or
        /// 32 for mode 2. Any other mode, including 0, adds no bit. enabled false with mode 2 gives
        /// 160. TryGetLevelWithFlag decodes bits 4 and 5 back into 0 to 2, but only while bit 7 is
        /// clear.
        /// </summary>
        internal static byte[] CreateSetOrderWithMode(byte value, bool enabled, byte mode)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code4);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            switch (mode)
            {
                case 1:
                    cmd[2] |= 16;
                    break;
                case 2:
                    cmd[2] |= 32;
                    break;
            }

            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueC(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code5);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueD(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code6);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderValueE(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code7);
            cmd[3] = value;
            return cmd;
        }

        internal static byte[] CreateSetOrderWordB(ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code13);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// The parameters land out of order: index goes into byte 3 and value into byte 4, with the
        /// inverted enable bit in byte 2.
        /// </summary>
        internal static byte[] CreateSetOrderWithIndex(byte value, bool enabled, byte index)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code20);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            cmd[3] = index;
            cmd[4] = value;
            return cmd;
        }

        /// <summary>
        /// mode is shifted into bit 4 and up of byte 2 without a mask, so modes 0 to 7 fill bits 4
        /// to 6. Mode 8 or more reaches bit 7, the same bit used for disabled. enabled true with
        /// mode 3 gives 48. TryGetUShortWithMode reads bits 4 to 6 back and rejects values above 6.
        /// </summary>
        internal static byte[] CreateSetOrderWordWithMode(ushort value, bool enabled, byte mode)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code23);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            cmd[2] |= (byte)(mode << 4);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// first and second are swapped in the frame: second goes into byte 3 and first into byte
        /// 4. PairB does the same, while PairC to PairE keep parameter order.
        /// </summary>
        internal static byte[] CreateSetOrderPairA(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code21);
            cmd[3] = second;
            cmd[4] = first;
            return cmd;
        }

        internal static byte[] CreateSetOrderPairB(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code22);
            cmd[3] = second;
            cmd[4] = first;
            return cmd;
        }

        /// <summary>
        /// Uses the same byte 2 layout as CreateSetOrderWithMode: bit 7 when not enabled, plus 16
        /// or 32 for mode 1 or 2. value goes into byte 3 and extra into byte 4.
        /// </summary>
        internal static byte[] CreateSetOrderWithSchedule(byte value, bool enabled, byte mode, byte extra)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code25);
            if (!enabled)
            {
                cmd[2] = 128;
            }

            switch (mode)
            {
                case 1:
                    cmd[2] |= 16;
                    break;
                case 2:
                    cmd[2] |= 32;
                    break;
            }

            cmd[3] = value;
            cmd[4] = extra;
            return cmd;
        }

        internal static byte[] CreateSetOrderPairC(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code26);
            cmd[3] = first;
            cmd[4] = second;
            return cmd;
        }

        internal static byte[] CreateSetOrderPairD(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code27);
            cmd[3] = first;
            cmd[4] = second;
            return cmd;
        }

        internal static byte[] CreateSetOrderPairE(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code28);
            cmd[3] = first;
            cmd[4] = second;
            return cmd;
        }

        /// <summary>
        /// nibble goes into the high half of byte 2 without a mask. Bits above bit 3 are lost in
        /// the byte cast, so 18 lands as 2 in the high nibble, giving 32.
        /// </summary>
        internal static byte[] CreateSetOrderWordWithNibble(ushort value, byte nibble)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code14);
            cmd[2] = (byte)(nibble << 4);
            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }

        /// <summary>
        /// Here the flag is not inverted: true sets bit 7 of byte 2. first and second fill bytes 3
        /// and 4 in order.
        /// </summary>
        internal static byte[] CreateSetOrderWithTime(bool flag, byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code10);
            if (flag)
            {
                cmd[2] = 128;
            }

            cmd[3] = first;
            cmd[4] = second;
            return cmd;
        }

        /// <summary>
        /// Both branches write byte 2 explicitly: true gives 1 and false gives 0.
        /// </summary>
        internal static byte[] CreateSetOrderFlag(bool flag)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code179);
            if (flag)
            {
                cmd[2] = 1;
            }
            else
            {
                cmd[2] = 0;
            }

            return cmd;
        }

        /// <summary>
        /// Byte 2 packs low and high as nibbles, so low 2 and high 3 give 50. If either first or
        /// second is 255, bytes 3 and 4 are both forced to 255 and shifted is ignored. Otherwise
        /// byte 3 holds shifted in bits 5 to 7 with first ORed below it, and byte 4 is second:
        /// shifted 2 with first 10 gives 74. first is not masked, so a value above 31 overlaps the
        /// shifted bits.
        /// </summary>
        internal static byte[] CreateSetOrderWithRange(byte low, byte high, byte first, byte second, byte shifted)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code8);
            cmd[2] = low;
            cmd[2] |= (byte)(high << 4);
            if (first == 255 || second == 255)
            {
                cmd[3] = 255;
                cmd[4] = 255;
            }
            else
            {
                cmd[3] = (byte)(shifted << 5);
                cmd[3] |= first;
                cmd[4] = second;
            }

            return cmd;
        }

        /// <summary>
        /// value goes into byte 2, and byte 3 always carries 128 whatever the input.
        /// </summary>
        internal static byte[] CreateSetOrderValueF(byte value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code29);
            cmd[2] = value;
            cmd[3] = 128;
            return cmd;
        }

        /// <summary>
        /// The order is reversed: second goes into byte 2 and first into byte 3. Byte 4 keeps its
        /// base value.
        /// </summary>
        internal static byte[] CreateSetOrderPairF(byte first, byte second)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code31);
            cmd[2] = second;
            cmd[3] = first;
            return cmd;
        }

        /// <summary>
        /// Byte 3 packs high in bits 4 to 7 with low below it, so low 5 and high 2 give 37. first
        /// and third fill bytes 2 and 4. low is not masked, so it has to stay under 16 to keep out
        /// of the high nibble.
        /// </summary>
        internal static byte[] CreateSetOrderQuad(byte first, byte low, byte third, byte high)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code180);
            cmd[2] = first;
            cmd[3] = (byte)(high << 4);
            cmd[3] |= low;
            cmd[4] = third;
            return cmd;
        }

        /// <summary>
        /// mode decides which later fields survive. Modes 0 and 1 keep second but zero third, mode
        /// 2 zeroes both, and mode 3 keeps both. Any other mode returns null with no frame, which
        /// callers must check. Mode 2 with 7 and 9 yields bytes 2 to 4 of 2, 0, 0.
        /// </summary>
        internal static byte[] CreateSetOrderTriple(byte mode, byte second, byte third)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code176);
            switch (mode)
            {
                case 0:
                case 1:
                    third = 0;
                    break;
                case 2:
                    third = 0;
                    second = 0;
                    break;
                case 3:
                    break;
                default:
                    return null;
            }

            cmd[2] = mode;
            cmd[3] = second;
            cmd[4] = third;
            return cmd;
        }

        /// <summary>
        /// flag sets bit 4 (16) of byte 2, and the word is split little-endian into bytes 3 and 4.
        /// </summary>
        internal static byte[] CreateSetOrderWordC(bool flag, ushort value)
        {
            byte[] cmd = CreateSetOrderCommand(SetOrderCommand.Code9);
            if (flag)
            {
                cmd[2] = 16;
            }

            cmd[3] = (byte)(value & 255);
            cmd[4] = (byte)((value & 65280) >> 8);
            return cmd;
        }
        #endregion

        #region 応答解析

        /// <summary>
        /// Gate for every parser below. A null reply, one shorter than five bytes, or one whose
        /// first byte is not the expected type all give false. Longer arrays pass, and only bytes 0
        /// to 4 are ever read, so each parser can index up to 4 without further checks.
        /// </summary>
        internal static bool IsValidResponse(byte[] response, ResponseType type)
        {
            if (response == null || response.Length < 5)
            {
                return false;
            }

            if (response[0] != (byte)type)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The out value is preset to 255, which is what a rejected reply leaves. The result is the
        /// low nibble of byte 2 with no range check, so 0 to 15. Callers should rely on the return
        /// value, because some parsers below preset 0 instead.
        /// </summary>
        internal static bool TryGetChannelCount(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack82))
            {
                return false;
            }

            value = (byte)(response[2] & 15);
            return true;
        }

        /// <summary>
        /// Reads all of byte 3, without any range check.
        /// </summary>
        internal static bool TryGetChannelIndex(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack83))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        /// <summary>
        /// Adds two checks beyond the type. The low nibble of byte 2 must equal channelForCheck,
        /// and byte 3 must be at most 200. A reply for channel 2 checked against channel 3 returns
        /// false with value still 255. A level of 201 returns false with value already set to 201.
        /// </summary>
        internal static bool TryGetCurrentDimmer(byte[] response, out byte value, byte channelForCheck)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack67))
            {
                return false;
            }

            if ((byte)(response[2] & 15) != channelForCheck)
            {
                return false;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marked Obsolete with the error flag set, so any call to it fails to compile. It reads
        /// bit 7 of byte 2 as active when the bit is clear, and byte 3 as a level up to 200, with
        /// no channel check.
        /// </summary>
        [System.Obsolete("Use GetCurrentDimmer(byte[] responseData, out byte dimmerHalf, byte circuitNoForCheck).", true)]
        internal static bool TryGetDimmerState(byte[] response, out byte value, out bool active)
        {
            value = byte.MaxValue;
            active = true;
            if (!IsValidResponse(response, ResponseType.Ack67))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// After the channel check on the low nibble of byte 2, bytes 3 and 4 are joined
        /// little-endian, so 52 and 18 give 4660. The result has no range check.
        /// </summary>
        internal static bool TryGetCurrentPower(byte[] response, out ushort value, byte channelForCheck)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack104))
            {
                return false;
            }

            if ((byte)(response[2] & 15) != channelForCheck)
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Also fails to compile at any call site. It matches TryGetCurrentPower without the
        /// channel check.
        /// </summary>
        [System.Obsolete("Use GetCurrentPower(byte[] responseData, out ushort power, byte circuitNoForCheck).", true)]
        internal static bool TryGetPowerValue(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack104))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Joins bytes 3 and 4 little-endian for type 81, with no range check.
        /// </summary>
        internal static bool TryGetEnergy(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack81))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// slot is the low nibble of byte 2 and must be 0 to 7; kind is the low nibble of byte 3
        /// and must be 0 to 2. Upper nibbles are ignored, so byte 2 of 37 gives slot 5. If slot
        /// fails, kind stays 255. If kind fails, slot keeps its parsed value.
        /// </summary>
        internal static bool TryGetScheduleSlot(byte[] response, out byte slot, out byte kind)
        {
            slot = byte.MaxValue;
            kind = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack80))
            {
                return false;
            }

            slot = (byte)(response[2] & 15);
            if (slot > 7)
            {
                return false;
            }

            kind = (byte)(response[3] & 15);
            if (kind > 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Byte 2 must be exactly 0 or 1. Any other value, even 2, makes the method return false
        /// rather than count as true, and value stays false.
        /// </summary>
        internal static bool TryGetBoolFlag(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack101))
            {
                return false;
            }

            switch (response[2])
            {
                case 0:
                    value = false;
                    break;
                case 1:
                    value = true;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks five fields in order and stops at the first bad one, leaving later outputs at
        /// 255. Byte 2 holds low in bits 0 to 3 (1 to 4) and high in bits 4 to 7 (1 to 10). Byte 3
        /// holds weekday in bits 5 to 7 (0 to 6) and hour in bits 0 to 4 (0 to 23, or 31). Byte 4
        /// is minute (0 to 59, or 63). Byte 3 of 79 gives weekday 2 and hour 15.
        /// </summary>
        internal static bool TryGetClockTime(byte[] response, out byte low, out byte high, out byte hour, out byte minute, out byte weekday)
        {
            low = byte.MaxValue;
            high = byte.MaxValue;
            weekday = byte.MaxValue;
            hour = byte.MaxValue;
            minute = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack96))
            {
                return false;
            }

            low = (byte)(response[2] & 15);
            if (low == 0 || low > 4)
            {
                return false;
            }

            high = (byte)((response[2] & 240) >> 4);
            if (high == 0 || high > 10)
            {
                return false;
            }

            weekday = (byte)((response[3] & 224) >> 5);
            if (weekday > 6)
            {
                return false;
            }

            hour = (byte)(response[3] & 31);
            if (hour > 23 && hour != 31)
            {
                return false;
            }

            minute = response[4];
            if (minute > 59 && minute != 63)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// weekday comes from byte 3 and may be 0 to 7, one more than TryGetClockTime allows. index
        /// is all of byte 2, 0 to 4. weekday is checked first, so a bad weekday leaves index at
        /// 255.
        /// </summary>
        internal static bool TryGetWeekday(byte[] response, out byte weekday, out byte index)
        {
            weekday = byte.MaxValue;
            index = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack97))
            {
                return false;
            }

            weekday = response[3];
            if (weekday > 7)
            {
                return false;
            }

            index = response[2];
            if (index > 4)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The period reply checks four fields in order: day (1 to 30), count (high nibble of byte
        /// 3, 0 to 4, or 15 returned as 255), month (low nibble, 0 to 12 or 15) and last (0 to 31 or 255). Parsing stops
        /// at the first field out of range.
        /// </summary>
        internal static bool TryGetSchedulePeriod(byte[] response, out byte day, out byte month, out byte last, out byte count)
        {
            // All four outputs are preset to 255. On a false return, the fields read before the
            // failing one keep their raw values. Month 15 is returned as 15, unlike count, which
            // is remapped.
            day = byte.MaxValue;
            count = byte.MaxValue;
            month = byte.MaxValue;
            last = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack102))
            {
                return false;
            }

            day = response[2];
            if (day == 0 || day > 30)
            {
                return false;
            }

            count = (byte)((response[3] & 240) >> 4);
            // 0 and 15 mark an unset slot. 15 is what is left of the 255 a clear writes, so it is
            // returned as 255, the marker callers test.
            if (count == 15)
            {
                count = byte.MaxValue;
            }
            else if (count > 4)
            {
                return false;
            }

            month = (byte)(response[3] & 15);
            if (month > 12 && month != 15)
            {
                return false;
            }

            last = response[4];
            if (last > 31 && last != 255)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// active is true when bit 7 of byte 2 is clear, the inverse of the bit
        /// CreateSetOrderWithFlag sets for disabled. The level in byte 3 must be at most 200. On
        /// failure, active still holds the decoded state.
        /// </summary>
        internal static bool TryGetStatusLevel(byte[] response, out byte value, out bool active)
        {
            value = byte.MaxValue;
            active = true;
            if (!IsValidResponse(response, ResponseType.Ack69))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads bit 7 of byte 2 as TryGetStatusLevel does, and joins bytes 3 and 4 into a
        /// little-endian word with no range check.
        /// </summary>
        internal static bool TryGetStatusValue(byte[] response, out ushort value, out bool active)
        {
            value = ushort.MaxValue;
            active = true;
            if (!IsValidResponse(response, ResponseType.Ack70))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Reads byte 3 as a level capped at 200 and ignores bytes 1 and 2. TryGetLevelB is the
        /// same for type 72.
        /// </summary>
        internal static bool TryGetLevelA(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack71))
            {
                return false;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        internal static bool TryGetLevelB(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack72))
            {
                return false;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// mode is decoded only while bit 7 of byte 2 is clear: bits 4 and 5 give 0 to 2, and 3 is
        /// rejected. When bit 7 is set, active is false and mode is forced to 0 whatever those bits
        /// hold. Byte 2 of 32 gives active true and mode 2, while 160 gives active false and mode
        /// 0. This mirrors the byte 2 built by CreateSetOrderWithMode.
        /// </summary>
        internal static bool TryGetLevelWithFlag(byte[] response, out byte value, out bool active, out byte mode)
        {
            value = byte.MaxValue;
            active = true;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack74))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
                mode = (byte)((response[2] & 48) >> 4);
                if (mode > 2)
                {
                    return false;
                }
            }
            else
            {
                active = false;
                mode = 0;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns byte 3 raw, with no range check. TryGetByteD and TryGetByteE differ only in the
        /// expected type.
        /// </summary>
        internal static bool TryGetByteC(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack75))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        internal static bool TryGetByteD(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack76))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        internal static bool TryGetByteE(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack77))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        /// <summary>
        /// Joins bytes 3 and 4 little-endian with no range check.
        /// </summary>
        internal static bool TryGetUShortA(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack214))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Here mode is all of byte 3 (0 to 6) and the level is byte 4 (up to 200), one position
        /// later than in TryGetStatusLevel. Bit 7 of byte 2 gives active as elsewhere, and mode is
        /// checked before the level.
        /// </summary>
        internal static bool TryGetStateAndValue(byte[] response, out byte value, out bool active, out byte mode)
        {
            value = byte.MaxValue;
            active = true;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack86))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            mode = response[3];
            if (mode > 6)
            {
                return false;
            }

            value = response[4];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// mode comes from bits 4 to 6 of byte 2 and must be 0 to 6, so 7 fails. Bit 7 sets active
        /// independently. Byte 2 of 176 gives active false and mode 3. The word in bytes 3 and 4 is
        /// read only after mode passes.
        /// </summary>
        internal static bool TryGetUShortWithMode(byte[] response, out ushort value, out bool active, out byte mode)
        {
            value = ushort.MaxValue;
            active = true;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack95))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
            }
            else
            {
                active = false;
            }

            mode = (byte)((response[2] & 112) >> 4);
            if (mode > 6)
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Checks mode from byte 3 (0 to 6), then value from byte 4 (up to 200). TryGetPairB does
        /// the same for type 88.
        /// </summary>
        internal static bool TryGetPairA(byte[] response, out byte value, out byte mode)
        {
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack87))
            {
                return false;
            }

            mode = response[3];
            if (mode > 6)
            {
                return false;
            }

            value = response[4];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        internal static bool TryGetPairB(byte[] response, out byte value, out byte mode)
        {
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack88))
            {
                return false;
            }

            mode = response[3];
            if (mode > 6)
            {
                return false;
            }

            value = response[4];
            if (value > 200)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Extends the TryGetLevelWithFlag layout with a pattern in byte 4 that must be 0 to 6.
        /// Checks run mode, then level, then pattern, so a failure leaves the later outputs at 255.
        /// </summary>
        internal static bool TryGetFlagAndLevel(byte[] response, out byte value, out bool active, out byte mode, out byte pattern)
        {
            value = byte.MaxValue;
            active = true;
            mode = byte.MaxValue;
            pattern = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack90))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                active = true;
                mode = (byte)((response[2] & 48) >> 4);
                if (mode > 2)
                {
                    return false;
                }
            }
            else
            {
                active = false;
                mode = 0;
            }

            value = response[3];
            if (value > 200)
            {
                return false;
            }

            pattern = response[4];
            switch (pattern)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Takes byte 3 unchecked and limits only mode in byte 4 to 0 to 6, the reverse placement
        /// of TryGetPairA. TryGetPairD and TryGetPairE repeat this.
        /// </summary>
        internal static bool TryGetPairC(byte[] response, out byte value, out byte mode)
        {
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack91))
            {
                return false;
            }

            value = response[3];
            mode = response[4];
            if (mode > 6)
            {
                return false;
            }

            return true;
        }

        internal static bool TryGetPairD(byte[] response, out byte value, out byte mode)
        {
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack92))
            {
                return false;
            }

            value = response[3];
            mode = response[4];
            if (mode > 6)
            {
                return false;
            }

            return true;
        }

        internal static bool TryGetPairE(byte[] response, out byte value, out byte mode)
        {
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack93))
            {
                return false;
            }

            value = response[3];
            mode = response[4];
            if (mode > 6)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// index is bits 4 to 6 of byte 2 and must be 0 to 6; bit 7 and the low nibble are ignored.
        /// Byte 2 of 80 gives index 5.
        /// </summary>
        internal static bool TryGetUShortWithIndex(byte[] response, out ushort value, out byte index)
        {
            value = ushort.MaxValue;
            index = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack215))
            {
                return false;
            }

            index = (byte)((response[2] & 112) >> 4);
            if (index > 6)
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// The polarity differs from the active outputs above: flag is true when bit 7 of byte 2 is
        /// set. Byte 3 is taken raw, and byte 4 must be 0 to 6.
        /// </summary>
        internal static bool TryGetFlaggedBytes(byte[] response, out bool flag, out byte value, out byte mode)
        {
            flag = true;
            value = byte.MaxValue;
            mode = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack85))
            {
                return false;
            }

            if (((response[2] & 128) >> 7) == 0)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }

            value = response[3];
            mode = response[4];
            if (mode > 6)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns bytes 2 to 4 in order, with no checks.
        /// </summary>
        internal static bool TryGetTripleBytes(byte[] response, out byte first, out byte second, out byte third)
        {
            first = byte.MaxValue;
            second = byte.MaxValue;
            third = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack98))
            {
                return false;
            }

            first = response[2];
            second = response[3];
            third = response[4];
            return true;
        }

        /// <summary>
        /// TryGetUShortB through TryGetUShortK each join bytes 3 and 4 little-endian for their own
        /// type, with no range check. Only the failure preset differs: 255 for most, and 0 for
        /// TryGetUShortJ.
        /// </summary>
        internal static bool TryGetUShortB(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack73))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortC(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack105))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Returns byte 3 raw. TryGetByteH and TryGetByteI match this for other types.
        /// </summary>
        internal static bool TryGetByteF(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack209))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        internal static bool TryGetUShortD(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack210))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortE(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack126))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortF(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack211))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortG(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack127))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortH(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack212))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        internal static bool TryGetUShortI(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack64))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Unlike most parsers, this one and several after it preset their outputs to 0. A false
        /// return therefore cannot be told apart from a zero reading by the out values alone.
        /// </summary>
        internal static bool TryGetByteG(byte[] response, out byte value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack112))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        /// <summary>
        /// Returns bytes 2 and 3 raw.
        /// </summary>
        internal static bool TryGetTwoBytes(byte[] response, out byte first, out byte second)
        {
            first = 0;
            second = 0;
            if (!IsValidResponse(response, ResponseType.Ack124))
            {
                return false;
            }

            first = response[2];
            second = response[3];
            return true;
        }

        /// <summary>
        /// first is all of byte 2, but second keeps only the low nibble of byte 3.
        /// TryGetNibbleAndByteB splits the other way.
        /// </summary>
        internal static bool TryGetNibbleAndByte(byte[] response, out byte first, out byte second)
        {
            first = 0;
            second = 0;
            if (!IsValidResponse(response, ResponseType.Ack125))
            {
                return false;
            }

            first = response[2];
            second = (byte)(response[3] & 15);
            return true;
        }

        internal static bool TryGetUShortJ(byte[] response, out ushort value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack111))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Unpacks the byte 2 layout of CreateSetOrderFlags: bit 7 is topFlag, bits 4 to 6 are
        /// upper and bits 0 to 3 are lower. option is true when any of the low four bits of byte 3
        /// is set, and value is byte 4. Byte 2 of 211 gives true, 5 and 3. No field is
        /// range-checked.
        /// </summary>
        internal static bool TryGetComplexStatus(byte[] response, out bool topFlag, out byte upper, out byte lower, out bool option, out byte value)
        {
            topFlag = false;
            upper = 0;
            lower = 0;
            option = false;
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack99))
            {
                return false;
            }

            if ((response[2] & 128) != 0)
            {
                topFlag = true;
            }

            upper = (byte)((response[2] & 112) >> 4);
            lower = (byte)(response[2] & 15);
            if ((response[3] & 15) != 0)
            {
                option = true;
            }

            value = response[4];
            return true;
        }

        internal static bool TryGetUShortK(byte[] response, out ushort value)
        {
            value = ushort.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack116))
            {
                return false;
            }

            value = (ushort)(response[4] << 8 | response[3]);
            return true;
        }

        /// <summary>
        /// Looks only at the low nibble of byte 3, so 16 reads as false and 1 as true.
        /// </summary>
        internal static bool TryGetFlagBool(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack114))
            {
                return false;
            }

            if ((response[3] & 15) != 0)
            {
                value = true;
            }

            return true;
        }

        /// <summary>
        /// Unlike TryGetFlagBool, any nonzero byte 3 counts, so 16 reads as true.
        /// </summary>
        internal static bool TryGetNonZeroFlag(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack113))
            {
                return false;
            }

            if (response[3] != 0)
            {
                value = true;
            }

            return true;
        }

        internal static bool TryGetByteH(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack208))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        internal static bool TryGetByteI(byte[] response, out byte value)
        {
            value = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack109))
            {
                return false;
            }

            value = response[3];
            return true;
        }

        /// <summary>
        /// first is all of byte 2, second is the low nibble of byte 3, and third is byte 4.
        /// </summary>
        internal static bool TryGetTripleA(byte[] response, out byte first, out byte second, out byte third)
        {
            first = byte.MaxValue;
            second = byte.MaxValue;
            third = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack100))
            {
                return false;
            }

            first = response[2];
            second = (byte)(response[3] & 15);
            third = response[4];
            return true;
        }

        /// <summary>
        /// Reverses the CreateSetOrderPacked layout. upper is the whole high nibble of byte 2 (four
        /// bits, where the builder masks to three). lower is bits 0 to 4 of byte 3. combined
        /// rebuilds a six-bit value from bits 5 and 6 of byte 3, moved down one place, and the low
        /// nibble of byte 2. flag is bit 7 of byte 3. Bytes 53 and 202 give upper 3, lower 10,
        /// combined 37 and flag true.
        /// </summary>
        internal static bool TryGetMixedFields(byte[] response, out byte upper, out byte lower, out byte value, out byte combined, out bool flag)
        {
            upper = byte.MaxValue;
            lower = byte.MaxValue;
            value = byte.MaxValue;
            combined = byte.MaxValue;
            flag = false;
            if (!IsValidResponse(response, ResponseType.Ack94))
            {
                return false;
            }

            upper = (byte)((response[2] & 240) >> 4);
            lower = (byte)(response[3] & 31);
            value = response[4];
            combined = (byte)(((response[3] & 96) >> 1) | (response[2] & 15));
            if ((response[3] & 128) != 0)
            {
                flag = true;
            }

            return true;
        }

        /// <summary>
        /// Byte 2 holds a sign-and-magnitude number: bits 0 to 5 are the size, bit 6 is the sign
        /// and bit 7 is ignored. Byte 2 of 69 gives -5 and 5 gives 5, so the range is -63 to 63.
        /// The preset 127 lies outside that range.
        /// </summary>
        internal static bool TryGetSignedValue(byte[] response, out sbyte value)
        {
            value = 127;
            if (!IsValidResponse(response, ResponseType.Ack213))
            {
                return false;
            }

            value = (sbyte)(response[2] & 63);
            if ((response[2] & 64) != 0)
            {
                value = (sbyte)(value * -1);
            }

            return true;
        }

        /// <summary>
        /// Returns true when any of the low four bits of byte 2 is set. TryGetBoolNibbleB and
        /// TryGetBoolD read the same bits for other types.
        /// </summary>
        internal static bool TryGetBoolNibble(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack122))
            {
                return false;
            }

            if ((response[2] & 15) != 0)
            {
                value = true;
            }

            return true;
        }

        internal static bool TryGetBoolNibbleB(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack107))
            {
                return false;
            }

            if ((response[2] & 15) != 0)
            {
                value = true;
            }

            return true;
        }

        /// <summary>
        /// Reads byte 2 rather than byte 3.
        /// </summary>
        internal static bool TryGetByteJ(byte[] response, out byte value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack66))
            {
                return false;
            }

            value = response[2];
            return true;
        }

        /// <summary>
        /// first keeps only the low nibble of byte 2; second is all of byte 3.
        /// </summary>
        internal static bool TryGetNibbleAndByteB(byte[] response, out byte first, out byte second)
        {
            first = byte.MaxValue;
            second = byte.MaxValue;
            if (!IsValidResponse(response, ResponseType.Ack115))
            {
                return false;
            }

            first = (byte)(response[2] & 15);
            second = response[3];
            return true;
        }

        /// <summary>
        /// Returns the bytes in reverse order: first is byte 4 and third is byte 2.
        /// </summary>
        internal static bool TryGetTripleB(byte[] response, out byte first, out byte second, out byte third)
        {
            first = 0;
            second = 0;
            third = 0;
            if (!IsValidResponse(response, ResponseType.Ack218))
            {
                return false;
            }

            first = response[4];
            second = response[3];
            third = response[2];
            return true;
        }

        /// <summary>
        /// Also returns byte 1, which most other parsers skip. TryGetFourBytesB, TryGetFourBytesC
        /// and TryGetFourBytesD are identical apart from the type.
        /// </summary>
        internal static bool TryGetFourBytes(byte[] response, out byte first, out byte second, out byte third, out byte fourth)
        {
            first = 0;
            second = 0;
            third = 0;
            fourth = 0;
            if (!IsValidResponse(response, ResponseType.Ack117))
            {
                return false;
            }

            first = response[1];
            second = response[2];
            third = response[3];
            fourth = response[4];
            return true;
        }

        internal static bool TryGetFourBytesB(byte[] response, out byte first, out byte second, out byte third, out byte fourth)
        {
            first = 0;
            second = 0;
            third = 0;
            fourth = 0;
            if (!IsValidResponse(response, ResponseType.Ack120))
            {
                return false;
            }

            first = response[1];
            second = response[2];
            third = response[3];
            fourth = response[4];
            return true;
        }

        internal static bool TryGetFourBytesC(byte[] response, out byte first, out byte second, out byte third, out byte fourth)
        {
            first = 0;
            second = 0;
            third = 0;
            fourth = 0;
            if (!IsValidResponse(response, ResponseType.Ack121))
            {
                return false;
            }

            first = response[1];
            second = response[2];
            third = response[3];
            fourth = response[4];
            return true;
        }

        /// <summary>
        /// Keeps only the low nibble of byte 2, the same mask CreateSetOrderNibble applies when
        /// building.
        /// </summary>
        internal static bool TryGetLanMode(byte[] response, out byte value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack217))
            {
                return false;
            }

            value = (byte)(response[2] & 15);
            return true;
        }

        /// <summary>
        /// Gives the same result as TryGetLanMode. The attribute only produces a compiler warning
        /// at call sites.
        /// </summary>
        [System.Obsolete("Use GetLANCommunicationMode method.")]
        internal static bool TryGetLanModeLegacy(byte[] response, out byte value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack217))
            {
                return false;
            }

            value = (byte)(response[2] & 15);
            return true;
        }

        /// <summary>
        /// Returns byte 2 raw.
        /// </summary>
        internal static bool TryGetByteK(byte[] response, out byte value)
        {
            value = 0;
            if (!IsValidResponse(response, ResponseType.Ack219))
            {
                return false;
            }

            value = response[2];
            return true;
        }

        /// <summary>
        /// Returns true when any of the low four bits of byte 3 is set.
        /// </summary>
        internal static bool TryGetBoolC(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack65))
            {
                return false;
            }

            if ((response[3] & 15) != 0)
            {
                value = true;
            }

            return true;
        }

        internal static bool TryGetBoolD(byte[] response, out bool value)
        {
            value = false;
            if (!IsValidResponse(response, ResponseType.Ack103))
            {
                return false;
            }

            if ((response[2] & 15) != 0)
            {
                value = true;
            }

            return true;
        }

        /// <summary>
        /// first and second are copied from bytes 3 and 4 before byte 2 is checked. When byte 2 is
        /// neither 0 nor 1, the method returns false with them already filled and flag still false.
        /// </summary>
        internal static bool TryGetBoolAndBytes(byte[] response, out byte first, out byte second, out bool flag)
        {
            first = byte.MaxValue;
            second = byte.MaxValue;
            flag = false;
            if (!IsValidResponse(response, ResponseType.Ack222))
            {
                return false;
            }

            first = response[3];
            second = response[4];
            if (response[2] == 0)
            {
                flag = false;
            }
            else if (response[2] == 1)
            {
                flag = true;
            }
            else
            {
                return false;
            }

            return true;
        }

        internal static bool TryGetFourBytesD(byte[] response, out byte first, out byte second, out byte third, out byte fourth)
        {
            first = 0;
            second = 0;
            third = 0;
            fourth = 0;
            if (!IsValidResponse(response, ResponseType.Ack119))
            {
                return false;
            }

            first = response[1];
            second = response[2];
            third = response[3];
            fourth = response[4];
            return true;
        }
        #endregion
    }
}
#pragma warning restore 1591
