// Stand-in for one lighting controller, for tests and trying the library without devices. Written
// from the protocol (the frame layout, the command codes and the reply layouts the library's
// parsers accept), not from the library's classes. It keeps what each set command writes and
// answers each read from that state; orders change the state the reads report.
//
// Payload of a request (five bytes): a read has 0x30 in byte 0, the read code in byte 3 and its
// argument in byte 4; any other byte 0 is a set or order code. The circuit goes in the low nibble
// of byte 2; a group-addressed set or order carries the group number in byte 1. A reply has its
// reply code in byte 0 and its fields in bytes 1..4. An order or set is answered with its own
// payload echoed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ControllerStandIn
{
    /// <summary>
    /// One controller's state. <see cref="Handle"/> takes a request frame and returns the reply
    /// frame, or null where a device would not answer.
    /// </summary>
    public sealed class Controller
    {
        private const byte READ = 0x30;
        private const byte MANUAL_SCENE = 7;
        private const int CIRCUITS = 2;

        /// <summary>Set commands that carry data, not a group number, in byte 1.</summary>
        private static readonly byte[] ByteOneCommands = { 16, 17, 192, 194, 195, 196 };

        /// <summary>An empty schedule pattern entry: hour 31, minute 63.</summary>
        private static readonly byte[] EmptyPatternEntry = { 31, 63 };

        /// <summary>A specific-day table never written: schedule 1, month 15, day 255 (unset).</summary>
        private static readonly byte[] UnsetSpecificDay = { 0x1F, 0xFF };

        private readonly object sync = new object();
        private readonly Random random = new Random();

        private sealed class Scene
        {
            internal ushort TargetIllumination = 750;
            internal bool IsIlluminationSensorOn;
            internal byte[] TargetDimmer = { 0, 200, 200 };
            internal bool[] IsDimmerSensorOn = new bool[CIRCUITS + 1];
            internal byte MaxDimmer = 200;
            internal byte MinDimmer;
            internal byte NoneDimmer;
            internal bool IsHumanSensorOn;
            internal byte HumanSensorMode;
            internal byte HumanSensorHoldingTime = 30;
            internal byte NoneFade;
            internal byte OffDelay;
            internal ushort ColorTemp = 5000;
            internal byte FadeIn;
            internal byte FadeOut;
        }

        // Identity and network settings: kept over a memory reset.
        private byte address;
        private byte group;
        private byte[] ipAddress = { 0, 0, 0, 0 };
        private byte[] gateway = { 0, 0, 0, 0 };
        private byte[] networkId = { 0, 0, 0, 0 };
        private byte[] networkPassword = { 0, 0, 0, 0 };
        private byte lanMode;
        private byte wlanChannel = 1;
        private byte[] systemId = { 0, 0, 0, 0 };

        // Everything a memory reset puts back.
        private Scene[] scenes;
        private Dictionary<int, byte[]> patterns;
        private Dictionary<byte, byte> weekSchedules;
        private Dictionary<byte, byte[]> specificDays;
        private Dictionary<byte, byte[]> contacts;
        private bool isScheduleModeTimer;
        private byte currentScene;
        private byte runningMode;
        private byte[] dimmer;
        private ushort currentColorTemp;
        private ushort[] ratedPower;
        private ushort[] operatingTime;
        private bool[] isInitialIlluminationCorrectionOn;
        private ushort initialIllumination;
        private ushort initialIlluminationCorrectionTime;
        private byte initialIlluminationCorrectionDimmer;
        private ushort whiteColorTemp;
        private ushort whiteLuminousFlux;
        private ushort incanColorTemp;
        private ushort incanLuminousFlux;
        private bool isSensitivitySimple;
        private byte chattering;
        private byte humanSensorOffsetCenter;
        private byte humanSensorOffsetWidth;
        private byte popcornPulseWidth;
        private byte popcornPulseTimes;
        private ushort humanSensorIllumination;
        private bool isPowerRestorationAuto;
        private bool isPwm100Hz;
        private byte duty;
        private byte daylightCorrection;
        private bool isAlertDisplayOn;
        private bool isBuzzerOn;
        private byte timeCorrection;
        private byte sensorGain;
        private byte sensorValue;
        private byte errorStatus;
        private bool isHumanPresent;
        private byte dimmerOutputMode;
        private byte dimmerOutputOption1;
        private byte dimmerOutputOption2;
        private TimeSpan clockOffset;
        private List<byte> confirmScenes;
        private int confirmIndex;
        private byte[] stateBeforeConfirm;

        public Controller()
            : this(1)
        {
        }

        internal Controller(byte address)
        {
            this.address = address;
            this.ResetMemory();
        }

        /// <summary>
        /// Answers one request frame: the 10-byte reply, or null for a wrong length, header or
        /// checksum or an unknown command.
        /// </summary>
        public byte[] Handle(byte[] frame)
        {
            byte[] request = Frame.Decode(frame);
            if (request == null)
            {
                return null;
            }
            lock (this.sync)
            {
                byte[] reply = request[0] == READ ? this.Read(request) : this.Apply(request);
                return reply == null ? null : Frame.Encode(reply);
            }
        }

        /// <summary>Power of a circuit now: rated power at the current dimmer (0..200 = 0..100%).</summary>
        internal ushort PowerOf(int circuit)
        {
            lock (this.sync)
            {
                return (ushort)(this.ratedPower[circuit] * this.dimmer[circuit] / 200);
            }
        }

        /// <summary>A set or order with a group number in byte 1.</summary>
        internal static bool IsGroupAddressed(byte[] payload)
        {
            return payload[0] != READ && payload[1] != 0 && Array.IndexOf(ByteOneCommands, payload[0]) < 0;
        }

        #region reads

        private byte[] Read(byte[] p)
        {
            byte circuitNibble = (byte)(p[2] & 0x0F);
            int c = circuitNibble == 2 ? 2 : 1;
            byte code = p[3];
            byte arg = p[4];
            Scene s0 = this.scenes[0];
            Scene s = this.scenes[arg & 7];
            switch (code)
            {
                case 0x00: return Word(64, (ushort)(this.initialIllumination * this.dimmer[1] / 200));
                case 0x01: return Reply(65, 0, Bit(this.isHumanPresent));
                case 0x02: return Reply(66, this.errorStatus);
                case 0x03: return Reply(67, circuitNibble, this.dimmer[c]);
                case 0x05: return Reply(69, Inactive(s0.IsDimmerSensorOn[c]), s0.TargetDimmer[c]);
                case 0x06: return Word(70, s0.TargetIllumination, Inactive(s0.IsIlluminationSensorOn));
                case 0x07: return Reply(71, 0, s0.MaxDimmer);
                case 0x08: return Reply(72, 0, s0.MinDimmer);
                case 0x09: return Word(73, this.initialIllumination);
                case 0x0A: return Reply(74, HumanSensorBits(s0), s0.NoneDimmer);
                case 0x0B: return Reply(75, 0, s0.HumanSensorHoldingTime);
                case 0x0C: return Reply(76, 0, s0.NoneFade);
                case 0x0D: return Reply(77, 0, s0.OffDelay);
                case 0x10: return Reply(80, this.currentScene, this.runningMode);
                case 0x11: return Word(81, this.currentColorTemp);
                case 0x12: return Reply(82, (byte)(this.address & 0x0F));
                case 0x13: return Reply(83, 0, this.group);
                case 0x15:
                    bool isFadeIn = (arg & 0x80) != 0;
                    s = this.scenes[arg & 7];
                    return Reply(85, (byte)(isFadeIn ? 0x80 : 0), isFadeIn ? s.FadeIn : s.FadeOut, (byte)(arg & 0x7F));
                case 0x16: return Reply(86, Inactive(s.IsDimmerSensorOn[c]), arg, s.TargetDimmer[c]);
                case 0x17: return Reply(87, 0, arg, s.MaxDimmer);
                case 0x18: return Reply(88, 0, arg, s.MinDimmer);
                case 0x19: return Word(214, s0.ColorTemp);
                case 0x1A: return Word(215, s.ColorTemp, (byte)((arg & 7) << 4));
                case 0x1B: return Reply(218, 0, 0, 1); // firmware version 1.0.0: revision, minor, major
                case 0x20: return Word(95, s.TargetIllumination, (byte)(Inactive(s.IsIlluminationSensorOn) | ((arg & 7) << 4)));
                case 0x22: return Reply(90, HumanSensorBits(s), s.NoneDimmer, arg);
                case 0x23: return Reply(91, 0, s.HumanSensorHoldingTime, arg);
                case 0x24: return Reply(92, 0, s.NoneFade, arg);
                case 0x25: return Reply(93, 0, s.OffDelay, arg);
                case 0x26:
                    DateTime now = this.Clock();
                    return Reply(94,
                        (byte)((((int)now.DayOfWeek & 7) << 4) | (now.Second & 0x0F)),
                        (byte)(0x80 | ((now.Second & 0x30) << 1) | now.Hour),
                        (byte)now.Minute);
                case 0x27:
                    byte[] entry;
                    if (!this.patterns.TryGetValue(arg, out entry))
                    {
                        entry = EmptyPatternEntry;
                    }
                    return Reply(96, arg, entry[0], entry[1]);
                case 0x28:
                    byte weekSchedule;
                    this.weekSchedules.TryGetValue(arg, out weekSchedule);
                    return Reply(97, weekSchedule, arg);
                case 0x29: return Reply(98, this.dimmerOutputMode, this.dimmerOutputOption1, this.dimmerOutputOption2);
                case 0x2A:
                    byte[] contact;
                    if (!this.contacts.TryGetValue(arg, out contact))
                    {
                        contact = new byte[] { arg, 0, 0 };
                    }
                    return Reply(99, contact[0], contact[1], contact[2]);
                case 0x2B:
                    DateTime today = this.Clock();
                    return Reply(100, (byte)(today.Year - 2000), (byte)today.Month, (byte)today.Day);
                case 0x2C: return Reply(101, Bit(this.isScheduleModeTimer));
                case 0x2D:
                    byte[] day;
                    if (!this.specificDays.TryGetValue(arg, out day))
                    {
                        day = UnsetSpecificDay;
                    }
                    return Reply(102, arg, day[0], day[1]);
                case 0x2E: return Reply(103, Bit(this.isSensitivitySimple));
                case 0x2F: return Word(104, (ushort)(this.ratedPower[c] * this.dimmer[c] / 200), circuitNibble);
                case 0x30: return Word(105, this.initialIlluminationCorrectionTime);
                case 0x32: return Reply(107, Bit(this.isBuzzerOn));
                case 0x34: return Reply(109, 0, this.daylightCorrection);
                case 0x36: return Word(111, this.humanSensorIllumination);
                case 0x37: return Reply(112, 0, this.chattering);
                case 0x38: return Reply(113, 0, Bit(this.isPwm100Hz));
                case 0x39: return Reply(114, 0, Bit(this.isPowerRestorationAuto));
                case 0x3A: return Reply(115, this.sensorGain, this.sensorValue);
                case 0x3B: return Word(116, this.ratedPower[c]);
                case 0x3C: return Four(117, this.ipAddress);
                case 0x3E: return Four(119, this.gateway);
                case 0x3F: return Four(120, this.networkId);
                case 0x40: return Four(121, this.networkPassword);
                case 0x41: return Reply(122, Bit(this.isAlertDisplayOn));
                case 0x43: return Reply(124, this.humanSensorOffsetCenter, this.humanSensorOffsetWidth);
                case 0x44: return Reply(125, this.popcornPulseWidth, this.popcornPulseTimes);
                case 0x45: return Word(126, this.whiteColorTemp);
                case 0x46: return Word(127, this.incanColorTemp);
                case 0x47: return Reply(208, 0, this.duty);
                case 0x48: return Reply(209, 0, this.initialIlluminationCorrectionDimmer);
                case 0x49: return Word(210, this.operatingTime[c]);
                case 0x4A: return Word(211, this.whiteLuminousFlux);
                case 0x4B: return Word(212, this.incanLuminousFlux);
                case 0x4C: return Reply(213, this.timeCorrection);
                case 0x4E: return Reply(217, this.lanMode);
                case 0x4F: return Reply(219, this.wlanChannel);
                case 0x50:
                    // Two halves of the system ID: argument 0 gives bytes 1-2, argument 1 bytes 3-4.
                    int half = arg == 0 ? 0 : 2;
                    return Reply(222, Bit(arg != 0), this.systemId[half], this.systemId[half + 1]);
                default:
                    return null;
            }
        }

        #endregion

        #region sets and orders

        private byte[] Apply(byte[] p)
        {
            byte command = p[0];
            // A group-addressed frame is acted on only by a controller of that group; it is still
            // answered.
            if (IsGroupAddressed(p) && p[1] != this.group)
            {
                return (byte[])p.Clone();
            }
            int c = (p[2] & 0x0F) == 2 ? 2 : 1;
            ushort word = (ushort)(p[3] | (p[4] << 8));
            bool isOn = (p[2] & 0x80) == 0;
            Scene s0 = this.scenes[0];
            switch (command)
            {
                // Scene settings: scene 0 and numbered scenes.
                case 1: s0.TargetIllumination = word; s0.IsIlluminationSensorOn = isOn; break;
                case 23: this.SceneAt(p[2] >> 4).TargetIllumination = word; this.SceneAt(p[2] >> 4).IsIlluminationSensorOn = isOn; break;
                case 0: s0.TargetDimmer[c] = p[3]; s0.IsDimmerSensorOn[c] = isOn; break;
                case 20: this.SceneAt(p[3]).TargetDimmer[c] = p[4]; this.SceneAt(p[3]).IsDimmerSensorOn[c] = isOn; break;
                case 2: s0.MaxDimmer = p[3]; break;
                case 21: this.SceneAt(p[3]).MaxDimmer = p[4]; break;
                case 3: s0.MinDimmer = p[3]; break;
                case 22: this.SceneAt(p[3]).MinDimmer = p[4]; break;
                case 4: SetNoneDimmer(s0, p); break;
                case 25: SetNoneDimmer(this.SceneAt(p[4]), p); break;
                case 5: s0.HumanSensorHoldingTime = p[3]; break;
                case 26: this.SceneAt(p[4]).HumanSensorHoldingTime = p[3]; break;
                case 6: s0.NoneFade = p[3]; break;
                case 27: this.SceneAt(p[4]).NoneFade = p[3]; break;
                case 7: s0.OffDelay = p[3]; break;
                case 28: this.SceneAt(p[4]).OffDelay = p[3]; break;
                case 13: s0.ColorTemp = word; break;
                case 14: this.SceneAt(p[2] >> 4).ColorTemp = word; break;
                case 10:
                    if ((p[2] & 0x80) != 0)
                    {
                        this.SceneAt(p[4]).FadeIn = p[3];
                    }
                    else
                    {
                        this.SceneAt(p[4]).FadeOut = p[3];
                    }
                    break;

                // Schedules.
                case 179: this.isScheduleModeTimer = p[2] != 0; break;
                case 8: this.patterns[p[2]] = p[3] == 255 ? EmptyPatternEntry : new byte[] { p[3], p[4] }; break;
                case 29:
                    foreach (int key in this.patterns.Keys.Where(k => (k & 0x0F) == p[2]).ToList())
                    {
                        this.patterns.Remove(key);
                    }
                    break;
                case 31: this.weekSchedules[p[3]] = p[2]; break;
                case 180:
                    // Byte 2 table, byte 3 schedule << 4 | month, byte 4 day, kept as written. Table 0
                    // writes every table: the clear command sends it with schedule 255 and 1/1, so a
                    // cleared table reads back schedule nibble 15, month 1, day 1.
                    for (byte table = 1; table <= 30; table++)
                    {
                        if (p[2] == 0 || p[2] == table)
                        {
                            this.specificDays[table] = new byte[] { p[3], p[4] };
                        }
                    }
                    break;

                // Orders.
                case 35:
                    if (p[3] != 0)
                    {
                        this.RunScene(0);
                    }
                    else
                    {
                        this.currentScene = MANUAL_SCENE;
                        this.dimmer[1] = 0;
                        this.dimmer[2] = 0;
                    }
                    break;
                case 37: this.RunScene((byte)(p[3] & 7)); break;
                case 32:
                    this.currentScene = MANUAL_SCENE;
                    for (int circuit = 1; circuit <= CIRCUITS; circuit++)
                    {
                        if ((p[2] & 0x0F) == 0 || (p[2] & 0x0F) == circuit)
                        {
                            this.dimmer[circuit] = Math.Min(p[3], (byte)200);
                        }
                    }
                    break;
                case 161: this.currentColorTemp = word; break;
                case 160: this.RunMode(p[3]); break;
                case 170: this.ConfirmSchedule(p[2]); break;
                case 167: this.isInitialIlluminationCorrectionOn[c] = (p[2] & 0x10) != 0; break;
                case 168: this.isInitialIlluminationCorrectionOn = new bool[CIRCUITS + 1]; break;
                case 169: this.timeCorrection = p[2]; break;
                case 164: this.isBuzzerOn = p[2] != 0; break;
                case 165:
                    // Self test: every circuit lit at full, errors cleared.
                    this.errorStatus = 0;
                    this.currentScene = MANUAL_SCENE;
                    this.dimmer[1] = 200;
                    this.dimmer[2] = 200;
                    break;
                case 171: this.sensorGain = (byte)(p[2] & 0x0F); this.sensorValue = p[3]; break;
                case 185: break; // illuminance sensor correction: nothing the reads show
                case 11: this.ResetMemory(); break;

                // Operation settings.
                case 9: this.initialIllumination = word; break;
                case 182: this.initialIlluminationCorrectionTime = word; break;
                case 203: this.initialIlluminationCorrectionDimmer = p[3]; break;
                case 204: this.operatingTime[c] = word; break;
                case 199: this.whiteColorTemp = word; break;
                case 190: this.whiteLuminousFlux = word; break;
                case 200: this.incanColorTemp = word; break;
                case 191: this.incanLuminousFlux = word; break;
                case 12: this.isSensitivitySimple = (p[2] & 0x10) != 0; break;
                case 187: this.chattering = p[3]; break;
                case 197: this.humanSensorOffsetCenter = p[2]; this.humanSensorOffsetWidth = p[3]; break;
                case 198: this.popcornPulseWidth = p[2]; this.popcornPulseTimes = (byte)(p[3] & 0x0F); break;
                case 186: this.humanSensorIllumination = word; break;
                case 177: this.contacts[(byte)(p[2] & 0x0F)] = new byte[] { p[2], p[3], p[4] }; break;
                case 205: this.ratedPower[c] = word; break;
                case 189: this.isPowerRestorationAuto = p[3] != 0; break;
                case 188: this.isPwm100Hz = p[3] != 0; break;
                case 202: this.duty = p[3]; break;
                case 184: this.daylightCorrection = p[3]; break;
                case 201: this.isAlertDisplayOn = p[3] != 0; break;
                case 176: this.dimmerOutputMode = p[2]; this.dimmerOutputOption1 = p[3]; this.dimmerOutputOption2 = p[4]; break;
                case 178: this.SetClock(p[2] + 2000, p[3], p[4], null); break;
                case 30: this.SetClock(0, 0, 0, new TimeSpan(p[3] & 0x1F, p[4], (p[2] & 0x0F) | ((p[3] & 0x60) >> 1))); break;

                // Address, group and wireless settings.
                case 16: this.address = p[1]; break;
                case 17: this.group = p[1]; break;
                case 192: this.ipAddress = new[] { p[1], p[2], p[3], p[4] }; break;
                case 194: this.gateway = new[] { p[1], p[2], p[3], p[4] }; break;
                case 195: this.networkId = new[] { p[1], p[2], p[3], p[4] }; break;
                case 196: this.networkPassword = new[] { p[1], p[2], p[3], p[4] }; break;
                case 206: this.lanMode = (byte)(p[2] & 0x0F); break;
                case 207: this.wlanChannel = p[2]; break;
                case 224:
                    // System ID delivery: an unpaired controller (ID all zero) takes a new ID.
                    while (this.systemId.All(b => b == 0))
                    {
                        this.random.NextBytes(this.systemId);
                    }
                    break;
                case 225: this.systemId = new byte[4]; break;
                default:
                    return null;
            }
            return (byte[])p.Clone();
        }

        private static void SetNoneDimmer(Scene scene, byte[] p)
        {
            scene.NoneDimmer = p[3];
            scene.IsHumanSensorOn = (p[2] & 0x80) == 0;
            scene.HumanSensorMode = (byte)((p[2] & 0x20) != 0 ? 2 : (p[2] & 0x10) != 0 ? 1 : 0);
        }

        private Scene SceneAt(int sceneNo)
        {
            return this.scenes[sceneNo & 7];
        }

        private void RunScene(byte sceneNo)
        {
            Scene scene = this.SceneAt(sceneNo);
            this.currentScene = sceneNo;
            this.dimmer[1] = scene.TargetDimmer[1];
            this.dimmer[2] = scene.TargetDimmer[2];
            this.currentColorTemp = scene.ColorTemp;
        }

        /// <summary>
        /// Run mode order: 0 stop, 1 schedule, 2 specific-day schedule, 3 linked with the human
        /// sensor. The running mode read back is 0 stopped, 1 schedule, 2 human sensor.
        /// </summary>
        private void RunMode(byte mode)
        {
            switch (mode)
            {
                case 0:
                    this.runningMode = 0;
                    break;
                case 1:
                case 2:
                    this.runningMode = 1;
                    List<byte[]> entries = this.TodaysEntries(mode == 2);
                    TimeSpan now = this.Clock().TimeOfDay;
                    byte[] inForce = entries.LastOrDefault(e => new TimeSpan(e[0] & 0x1F, e[1], 0) <= now);
                    if (inForce != null)
                    {
                        this.RunScene((byte)(inForce[0] >> 5));
                    }
                    break;
                case 3:
                    this.runningMode = 2;
                    break;
            }
        }

        /// <summary>
        /// Schedule test run: 1 steps to the next entry of today's schedule, 2 runs forward
        /// through the remaining entries to the last, 0 stops and puts the state back.
        /// </summary>
        private void ConfirmSchedule(byte mode)
        {
            if (mode == 0)
            {
                if (this.stateBeforeConfirm != null)
                {
                    this.currentScene = this.stateBeforeConfirm[0];
                    this.runningMode = this.stateBeforeConfirm[1];
                    this.dimmer[1] = this.stateBeforeConfirm[2];
                    this.dimmer[2] = this.stateBeforeConfirm[3];
                    this.stateBeforeConfirm = null;
                }
                return;
            }
            if (this.stateBeforeConfirm == null)
            {
                this.stateBeforeConfirm = new[] { this.currentScene, this.runningMode, this.dimmer[1], this.dimmer[2] };
                this.confirmScenes = this.TodaysEntries(false).Select(e => (byte)(e[0] >> 5)).ToList();
                this.confirmIndex = -1;
            }
            this.runningMode = 1;
            if (this.confirmScenes.Count == 0)
            {
                return;
            }
            this.confirmIndex = mode == 2 ? this.confirmScenes.Count - 1 : (this.confirmIndex + 1) % this.confirmScenes.Count;
            this.RunScene(this.confirmScenes[this.confirmIndex]);
        }

        /// <summary>The set entries of the schedule in force today, in time order.</summary>
        private List<byte[]> TodaysEntries(bool isSpecificDay)
        {
            DateTime today = this.Clock();
            byte scheduleNo;
            this.weekSchedules.TryGetValue((byte)today.DayOfWeek, out scheduleNo);
            if (isSpecificDay)
            {
                foreach (byte[] day in this.specificDays.Values)
                {
                    if ((day[0] & 0x0F) == today.Month && day[1] == today.Day && (day[0] >> 4) >= 1 && (day[0] >> 4) <= 4)
                    {
                        scheduleNo = (byte)(day[0] >> 4);
                    }
                }
            }
            if (scheduleNo == 0)
            {
                scheduleNo = 1;
            }
            return this.patterns
                .Where(pair => (pair.Key & 0x0F) == scheduleNo && (pair.Value[0] & 0x1F) <= 23 && pair.Value[1] <= 59)
                .Select(pair => pair.Value)
                .OrderBy(e => ((e[0] & 0x1F) * 60) + e[1])
                .ToList();
        }

        private DateTime Clock()
        {
            return DateTime.Now + this.clockOffset;
        }

        /// <summary>Sets the date (time null) or the time of day (year 0), keeping the other part.</summary>
        private void SetClock(int year, int month, int day, TimeSpan? time)
        {
            DateTime now = this.Clock();
            try
            {
                DateTime set = time.HasValue ? now.Date + time.Value : new DateTime(year, month, day) + now.TimeOfDay;
                this.clockOffset = set - DateTime.Now;
            }
            catch (ArgumentException)
            {
                // An impossible date or time leaves the clock as it was.
            }
        }

        private void ResetMemory()
        {
            this.scenes = Enumerable.Range(0, 8).Select(i => new Scene()).ToArray();
            this.patterns = new Dictionary<int, byte[]>();
            this.weekSchedules = new Dictionary<byte, byte>();
            this.specificDays = new Dictionary<byte, byte[]>();
            this.contacts = new Dictionary<byte, byte[]>();
            this.isScheduleModeTimer = false;
            this.currentScene = MANUAL_SCENE;
            this.runningMode = 0;
            this.dimmer = new byte[CIRCUITS + 1];
            this.currentColorTemp = 5000;
            this.ratedPower = new ushort[] { 0, 100, 100 };
            this.operatingTime = new ushort[CIRCUITS + 1];
            this.isInitialIlluminationCorrectionOn = new bool[CIRCUITS + 1];
            this.initialIllumination = 750;
            this.initialIlluminationCorrectionTime = 0;
            this.initialIlluminationCorrectionDimmer = 200;
            this.whiteColorTemp = 6500;
            this.whiteLuminousFlux = 1000;
            this.incanColorTemp = 2700;
            this.incanLuminousFlux = 1000;
            this.isSensitivitySimple = true;
            this.chattering = 0;
            this.humanSensorOffsetCenter = 0;
            this.humanSensorOffsetWidth = 0;
            this.popcornPulseWidth = 0;
            this.popcornPulseTimes = 1;
            this.humanSensorIllumination = 0;
            this.isPowerRestorationAuto = true;
            this.isPwm100Hz = false;
            this.duty = 200;
            this.daylightCorrection = 0;
            this.isAlertDisplayOn = true;
            this.isBuzzerOn = true;
            this.timeCorrection = 0;
            this.sensorGain = 1;
            this.sensorValue = 0;
            this.errorStatus = 0;
            this.isHumanPresent = false;
            this.dimmerOutputMode = 0;
            this.dimmerOutputOption1 = 0;
            this.dimmerOutputOption2 = 0;
            this.clockOffset = TimeSpan.Zero;
            this.confirmScenes = null;
            this.stateBeforeConfirm = null;
        }

        #endregion

        #region reply helpers

        private static byte[] Reply(byte code, byte b2, byte b3 = 0, byte b4 = 0)
        {
            return new byte[] { code, 0, b2, b3, b4 };
        }

        /// <summary>A 16-bit value, low byte in byte 3 and high byte in byte 4.</summary>
        private static byte[] Word(byte code, ushort value, byte b2 = 0)
        {
            return new byte[] { code, 0, b2, (byte)(value & 0xFF), (byte)(value >> 8) };
        }

        private static byte[] Four(byte code, byte[] values)
        {
            return new byte[] { code, values[0], values[1], values[2], values[3] };
        }

        private static byte Bit(bool value)
        {
            return (byte)(value ? 1 : 0);
        }

        /// <summary>Bit 7 of byte 2 set means the sensor is off.</summary>
        private static byte Inactive(bool isSensorOn)
        {
            return (byte)(isSensorOn ? 0 : 0x80);
        }

        /// <summary>None dimmer: sensor off as bit 7, else the sensor mode (0..2) in bits 4-5.</summary>
        private static byte HumanSensorBits(Scene scene)
        {
            return (byte)(scene.IsHumanSensorOn ? scene.HumanSensorMode << 4 : 0x80);
        }

        #endregion
    }
}
