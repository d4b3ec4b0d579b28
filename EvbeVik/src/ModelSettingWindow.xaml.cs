/*
 * Builds a serializable preset for one numbered model case: a list of seven lighting scenes and a
 * schedule, filled with fixed defaults chosen by the model number. The constructor creates the
 * scene list and the schedule, then SetSceneInfos writes the dimming rates and SetScheduleInfo
 * writes the six time slots of the first schedule pattern. The two static methods overwrite those
 * same fields with values from the controller information returned by CGI.GetControllerInfo().
 * Both depend on the layout the constructor produces: seven scenes indexed by id, and a first
 * pattern holding at least six time slots.
 */
using NORDERIX.MILCOSComm;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace EvbeVik
{
    /// <summary>
    /// 模式案件情報データクラス
    /// </summary>
    [DataContract]
    internal class ModelCaseInfo
    {
        /// <summary>
        /// 模式案件番号
        /// </summary>
        [DataMember]
        public byte ModelNo { get; set; }

        /// <summary>
        /// 照明シーン情報
        /// </summary>
        [DataMember]
        public List<SceneInfo> ModelSceneInfos { get; set; }

        /// <summary>
        /// スケジュール情報
        /// </summary>
        [DataMember]
        public ScheduleInfo ModelScheduleInfo { get; set; }

        /// <summary>
        /// Default構築不可とする
        /// </summary>
        private ModelCaseInfo() {}

        /// <summary>
        /// 模式案件を指定し、コントローラ情報を構築する
        /// </summary>
        /// <param name="modelNo">模式案件番号</param>
        public ModelCaseInfo(Byte modelNo)
        {
            // Any exception from building or filling the data is shown in an error message box and
            // swallowed, so the caller still gets an instance. Fields set before the failure keep
            // their values and later ones stay null; for example, ModelScheduleInfo stays null if
            // a SceneInfo constructor throws.
            try
            {
                // 引数をセットする
                this.ModelNo = modelNo;

                // 照明シーン情報を新規作成する
                this.ModelSceneInfos = new List<SceneInfo>();
                // Seven scenes with ids 0 to 6 are added in order, so a scene's index in the list
                // equals its id. SetSceneInfos and SetSceneInfosFromCGI both address scenes by
                // that position.
                for (Byte sceneId = 0; sceneId < 7; sceneId++)
                {
                    this.ModelSceneInfos.Add(new SceneInfo(sceneId));
                }

                // スケジュール情報作成処理
                this.ModelScheduleInfo = new ScheduleInfo();

                // These calls must come after the list and the schedule exist, because both
                // setters index into them. For a model number other than 0 to 6 or 255, neither
                // setter changes anything, so the defaults from the SceneInfo and ScheduleInfo
                // constructors remain.
                this.SetSceneInfos(this.ModelSceneInfos, this.ModelNo);

                this.SetScheduleInfo(this.ModelScheduleInfo, this.ModelNo);
            }
            catch (Exception ex)
            {
                // エラーメッセージを表示
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// 模式案件番号に対して照明シーン情報を更新する
        /// </summary>
        /// <param name="sceneInfos">照明シーン情報</param>
        /// <param name="modelCaseNo">模式案件番号</param>
        private void SetSceneInfos(List<SceneInfo> sceneInfos, Byte modelCaseNo)
        {
            // Every listed model number gets the same table, so this switch only separates known
            // numbers from unknown ones. An unknown number leaves the rates as SceneInfo created
            // them. The list must hold at least seven entries, or the indexing throws.
            switch (modelCaseNo)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 255:
                    // Half 1 and half 2 get identical values for each scene: scenes 0 and 5 get
                    // 200, scene 1 gets 10, scene 2 gets 50, scene 3 gets 100, scene 4 gets 150
                    // and scene 6 gets 0.
                    sceneInfos[0].TargetDimmRate1Half = 200;
                    sceneInfos[1].TargetDimmRate1Half = 10;
                    sceneInfos[2].TargetDimmRate1Half = 50;
                    sceneInfos[3].TargetDimmRate1Half = 100;
                    sceneInfos[4].TargetDimmRate1Half = 150;
                    sceneInfos[5].TargetDimmRate1Half = 200;
                    sceneInfos[6].TargetDimmRate1Half = 0;
                    sceneInfos[0].TargetDimmRate2Half = 200;
                    sceneInfos[1].TargetDimmRate2Half = 10;
                    sceneInfos[2].TargetDimmRate2Half = 50;
                    sceneInfos[3].TargetDimmRate2Half = 100;
                    sceneInfos[4].TargetDimmRate2Half = 150;
                    sceneInfos[5].TargetDimmRate2Half = 200;
                    sceneInfos[6].TargetDimmRate2Half = 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 模式案件番号に対してスケジュール情報を更新する
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="modelCaseNo">模式案件番号</param>
        private void SetScheduleInfo(ScheduleInfo scheduleInfo, Byte modelCaseNo)
        {
            // パターン情報を取得する
            SchedulePatternInfo patternInfo = scheduleInfo.SchedulePatternInfos[0];
            // Only the first pattern is rewritten. Each case writes all six slots 0 to 5, except
            // default, which leaves the schedule as ScheduleInfo created it. Each time is the
            // pattern origin plus an offset, so new TimeSpan(10, 0, 0) yields
            // CommonDef.SCHEDULE_PATTERN_DT_ORIGIN shifted by ten hours. The pattern needs at
            // least six TimeSchedules entries.
            switch (modelCaseNo)
            {
                // 積込設定
                case 0:
                    // Six timed slots in ascending order at 10:00, 12:00, 16:00, 19:00, 21:00 and
                    // 22:00, switching among SCENE_5, SCENE_6, SCENE_2 and SCENE_3.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(10, 0, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[1].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(12, 0, 0);
                    patternInfo.TimeSchedules[1].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    patternInfo.TimeSchedules[2].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(16, 0, 0);
                    patternInfo.TimeSchedules[2].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[3].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(19, 0, 0);
                    patternInfo.TimeSchedules[3].SceneId = LightingControl.SCENE_ID.SCENE_2;
                    patternInfo.TimeSchedules[4].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(21, 0, 0);
                    patternInfo.TimeSchedules[4].SceneId = LightingControl.SCENE_ID.SCENE_3;
                    patternInfo.TimeSchedules[5].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(22, 0, 0);
                    patternInfo.TimeSchedules[5].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    break;
                // 収穫設定
                case 1:
                    // Four timed slots at 10:00, 12:00, 19:00 and 22:00. Slots 4 and 5 get a null
                    // Time with scene NORMAL, so all six slots hold a defined value.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(10, 0, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_2;
                    patternInfo.TimeSchedules[1].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(12, 0, 0);
                    patternInfo.TimeSchedules[1].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[2].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(19, 0, 0);
                    patternInfo.TimeSchedules[2].SceneId = LightingControl.SCENE_ID.SCENE_2;
                    patternInfo.TimeSchedules[3].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(22, 0, 0);
                    patternInfo.TimeSchedules[3].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    patternInfo.TimeSchedules[4].Time = null;
                    patternInfo.TimeSchedules[4].SceneId = LightingControl.SCENE_ID.NORMAL;
                    patternInfo.TimeSchedules[5].Time = null;
                    patternInfo.TimeSchedules[5].SceneId = LightingControl.SCENE_ID.NORMAL;
                    break;
                // 成長設定
                case 2:
                    // Same shape as case 1: four timed slots from 8:00 to 20:00, followed by two
                    // slots with a null Time.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(8, 0, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_3;
                    patternInfo.TimeSchedules[1].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(10, 0, 0);
                    patternInfo.TimeSchedules[1].SceneId = LightingControl.SCENE_ID.SCENE_1;
                    patternInfo.TimeSchedules[2].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(17, 0, 0);
                    patternInfo.TimeSchedules[2].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    patternInfo.TimeSchedules[3].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(20, 0, 0);
                    patternInfo.TimeSchedules[3].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[4].Time = null;
                    patternInfo.TimeSchedules[4].SceneId = LightingControl.SCENE_ID.NORMAL;
                    patternInfo.TimeSchedules[5].Time = null;
                    patternInfo.TimeSchedules[5].SceneId = LightingControl.SCENE_ID.NORMAL;
                    break;
                // 24時間点灯設定
                case 3:
                    // One entry at 0:00 that switches to NORMAL, the automatic scene held at constant
                    // brightness, so the lights stay on all day. Plan 5 switches to SCENE_6, which
                    // SetSceneInfos dims to 0, so its lights stay off.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(0, 0, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.NORMAL;
                    // Slots 1 to 5 get a null Time, which leaves the 0:00 entry as the only timed
                    // slot.
                    for (int i = 1; i < 6; i++)
                    {
                        patternInfo.TimeSchedules[i].Time = null;
                        patternInfo.TimeSchedules[i].SceneId = LightingControl.SCENE_ID.NORMAL;
                    }
                    break;
                // 第1夜のみ設定
                case 4:
                    // Five timed slots that include minutes; for example, 8:30 is the origin plus
                    // TimeSpan(8, 30, 0). The sixth slot has a null Time but keeps scene SCENE_4
                    // rather than NORMAL.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(8, 30, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    patternInfo.TimeSchedules[1].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(12, 00, 0);
                    patternInfo.TimeSchedules[1].SceneId = LightingControl.SCENE_ID.SCENE_1;
                    patternInfo.TimeSchedules[2].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(13, 00, 0);
                    patternInfo.TimeSchedules[2].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    patternInfo.TimeSchedules[3].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(17, 30, 0);
                    patternInfo.TimeSchedules[3].SceneId = LightingControl.SCENE_ID.SCENE_2;
                    patternInfo.TimeSchedules[4].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(21, 0, 0);
                    patternInfo.TimeSchedules[4].SceneId = LightingControl.SCENE_ID.SCENE_3;
                    patternInfo.TimeSchedules[5].Time = null;
                    patternInfo.TimeSchedules[5].SceneId = LightingControl.SCENE_ID.SCENE_4;
                    break;
                // 照明点灯設定なし
                case 5:
                    // Same single-entry layout as case 3; only the scene of the 0:00 slot differs.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(0, 0, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_6;
                    for (int i = 1; i < 6; i++)
                    {
                        patternInfo.TimeSchedules[i].Time = null;
                        patternInfo.TimeSchedules[i].SceneId = LightingControl.SCENE_ID.NORMAL;
                    }
                    break;
                // 第1日のみ設定
                case 6:
                    // Same times as case 4, except that the fifth slot is at 18:30 instead of
                    // 21:00. SCENE_5 takes the place of SCENE_6, and the sixth slot is set to a
                    // null Time with NORMAL.
                    patternInfo.TimeSchedules[0].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(8, 30, 0);
                    patternInfo.TimeSchedules[0].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[1].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(12, 0, 0);
                    patternInfo.TimeSchedules[1].SceneId = LightingControl.SCENE_ID.SCENE_1;
                    patternInfo.TimeSchedules[2].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(13, 0, 0);
                    patternInfo.TimeSchedules[2].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    patternInfo.TimeSchedules[3].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(17, 30, 0);
                    patternInfo.TimeSchedules[3].SceneId = LightingControl.SCENE_ID.SCENE_2;
                    patternInfo.TimeSchedules[4].Time = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(18, 30, 0);
                    patternInfo.TimeSchedules[4].SceneId = LightingControl.SCENE_ID.SCENE_3;
                    patternInfo.TimeSchedules[5].Time = null;
                    patternInfo.TimeSchedules[5].SceneId = LightingControl.SCENE_ID.NORMAL;
                    break;
                case 255:
                    // Model 255 sets a null Time on all six slots, so the pattern holds no timed
                    // entry, while its scenes still receive the shared rate table from
                    // SetSceneInfos.
                    for (int i = 0; i < 6; i++)
                    {
                        patternInfo.TimeSchedules[i].Time = null;
                        patternInfo.TimeSchedules[i].SceneId = LightingControl.SCENE_ID.NORMAL;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ModelCaseInfoに保持される照明シーン情報に対して、
        /// 現在のコントローラのシーン情報を反映させる
        /// </summary>
        /// <remarks>
        /// 必ず、ModelCaseInfo(Byte modelNo)で作成したインスタンスに対して
        /// 呼び出すこと
        /// </remarks>
        public static void SetSceneInfosFromCGI(List<SceneInfo> sceneInfos)
        {
            // Rates are copied by list position, not by matching scene ids, so the controller's
            // list must hold at least as many entries as sceneInfos or the indexing throws. Only
            // the two half rates are copied, and any other SceneInfo fields keep their values. An
            // empty sceneInfos copies nothing.
            List<SceneInfo> getSceneInfos = CGI.GetControllerInfo().SceneInfos;
            for (Int32 id = 0; id < sceneInfos.Count; id++)
            {
                sceneInfos[id].TargetDimmRate1Half = getSceneInfos[id].TargetDimmRate1Half;
                sceneInfos[id].TargetDimmRate2Half = getSceneInfos[id].TargetDimmRate2Half;
            }
        }

        /// <summary>
        /// ModelCaseInfoに保持されるスケジュール情報に対して、
        /// 現在のコントローラのスケジュール情報を反映させる
        /// </summary>
        /// <remarks>
        /// 必ず、ModelCaseInfo(Byte modelNo)で作成したインスタンスに対して
        /// 呼び出すこと
        /// </remarks>
        public static void SetScheduleInfoFromCGI(ScheduleInfo scheduleInfo)
        {
            // Only the first pattern is synchronised. Exactly six slots are copied, with Time and
            // SceneId for each, so both patterns must hold at least six TimeSchedules entries. A
            // null Time on the controller side is copied as null.
            SchedulePatternInfo getPatternInfo = CGI.GetControllerInfo().ScheduleInfo.SchedulePatternInfos[0];
            SchedulePatternInfo patternInfo = scheduleInfo.SchedulePatternInfos[0];

            for (Int32 id = 0; id < 6; id++)
            {
                patternInfo.TimeSchedules[id].Time = getPatternInfo.TimeSchedules[id].Time;
                patternInfo.TimeSchedules[id].SceneId = getPatternInfo.TimeSchedules[id].SceneId;
            }
        }
    }
}
