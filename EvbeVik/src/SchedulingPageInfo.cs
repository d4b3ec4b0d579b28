/*
 * Models the scheduling page. ScheduleInfo holds a mode flag, two lists of schedule patterns for
 * normal and timer mode, one weekly entry per day, and a list of specific dates that each name a
 * schedule index. Each pattern is a SchedulePatternInfo with ten TimeSchedule slots, each an
 * optional time plus a scene, which can be sorted by time or packed so filled slots come first.
 * Each class's GetClone builds a copy whose nested lists and items are new objects, so edits to
 * the copy leave the source unchanged. Specific dates are stored with the year fixed to 2000, so
 * adding, removing and sorting them work on month and day only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// Scheduleページの表示データの情報クラスを表すクラス。
    /// </summary>
    [DataContract]
    internal sealed class ScheduleInfo : InfoBaseClass
    {
        /// <summary>
        /// スケジュールモードがタイマーであるかどうかを取得・設定します。
        /// </summary>
        private bool _isScheduleModeTimer;

        /// <summary>
        /// スケジュールモードがタイマーであるかどうかを取得・設定します。
        /// </summary>
        [DataMember]
        public bool IsScheduleModeTimer
        {
            get { return _isScheduleModeTimer; }
            set { SetProperty(ref _isScheduleModeTimer, value, "IsScheduleModeTimer"); }
        }

        /// <summary>
        /// SchedulingPageの表示データ作成に必要なSchedulePatternInfoを、要素数4のListで取得・設定します。
        /// </summary>
        [DataMember]
        public List<SchedulePatternInfo> SchedulePatternInfos { get; set; }

        /// <summary>
        /// SchedulingPage(Timer)の表示データ作成に必要なSchedulePatternInfoを、要素数4のListで取得・設定します。
        /// </summary>
        [DataMember]
        public List<SchedulePatternInfo> TimerSchedulePatternInfos { get; set; }

        /// <summary>
        /// SchedulingPageの表示データ作成に必要なWeekScheduleを、要素数7のリストで取得・設定します。
        /// </summary>
        [DataMember]
        public List<WeekSchedule> WeekSchedules { get; set; }

        /// <summary>
        /// SchedulingPage上で設定された、スペシフィック日付と、
        /// その日に適用する週間スケジュールのIDのリスト。
        /// </summary>
        [DataMember]
        public List<SpecificDay> SpecificDayList { get; set; }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public ScheduleInfo() : this(/* isInitializeList = */ true) { }

        /// <summary>
        /// リストを初期化する、もしくはしないコンストラクタ
        /// </summary>
        /// <param name="isInitializeList">リストを初期化するかしないかを表す値。</param>
        public ScheduleInfo(bool isInitializeList)
        {
            // Both constructors end here, and the parameterless one passes true.
            InitializeScheduleInfo(isInitializeList);
        }

        /// <summary>
        /// ScheduleInfoを初期化します。
        /// </summary>
        /// <param name="isInitializeList">リストを初期化するかしないかを表す値。</param>
        public void InitializeScheduleInfo(bool isInitializeList)
        {
            try
            {
                this.IsScheduleModeTimer = false;
                // Both pattern lists are created even when isInitializeList is false, so GetClone
                // can append into them.
                this.SchedulePatternInfos = new List<SchedulePatternInfo>();
                this.TimerSchedulePatternInfos = new List<SchedulePatternInfo>();

                // 初期化指定の場合
                if (isInitializeList == true)
                {
                    // Four patterns per mode, each with its own ten empty slots.
                    for (int i = 0; i < 4; i++)
                    {
                        this.SchedulePatternInfos.Add(new SchedulePatternInfo());
                        this.TimerSchedulePatternInfos.Add(new SchedulePatternInfo());
                    }
                }

                this.WeekSchedules = new List<WeekSchedule>();

                // 初期化指定の場合
                if (isInitializeList == true)
                {
                    // Day index i is cast to DAY_OF_WEEK_ID, so entry i of the list belongs to
                    // that enum value, and each entry starts on SCHEDULE_1.
                    for (int i = 0; i < CommonDef.DAYS_PER_WEEK; i++)
                    {
                        WeekSchedule a_WeekSchedule = new WeekSchedule()
                        {
                            DayOfWeek = (DAY_OF_WEEK_ID)i,
                            ScheduleId = SCHEDULE_ID.SCHEDULE_1, // 初期値はSchedule 1
                        };

                        this.WeekSchedules.Add(a_WeekSchedule);
                    }
                }

                // Specific dates always start empty, whatever the argument.
                this.SpecificDayList = new List<SpecificDay>();
            }
            catch (Exception exception)
            {
                // On an error the message is shown, and the instance keeps whatever lists were
                // created before the failing step.
                Utility.MessageBoxShow(exception.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたScheduleInfo(ディープコピー)。</returns>
        public ScheduleInfo GetClone()
        {
            try
            {
                // Passing false skips the default patterns and week entries, since the loops below
                // fill the copy instead.
                ScheduleInfo a_ScheduleInfo = new ScheduleInfo(
                    /* isInitializeList = */ false);

                a_ScheduleInfo.IsScheduleModeTimer = this.IsScheduleModeTimer;

                // Loops over the normal list's count and reads the timer list at the same index,
                // so both source lists must be the same length. A shorter timer list throws, and
                // the catch below turns that into a message and a null result.
                for (int i = 0; i < this.SchedulePatternInfos.Count; i++)
                {
                    a_ScheduleInfo.SchedulePatternInfos.Add(this.SchedulePatternInfos[i].GetClone());
                    a_ScheduleInfo.TimerSchedulePatternInfos.Add(this.TimerSchedulePatternInfos[i].GetClone());
                }

                a_ScheduleInfo.WeekSchedules.Clear();
                // The copy always ends with one week entry per day. A source list of the right
                // length is cloned entry by entry, while a null list or a list of another length
                // is replaced by fresh defaults on SCHEDULE_1.
                if (this.WeekSchedules != null && this.WeekSchedules.Count == CommonDef.DAYS_PER_WEEK)
                {
                    foreach (WeekSchedule v_WeekSchedule in this.WeekSchedules)
                    {
                        a_ScheduleInfo.WeekSchedules.Add(v_WeekSchedule.GetClone());
                    }
                }
                else
                {
                    for (int i = 0; i < CommonDef.DAYS_PER_WEEK; i++)
                    {
                        WeekSchedule a_WeekSchedule = new WeekSchedule()
                        {
                            DayOfWeek = (DAY_OF_WEEK_ID)i,
                            ScheduleId = SCHEDULE_ID.SCHEDULE_1, // 初期値はSchedule 1
                        };

                        a_ScheduleInfo.WeekSchedules.Add(a_WeekSchedule);
                    }
                }

                a_ScheduleInfo.SpecificDayList.Clear();
                // A null source list gives an empty list in the copy.
                if (this.SpecificDayList != null)
                {
                    foreach (SpecificDay v_specificDay in this.SpecificDayList)
                    {
                        a_ScheduleInfo.SpecificDayList.Add(v_specificDay.GetClone());
                    }
                }

                return a_ScheduleInfo;
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                // Null is returned after any failure while copying, so callers must handle it.
                return null;
            }
        }

        /// <summary>
        /// 自身の属性値であるスケジュールモードに一致するスケジュールパターンのリストを返します。
        /// </summary>
        /// <returns>自身の属性値であるスケジュールモードに一致するスケジュールパターンのリスト</returns>
        public List<SchedulePatternInfo> GetSchedulePatternInfos()
        {
            // Returns the stored list itself and not a copy, so changes made through the result
            // change this instance.
            if (this.IsScheduleModeTimer)
            {
                return this.TimerSchedulePatternInfos;
            }
            else
            {
                return this.SchedulePatternInfos;
            }
        }

        /// <summary>
        /// スペシフィックな日付をリストに追加します。
        /// </summary>
        /// <param name="date">追加する日付</param>
        /// <param name="scheduleIndex">週間スケジュールの選択コンボボックスのインデックス。</param>
        public void AddSpecificDay(DateTime date, byte scheduleIndex)
        {
            // At most 30 specific dates are kept; a 31st is refused with a warning and the list is
            // left unchanged. Duplicate dates are not checked here.
            if (this.SpecificDayList.Count >= 30)
            {
                Utility.MessageBoxShow(Properties.Resources.NUM_OF_SPECIFIC_DAYS_OVER_LIMIT_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            // Because 2000 is a leap year, a 29 February date can still be stored. The time of day
            // is also dropped, so 5 May at any hour of any year becomes 5 May 2000.
            DateTime baseDate = new DateTime(2000, date.Month, date.Day); // 年を比較に反映させないため、CompareTo()比較をさせる年は全部、2000年にする。

            this.SpecificDayList.Add(new SpecificDay(baseDate, scheduleIndex));
        }

        /// <summary>
        /// スペシフィックな日付をリストから削除します。
        /// </summary>
        /// <param name="date">削除する日付</param>
        public void RemoveSpecificDay(DateTime date)
        {
            // Normalised the same way as in AddSpecificDay, so the == comparison below matches on
            // month and day alone.
            DateTime baseDate = new DateTime(2000, date.Month, date.Day); // 年を比較に反映させないため、CompareTo()比較をさせる年は全部、2000年にする。

            SpecificDay r_Item = null;
            // Only the first matching entry is removed, and a date that is not in the list leaves
            // the list unchanged.
            for (int i = 0; i < this.SpecificDayList.Count; i++)
            {
                if (this.SpecificDayList[i].SpecificDate == baseDate)
                {
                    r_Item = this.SpecificDayList[i];
                    break;
                }
            }

            if (r_Item != null)
            {
                this.SpecificDayList.Remove(r_Item);
            }
        }

        /// <summary>
        /// スペシフィック日付のリストをクリアします。
        /// </summary>
        public void ClearSpecificDayList()
        {
            this.SpecificDayList.Clear();
        }

        /// <summary>
        /// スペシフィック日付のリストを一定のルールでソートします。
        /// </summary>
        public void SortSpecificDayList()
        {
            if (this.SpecificDayList == null)
            {
                return;
            }

            try
            {
                // With every year set to 2000, this orders by month and then day. Entries with the
                // same date keep their relative order, because LINQ orderby is a stable sort.
                var queryResult =
                    from elem in this.SpecificDayList
                    orderby elem.SpecificDate.Date
                    select elem;

                // The property now refers to a new list, so any reference to the old list held
                // elsewhere still sees the old order.
                this.SpecificDayList = queryResult.ToList();
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
    }

    /// <summary>
    /// シーン配光の1パターンの配光情報を格納するクラス
    /// </summary>
    [DataContract]
    internal sealed class SchedulePatternInfo
    {
        /// <summary>
        /// TimeScheduleリストを取得・設定します。
        /// </summary>
        [DataMember]
        public List<TimeSchedule> TimeSchedules { get; set; }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public SchedulePatternInfo()
        {
            // Every new pattern, including the one GetClone creates, starts with ten empty slots.
            InitializeSchedulePatternInfo();
        }

        /// <summary>
        /// SchedulePatternInfoを初期化します。
        /// </summary>
        public void InitializeSchedulePatternInfo()
        {
            try
            {
                this.TimeSchedules = new List<TimeSchedule>(); // 配光時刻

                // Always ten slots, each starting with no time and NORMAL.
                for (int i = 0; i < 10; i++)
                {
                    TimeSchedule a_TimeSchedule = new TimeSchedule();
                    this.TimeSchedules.Add(a_TimeSchedule);
                }
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// <see cref="TimeSchedules"/>リストの内容を、<see cref="TimeSchedule.Time"/>（時刻）でソートする。
        /// </summary>
        public void SortByDt()
        {
            if (this.TimeSchedules == null)
            {
                return;
            }

            try
            {
                // A null time sorts as DateTime.MaxValue, which puts empty slots after all set
                // times, and the stable sort keeps empty slots in their existing order. For
                // example, 08:00, none, 06:00 becomes 06:00, 08:00, none. Time is a full DateTime,
                // so its date part also affects the order.
                var queryResult =
                    from elem in this.TimeSchedules
                    orderby elem.Time.HasValue ? elem.Time.Value : DateTime.MaxValue ascending
                    select elem;

                // As in SortSpecificDayList, a new list replaces the old one and is not updated in
                // place.
                this.TimeSchedules = queryResult.ToList();
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// <see cref="TimeSchedules"/>リストを、
        /// 利用可能な時刻とシーンの組み合わせが、
        /// リストの先頭から順に詰められた状態になるようにする。
        /// 時刻がnullの要素は、その順はそのままだが、利用可能な時刻とシーンの組み合わせの要素より、
        /// 後方に配置される。
        /// </summary>
        public void Pack()
        {
            // Unlike SortByDt, Pack does not reorder the set times.
            if (this.TimeSchedules == null)
            {
                return;
            }

            List<TimeSchedule> availableUnits = new List<TimeSchedule>();
            List<TimeSchedule> restUnits = new List<TimeSchedule>();

            // 時刻がnullのデータを分離
            for (int i = 0; i < this.TimeSchedules.Count; i++)
            {
                // For example, 08:00, none, 06:00, none becomes 08:00, 06:00, none, none.
                if (this.TimeSchedules[i].Time == null)
                {
                    restUnits.Add(this.TimeSchedules[i]);
                }
                else
                {
                    availableUnits.Add(this.TimeSchedules[i]);
                }
            }

            // 時刻がnullのデータを末尾に追加
            for (int i = 0; i < restUnits.Count; i++)
            {
                availableUnits.Add(restUnits[i]);
            }

            // Assigns a new list, so references to the previous list keep the old order.
            this.TimeSchedules = availableUnits;
        }

        #region Creating Method

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたSchedulePatternInfo。</returns>
        public SchedulePatternInfo GetClone()
        {
            // The new pattern already has its ten fresh slots, and each one is overwritten by a
            // clone of the slot at the same index. This instance therefore needs at least that
            // many slots, and slots beyond them are not copied.
            SchedulePatternInfo a_SchedulePatternInfo = new SchedulePatternInfo();

            for (int i = 0; i < a_SchedulePatternInfo.TimeSchedules.Count; i++)
            {
                a_SchedulePatternInfo.TimeSchedules[i] = this.TimeSchedules[i].GetClone();
            }

            return a_SchedulePatternInfo;
        }

        #endregion
    }

    /// <summary>
    /// 週間スケジュールリストの要素情報を格納するクラス。
    /// </summary>
    [DataContract]
    internal sealed class WeekSchedule
    {
        /// <summary>
        /// 曜日を取得・設定します。
        /// </summary>
        [DataMember]
        public DAY_OF_WEEK_ID DayOfWeek { get; set; }

        /// <summary>
        /// 適用するスケジュールを取得・設定します。
        /// </summary>
        [DataMember]
        public SCHEDULE_ID ScheduleId { get; set; }

        #region Creating Method

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public WeekSchedule()
        {
            this.InitializeWeekSchedule();
        }

        /// <summary>
        /// WeekScheduleを初期化します。
        /// </summary>
        public void InitializeWeekSchedule()
        {
            // Every new entry starts as Sunday on SCHEDULE_1, and ScheduleInfo overwrites the day
            // for each index.
            this.DayOfWeek = DAY_OF_WEEK_ID.SUNDAY;
            this.ScheduleId = SCHEDULE_ID.SCHEDULE_1;
        }

        #endregion

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたWeekSchedule。</returns>
        public WeekSchedule GetClone()
        {
            // Both values are enums, so the copy is fully independent of the original.
            return new WeekSchedule
            {
                DayOfWeek = this.DayOfWeek,
                ScheduleId = this.ScheduleId,
            };
        }
    }

    /// <summary>
    /// TimeScheduleリストの要素情報を格納するクラス。
    /// </summary>
    [DataContract]
    internal sealed class TimeSchedule
    {
        /// <summary>
        /// 時刻を取得・設定します。
        /// </summary>
        [DataMember]
        public DateTime? Time { get; set; }

        /// <summary>
        /// シーンを取得・設定します。
        /// </summary>
        [DataMember]
        public SCENE_ID SceneId
        {
            get;
            set;
        }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public TimeSchedule()
        {
            this.InitializeTimeSchedule();
        }

        /// <summary>
        /// TimeScheduleを初期化します。
        /// </summary>
        public void InitializeTimeSchedule()
        {
            // A null time marks an unused slot, which SortByDt and Pack move to the end.
            this.Time = null;
            this.SceneId = SCENE_ID.NORMAL;
        }

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたTimeSchedule。</returns>
        public TimeSchedule GetClone()
        {
            // DateTime? and SCENE_ID are value types, so copying the two properties gives an
            // independent slot.
            return new TimeSchedule
            {
                Time = this.Time,
                SceneId = this.SceneId,
            };
        }
    }

    /// <summary>
    /// いわゆるスペシフィック日付１行の情報を格納するクラス。
    /// </summary>
    [DataContract]
    internal sealed class SpecificDay
    {
        /// <summary>
        /// スペシフィック日付を取得・設定します。
        /// </summary>
        [DataMember]
        public DateTime SpecificDate { get; set; }

        /// <summary>
        /// スペシフィック日付に適用するスケジュール番号を取得・設定します。
        /// LightingModuleが用意した、
        /// 適用する可能性のあるスケジュールの配列の
        /// 添え字。
        /// </summary>
        [DataMember]
        public byte ScheduleNo { get; set; }

        /// <summary>
        /// 既定のコンストラクタ。
        /// </summary>
        private SpecificDay()
        {
        }

        /// <summary>
        /// インスタンスを生成するコンストラクタ。
        /// </summary>
        /// <param name="date">スペシフィックな日付</param>
        /// <param name="scheduleNo">
        /// スペシフィック日付に適用するスケジュール番号
        /// （LightingModuleが用意した、適用する可能性のあるスケジュールの配列の添え字）
        /// </param>
        public SpecificDay(DateTime date, byte scheduleNo)
        {
            // The date is stored as given; AddSpecificDay passes it already moved to the year
            // 2000.
            this.InitializeSpecificDay(date, scheduleNo);
        }

        /// <summary>
        /// <see cref="SpecificDay"/>を初期化します。
        /// </summary>
        /// <param name="date">スペシフィックな日付</param>
        /// <param name="scheduleNo">
        /// スペシフィック日付に適用するスケジュール番号
        /// （LightingModuleが用意した、適用する可能性のあるスケジュールの配列の添え字）
        /// </param>
        public void InitializeSpecificDay(DateTime date, byte scheduleNo)
        {
            this.SpecificDate = date;
            this.ScheduleNo = scheduleNo;
        }

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製された<see cref="SpecificDay"/>。</returns>
        public SpecificDay GetClone()
        {
            // Both properties are value types, so the field-by-field copy shares no values with
            // the original.
            return (SpecificDay)this.MemberwiseClone();
        }
    }
}
