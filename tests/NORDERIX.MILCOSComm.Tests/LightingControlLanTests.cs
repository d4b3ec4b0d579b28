using System;
using System.Collections.Generic;
using ControllerStandIn;
using NORDERIX.MILCOSComm;
using Xunit;

namespace NORDERIX.MILCOSComm.Tests
{
    /// <summary>
    /// The LAN path: LightingControl over TCP to the stand-in LAN unit on 127.0.0.1:50001, opened
    /// the way the program opens it (persistent connection, Utility.IfPersistentConnectionIsClosedThenOpen).
    /// Every test here uses port 50001, so they all sit in one collection and never run in parallel.
    /// </summary>
    [Collection(LanUnitCollection.Name)]
    public class LightingControlLanTests
    {
        /// <summary>
        /// LightingControl is given only the IP address and never this number, so the unit must be
        /// started on the port LightingControl connects to.
        /// </summary>
        private const int Port = 50001;
        /// <summary>
        /// Controller number passed to LanUnitStandIn.Start and addressed by most calls.
        /// </summary>
        private const byte Present = 1;
        /// <summary>
        /// Never passed to Start, so calls addressed to it reach no controller: MonitorGroup
        /// reports DISCONNECTED and MonitorChattering throws.
        /// </summary>
        private const byte Absent = 5;

        /// <summary>
        /// Each test calls this only after LanUnitStandIn.Start, so a unit is listening when Open
        /// runs. The first constructor argument true selects the persistent mode that Open
        /// requires.
        /// </summary>
        private static LightingControl OpenLan()
        {
            var lc = new LightingControl(true, false);
            lc.SetIPAddress(127, 0, 0, 1);
            lc.Open();
            return lc;
        }

        [Fact]
        public void ConnectionCheck_AsUtilityCheckConnectionRunsIt()
        {
            using (LanUnitStandIn.Start(Port, 1, 2))
            using (var lc = new LightingControl(true, false))
            {
                lc.SetIPAddress(127, 0, 0, 1);
                // TryConnect is checked before Open, with controllers 1 and 2 served.
                Assert.True(lc.TryConnect(5000));

                lc.Open();
                lc.GetVersionInfoFromWLANunit(out byte[] firmVersion, out byte[] hardVersion, out byte[] alternateName);
                Assert.NotEmpty(firmVersion);
                Assert.NotEmpty(hardVersion);
                Assert.NotEmpty(alternateName);

                // SetGroup(7, 2) puts controller 2 in group 7, as the read of controller 2 shows.
                // MonitorGroup reports its outcome through the returned status instead of
                // throwing, so the absent controller gives DISCONNECTED.
                lc.SetGroup(7, 2);
                Assert.Equal(LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS, lc.MonitorGroup(out byte groupNo, 2, 1));
                Assert.Equal(7, groupNo);
                Assert.Equal(LightingControl.CONTROLLER_MONITOR_STATUS.DISCONNECTED, lc.MonitorGroup(out groupNo, Absent, 1));
            }
        }

        [Fact]
        public void ManualOperation_OrdersShowInTheCurrentState()
        {
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                lc.ExecScene(LightingControl.SCENE_ID.SCENE_2, false, Present, 0, false);
                lc.MonitorCurrentRunningMode(out LightingControl.SCENE_ID sceneId, out LightingControl.RUNNING_MODE runningMode, Present);
                Assert.Equal(LightingControl.SCENE_ID.SCENE_2, sceneId);

                lc.OrderOnOff(true, false, Present, 0, false);
                // Circuits 1 and 2 get different dimmer values, and each must read back its own,
                // which shows they are stored separately.
                lc.OrderCurrentDimmer(150, Present, 1, 0, false);
                lc.OrderCurrentDimmer(60, Present, 2, 0, false);
                lc.OrderCurrentColorTemp(4000, Present, 0, false);

                lc.MonitorCurrentDimmer(out byte dimmer1, Present, 1);
                lc.MonitorCurrentDimmer(out byte dimmer2, Present, 2);
                lc.MonitorCurrentColorTemp(out ushort colorTemp, Present);
                Assert.Equal(150, dimmer1);
                Assert.Equal(60, dimmer2);
                Assert.Equal(4000, colorTemp);
            }
        }

