/*
 * Drives LightingControlIR over a serial link to the controller that SerialStandIn serves on the
 * far end of a pseudo-terminal pair, and checks that each value written by a Set or Order call
 * comes back unchanged from the matching Monitor call. xUnit builds a new instance for every test,
 * so the constructor starts a fresh SerialStandIn and opens a connection to its PortName before
 * each test, and Dispose takes both down afterwards. Some tests work outside that connection: the
 * frame test calls FrameCodec and the far end's Controller.Handle directly, and the validation,
 * per-call and timeout tests each build their own LightingControlIR.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ControllerStandIn;
using NORDERIX.MILCOSComm;
using Xunit;
using static NORDERIX.MILCOSComm.LightingControl;

namespace NORDERIX.MILCOSComm.Tests
{
    /// <summary>
    /// The IR (serial) path as the program drives it: new LightingControlIR(true), SetPortName,
    /// Open, against one stand-in controller on the far end of a pseudo-terminal pair.
    /// </summary>
    public sealed class LightingControlIRTests : IDisposable
    {
        /// <summary>
        /// Controller number passed as the address of every call; calls that need a circuit take it
        /// as a separate argument.
        /// </summary>
        private const byte CTRL = 1;
        private const bool BEEP_OFF = true;

        /// <summary>
        /// Owns the far end of the serial pair. Its PortName is what lc connects to, and the frame
        /// test calls its Controller directly.
        /// </summary>
        private readonly SerialStandIn standIn;
        private readonly LightingControlIR lc;

        public LightingControlIRTests()
        {
            this.standIn = SerialStandIn.Start();
            this.lc = new LightingControlIR(true);
            // The port name is set before Open, the order every test here follows when it opens a
            // port.
            this.lc.SetPortName(this.standIn.PortName);
            ((LightingControl)this.lc).Open();
        }

        public void Dispose()
        {
            // lc is disposed before the SerialStandIn, so the client releases its end while the
            // far end still exists.
            this.lc.Dispose();
            this.standIn.Dispose();
        }

        [Fact]
        public void PortCheck_TryConnectAnswersOnlyOnTheControllersPort()
        {
            // As Utility.CheckIRSerialPort: probe while the configured port is closed.
            ((LightingControl)this.lc).Close();

            // TryConnect takes its own timeout and port name, so the probe does not use the name
            // set through SetPortName; a path with no device behind it must give false rather than
            // throw.
            Assert.True(this.lc.TryConnect(1000, this.standIn.PortName));
            Assert.False(this.lc.TryConnect(1000, "/dev/nonexistent-serial-port"));
        }

        [Fact]
        public void ManualOperation_OrdersShowInCurrentState()
        {
            this.lc.OrderOnOff(true, false, CTRL, 0, false, BEEP_OFF);
            this.lc.ExecScene(SCENE_ID.SCENE_2, false, CTRL, 0, false, BEEP_OFF);
            this.lc.MonitorCurrentRunningMode(out SCENE_ID sceneId, out RUNNING_MODE runningMode, CTRL, BEEP_OFF);
            Assert.Equal(SCENE_ID.SCENE_2, sceneId);

            // Only circuit 2 is ordered and read, and 120 must come back exactly, with no scaling
            // between the order and the monitor.
            this.lc.OrderCurrentDimmer(120, CTRL, 2, 0, false, BEEP_OFF);
            this.lc.MonitorCurrentDimmer(out byte dimmerHalf, CTRL, 2, BEEP_OFF);
            Assert.Equal(120, dimmerHalf);

            this.lc.OrderCurrentColorTemp(4200, CTRL, 0, false, BEEP_OFF);
            this.lc.MonitorCurrentColorTemp(out ushort colorTemp, CTRL, BEEP_OFF);
            Assert.Equal(4200, colorTemp);

            // After switching off, circuit 1's current dimmer must read 0 even though circuit 1
            // was never dimmed explicitly.
            this.lc.OrderOnOff(false, false, CTRL, 0, false, BEEP_OFF);
            this.lc.MonitorCurrentDimmer(out dimmerHalf, CTRL, 1, BEEP_OFF);
            Assert.Equal(0, dimmerHalf);
        }

        [Fact]
        public void SceneSettings_WrittenAndReadBack()
        {
            // All four settings go to SCENE_3, so the reads below must return that scene's stored
            // values.
            this.lc.SetTargetIllumination(750, true, SCENE_ID.SCENE_3, CTRL, 0, false, BEEP_OFF);
            this.lc.SetMaxDimmer(180, SCENE_ID.SCENE_3, CTRL, 0, false, BEEP_OFF);
            this.lc.SetNoneDimmer(40, HUMAN_SENSOR_MODE.ENERGY_SAVE, SCENE_ID.SCENE_3, CTRL, 0, false, BEEP_OFF);
            this.lc.SetColorTemp(3500, SCENE_ID.SCENE_3, CTRL, 0, false, BEEP_OFF);

            this.lc.MonitorTargetIllumination(out ushort illumination, out bool isSensorOn, SCENE_ID.SCENE_3, CTRL, BEEP_OFF);
            this.lc.MonitorMaxDimmer(out byte maxDimmer, SCENE_ID.SCENE_3, CTRL, BEEP_OFF);
            this.lc.MonitorNoneDimmer(out byte noneDimmer, out HUMAN_SENSOR_MODE mode, SCENE_ID.SCENE_3, CTRL, BEEP_OFF);
            this.lc.MonitorColorTemp(out ushort colorTemp, SCENE_ID.SCENE_3, CTRL, BEEP_OFF);

            Assert.Equal(750, illumination);
            Assert.True(isSensorOn);
            Assert.Equal(180, maxDimmer);
            Assert.Equal(40, noneDimmer);
            Assert.Equal(HUMAN_SENSOR_MODE.ENERGY_SAVE, mode);
            Assert.Equal(3500, colorTemp);
        }

        [Fact]
        public void Schedules_WrittenAndReadBack_IncludingClearedDay()
        {
            // Pattern 2, entry 3 is set to 7:30 with scene 4. The read returns a DateTime whose
            // date part is fixed to the first day of DATE_SCHEDULE_YEAR, so only the hour and
            // minute carry data.
            this.lc.SetSchedulePattern(2, 3, 7, 30, SCENE_ID.SCENE_4, CTRL, BEEP_OFF);
            this.lc.MonitorSchedulePattern(out DateTime? time, out SCENE_ID sceneId, 2, 3, CTRL, BEEP_OFF);
            Assert.Equal(new DateTime(DATE_SCHEDULE_YEAR, 1, 1, 7, 30, 0), time);
            Assert.Equal(SCENE_ID.SCENE_4, sceneId);

            this.lc.SetWeekSchedule(SCHEDULE_ID.SCHEDULE_2, DAY_OF_WEEK_ID.MONDAY, CTRL, BEEP_OFF);
            this.lc.MonitorWeekSchedule(out SCHEDULE_ID scheduleId, DAY_OF_WEEK_ID.MONDAY, CTRL, BEEP_OFF);
            Assert.Equal(SCHEDULE_ID.SCHEDULE_2, scheduleId);

            // The read back shows the argument order: schedule number 3, specific-day slot 5,
            // month 12, day 24.
            this.lc.SetSpecificDay(3, 5, 12, 24, CTRL, BEEP_OFF);
            this.lc.MonitorSpecificDay(out DateTime? day, out byte scheduleNo, 5, CTRL, BEEP_OFF);
            Assert.Equal(new DateTime(DATE_SCHEDULE_YEAR, 12, 24), day);
            Assert.Equal(3, scheduleNo);

            // After clearing, slot 5 reads as no day (null) with schedule number 0, not the values
            // written before.
            this.lc.ClearSpecificDays(CTRL, BEEP_OFF);
            this.lc.MonitorSpecificDay(out day, out scheduleNo, 5, CTRL, BEEP_OFF);
            Assert.Null(day);
            Assert.Equal(0, scheduleNo);
        }

        [Fact]
        public void RunStopAndTestRun_ChangeRunningMode()
        {
            this.lc.ExecSchedule(CTRL, BEEP_OFF);
            // The scene is discarded here because only the running mode is checked.
            this.lc.MonitorCurrentRunningMode(out _, out RUNNING_MODE runningMode, CTRL, BEEP_OFF);
            Assert.Equal(RUNNING_MODE.SPECIFIED_SCHEDULED, runningMode);

            this.lc.StopSchedule(CTRL, BEEP_OFF);
            this.lc.MonitorCurrentRunningMode(out _, out runningMode, CTRL, BEEP_OFF);
            Assert.Equal(RUNNING_MODE.NORMAL, runningMode);

            // The step, forward and stop sequence must leave the controller back in NORMAL mode.
            this.lc.ExecConfirmScheduleStep(CTRL, BEEP_OFF);
            this.lc.ExecConfirmScheduleForward(CTRL, BEEP_OFF);
            this.lc.ConfirmScheduleStop(CTRL, BEEP_OFF);
            this.lc.MonitorCurrentRunningMode(out _, out runningMode, CTRL, BEEP_OFF);
            Assert.Equal(RUNNING_MODE.NORMAL, runningMode);
        }

        [Fact]
        public void OperationSettings_WrittenAndReadBack()
        {
            DateTime written = new DateTime(2026, 3, 4, 5, 6, 7);
            // Rated power belongs to circuit 2 and is read back from the same circuit.
            this.lc.SetRatedPower(1500, CTRL, 2, BEEP_OFF);
            this.lc.SetDuty(150, CTRL, BEEP_OFF);
            this.lc.SetPWMFrequency(true, CTRL, BEEP_OFF);
            // The negative correction must come back as -5 through the signed byte
            // MonitorTimeCorrection returns.
            this.lc.ExecTimeCorrection(-5, CTRL, BEEP_OFF);
            this.lc.SetDateTime(written, CTRL, BEEP_OFF);

            this.lc.MonitorRatedPower(out ushort ratedPower, CTRL, 2, BEEP_OFF);
            this.lc.MonitorDuty(out byte duty, CTRL, BEEP_OFF);
            this.lc.MonitorPWMFrequency(out bool isPWMFreq100Hz, CTRL, BEEP_OFF);
            this.lc.MonitorTimeCorrection(out sbyte timeCorrection, CTRL, BEEP_OFF);
            this.lc.MonitorDateTime(out DateTime read, CTRL, BEEP_OFF);

            Assert.Equal(1500, ratedPower);
            Assert.Equal(150, duty);
            Assert.True(isPWMFreq100Hz);
            Assert.Equal(-5, timeCorrection);
            // The stand-in's clock keeps running after it is set.
            Assert.InRange((read - written).TotalSeconds, 0, 10);
        }

        [Fact]
        public void NetworkSettings_WrittenAndReadBack()
        {
            this.lc.SetIPAddr(10, 1, 2, 3, CTRL, BEEP_OFF);
            this.lc.SetNetworkID(1, 2, 3, 4, CTRL, BEEP_OFF);
            this.lc.SetNetworkNetworkPasswd(5, 6, 7, 8, CTRL, BEEP_OFF);
            this.lc.SetWLANChannel(11, CTRL, BEEP_OFF);
            this.lc.SetLANCommunicationMode(LAN_COMMUNICATION_MODE.CLIENT, CTRL, BEEP_OFF);
            this.lc.SetDefaultGateway(10, 1, 2, 254, CTRL, BEEP_OFF);

            // The reads reuse a1 to a4 as out variables, and each call overwrites all four before
            // the next assertion.
            this.lc.MonitorIPAddr(out byte a1, out byte a2, out byte a3, out byte a4, CTRL, BEEP_OFF);
            Assert.Equal(new byte[] { 10, 1, 2, 3 }, new[] { a1, a2, a3, a4 });
            this.lc.MonitorNetworkID(out a1, out a2, out a3, out a4, CTRL, BEEP_OFF);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { a1, a2, a3, a4 });
            this.lc.MonitorNetworkPasswd(out a1, out a2, out a3, out a4, CTRL, BEEP_OFF);
            Assert.Equal(new byte[] { 5, 6, 7, 8 }, new[] { a1, a2, a3, a4 });
            this.lc.MonitorWLANChannel(out byte channel, CTRL, BEEP_OFF);
            Assert.Equal(11, channel);
            this.lc.MonitorLANCommunicationMode(out LAN_COMMUNICATION_MODE lanMode, CTRL, BEEP_OFF);
            Assert.Equal(LAN_COMMUNICATION_MODE.CLIENT, lanMode);
            this.lc.MonitorDefaultGateway(out a1, out a2, out a3, out a4, CTRL, BEEP_OFF);
            Assert.Equal(new byte[] { 10, 1, 2, 254 }, new[] { a1, a2, a3, a4 });
        }

        [Fact]
        public void WirelessPairing_DeliversAndReadsSystemID()
        {
            this.lc.SetSystemIDDelivery(true, CTRL, BEEP_OFF);
            this.lc.MonitorControllerSystemID(out byte id1, out byte id2, out byte id3, out byte id4, CTRL, BEEP_OFF);

            // Checks only that the four ID bytes are not all 255 after delivery, not any
            // particular value.
            Assert.NotEqual(new byte[] { 255, 255, 255, 255 }, new[] { id1, id2, id3, id4 });
        }

        [Fact]
        public void Frame_WithWrongHeaderOrChecksum_IsRefused()
        {
            // Builds a monitor request with FrameCodec and passes it straight to the controller's
            // Handle, so the reply bytes are obtained without the serial port.
            byte[] request = FrameCodec.BuildRequest(1, 0, CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_03_R), false, true);
            byte[] reply = this.standIn.Controller.Handle(request);
            // The untouched reply must yield a payload, so the failures below come from the
            // flipped bits alone.
            Assert.NotNull(FrameCodec.ExtractPayload(reply));

            // The clones keep reply intact, and each copy differs from it in one bit: XOR 0x01
            // flips bit 0 of byte 1, and XOR 0x10 flips bit 4 of byte 9, which needs a reply of at
            // least ten bytes.
            byte[] wrongHeader = (byte[])reply.Clone();
            wrongHeader[1] ^= 0x01;
            byte[] wrongChecksum = (byte[])reply.Clone();
            wrongChecksum[9] ^= 0x10;

            // IsValidFrame reports each altered frame as false, while ExtractPayload throws
            // MILCOSCommException for the same bytes.
            Assert.False(FrameCodec.IsValidFrame(wrongHeader));
            Assert.False(FrameCodec.IsValidFrame(wrongChecksum));
            Assert.Throws<MILCOSCommException>(() => FrameCodec.ExtractPayload(wrongHeader));
            Assert.Throws<MILCOSCommException>(() => FrameCodec.ExtractPayload(wrongChecksum));
        }

        [Fact]
        public void InvalidCircuitOrScene_GivesArgumentExceptionBeforeSending()
        {
            // No port is set, so anything that reached the port would fail as MILCOSCommException.
            using (LightingControlIR portless = new LightingControlIR(true))
            {
                // Circuits 3 and 0 are refused. Assert.Throws matches the exact type, so a derived
                // type such as ArgumentOutOfRangeException would fail these checks.
                Assert.Throws<ArgumentException>(() => portless.MonitorCurrentDimmer(out _, CTRL, 3, BEEP_OFF));
                Assert.Throws<ArgumentException>(() => portless.MonitorRatedPower(out _, CTRL, 0, BEEP_OFF));
                // A cast value of 9 and SCENE_ID.UNKNOWN are both refused as scenes.
                Assert.Throws<ArgumentException>(() => portless.ExecScene((SCENE_ID)9, false, CTRL, 0, false, BEEP_OFF));
                Assert.Throws<ArgumentException>(() => portless.SetMaxDimmer(100, SCENE_ID.UNKNOWN, CTRL, 0, false, BEEP_OFF));
            }
        }

        [Fact]
        public void Open_InPerCallMode_GivesMILCOSCommException()
        {
            // Passing false selects per-call mode, in which Open itself is refused even though a
            // valid port name is set.
            using (LightingControlIR perCall = new LightingControlIR(false))
            {
                perCall.SetPortName(this.standIn.PortName);
                Assert.Throws<MILCOSCommException>(() => perCall.Open());
            }
        }

        [Fact]
        public void Read_WithNoDeviceAnswering_TimesOut()
        {
            // A fresh folder under the temp path holds the two links, so separate runs do not
            // share link paths.
            string folder = Path.Combine(Path.GetTempPath(), "lcir-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string portA = Path.Combine(folder, "A");
            // socat joins two pseudo-terminals and links them as A and B. Nothing answers on B, so
            // a request sent through A gets no reply. A socat executable must be found on the
            // PATH.
            using (Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + portA + " pty,raw,echo=0,link=" + Path.Combine(folder, "B")) { UseShellExecute = false }))
            using (LightingControlIR silent = new LightingControlIR(true))
            {
                try
                {
                    // Waits up to 50 × 100 ms, about five seconds, for socat to create link A, and
                    // stops early once it exists.
                    for (int i = 0; (i < 50) && !File.Exists(portA); i++)
                    {
                        Thread.Sleep(100);
                    }
                    silent.SetPortName(portA);
                    // The timeouts are set before Open and before the read that is expected to run
                    // into them.
                    silent.SetTimeOutVal(500, 300);
                    silent.Open();

                    // The timeout surfaces as a MILCOSCommException that wraps an inner exception,
                    // so the check compares the inner message with the TIME_OUT_MESSAGE resource.
                    MILCOSCommException ex = Assert.Throws<MILCOSCommException>(() => silent.MonitorCurrentDimmer(out _, CTRL, 1, BEEP_OFF));
                    Assert.Equal(NORDERIX.MILCOSComm.Properties.Resources.TIME_OUT_MESSAGE, ex.InnerException.Message);
                }
                finally
                {
                    // The finally runs inside both using blocks, so socat is killed and the folder
                    // and its links are deleted recursively before silent and the Process are
                    // disposed.
                    socat.Kill();
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
