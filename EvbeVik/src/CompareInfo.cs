/*
 * Holds the comparison settings for the confirming page: three flags for comparing day, month and
 * year against absolute dates, three relative offsets, and the three absolute dates to compare
 * against. Each value is written through SetProperty with its property name.
 * InitializeCompareInfo, run by the constructor, turns all flags off, sets each offset to -1, and
 * places the three dates one day, one month and one year before the current period. GetClone makes
 * a field-by-field copy, which is enough because every field declared here is a value type.
 */
using System;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// ConfirmingPageの表示情報データの情報クラスを表すクラス。
    /// </summary>
    internal sealed class CompareInfo : InfoBaseClass
    {
        /// <summary>
        /// dtDateの時刻を比較するかどうかを取得・設定します。
        /// </summary>
        private bool _isAbsCompDay;

        /// <summary>
        /// 選択された月の第n日の時刻を比較するかどうかを取得・設定します。
        /// </summary>
        private bool _isAbsCompMonth;

        /// <summary>
        /// 選択された年の第n月の時刻を比較するかどうかを取得・設定します。
        /// </summary>
        private bool _isAbsCompYear;

        /// <summary>
        /// iRelativeDayの値を取得・設定します。
        /// </summary>
        private int _iRelativeDay;

        /// <summary>
        /// iRelativeMonthの値を取得・設定します。
        /// </summary>
        private int _iRelativeMonth;

        /// <summary>
        /// iRelativeYearの値を取得・設定します。
        /// </summary>
        private int _iRelativeYear;

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        private DateTime _dtCompDay;

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        private DateTime _dtCompMonth;

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        private DateTime _dtCompYear;

        /// <summary>
        /// dtDateの時刻を比較するかどうかを取得・設定します。
        /// </summary>
        public bool isAbsCompDay
        {
            get { return _isAbsCompDay; }
            set { SetProperty(ref _isAbsCompDay, value, "isAbsCompDay"); }
        }

        /// <summary>
        /// 選択された月の第n日の時刻を比較するかどうかを取得・設定します。
        /// </summary>
        public bool isAbsCompMonth
        {
            get { return _isAbsCompMonth; }
            set { SetProperty(ref _isAbsCompMonth, value, "isAbsCompMonth"); }
        }

        /// <summary>
        /// 選択された年の第n月の時刻を比較するかどうかを取得・設定します。
        /// </summary>
        public bool isAbsCompYear
        {
            get { return _isAbsCompYear; }
            set { SetProperty(ref _isAbsCompYear, value, "isAbsCompYear"); }
        }

        /// <summary>
        /// iRelativeDayの値を取得・設定します。
        /// </summary>
        public int iRelativeDay
        {
            get { return _iRelativeDay; }
            set { SetProperty(ref _iRelativeDay, value, "iRelativeDay"); }
        }

        /// <summary>
        /// iRelativeMonthの値を取得・設定します。
        /// </summary>
        public int iRelativeMonth
        {
            get { return _iRelativeMonth; }
            set { SetProperty(ref _iRelativeMonth, value, "iRelativeMonth"); }
        }

        /// <summary>
        /// iRelativeYearの値を取得・設定します。
        /// </summary>
        public int iRelativeYear
        {
            get { return _iRelativeYear; }
            set { SetProperty(ref _iRelativeYear, value, "iRelativeYear"); }
        }

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        public DateTime dtCompDay
        {
            get { return _dtCompDay; }
            set { SetProperty(ref _dtCompDay, value, "dtCompDay"); }
        }

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        public DateTime dtCompMonth
        {
            get { return _dtCompMonth; }
            set { SetProperty(ref _dtCompMonth, value, "dtCompMonth"); }
        }

        /// <summary>
        /// 絶対時刻での比較の場合に、比較する絶対時刻を取得・設定します。
        /// </summary>
        public DateTime dtCompYear
        {
            get { return _dtCompYear; }
            set { SetProperty(ref _dtCompYear, value, "dtCompYear"); }
        }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public CompareInfo()
        {
            // The defaults depend on the clock at construction time, so two instances made on
            // different days start with different dates.
            this.InitializeCompareInfo();
        }

        /// <summary>
        /// CompareInfoを初期化します。
        /// </summary>
        public void InitializeCompareInfo()
        {
            try
            {
                this.isAbsCompDay = false;
                this.isAbsCompMonth = false;
                this.isAbsCompYear = false;

                this.iRelativeDay = -1;
                this.iRelativeMonth = -1;
                this.iRelativeYear = -1;

                // Date drops the time of day, so all three dates set below fall at midnight.
                DateTime v_NowDate = DateTime.Now.Date;
                // Built from today's year and month with day 1, so on the 15th of March this is
                // the 1st of March.
                DateTime firstDayOfNowMonth = new DateTime(v_NowDate.Year, v_NowDate.Month, 1);
                DateTime firstDayOfNowYear = new DateTime(v_NowDate.Year, 1, 1);

                // Yesterday: on the 15th of March this is the 14th, and on the 1st of January it
                // is the 31st of December of the previous year.
                this.dtCompDay = v_NowDate.AddDays(-1);
                // Going back one month from the first of this month gives the first of the
                // previous month, so on the 15th of March this is the 1st of February. Starting
                // from day 1 keeps the result on day 1 in every month.
                this.dtCompMonth = firstDayOfNowMonth.AddMonths(-1);
                // The 1st of January of the previous year, whatever today's month and day.
                this.dtCompYear = firstDayOfNowYear.AddYears(-1);
            }
            catch (Exception e)
            {
                // Errors are shown to the user and not thrown, so fields after the failing step
                // keep their type defaults.
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        #region Creating Method

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたCompareInfo(ディープコピー)。</returns>
        public CompareInfo GetClone()
        {
            // The copy carries the same flags, offsets and dates, and changing either object's
            // values afterwards does not affect the other.
            return (CompareInfo)this.MemberwiseClone();
        }

        #endregion
    }
}