        [Fact]
        public void SceneSettings_WrittenAndReadBack()
        {
            var scene = LightingControl.SCENE_ID.SCENE_3;
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                // Every setting goes to SCENE_3 of controller 1, and each of the eleven Monitor
                // calls below reads one or more of them back.
                lc.SetTargetIllumination(750, true, scene, Present, 0, false);
                lc.SetTargetDimmer1(120, true, scene, Present, 0, false);
                lc.SetTargetDimmer2(80, true, scene, Present, 0, false);
                lc.SetMaxDimmer(190, scene, Present, 0, false);
                lc.SetMinDimmer(10, scene, Present, 0, false);
                lc.SetNoneDimmer(30, LightingControl.HUMAN_SENSOR_MODE.ENERGY_SAVE, scene, Present, 0, false);
                lc.SetHumanSensorHoldingTime(12, scene, Present, 0, false);
                lc.SetNoneFade(5, scene, Present, 0, false);
                lc.SetOffDelay(9, scene, Present, 0, false);
                lc.SetColorTemp(3500, scene, Present, 0, false);
                lc.SetFadeIn(3, scene, Present, 0, false);
                lc.SetFadeOut(4, scene, Present, 0, false);

                lc.MonitorTargetIllumination(out ushort illumination, out bool isIllumiSensorOn, scene, Present);
                lc.MonitorTargetDimmer(out byte dimmer1, out byte dimmer2, out bool isSensorOn, scene, Present);
                lc.MonitorMaxDimmer(out byte maxDimmer, scene, Present);
                lc.MonitorMinDimmer(out byte minDimmer, scene, Present);
                lc.MonitorNoneDimmer(out byte noneDimmer, out LightingControl.HUMAN_SENSOR_MODE humanSensorMode, scene, Present);
                lc.MonitorHumanSensorHoldingTime(out byte holdingTime, scene, Present);
                lc.MonitorNoneFade(out byte noneFade, scene, Present);
                lc.MonitorOffDelay(out byte offDelay, scene, Present);
                lc.MonitorColorTemp(out ushort colorTemp, scene, Present);
                lc.MonitorFadeIn(out byte fadeIn, scene, Present);
                lc.MonitorFadeOut(out byte fadeOut, scene, Present);

                // The tuples compare element by element, so one assertion checks several settings;
                // the int literals and the byte or ushort reads are converted to one tuple type
                // for the comparison.
                Assert.Equal((750, true), (illumination, isIllumiSensorOn));
                Assert.Equal((120, 80, true), (dimmer1, dimmer2, isSensorOn));
                Assert.Equal((190, 10), (maxDimmer, minDimmer));
                Assert.Equal((30, LightingControl.HUMAN_SENSOR_MODE.ENERGY_SAVE), (noneDimmer, humanSensorMode));
                Assert.Equal((12, 5, 9), (holdingTime, noneFade, offDelay));
                Assert.Equal(3500, colorTemp);
                Assert.Equal((3, 4), (fadeIn, fadeOut));
            }
        }

        [Fact]
        public void GroupSceneSetting_SentToController0AsTheProgramSendsIt_ReachesOnlyTheGroup()
        {
            var scene = LightingControl.SCENE_ID.SCENE_3;
            // Three controllers are served so that one of them can stay outside the addressed
            // group.
            using (LanUnitStandIn.Start(Port, 1, 2, 3))
            using (var lc = OpenLan())
            {
                // Controllers 1 and 2 join group 3, and controller 3 joins group 4.
                lc.SetGroup(3, 1);
                lc.SetGroup(3, 2);
                lc.SetGroup(4, 3);

                // SendRecv.SendSceneSettings addresses a group send to controller 0.
                lc.SetTargetDimmer1(120, true, scene, 0, 3, true);

                // Readings are added in controller order 1, 2, 3, so dimmers[2] belongs to
                // controller 3, the one in group 4, which must not take the value.
                var dimmers = new List<byte>();
                for (byte controllerNo = 1; controllerNo <= 3; controllerNo++)
                {
                    lc.MonitorTargetDimmer(out byte dimmer1, out _, out _, scene, controllerNo);
                    dimmers.Add(dimmer1);
                }
                Assert.Equal(new byte[] { 120, 120 }, dimmers.GetRange(0, 2));
                Assert.NotEqual(120, dimmers[2]);
            }
        }

        [Fact]
        public void Schedules_WrittenAndReadBack_IncludingAClearedDay()
        {
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                lc.SetScheduleMode(true, Present);
                // Pattern 2 is cleared before entry 1 is written, so entry 2, never written
                // afterwards, reads back as null.
                lc.ClearSchedulePattern(2, Present);
                lc.SetSchedulePattern(2, 1, 7, 30, LightingControl.SCENE_ID.SCENE_4, Present);
                lc.SetWeekSchedule(LightingControl.SCHEDULE_ID.SCHEDULE_2, LightingControl.DAY_OF_WEEK_ID.WEDNESDAY, Present);
                // Schedule 3 on specific-day slot 1 for month 12, day 24, as the reads below
                // confirm.
                lc.SetSpecificDay(3, 1, 12, 24, Present);

                lc.MonitorScheduleMode(out bool isScheduleModeTimer, Present);
                lc.MonitorSchedulePattern(out DateTime? time, out LightingControl.SCENE_ID sceneId, 2, 1, Present);
                lc.MonitorSchedulePattern(out DateTime? emptyTime, out _, 2, 2, Present);
                lc.MonitorWeekSchedule(out LightingControl.SCHEDULE_ID scheduleId, LightingControl.DAY_OF_WEEK_ID.WEDNESDAY, Present);
                lc.MonitorSpecificDay(out DateTime? day, out byte dayScheduleNo, 1, Present);

                Assert.True(isScheduleModeTimer);
                Assert.Equal(new DateTime(LightingControl.DATE_SCHEDULE_YEAR, 1, 1, 7, 30, 0), time);
                Assert.Equal(LightingControl.SCENE_ID.SCENE_4, sceneId);
                Assert.Null(emptyTime);
                Assert.Equal(LightingControl.SCHEDULE_ID.SCHEDULE_2, scheduleId);
                Assert.Equal(new DateTime(LightingControl.DATE_SCHEDULE_YEAR, 12, 24), day);
                Assert.Equal(3, dayScheduleNo);

                // Clearing must reset slot 1 to no day and schedule number 0.
                lc.ClearSpecificDays(Present);
                lc.MonitorSpecificDay(out day, out dayScheduleNo, 1, Present);
                Assert.Null(day);
                Assert.Equal(0, dayScheduleNo);
            }
        }

        [Fact]
        public void OperationSettings_WrittenAndReadBack()
        {
            var dt = new DateTime(2026, 3, 14, 15, 9, 26);
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                // Rated power 320 on circuit 2 of controller 1, read back from the same circuit.
                lc.SetRatedPower(320, Present, 2);
                lc.SetChattering(4, Present);
                lc.SetAlertDisplay(true, Present);
                lc.ExecTimeCorrection(-12, Present);
                lc.SetDateTime(dt, Present);
                // The 2 here matches the 2 that MonitorContactMode reads from, and the other
                // values come back as the tuple asserted below.
                lc.SetContactMode(false, LightingControl.CONTACT_MODE.VENTI, 2, true, 6, Present);

                lc.MonitorRatedPower(out ushort ratedPower, Present, 2);
                lc.MonitorChattering(out byte chattering, Present);
                lc.MonitorAlertDisplay(out bool isAlertDispOn, Present);
                lc.MonitorTimeCorrection(out sbyte timeCorrection, Present);
                lc.MonitorDateTime(out DateTime readDt, Present);
                lc.MonitorContactMode(out bool isCombination, out LightingControl.CONTACT_MODE contactMode, out bool isNegative, out byte ventilatorDelay, Present, 2);

                Assert.Equal(320, ratedPower);
                Assert.Equal(4, chattering);
                Assert.True(isAlertDispOn);
                Assert.Equal(-12, timeCorrection);
                // The clock keeps running after SetDateTime, so the read may be up to five seconds
                // later than dt but never earlier.
                Assert.InRange(readDt, dt, dt.AddSeconds(5));
                Assert.Equal((false, LightingControl.CONTACT_MODE.VENTI, true, (byte)6), (isCombination, contactMode, isNegative, ventilatorDelay));
            }
        }

        [Fact]
        public void RunStopAndTestRun_FollowTheScheduleOfTheDay()
        {
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                // A Wednesday noon on the controller's clock, with schedule 1 (scene 2 at 6:00,
                // scene 5 at 18:00) for Wednesdays.
                lc.SetDateTime(new DateTime(2026, 3, 11, 12, 0, 0), Present);
                // At noon the 6:00 entry is the latest one already passed, so running the schedule
                // must select its scene 2, and the 18:00 entry is the next step of the test run.
                lc.SetWeekSchedule(LightingControl.SCHEDULE_ID.SCHEDULE_1, LightingControl.DAY_OF_WEEK_ID.WEDNESDAY, Present);
                lc.SetSchedulePattern(1, 1, 6, 0, LightingControl.SCENE_ID.SCENE_2, Present);
                lc.SetSchedulePattern(1, 2, 18, 0, LightingControl.SCENE_ID.SCENE_5, Present);

                lc.ExecSchedule(Present);
                Assert.Equal((LightingControl.SCENE_ID.SCENE_2, LightingControl.RUNNING_MODE.SPECIFIED_SCHEDULED), RunningMode(lc));
                lc.StopSchedule(Present);
                Assert.Equal(LightingControl.RUNNING_MODE.NORMAL, RunningMode(lc).Item2);

                // Step starts the test run at scene 2, forward moves to the next entry, scene 5,
                // and stop returns the mode to NORMAL.
                lc.ExecConfirmScheduleStep(Present);
                Assert.Equal(LightingControl.SCENE_ID.SCENE_2, RunningMode(lc).Item1);
                lc.ExecConfirmScheduleForward(Present);
                Assert.Equal(LightingControl.SCENE_ID.SCENE_5, RunningMode(lc).Item1);
                lc.ConfirmScheduleStop(Present);
                Assert.Equal(LightingControl.RUNNING_MODE.NORMAL, RunningMode(lc).Item2);
            }
        }

        /// <summary>
        /// Reads the scene and the mode of controller 1 in one call, so an assertion can compare
        /// both or take Item1 or Item2.
        /// </summary>
        private static (LightingControl.SCENE_ID, LightingControl.RUNNING_MODE) RunningMode(LightingControl lc)
        {
            lc.MonitorCurrentRunningMode(out LightingControl.SCENE_ID sceneId, out LightingControl.RUNNING_MODE runningMode, Present);
            return (sceneId, runningMode);
        }

        [Fact]
        public void WirelessPairing_DeliversAndReadsTheSystemID()
        {
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                lc.SetSystemIDDelivery(true, Present);
                lc.MonitorControllerSystemID(out byte id1, out byte id2, out byte id3, out byte id4, Present);
                // SetWirelessSettingInit runs after the ID has been read, so it cannot change the
                // bytes checked below.
                lc.SetWirelessSettingInit(true, Present);

                Assert.NotEqual(new byte[] { 255, 255, 255, 255 }, new[] { id1, id2, id3, id4 });
            }
        }

        [Fact]
        public void TrendData_ReadsInTheLayoutTheProgramDecodes()
        {
            using (LanUnitStandIn.Start(Port, 1, 2))
            using (var lc = OpenLan())
            {
                // Of the two controllers served, only controller 2, circuit 1 gets a rated power,
                // is switched on and is dimmed.
                lc.SetRatedPower(400, 2, 1);
                lc.OrderOnOff(true, false, 2, 0, false);
                lc.OrderCurrentDimmer(100, 2, 1, 0, false);

                // The trend bytes come back through the out array, and DecodeTrend asserts their
                // layout while unpacking them.
                lc.RecvTrendDataFromWLANunit(out byte[] trendData, 255, 0, 0, 0);

                var values = DecodeTrend(trendData);
                // 400 W at 100 of 200 (50 %) in the slot now.
                Assert.Contains(values, v => v.controller == 2 && v.circuit == 1 && v.value == 200);
                // Every record must name controller 1 or 2, the only controllers served.
                Assert.All(values, v => Assert.InRange(v.controller, 1, 2));
            }
        }

        [Fact]
        public void NoUnitListening_TryConnectFalse_MonitorGroupNetworkError()
        {
            // Per-call mode, so MonitorGroup itself tries to reach the unit.
            using (var lc = new LightingControl(false, false))
            {
                // Nothing is listening, because every test that starts a unit is in the same
                // non-parallel collection and disposes its unit. TryConnect returns false instead
                // of throwing, and MonitorGroup reports NETWORK_ERROR as a status.
                lc.SetIPAddress(127, 0, 0, 1);
                Assert.False(lc.TryConnect(250));
                Assert.Equal(LightingControl.CONTROLLER_MONITOR_STATUS.NETWORK_ERROR, lc.MonitorGroup(out _, Present, 1));
            }
        }

        [Fact]
        public void OpenInPerCallMode_Throws()
        {
            using (var lc = new LightingControl(false, false))
            {
                lc.SetIPAddress(127, 0, 0, 1);
                // Open is accepted only in persistent mode; here setting an address is not enough,
                // and MILCOSCommException is thrown.
                Assert.Throws<MILCOSCommException>(() => lc.Open());
            }
        }

        [Fact]
        public void ReadFromAnAbsentController_ThrowsWithTheCauseInside()
        {
            using (LanUnitStandIn.Start(Port, Present))
            using (var lc = OpenLan())
            {
                // Unlike MonitorGroup, MonitorChattering reports a controller that is not served
                // by throwing. IsType requires the inner exception to be exactly
                // MILCOSCommException.
                var ex = Assert.Throws<MILCOSCommException>(() => lc.MonitorChattering(out _, Absent));
                Assert.IsType<MILCOSCommException>(ex.InnerException);
            }
        }

        /// <summary>
        /// Reads the trend bytes as TrendData.CreateTrendDataList does: a 4-byte header (day count,
        /// year - 2000, month, day), then per day a 4-byte head (circuit count, year - 2000, month,
        /// day) and per circuit a 4-byte head (controller &lt;&lt; 4 | circuit, date) and 144
        /// big-endian ten-minute values, 0xFFFF for none.
        /// </summary>
        private static List<(int controller, int circuit, DateTime date, int slot, int value)> DecodeTrend(byte[] data)
        {
            var result = new List<(int, int, DateTime, int, int)>();
            // idx starts past the 4-byte header, of which only data[0], the day count, is used.
            int idx = 4;
            for (int dayCnt = 0; dayCnt < data[0]; dayCnt++)
            {
                int circuitNum = data[idx];
                var date = new DateTime(2000 + data[idx + 1], data[idx + 2], data[idx + 3]);
                idx += 4;
                for (int circuitCnt = 0; circuitCnt < circuitNum; circuitCnt++)
                {
                    // Each circuit head must carry the same date as its day head.
                    Assert.Equal(date, new DateTime(2000 + data[idx + 1], data[idx + 2], data[idx + 3]));
                    // The high nibble is the controller and the low nibble the circuit, so 0x21
                    // gives controller 2, circuit 1.
                    int controller = data[idx] >> 4;
                    int circuit = data[idx] & 0x0F;
                    idx += 4;
                    // 144 ten-minute slots cover a full day, at two bytes each.
                    for (int slot = 0; slot < 144; slot++, idx += 2)
                    {
                        int value = (data[idx] << 8) | data[idx + 1];
                        // 0xFFFF marks an empty slot and is left out, so the result holds only
                        // slots with data.
                        if (value != 0xFFFF)
                        {
                            result.Add((controller, circuit, date, slot, value));
                        }
                    }
                }
            }
            // The walk must end exactly at the end of the array: one day with two circuits takes 4
            // + 4 + 2 × (4 + 288) = 592 bytes.
            Assert.Equal(data.Length, idx);
            return result;
        }
    }

    /// <summary>
    /// The LAN unit stand-in listens on one fixed port, so tests that start it never run in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class LanUnitCollection
    {
        /// <summary>
        /// The Collection attribute on LightingControlLanTests refers to this name. With
        /// DisableParallelization set, xUnit also runs this collection apart from all other
        /// collections, not only its own tests one after another.
        /// </summary>
        public const string Name = "LAN unit on port 50001";
    }
}
