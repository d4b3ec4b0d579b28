/*
 * Stores 10-minute power readings per controller and circuit in a local SQLite file, and answers
 * range, sum and maximum queries over them. CreateTrendDataList parses a received byte block into
 * StTrendData records. InsertTrendDataIntoTable writes those records to the time table. Once days
 * fall before the first day of the month thirteen months back, CreateDayData sums them into daily
 * totals in the day table, the matching time rows are deleted, and the manage table records where
 * that split lies. The fetch and sum methods read the split through GetLastDT and query each table
 * for its own part of the range, each opening its own connection to the normal or demo file.
 */
using NORDERIX.MILCOSComm;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace EvbeVik
{
    /// <summary>
    /// All members are static and no connection is held between calls. The MaxPowerVal*,
    /// PowerValDivider* and YAxisTitle* properties are process-wide chart state that only the two
    /// GetMaxPowerVal methods change.
    /// </summary>
    internal class TrendData
    {
        /// <summary>
        /// Number of bytes before the first day unit. CreateTrendDataList validates bytes 2 and 3
        /// of this header as month and day.
        /// </summary>
        private const int TREND_DATA_HEADER_LEN = 4;
        /// <summary>
        /// Only this value minus one is used, as the upper bound 31 in the day-of-month checks.
        /// </summary>
        private const int TREND_DATA_IN_UNIT_DAY_MAX = 32; // 1時間に1つのリレー回路の31日分のトレンド値を1個格納する単位に含まれる日数
        /// <summary>
        /// Bytes in one day unit when all 10 controllers × 2 circuits are present: 4 header bytes +
        /// 20 × (4 + 144 × 2) = 5844. CreateDummyTrendData sizes its buffer with it.
        /// </summary>
        private const int TREND_DATA_PER_DAY_MAX = 5844; // 1日のトレンドデータ値格納数
        /// <summary>
        /// 144 = 24 hours × 6 ten-minute slots. GetPowerValSumCoreCore multiplies it by days and
        /// circuits to get the number of readings a complete range must contain.
        /// </summary>
        private const int TREND_DATA_PER_DAY_PER_CIRCUIT_MAX = 144; // 1日のトレンドデータ内、1回路のトレンドデータ値格納数
        /// <summary>
        /// InsertTrendDataIntoTable keeps time rows from the first day of the month this many
        /// months before the current one. Older days are rolled up into the day table.
        /// </summary>
        private const int TREND_DATA_WITH_TIME_MONTH_MAX = 13; // 時刻付きトレンドが格納される月数
        /// <summary>
        /// Upper bound of the controller loops in CreateDayData and CreateDummyTrendData.
        /// CreateCircuitTrendDataList also rejects controller numbers above it.
        /// </summary>
        private const int CONTROLLER_NUM_MAX = 10; // コントローラの台数の最大値
        /// <summary>
        /// Used by the roll-up loop, the dummy generator and the expected circuit count for
        /// controller lists. Parsing checks circuits against Limits.CIRCUIT_NO_MAX instead.
        /// </summary>
        private const int CIRCUIT_NUM_MAX = 2; // 1コントローラの回路の最大値
        /// <summary>
        /// Together with the next two constants, gives 23:59:50 as the stamp IsDayLastDt treats as
        /// a day's last.
        /// </summary>
        private const int LAST_HOUR_IN_TREND = 23; // トレンドに保存される最終時間
        private const int LAST_MINUTE_IN_TREND = 59; // トレンドに保存される最終分
        private const int LAST_SECOND_IN_TREND = 50; // トレンドに保存される最終秒
        /// <summary>
        /// The file sits next to the executable. Every method picks between this file and the demo
        /// file on each call, so changing CommonDef.isDemoModeFlag switches databases for the next
        /// call.
        /// </summary>
        private static readonly string DB_FILE = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\trendData.sqlite"; // トレンドデータDBファイル
        private static readonly string DB_FILE_DEMO = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\trendData_demo.sqlite"; // トレンドデータDBファイル for デモ
        private const string TIME_TREND_TABLE_NAME = "trendtable"; // 時刻ありトレンドデーブル名
        /// <summary>
        /// The dt and date indexes serve the range WHERE clauses used by fetch, sum, roll-up and
        /// delete.
        /// </summary>
        private const string TIME_TREND_TABLE_INDEX = "trendtable_dt_idx"; // 時刻ありトレンドデーブルインデックス名
        private const string DAY_TREND_TABLE_NAME = "daytrendtable"; // 日付ベーストレンドデーブル名
        private const string DAY_TREND_TABLE_INDEX = "daytrendtable_dt_idx"; // 日付ベーストレンドデーブルインデックス名
        /// <summary>
        /// Holds one row per version string because of UNIQUE(version) ON CONFLICT REPLACE.
        /// </summary>
        private const string MANAGE_TABLE_NAME = "managetable"; // 管理テーブル名
        /// <summary>
        /// Key of the manage row that GetLastDT reads and InsertTrendDataIntoTable writes.
        /// </summary>
        private const string DB_VERSION_STR = "1.0.0"; // DB構造を定めるバージョン
        /// <summary>
        /// 1999-01-01 serves as the "not yet set" date. GetLastDT returns it when no manage row
        /// exists, and GetOldestTrendDt treats any year not above 1999 as unset.
        /// </summary>
        public const int DEFAULT_OLDEST_YEAR = 1999;
        private static readonly DateTime DEFAULT_OLDEST_DT = new DateTime(DEFAULT_OLDEST_YEAR, 1, 1);
        /// <summary>
        /// Returned by the sum methods for any error, gap in the data or overflow. A real sum must
        /// therefore stay below uint.MaxValue, which GetPowerValSumCore and GetPowerValSumCoreCore
        /// enforce.
        /// </summary>
        public const uint INVALID_TREND_SUM_VAL = uint.MaxValue;
        /// <summary>
        /// AdjustGetPowerValDateTime returns this on success. Any other value is passed straight
        /// back as the sum result.
        /// </summary>
        private const uint SUCCESS_UINT_VAL = 0;
        #region DB column name
        /// <summary>
        /// Joined with the chosen file path to form each connection string.
        /// </summary>
        private const string DATA_SOURCE_EQ_STR = "Data Source=";
        private const string TBL_NAME_COLUMN = "tbl_name";
        private const string ID_COLUMN = "id";
        private const string DT_COLUMN = "dt";
        private const string DATE_COLUMN = "date";
        private const string CONTROLLER_COLUMN = "controller";
        private const string CIRCUIT_COLUMN = "circuit";
        private const string POWERVAL_COLUMN = "powerval";
        private const string POWERVALSUM_COLUMN = "powervalsum";
        private const string COUNT_COLUMN = "count";
        private const string VERSION_COLUMN = "version";
        private const string LASTRECVDT_COLUMN = "lastrecvdt";
        private const string LASTWITHDAYTRENDDT_COLUMN = "lastwithdaytrenddt";
        private const string OLDESTWITHTIMETRENDDT_COLUMN = "oldestwithtimetrenddt";
        #endregion DB column name
        #region string for DB access
        /// <summary>
        /// Dates are stored as text in these fixed formats, so plain string comparison in WHERE
        /// clauses orders them by time. For example, '2024-03-05 10:20:00' sorts after '2024-03-05'
        /// and before '2024-03-06'.
        /// </summary>
        private const string YYYYMMDD_STR = "yyyy-MM-dd";
        private const string YYYYMMDD_HHMMSS_STR = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// The reader looks result columns up by these exact expression texts, so they must match
        /// how the SELECT statements spell them.
        /// </summary>
        private const string SUM_POWERVAL_STR = "SUM(powerval)";
        private const string COUNT_POWERVAL_STR = "COUNT(powerval)";
        private const string MIN_DT_STR = "MIN(dt)";
        private const string SUM_POWERVALSUM_STR = "SUM(powervalsum)";
        private const string SUM_COUNT_STR = "SUM(count)";
        private const string MIN_DATE_STR = "MIN(date)";
        private const string MAX_POWERVAL_STR = "MAX(powerval)";
        /// <summary>
        /// Alias of the per-bucket sum in the inner queries; the outer query takes MAX over it.
        /// </summary>
        private const string POWERVALSUM_PER_X_STR = "powervalsumperx";
        private const string MAX_POWERVALSUM_PER_X_STR = "MAX(powervalsumperx)";
        #endregion string for DB access
        #region create table SQL
        /// <summary>
        /// Must run before any table exists, because SQLite only changes AUTO_VACUUM on a database
        /// with no tables. That is why CreateTable issues it first.
        /// </summary>
        private const string PRAGMA_AUTO_VACUUM_SQL = "PRAGMA AUTO_VACUUM = FULL;";
        /// <summary>
        /// UNIQUE with ON CONFLICT REPLACE makes a second reading for the same timestamp,
        /// controller and circuit overwrite the first rather than fail, so overlapping received
        /// blocks leave one row per slot. The LIKE check only enforces the 19-character shape; each
        /// underscore matches any single character.
        /// </summary>
        private const string CREATE_TIME_TREND_TABLE_SQL_FORMAT =
            "CREATE TABLE IF NOT EXISTS {0}" +
            " ( " + ID_COLUMN + " INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, " +
            DT_COLUMN + " DATETIME NOT NULL CHECK(" + DT_COLUMN + " LIKE '____-__-__ __:__:__'), " +
            CONTROLLER_COLUMN + " INTEGER NOT NULL, " +
            CIRCUIT_COLUMN + " INTEGER NOT NULL, " +
            POWERVAL_COLUMN + " INTEGER NOT NULL, " +
            "UNIQUE(" + DT_COLUMN + "," + CONTROLLER_COLUMN + "," + CIRCUIT_COLUMN + ") ON CONFLICT REPLACE )";
        /// <summary>
        /// The table name is substituted once at type initialisation; the same pattern applies to
        /// each *_SQL field built from a *_FORMAT string below.
        /// </summary>
        private static readonly string CREATE_TIME_TREND_TABLE_SQL = string.Format(CREATE_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        private const string CREATE_TIME_TREND_INDEX_SQL = "CREATE INDEX IF NOT EXISTS " + TIME_TREND_TABLE_INDEX + " ON " + TIME_TREND_TABLE_NAME + "(" + DT_COLUMN + ");";
        /// <summary>
        /// One row per date, controller and circuit. It holds the day's summed powerval and the
        /// number of readings that went into it. REPLACE lets CreateDayData redo a day and
        /// overwrite its totals.
        /// </summary>
        private const string CREATE_DAY_TREND_TABLE_SQL_FORMAT =
            "CREATE TABLE IF NOT EXISTS {0}" +
            " ( " + ID_COLUMN + " INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, " +
            DATE_COLUMN + " DATE NOT NULL CHECK(" + DATE_COLUMN + " LIKE '____-__-__'), " +
            CONTROLLER_COLUMN + " INTEGER NOT NULL, " +
            CIRCUIT_COLUMN + " INTEGER NOT NULL, " +
            POWERVALSUM_COLUMN + " INTEGER NOT NULL, " +
            COUNT_COLUMN + " INTEGER NOT NULL, " +
            "UNIQUE(" + DATE_COLUMN + "," + CONTROLLER_COLUMN + "," + CIRCUIT_COLUMN + ") ON CONFLICT REPLACE )";
        private static readonly string CREATE_DAY_TREND_TABLE_SQL = string.Format(CREATE_DAY_TREND_TABLE_SQL_FORMAT, DAY_TREND_TABLE_NAME); // 日時間値表
        private const string CREATE_DAY_TREND_INDEX_SQL = "CREATE INDEX IF NOT EXISTS " + DAY_TREND_TABLE_INDEX + " ON " + DAY_TREND_TABLE_NAME + "(" + DATE_COLUMN + ");";
        /// <summary>
        /// Three dates: the newest reading time received, the last day rolled into the day table,
        /// and the first day still kept in the time table.
        /// </summary>
        private const string CREATE_MANAGE_TABLE_SQL_FORMAT =
            "CREATE TABLE IF NOT EXISTS {0}" +
            " ( " + ID_COLUMN + " INTEGER  PRIMARY KEY AUTOINCREMENT NOT NULL, " +
            VERSION_COLUMN + " TEXT NOT NULL, " +
            LASTRECVDT_COLUMN + " DATETIME CHECK(" + LASTRECVDT_COLUMN + " LIKE '____-__-__ __:__:__'), " +
            LASTWITHDAYTRENDDT_COLUMN + " DATE CHECK(" + LASTWITHDAYTRENDDT_COLUMN + " LIKE '____-__-__'), " +
            OLDESTWITHTIMETRENDDT_COLUMN + " DATE CHECK(" + OLDESTWITHTIMETRENDDT_COLUMN + " LIKE '____-__-__'), " +
            "UNIQUE(" + VERSION_COLUMN + ") ON CONFLICT REPLACE )";
        private static readonly string CREATE_MANAGE_TABLE_SQL = string.Format(CREATE_MANAGE_TABLE_SQL_FORMAT, MANAGE_TABLE_NAME); // 管理情報表
        #endregion create table SQL
        #region insert into table SQL
        /// <summary>
        /// Positional ? placeholders. Callers add and bind parameters by index in this column
        /// order, as they do for the other INSERT statements below.
        /// </summary>
        private const string INSERT_INTO_TIME_TREND_TABLE_SQL_FORMAT =
            "INSERT INTO {0} (" + DT_COLUMN + "," +
            CONTROLLER_COLUMN + "," +
            CIRCUIT_COLUMN + "," +
            POWERVAL_COLUMN + ") values(?, ?, ?, ?);";
        private static readonly string INSERT_INTO_TIME_TREND_TABLE_SQL = string.Format(INSERT_INTO_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        private const string INSERT_INTO_DAY_TREND_TABLE_SQL_FORMAT =
            "INSERT INTO {0} (" + DATE_COLUMN + "," +
            CONTROLLER_COLUMN + "," +
            CIRCUIT_COLUMN + "," +
            POWERVALSUM_COLUMN + "," +
            COUNT_COLUMN + ") values(?, ?, ?, ?, ?);";
        private static readonly string INSERT_INTO_DAY_TREND_TABLE_SQL = string.Format(INSERT_INTO_DAY_TREND_TABLE_SQL_FORMAT, DAY_TREND_TABLE_NAME);
        private const string INSERT_INTO_MANAGE_TABLE_SQL_FORMAT =
            "INSERT INTO {0} (" + VERSION_COLUMN + "," +
            LASTRECVDT_COLUMN + "," +
            LASTWITHDAYTRENDDT_COLUMN + "," +
            OLDESTWITHTIMETRENDDT_COLUMN + ") values(?, ?, ?, ?);";
        private static readonly string INSERT_INTO_MANAGE_TABLE_SQL = string.Format(INSERT_INTO_MANAGE_TABLE_SQL_FORMAT, MANAGE_TABLE_NAME);
        #endregion insert into table SQL
        #region SELECT from table SQL
        /// <summary>
        /// DbFileCheck scans these rows' tbl_name values to see whether the time table exists.
        /// </summary>
        private const string SELECT_TABLE_TYPE_FROM_MASTER_SQL =
            "SELECT * FROM sqlite_master WHERE TYPE='table'";
        /// <summary>
        /// Half-open range [from, to) on the text dt column for one controller and circuit.
        /// CreateDayData binds a date and the next date so that exactly one day is covered.
        /// </summary>
        private const string SELECT_SUM_AND_COUNT_FROM_TIME_TREND_TABLE_SQL_FORMAT =
            "SELECT " + SUM_POWERVAL_STR + "," + COUNT_POWERVAL_STR + " FROM {0} " +
            "WHERE " + DT_COLUMN + " >= ? AND " + DT_COLUMN + " < ? AND " + CONTROLLER_COLUMN + " = ? AND " + CIRCUIT_COLUMN + "  = ?;";
        private static readonly string SELECT_SUM_AND_COUNT_FROM_TIME_TREND_TABLE_SQL = string.Format(SELECT_SUM_AND_COUNT_FROM_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        /// <summary>
        /// Sums powerval per controller, circuit and clock hour, then returns the largest bucket.
        /// strftime with '%Y-%m-%d %H' drops minutes and seconds, so readings of 100, 200 and 300
        /// within one hour on one circuit form a bucket of 600.
        /// </summary>
        private const string SELECT_MAX_POWERVAL_PER_HOUR_FROM_TIME_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MAX_POWERVALSUM_PER_X_STR + " FROM " +
            "(SELECT " + SUM_POWERVAL_STR + " AS " + POWERVALSUM_PER_X_STR + " FROM {0} " +
            "GROUP BY " + CIRCUIT_COLUMN + "," + CONTROLLER_COLUMN + ",strftime('%Y-%m-%d %H'," + DT_COLUMN + "));";
        private static readonly string SELECT_MAX_POWERVAL_PER_HOUR_FROM_TIME_TREND_TABLE_SQL = string.Format(SELECT_MAX_POWERVAL_PER_HOUR_FROM_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        /// <summary>
        /// Same as the hourly query but bucketed by calendar day.
        /// </summary>
        private const string SELECT_MAX_POWERVAL_PER_DAY_FROM_TIME_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MAX_POWERVALSUM_PER_X_STR + " FROM " +
            "(SELECT " + SUM_POWERVAL_STR + " AS " + POWERVALSUM_PER_X_STR + " FROM {0} " +
            "GROUP BY " + CIRCUIT_COLUMN + "," + CONTROLLER_COLUMN + ",strftime('%Y-%m-%d'," + DT_COLUMN + "));";
        private static readonly string SELECT_MAX_POWERVAL_PER_DAY_FROM_TIME_TREND_TABLE_SQL = string.Format(SELECT_MAX_POWERVAL_PER_DAY_FROM_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        /// <summary>
        /// Same again, bucketed by calendar month.
        /// </summary>
        private const string SELECT_MAX_POWERVAL_PER_MONTH_FROM_TIME_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MAX_POWERVALSUM_PER_X_STR + " FROM " +
            "(SELECT " + SUM_POWERVAL_STR + " AS " + POWERVALSUM_PER_X_STR + " FROM {0} " +
            "GROUP BY " + CIRCUIT_COLUMN + "," + CONTROLLER_COLUMN + ",strftime('%Y-%m'," + DT_COLUMN + "));";
        private static readonly string SELECT_MAX_POWERVAL_PER_MONTH_FROM_TIME_TREND_TABLE_SQL = string.Format(SELECT_MAX_POWERVAL_PER_MONTH_FROM_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        /// <summary>
        /// The day table already holds one total per date; grouping by date still adds up
        /// duplicate-free rows per controller and circuit before taking the maximum.
        /// </summary>
        private const string SELECT_MAX_POWERVAL_PER_DAY_FROM_DAY_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MAX_POWERVALSUM_PER_X_STR + " FROM " +
            "(SELECT " + SUM_POWERVALSUM_STR + " AS " + POWERVALSUM_PER_X_STR + " FROM {0}  " +
            "GROUP BY " + CIRCUIT_COLUMN + "," + CONTROLLER_COLUMN + "," + DATE_COLUMN + ");";
        private static readonly string SELECT_MAX_POWERVAL_PER_DAY_FROM_DAY_TREND_TABLE_SQL = string.Format(SELECT_MAX_POWERVAL_PER_DAY_FROM_DAY_TREND_TABLE_SQL_FORMAT, DAY_TREND_TABLE_NAME);
        /// <summary>
        /// Monthly buckets built from the stored daily totals.
        /// </summary>
        private const string SELECT_MAX_POWERVAL_PER_MONTH_FROM_DAY_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MAX_POWERVALSUM_PER_X_STR + " FROM " +
            "(SELECT " + SUM_POWERVALSUM_STR + " AS " + POWERVALSUM_PER_X_STR + " FROM {0} " +
            "GROUP BY " + CIRCUIT_COLUMN + "," + CONTROLLER_COLUMN + ",strftime('%Y-%m'," + DATE_COLUMN + "));";
        private static readonly string SELECT_MAX_POWERVAL_PER_MONTH_FROM_DAY_TREND_TABLE_SQL = string.Format(SELECT_MAX_POWERVAL_PER_MONTH_FROM_DAY_TREND_TABLE_SQL_FORMAT, DAY_TREND_TABLE_NAME);
        /// <summary>
        /// MIN over the formatted text gives the earliest timestamp; on an empty table the result
        /// is NULL.
        /// </summary>
        private const string SELECT_MIN_DT_FROM_TIME_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MIN_DT_STR + " FROM {0};";
        private static readonly string SELECT_MIN_DT_FROM_TIME_TREND_TABLE_SQL = string.Format(SELECT_MIN_DT_FROM_TIME_TREND_TABLE_SQL_FORMAT, TIME_TREND_TABLE_NAME);
        private const string SELECT_MIN_DATE_FROM_DAY_TREND_TABLE_SQL_FORMAT =
            "SELECT " + MIN_DATE_STR + " FROM {0};";
        private static readonly string SELECT_MIN_DATE_FROM_DAY_TREND_TABLE_SQL = string.Format(SELECT_MIN_DATE_FROM_DAY_TREND_TABLE_SQL_FORMAT, DAY_TREND_TABLE_NAME);
        /// <summary>
        /// Selects the manage row for the given version; the table holds at most one.
        /// </summary>
        private const string SELECT_FROM_MANAGE_TABLE_SQL_FORMAT =
            "SELECT * FROM {0} WHERE " + VERSION_COLUMN + " = ?;";
        private static readonly string SELECT_FROM_MANAGE_TABLE_SQL = string.Format(SELECT_FROM_MANAGE_TABLE_SQL_FORMAT, MANAGE_TABLE_NAME);
        #endregion SELECT from table SQL
        /// <summary>
        /// One reading. Rows read from the day table reuse it, with dt at midnight of the date and
        /// powerVal holding that day's sum.
        /// </summary>
        public struct StTrendData
        {
            public DateTime dt;
            public int controller;
            public int circuit;
            public int powerVal;
        }
        /// <summary>
        /// Largest per-hour, per-day and per-month bucket seen so far. The GetMaxPowerVal methods
        /// only raise these, so they never drop after data is deleted.
        /// </summary>
        public static ulong MaxPowerValPerHour { get; private set; } = 0;
        public static ulong MaxPowerValPerDay { get; private set; } = 0;
        public static ulong MaxPowerValPerMonth { get; private set; } = 0;
        /// <summary>
        /// Default axis titles in watts. Each is replaced together with its divider whenever the
        /// matching maximum grows.
        /// </summary>
        public static string YAxisTitleHour { get; private set; } =
            Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
        public static string YAxisTitleDay { get; private set; } =
            Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
        public static string YAxisTitleMonth { get; private set; } =
            Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
        /// <summary>
        /// Chart values are divided by these to match the unit in the matching title; 1.0 means
        /// watts.
        /// </summary>
        public static double PowerValDividerHour { get; private set; } = 1.0;
        public static double PowerValDividerDay { get; private set; } = 1.0;
        public static double PowerValDividerMonth { get; private set; } = 1.0;

        /// <summary>
        /// Makes sure a usable DB file exists. A missing file is created with all tables, a
        /// read-only flag is cleared, and a file without the time table is deleted and rebuilt.
        /// Returns true when the DB is ready; any exception shows an access-error box and returns
        /// false.
        /// </summary>
        public static bool DbFileCheck()
        {
            try
            {
                string dbFile = DB_FILE;
                bool retVal;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                // CreateTable's connection creates the missing file when it opens it.
                if (!File.Exists(dbFile))
                {
                    return CreateTable();
                }

                FileAttributes attributes = File.GetAttributes(dbFile);
                // Clears only the read-only bit and keeps other attributes, so later inserts and
                // deletes can write to the file.
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attributes = attributes & ~FileAttributes.ReadOnly;
                    File.SetAttributes(dbFile, attributes);
                }

                // retVal works inverted here: it starts true and becomes false once the time table
                // is found, meaning no rebuild is needed.
                retVal = true;
                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_TABLE_TYPE_FROM_MASTER_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Ordinal, case-sensitive comparison against each table name in
                                // sqlite_master.
                                if (string.Compare(TIME_TREND_TABLE_NAME, reader[TBL_NAME_COLUMN].ToString()) == 0)
                                {
                                    retVal = false;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!retVal)
                {
                    return true;
                }

                // Only the time table's presence is checked. A file lacking it is replaced, and
                // whatever else it held is discarded.
                File.Delete(dbFile);
                return CreateTable();
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                Utility.MessageBoxShow(Properties.Resources.DB_FILE_ACCESS_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// AdjustFetchDateTime changes the ranges only for TIME_PRIOR and DAY_PRIOR. TIME_ONLY and
        /// DAY_ONLY query one table with the caller's range.
        /// </summary>
        public enum FetchMode
        {
            TIME_ONLY = 0, // 時刻付きトレンドのみ使う begin側の時刻考慮しない。
            DAY_ONLY, // 日付ベーストレンドのみ使う begin側の日付の何日目の日付かは考慮する、toには時刻考慮しない。
            TIME_PRIOR, // 時刻付きトレンド優先 begin側の時刻考慮しない。
            DAY_PRIOR // 日付ベーストレンド優先 begin側の日付の何日目の時刻かは考慮する、toには時刻考慮しない。
        }

        /// <summary>
        /// Fetches all circuits of the listed controllers. 255 is the sentinel telling the core
        /// method to build its filter from the list.
        /// </summary>
        public static List<StTrendData> FetchTrendDataFromTable(DateTime fromDT, DateTime toDT, List<byte> controllerIdList, FetchMode fetchMode)
        {
            return FetchTrendDataFromTableCore(fromDT, toDT, 255, 255, controllerIdList, fetchMode);
        }

        /// <summary>
        /// Fetches one controller and circuit pair. controllerId 0 applies no controller filter at
        /// all. Passing 255 here returns null because the list is null.
        /// </summary>
        public static List<StTrendData> FetchTrendDataFromTable(DateTime fromDT, DateTime toDT, byte controllerId, byte circuitId, FetchMode fetchMode)
        {
            return FetchTrendDataFromTableCore(fromDT, toDT, controllerId, circuitId, null, fetchMode);
        }

        /// <summary>
        /// Returns null on any failure rather than a partial list. On success, time-table rows
        /// (ordered by dt) come first, followed by day-table rows (ordered by date), so the
        /// combined list is not sorted as a whole.
        /// </summary>
        private static List<StTrendData> FetchTrendDataFromTableCore(DateTime fromDT, DateTime toDT, byte controllerId, byte circuitId, List<byte> controllerIdList, FetchMode fetchMode)
        {
            if (controllerId == 255)
            {
                if ((controllerIdList == null) || (controllerIdList.Count == 0))
                {
                    return null;
                }
            }

            DateTime timeFromDt = fromDT;
            DateTime timeToDt = toDT;
            DateTime dayFromDt = fromDT;
            DateTime dayToDt = toDT;
            // Splits the request into a time-table sub-range and a day-table sub-range according
            // to fetchMode and the manage row.
            if (!AdjustFetchDateTime(fromDT, toDT, out timeFromDt, out timeToDt, out dayFromDt, out dayToDt, fetchMode))
            {
                return null;
            }

            List<StTrendData> fetchedTrendDataList = new List<StTrendData>();

            // The filter is built only from byte values, so only digits are spliced into the SQL
            // text.
            string circuitWhere = "";
            switch (controllerId)
            {
                case 0: // manual
                    break;
                case 255: // any
                    circuitWhere = CreateControllerWhere(controllerIdList);
                    break;
                default:
                    circuitWhere = " AND (";
                    circuitWhere += CONTROLLER_COLUMN + " = '" + controllerId.ToString() + "'";
                    circuitWhere += " AND ";
                    circuitWhere += CIRCUIT_COLUMN + " = '" + circuitId.ToString() + "'";
                    circuitWhere += ")";
                    break;
            }

            // The time table is skipped only in DAY_ONLY. Both queries append to the same list, so
            // the day rows follow the time rows.
            if ((fetchMode != FetchMode.DAY_ONLY) && (!FetchTrendDataFromTableCoreCore(timeFromDt, timeToDt, circuitWhere, fetchedTrendDataList, false)))
            {
                return null;
            }
            // The day table is skipped only in TIME_ONLY.
            if ((fetchMode != FetchMode.TIME_ONLY) && (!FetchTrendDataFromTableCoreCore(dayFromDt, dayToDt, circuitWhere, fetchedTrendDataList, true)))
            {
                return null;
            }
            return fetchedTrendDataList;
        }

        /// <summary>
        /// Reads every row of one table whose dt or date falls on a day from fromDT's date through
        /// toDT's date, and appends each as a StTrendData. The time of day in both bounds is
        /// dropped.
        /// </summary>
        private static bool FetchTrendDataFromTableCoreCore(DateTime fromDT, DateTime toDT, string circuitWhere, List<StTrendData> fetchedTrendDataList, bool isDayTrend)
        {
            string dtOrDateString;
            string tableNameString;
            string powerValString;
            if (!isDayTrend)
            {
                dtOrDateString = DT_COLUMN;
                tableNameString = TIME_TREND_TABLE_NAME;
                powerValString = POWERVAL_COLUMN;
            }
            else
            {
                dtOrDateString = DATE_COLUMN;
                tableNameString = DAY_TREND_TABLE_NAME;
                powerValString = POWERVALSUM_COLUMN;
            }
            // Half-open range on the text column; ORDER BY returns rows in time order because of
            // the fixed formats.
            string whereSql = " WHERE " + dtOrDateString + " >= ? AND " + dtOrDateString + " < ?";
            whereSql += circuitWhere;
            whereSql += " ORDER BY " + dtOrDateString + ";";
            string selectSql = "SELECT * FROM " + tableNameString + whereSql;

            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = selectSql;
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, dtOrDateString));
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, dtOrDateString));
                        command.Prepare();

                        // Binding fromDT.Date and the day after toDT makes the range whole days.
                        // From 2024-03-05 15:00 to 2024-03-07 08:00 binds '2024-03-05' and
                        // '2024-03-08', so all full timestamps of March 5 to 7 match. When toDT is
                        // the day before fromDT, both bounds are equal and nothing matches.
                        command.Parameters[0].Value = fromDT.Date.ToString(YYYYMMDD_STR);
                        command.Parameters[1].Value = toDT.AddDays(1.0).Date.ToString(YYYYMMDD_STR);
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                DateTime dt;
                                // One unparsable timestamp fails the whole fetch. The caller then
                                // returns null, dropping rows already appended.
                                if (!DateTime.TryParse(reader[dtOrDateString].ToString(), out dt))
                                {
                                    return false;
                                }

                                // Every column goes through its text form before conversion.
                                StTrendData trend = new StTrendData()
                                {
                                    dt = dt,
                                    controller = Convert.ToInt32(reader[CONTROLLER_COLUMN].ToString()),
                                    circuit = Convert.ToInt32(reader[CIRCUIT_COLUMN].ToString()),
                                    powerVal = Convert.ToInt32(reader[powerValString].ToString()),
                                };
                                fetchedTrendDataList.Add(trend);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// Parses a received trend block. It has a 4-byte header, then unitInBulk day units, each
        /// consumed by CreateDayTrendDataList, which advances the shared idx. Any validation
        /// failure or exception shows the receive-failure message and returns null, never a partial
        /// list.
        /// </summary>
        public static List<StTrendData> CreateTrendDataList(byte[] trendDataBulk) // トレンド読出データからトレンドデータリストを作成する
        {
            try
            {
                List<StTrendData> trendDataList = new List<StTrendData>();


                // A block too short for its header is rejected before any byte is indexed.
                if (trendDataBulk.Length < TREND_DATA_HEADER_LEN)
                {
                    Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return null;
                }

                // One byte, so a block holds at most 255 day units.
                int unitInBulk = trendDataBulk[0]; // トレンドデータの塊に含まれる単位数
                byte unitInDay = trendDataBulk[1];
                byte month = trendDataBulk[2]; // 時刻ありトレンドの先頭月
                byte day = trendDataBulk[3]; // 時刻ありトレンドの先頭日
                // Header month must be 1 to MONTHS_PER_YEAR and day 1 to 31. A day of 0 or 32
                // rejects the whole block before any unit is read.
                if ((month == 0) || (day == 0) || (month > CommonDef.MONTHS_PER_YEAR) || (day > TREND_DATA_IN_UNIT_DAY_MAX - 1))
                {
                    Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return null;
                }

                // idx starts just after the header. Bytes left after the last unit are not
                // examined.
                int idx = TREND_DATA_HEADER_LEN;
                for (int unitCnt = 0; unitCnt < unitInBulk; unitCnt++)
                {
                    if (!CreateDayTrendDataList(trendDataBulk, trendDataList, ref idx))
                    {
                        return null;
                    }
                }
                return trendDataList;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Reads one day unit at idx: circuit count, year minus 2000, month and day, then that many
        /// circuit blocks. idx is passed by ref, so the next unit starts where this one ends.
        /// </summary>
        private static bool CreateDayTrendDataList(byte[] trendDataBulk, List<StTrendData> trendDataList, ref int idx)
        {
            // All four header bytes must exist before any is read.
            if (idx + 4 > trendDataBulk.Length)
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }

            byte circuitNum = trendDataBulk[idx + 0]; // この日に含まれる回路のトレンド数
            // The year byte is an offset from 2000, so 24 means 2024 and the possible years are
            // 2000 to 2255.
            int year = 2000 + trendDataBulk[idx + 1];
            byte month = trendDataBulk[idx + 2];
            byte day = trendDataBulk[idx + 3];
            // Ranges are checked but not month lengths. February 30 passes here, the DateTime
            // constructor below throws, and CreateTrendDataList's catch turns that into the
            // failure message.
            if ((month == 0) || (day == 0) || (month > CommonDef.MONTHS_PER_YEAR) || (day > TREND_DATA_IN_UNIT_DAY_MAX - 1))
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
            DateTime dayDT = new DateTime(year, month, day);
            // idx moves past the header only after it has been validated.
            idx += 4;
            for (int circuitCnt = 0; circuitCnt < circuitNum; circuitCnt++)
            {
                if (!CreateCircuitTrendDataList(trendDataBulk, trendDataList, ref idx, dayDT))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads one circuit block: a packed controller/circuit byte, a date that must equal the
        /// enclosing day's, then big-endian 16-bit readings, one per 10-minute slot, each turned
        /// into a StTrendData.
        /// </summary>
        private static bool CreateCircuitTrendDataList(byte[] trendDataBulk, List<StTrendData> trendDataList, ref int idx, DateTime dayDT)
        {
            if (idx + 4 > trendDataBulk.Length)
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }

            byte controllerCircuit = trendDataBulk[idx + 0];
            // High nibble is the controller, low nibble the circuit: 0x32 gives controller 3,
            // circuit 2. A zero in either nibble is rejected.
            int controllerId = (controllerCircuit & 0xF0) >> 4;
            int circuitId = controllerCircuit & 0x0F;
            if ((controllerId == 0) || (circuitId == 0) || (controllerId > CONTROLLER_NUM_MAX) || (circuitId > Limits.CIRCUIT_NO_MAX))
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
            int year = 2000 + trendDataBulk[idx + 1];
            byte month = trendDataBulk[idx + 2];
            byte day = trendDataBulk[idx + 3];
            // This date is built without a range check, so an impossible date throws and is
            // handled by CreateTrendDataList's catch. A valid date that differs from the unit's
            // date rejects the block.
            DateTime circuitDT = new DateTime(year, month, day);
            if (dayDT != circuitDT)
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
            idx += 4;
            // Stops with the failure message when fewer than TREND_DATA_PER_DAY_PER_CIRCUIT_MAX
            // bytes remain after the header. A read past the array end in the loop below throws
            // and is handled by CreateTrendDataList's catch.
            if (idx + TREND_DATA_PER_DAY_PER_CIRCUIT_MAX > trendDataBulk.Length)
            {
                Utility.MessageBoxShow(NORDERIX.MILCOSComm.Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
            // Slots run hour by hour in six 10-minute steps. The n-th value (0-based) lands on
            // hour n / 6 and minute (n % 6) × 10, so value 87 lands on 14:30.
            for (int hour = 0; hour < CommonDef.HOURS_PER_DAY; hour++)
            {
                for (int minAre10 = 0; minAre10 < 6; minAre10++)
                {
                    // High byte first: bytes 0x01, 0x2C give 300. C# evaluates the two idx++
                    // operands left to right, so the first byte read is the high one.
                    int powerVal = (trendDataBulk[idx++] << 8) + trendDataBulk[idx++];
                    // 0xFFFF (65535) marks a slot with no reading. It produces no record, so the
                    // sum methods later see that reading as missing.
                    if (powerVal < ushort.MaxValue)
                    {
                        int min = minAre10 * 10;
                        StTrendData trend = new StTrendData()
                        {
                            dt = new DateTime(dayDT.Year, dayDT.Month, dayDT.Day, hour, min, 0),
                            controller = controllerId,
                            circuit = circuitId,
                            powerVal = powerVal,
                        };

                        trendDataList.Add(trend);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rolls time-table readings up into day-table totals. It covers every day from the first
        /// day not yet rolled up through newLastWithDayTrendDt, for controllers 1 to 10 and
        /// circuits 1 to 2. All inserts run in one transaction; on any exception nothing is
        /// committed and false is returned.
        /// </summary>
        public static bool CreateDayData(DateTime lastWithDayTrendDt, DateTime newLastWithDayTrendDt)
        {
            try
            {
                DateTime oldestTrendDt;
                // Fails when no start can be found, for example when nothing has been rolled up
                // yet and the time table is empty.
                if (!GetOldestTrendDt(lastWithDayTrendDt, out oldestTrendDt))
                {
                    return false;
                }
                // MIN(dt) carries a time of day; the loop must start at midnight so whole days are
                // summed.
                DateTime insertDt = oldestTrendDt.Date;

                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    // Disposing the transaction without Commit discards every insert made so far.
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        using (SQLiteCommand commandSelectPowerValSum = connection.CreateCommand())
                        {
                            using (SQLiteCommand commandInsertDayTrend = connection.CreateCommand())
                            {
                                // Both commands are prepared once and rebound for each day,
                                // controller and circuit.
                                commandSelectPowerValSum.CommandText = SELECT_SUM_AND_COUNT_FROM_TIME_TREND_TABLE_SQL;
                                commandSelectPowerValSum.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, DT_COLUMN));
                                commandSelectPowerValSum.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, DT_COLUMN));
                                commandSelectPowerValSum.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CONTROLLER_COLUMN));
                                commandSelectPowerValSum.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CIRCUIT_COLUMN));
                                commandSelectPowerValSum.Prepare();

                                commandInsertDayTrend.CommandText = INSERT_INTO_DAY_TREND_TABLE_SQL;
                                commandInsertDayTrend.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, DATE_COLUMN));
                                commandInsertDayTrend.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CONTROLLER_COLUMN));
                                commandInsertDayTrend.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CIRCUIT_COLUMN));
                                commandInsertDayTrend.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, POWERVALSUM_COLUMN));
                                commandInsertDayTrend.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, COUNT_COLUMN));
                                commandInsertDayTrend.Prepare();

                                // Inclusive on both ends. From 2023-03-01 to 2023-03-31 this runs
                                // 31 days × 10 controllers × 2 circuits = 620 select and insert
                                // pairs.
                                for (DateTime dt = insertDt; dt <= newLastWithDayTrendDt; dt = dt.AddDays(1.0))
                                {
                                    for (int controllerId = 1; controllerId <= CONTROLLER_NUM_MAX; controllerId++)
                                    {
                                        for (int circuitId = 1; circuitId <= CIRCUIT_NUM_MAX; circuitId++)
                                        {
                                            // Day and next day as date text give exactly that
                                            // day's timestamps.
                                            commandSelectPowerValSum.Parameters[0].Value = dt.ToString(YYYYMMDD_STR);
                                            commandSelectPowerValSum.Parameters[1].Value = dt.AddDays(1.0).ToString(YYYYMMDD_STR);
                                            commandSelectPowerValSum.Parameters[2].Value = controllerId;
                                            commandSelectPowerValSum.Parameters[3].Value = circuitId;

                                            int powerValSum = 0;
                                            int count = 0;
                                            using (SQLiteDataReader reader = commandSelectPowerValSum.ExecuteReader())
                                            {
                                                // An aggregate query always returns one row. With no
                                                // readings SUM yields NULL while COUNT yields 0, so
                                                // the NULL check skips the insert and days without
                                                // data get no day-table row.
                                                if (!reader.Read())
                                                {
                                                    continue;
                                                }
                                                if ((reader[SUM_POWERVAL_STR] == DBNull.Value) || (reader[COUNT_POWERVAL_STR] == DBNull.Value))
                                                {
                                                    continue;
                                                }
                                                powerValSum = Convert.ToInt32(reader[SUM_POWERVAL_STR].ToString());
                                                // count is the number of readings found.
                                                // GetPowerValSumCoreCore later compares the sum of
                                                // these counts against 144 per day per circuit to
                                                // decide whether a range is complete.
                                                count = Convert.ToInt32(reader[COUNT_POWERVAL_STR].ToString());
                                            }

                                            commandInsertDayTrend.Parameters[0].Value = dt.ToString(YYYYMMDD_STR);
                                            commandInsertDayTrend.Parameters[1].Value = controllerId;
                                            commandInsertDayTrend.Parameters[2].Value = circuitId;
                                            commandInsertDayTrend.Parameters[3].Value = powerValSum;
                                            commandInsertDayTrend.Parameters[4].Value = count;
                                            // REPLACE overwrites any existing total for the same
                                            // date, controller and circuit, so redoing a day is
                                            // repeatable.
                                            commandInsertDayTrend.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes rows from the time or day table whose dt or date text sorts before the given
        /// date. A timestamp on the cutoff day itself, such as '2023-04-01 00:00:00', sorts after
        /// '2023-04-01' and is kept.
        /// </summary>
        private static bool DeleteOldTreadData(DateTime oldestTrendDataDT, bool isDayTrend)
        {
            string dtOrDateString = DT_COLUMN;
            string tableNameString = TIME_TREND_TABLE_NAME;
            if (isDayTrend)
            {
                dtOrDateString = DATE_COLUMN;
                tableNameString = DAY_TREND_TABLE_NAME;
            }

            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "DELETE FROM " + tableNameString + " WHERE " + dtOrDateString + " < ?;";
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, dtOrDateString));
                        command.Prepare();

                        // Only the date part of the cutoff is bound.
                        command.Parameters[0].Value = oldestTrendDataDT.ToString(YYYYMMDD_STR);
                        command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// Picks the first day to roll up: the day after lastWithDayTrendDt once a roll-up has
        /// happened, otherwise the earliest dt in the time table. Returns false on an empty time
        /// table or a DB error.
        /// </summary>
        private static bool GetOldestTrendDt(DateTime lastWithDayTrendDt, out DateTime oldestTrendDt)
        {
            // Any year above 1999 counts as a real roll-up date rather than the default marker.
            if (lastWithDayTrendDt.Year > DEFAULT_OLDEST_YEAR)
            {
                oldestTrendDt = lastWithDayTrendDt.AddDays(1.0);
                return true;
            }

            oldestTrendDt = DEFAULT_OLDEST_DT;

            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MIN_DT_FROM_TIME_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return false;
                            }
                            // An empty time table gives NULL, which makes CreateDayData, and so
                            // InsertTrendDataIntoTable, return false.
                            if (reader[MIN_DT_STR] == DBNull.Value)
                            {
                                return false;
                            }
                            oldestTrendDt = Convert.ToDateTime(reader[MIN_DT_STR].ToString());
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// Stores readings, then performs the roll-up when the retention boundary has moved.
        /// Readings are committed first, older days are then summed into the day table, the same
        /// days are deleted from the time table, and only then is the manage row updated. If a step
        /// fails, the old manage row remains and the next call repeats the roll-up, which REPLACE
        /// keeps repeatable.
        /// </summary>
        public static bool InsertTrendDataIntoTable(IEnumerable<StTrendData> trendDataList)
        {
            if (trendDataList == null)
            {
                return false;
            }
            try
            {
                DateTime lastRecvDt;
                DateTime lastWithDayTrendDt;
                DateTime oldestWithTimeTrendDt;
                // The markers are read before inserting so the roll-up start and lastRecvDt
                // reflect the stored state.
                if (!GetLastDT(out lastRecvDt, out lastWithDayTrendDt, out oldestWithTimeTrendDt))
                {
                    return false;
                }

                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            command.CommandText = INSERT_INTO_TIME_TREND_TABLE_SQL;
                            command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, DT_COLUMN));
                            command.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CONTROLLER_COLUMN));
                            command.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, CIRCUIT_COLUMN));
                            command.Parameters.Add(new SQLiteParameter(System.Data.DbType.Int32, POWERVAL_COLUMN));
                            command.Prepare();

                            foreach (StTrendData trendData in trendDataList)
                            {
                                // Values at or above 65535 are not stored, matching the parser's
                                // no-reading marker.
                                if (trendData.powerVal < ushort.MaxValue)
                                {
                                    // Keeps the newest timestamp among the stored readings.
                                    if (trendData.dt > lastRecvDt)
                                    {
                                        lastRecvDt = trendData.dt;
                                    }
                                    command.Parameters[0].Value = trendData.dt.ToString(YYYYMMDD_HHMMSS_STR);
                                    command.Parameters[1].Value = trendData.controller;
                                    command.Parameters[2].Value = trendData.circuit;
                                    command.Parameters[3].Value = trendData.powerVal;
                                    // REPLACE on the unique key lets a reading received twice
                                    // overwrite its earlier copy.
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                        transaction.Commit();
                    }
                }

                DateTime cur;
                cur = DateTime.Now;
                // Worked example: on 2024-05-17 the month start is 2024-05-01. Thirteen months
                // earlier is 2023-04-01, the first time-table day kept, and the last day to roll
                // up is 2023-03-31.
                DateTime currentMinTime = new DateTime(cur.Year, cur.Month, 1);
                DateTime oldestWithTimeTrendDtNew = currentMinTime.AddMonths(-TREND_DATA_WITH_TIME_MONTH_MAX);
                DateTime newLastWithDayTrendDt = oldestWithTimeTrendDtNew.AddDays(-1.0);

                // When there is nothing to roll up, the method returns true without touching the
                // manage table. The lastRecvDt gathered above is written only on the roll-up path.
                if (lastWithDayTrendDt >= newLastWithDayTrendDt)
                {
                    return true;
                }

                // Summing must come before deleting, or the readings would be gone before their
                // totals are stored.
                if (!CreateDayData(lastWithDayTrendDt, newLastWithDayTrendDt))
                {
                    return false;
                }

                if (!DeleteOldTreadData(oldestWithTimeTrendDtNew, false))
                {
                    return false;
                }
                // Written last, so the markers advance only after both the roll-up and the delete
                // succeeded.
                if (!InsertManageData(DB_VERSION_STR, lastRecvDt, newLastWithDayTrendDt, oldestWithTimeTrendDtNew))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// Writes the manage row for version. UNIQUE(version) ON CONFLICT REPLACE removes any
        /// existing row with that version, so one row per version remains. Dates are formatted to
        /// the shapes the CHECK constraints accept.
        /// </summary>
        public static bool InsertManageData(string version, DateTime lastRecvDt, DateTime lastWithDayTrendDt, DateTime oldestWithTimeTrendDt)
        {
            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = INSERT_INTO_MANAGE_TABLE_SQL;
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, VERSION_COLUMN));
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, LASTRECVDT_COLUMN));
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, LASTWITHDAYTRENDDT_COLUMN));
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, OLDESTWITHTIMETRENDDT_COLUMN));
                        command.Prepare();

                        command.Parameters[0].Value = version;
                        command.Parameters[1].Value = lastRecvDt.ToString(YYYYMMDD_HHMMSS_STR);
                        command.Parameters[2].Value = lastWithDayTrendDt.ToString(YYYYMMDD_STR);
                        command.Parameters[3].Value = oldestWithTimeTrendDt.ToString(YYYYMMDD_STR);
                        command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// Reads the manage row for DB_VERSION_STR. With no row it still returns true and leaves
        /// the defaults: 1999-01-01 for both last dates, meaning nothing received or rolled up, and
        /// today for the first time-table day.
        /// </summary>
        public static bool GetLastDT(out DateTime lastRecvDt, out DateTime lastWithDayTrendDt, out DateTime oldestWithTimeTrendDt)
        {
            lastRecvDt = DEFAULT_OLDEST_DT;
            lastWithDayTrendDt = DEFAULT_OLDEST_DT;
            oldestWithTimeTrendDt = DateTime.Now.Date;

            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_FROM_MANAGE_TABLE_SQL;
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, VERSION_COLUMN));
                        command.Prepare();

                        command.Parameters[0].Value = DB_VERSION_STR;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                // An empty manage table, as on a freshly created DB, is not an
                                // error.
                                return true;
                            }

                            if (reader[VERSION_COLUMN] == DBNull.Value)
                            {
                                return true;
                            }

                            string version = reader[VERSION_COLUMN].ToString();
                            // A NULL date column comes back as DBNull, whose text is empty.
                            // Convert.ToDateTime rejects an empty string, so the catch returns
                            // false.
                            lastRecvDt = Convert.ToDateTime(reader[LASTRECVDT_COLUMN].ToString());
                            lastWithDayTrendDt = Convert.ToDateTime(reader[LASTWITHDAYTRENDDT_COLUMN].ToString());
                            oldestWithTimeTrendDt = Convert.ToDateTime(reader[OLDESTWITHTIMETRENDDT_COLUMN].ToString());
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return false;
            }
        }

        /// <summary>
        /// True only for exactly 23:59:50 on any day, regardless of milliseconds; 23:59:59 returns
        /// false.
        /// </summary>
        public static bool IsDayLastDt(DateTime targetDt)
        {
            if ((targetDt.Hour == LAST_HOUR_IN_TREND) && (targetDt.Minute == LAST_MINUTE_IN_TREND) && (targetDt.Second == LAST_SECOND_IN_TREND))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for 23:59:50 on the month's last calendar day, with leap years handled by
        /// DaysInMonth. 2024-02-29 23:59:50 returns true, 2024-02-28 23:59:50 returns false.
        /// </summary>
        public static bool IsMonthLastDt(DateTime targetDt)
        {
            if (targetDt.Day != DateTime.DaysInMonth(targetDt.Year, targetDt.Month))
            {
                return false;
            }

            return IsDayLastDt(targetDt);
        }

        /// <summary>
        /// Midnight of the month's last calendar day; any time in February 2024 gives 2024-02-29
        /// 00:00:00.
        /// </summary>
        public static DateTime GetLastDayOfMonth(DateTime targetDt)
        {
            return new DateTime(targetDt.Year, targetDt.Month, DateTime.DaysInMonth(targetDt.Year, targetDt.Month));
        }

        /// <summary>
        /// Creates the three tables with their indexes. The IF NOT EXISTS clauses make it
        /// repeatable on an existing file. Failure shows the create-error box and returns false.
        /// </summary>
        public static bool CreateTable()
        {
            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    // With the default connection settings, opening a path that does not exist
                    // creates an empty database file.
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // Issued before the CREATE statements so the setting can still take
                        // effect.
                        command.CommandText = PRAGMA_AUTO_VACUUM_SQL;
                        command.ExecuteNonQuery();

                        command.CommandText = CREATE_TIME_TREND_TABLE_SQL;
                        command.ExecuteNonQuery();
                        command.CommandText = CREATE_TIME_TREND_INDEX_SQL;
                        command.ExecuteNonQuery();

                        command.CommandText = CREATE_DAY_TREND_TABLE_SQL;
                        command.ExecuteNonQuery();
                        command.CommandText = CREATE_DAY_TREND_INDEX_SQL;
                        command.ExecuteNonQuery();

                        command.CommandText = CREATE_MANAGE_TABLE_SQL;
                        command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                Utility.MessageBoxShow(Properties.Resources.CREATE_DB_FILE_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Compares year and month only. 2024-03-01 and 2024-03-31 23:59 match; 2024-03-31 and
        /// 2025-03-31 do not.
        /// </summary>
        private static bool IsSameMonth(DateTime dtA, DateTime dtB)
        {
            if ((dtA.Year != dtB.Year) || (dtA.Month != dtB.Month))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Number of days SetFromToDt goes back from today to start the dummy data.
        /// </summary>
        private const int TREND_DAYS_IN_UNIT_MAX = 31; // 月データを実データとするときの日数
        /// <summary>
        /// Finds the largest per-hour, per-day and per-month sum for any single controller and
        /// circuit in the time table, and raises the matching static maximum, divider and axis
        /// title when it grew. The three queries share one connection and run in order. An empty
        /// table ends the method at the first query, and exceptions are swallowed, leaving earlier
        /// updates in place.
        /// </summary>
        public static void GetMaxPowerValFromTimeTrendTable()
        {
            ulong maxPowerVal = 0;
            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MAX_POWERVAL_PER_HOUR_FROM_TIME_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return;
                            }

                            if (reader[MAX_POWERVALSUM_PER_X_STR] == DBNull.Value)
                            {
                                return;
                            }

                            maxPowerVal = Convert.ToUInt64(reader[MAX_POWERVALSUM_PER_X_STR].ToString());
                        }
                    }
                    // Only a larger value is taken, and the divider and title are recomputed from
                    // the new maximum.
                    if (maxPowerVal > MaxPowerValPerHour)
                    {
                        MaxPowerValPerHour = maxPowerVal;

                        double divider;
                        string yAxisTitle;
                        GetPowerValDivider(MaxPowerValPerHour, out divider, out yAxisTitle);
                        PowerValDividerHour = divider;
                        YAxisTitleHour = yAxisTitle;
                    }

                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MAX_POWERVAL_PER_DAY_FROM_TIME_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return;
                            }

                            if (reader[MAX_POWERVALSUM_PER_X_STR] == DBNull.Value)
                            {
                                return;
                            }

                            maxPowerVal = Convert.ToUInt64(reader[MAX_POWERVALSUM_PER_X_STR].ToString());
                        }
                    }
                    if (maxPowerVal > MaxPowerValPerDay)
                    {
                        MaxPowerValPerDay = maxPowerVal;

                        double divider;
                        string yAxisTitle;
                        GetPowerValDivider(MaxPowerValPerDay, out divider, out yAxisTitle);
                        PowerValDividerDay = divider;
                        YAxisTitleDay = yAxisTitle;
                    }

                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MAX_POWERVAL_PER_MONTH_FROM_TIME_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return;
                            }

                            if (reader[MAX_POWERVALSUM_PER_X_STR] == DBNull.Value)
                            {
                                return;
                            }

                            maxPowerVal = Convert.ToUInt64(reader[MAX_POWERVALSUM_PER_X_STR].ToString());
                        }
                    }
                    if (maxPowerVal > MaxPowerValPerMonth)
                    {
                        MaxPowerValPerMonth = maxPowerVal;

                        double divider;
                        string yAxisTitle;
                        GetPowerValDivider(MaxPowerValPerMonth, out divider, out yAxisTitle);
                        PowerValDividerMonth = divider;
                        YAxisTitleMonth = yAxisTitle;
                    }
                }
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
            }
        }

        /// <summary>
        /// Same as the time-table version for the day table's per-day and per-month totals. It
        /// updates the same Day and Month properties, so after both methods run these hold the
        /// larger of the two tables' maxima.
        /// </summary>
        public static void GetMaxPowerValFromDayTrendTable()
        {
            ulong maxPowerVal = 0;

            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MAX_POWERVAL_PER_DAY_FROM_DAY_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return;
                            }

                            if (reader[MAX_POWERVALSUM_PER_X_STR] == DBNull.Value)
                            {
                                return;
                            }

                            maxPowerVal = Convert.ToUInt64(reader[MAX_POWERVALSUM_PER_X_STR].ToString());
                        }
                    }
                    if (maxPowerVal > MaxPowerValPerDay)
                    {
                        MaxPowerValPerDay = maxPowerVal;

                        double divider;
                        string yAxisTitle;
                        GetPowerValDivider(MaxPowerValPerDay, out divider, out yAxisTitle);
                        PowerValDividerDay = divider;
                        YAxisTitleDay = yAxisTitle;
                    }

                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MAX_POWERVAL_PER_MONTH_FROM_DAY_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return;
                            }

                            if (reader[MAX_POWERVALSUM_PER_X_STR] == DBNull.Value)
                            {
                                return;
                            }

                            maxPowerVal = Convert.ToUInt64(reader[MAX_POWERVALSUM_PER_X_STR].ToString());
                        }
                    }
                    if (maxPowerVal > MaxPowerValPerMonth)
                    {
                        MaxPowerValPerMonth = maxPowerVal;

                        double divider;
                        string yAxisTitle;
                        GetPowerValDivider(MaxPowerValPerMonth, out divider, out yAxisTitle);
                        PowerValDividerMonth = divider;
                        YAxisTitleMonth = yAxisTitle;
                    }
                }
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
            }
        }

        /// <summary>
        /// Total over all circuits of the listed controllers. Returns INVALID_TREND_SUM_VAL unless
        /// every expected reading in the range exists.
        /// </summary>
        public static uint GetPowerValSum(DateTime fromDT, DateTime toDT, List<byte> controllerIdList)
        {
            return GetPowerValSumCore(fromDT, toDT, 255, 255, controllerIdList);
        }

        /// <summary>
        /// Total for one controller and circuit pair, with the same completeness rule.
        /// </summary>
        public static uint GetPowerValSum(DateTime fromDT, DateTime toDT, byte controllerId, byte circuitId)
        {
            return GetPowerValSumCore(fromDT, toDT, controllerId, circuitId, null);
        }

        /// <summary>
        /// Splits the range at the roll-up boundary, sums the time-table part and the day-table
        /// part separately, and adds them. Either part failing, or the total reaching
        /// uint.MaxValue, yields INVALID_TREND_SUM_VAL.
        /// </summary>
        private static uint GetPowerValSumCore(DateTime fromDT, DateTime toDT, byte controllerId, byte circuitId, List<byte> controllerIdList)
        {
            uint powerValSum = INVALID_TREND_SUM_VAL;

            if (controllerId == 255)
            {
                if ((controllerIdList == null) || (controllerIdList.Count == 0))
                {
                    return INVALID_TREND_SUM_VAL;
                }
            }

            DateTime timeFromDt = fromDT;
            DateTime timeToDt = toDT;
            DateTime dayFromDt = fromDT;
            DateTime dayToDt = toDT;
            uint retTemp = AdjustGetPowerValDateTime(fromDT, toDT, out timeFromDt, out timeToDt, out dayFromDt, out dayToDt);
            if (retTemp != SUCCESS_UINT_VAL)
            {
                return retTemp;
            }

            string circuitWhere = "";
            // Number of circuits the range must contain readings for: two per listed controller,
            // or one for a single pair.
            int circuitCount = 0;

            switch (controllerId)
            {
                case 0: // manual
                    break;
                case 255: // any
                    circuitWhere = CreateControllerWhere(controllerIdList);
                    circuitCount = controllerIdList.Count * CIRCUIT_NUM_MAX;
                    break;
                default:
                    circuitWhere = " AND (";
                    circuitWhere += CONTROLLER_COLUMN + " = '" + controllerId.ToString() + "'";
                    circuitWhere += " AND ";
                    circuitWhere += CIRCUIT_COLUMN + " = '" + circuitId.ToString() + "'";
                    circuitWhere += ")";
                    circuitCount = 1;
                    break;
            }

            // Both tables are always queried. A sub-range with no rows counts as complete with sum
            // 0, as GetPowerValSumCoreCore handles it.
            uint retTempTimeTrend = GetPowerValSumCoreCore(timeFromDt, timeToDt, circuitWhere, circuitCount, false);
            if (retTempTimeTrend == INVALID_TREND_SUM_VAL)
            {
                return INVALID_TREND_SUM_VAL;
            }
            powerValSum = retTempTimeTrend;

            uint retTempDayTrend = GetPowerValSumCoreCore(dayFromDt, dayToDt, circuitWhere, circuitCount, true);
            if (retTempDayTrend == INVALID_TREND_SUM_VAL)
            {
                return INVALID_TREND_SUM_VAL;
            }
            // The addition is done in ulong so it cannot wrap. 4,000,000,000 + 300,000,000 =
            // 4,300,000,000, which is at least 4,294,967,295, so the method returns the invalid
            // marker instead of a wrapped value.
            if ((ulong)powerValSum + retTempDayTrend >= INVALID_TREND_SUM_VAL)
            {
                return INVALID_TREND_SUM_VAL;
            }
            powerValSum += retTempDayTrend;

            return powerValSum;
        }

        /// <summary>
        /// Sums one table over whole days from fromDT through toDT and checks completeness. The
        /// reading count (COUNT of readings, or SUM of the stored per-day counts for the day table)
        /// must equal days × 144 × circuitCount. A mismatch, a sum at or above uint.MaxValue, or an
        /// error gives INVALID_TREND_SUM_VAL.
        /// </summary>
        private static uint GetPowerValSumCoreCore(DateTime fromDT, DateTime toDT, string circuitWhere, int circuitCount, bool isDayTrend)
        {
            uint powerValSum = 0;
            try
            {
                string dtOrDateString = DT_COLUMN;
                string powervalOrPowervalsum = SUM_POWERVAL_STR;
                string countOrCountOfPowerval = COUNT_POWERVAL_STR;
                string tableNameString = TIME_TREND_TABLE_NAME;
                if (isDayTrend)
                {
                    dtOrDateString = DATE_COLUMN;
                    powervalOrPowervalsum = SUM_POWERVALSUM_STR;
                    countOrCountOfPowerval = SUM_COUNT_STR;
                    tableNameString = DAY_TREND_TABLE_NAME;
                }
                string whereSql = " WHERE " + dtOrDateString + " >= ? AND " + dtOrDateString + " < ?";
                whereSql += circuitWhere;
                whereSql += " ORDER BY " + dtOrDateString + ";";
                string selectSum = "SELECT " + powervalOrPowervalsum + "," + countOrCountOfPowerval + " FROM " + tableNameString + whereSql;
                // Example: 2024-03-05 to 2024-03-07 for two listed controllers (circuitCount 4)
                // expects 3 × 144 × 4 = 1728 readings.
                int expectCount = (toDT.AddDays(1.0).Date - fromDT.Date).Days * TREND_DATA_PER_DAY_PER_CIRCUIT_MAX * circuitCount;

                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = selectSum;
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, dtOrDateString));
                        command.Parameters.Add(new SQLiteParameter(System.Data.DbType.String, dtOrDateString));
                        command.Prepare();

                        command.Parameters[0].Value = fromDT.Date.ToString(YYYYMMDD_STR);
                        command.Parameters[1].Value = toDT.AddDays(1.0).Date.ToString(YYYYMMDD_STR);
                        long powerVal = 0;
                        int count = 0;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return INVALID_TREND_SUM_VAL;
                            }
                            // With no matching rows both aggregates are NULL. That is taken as a
                            // complete range summing to 0, which lets an empty sub-range produced
                            // by AdjustGetPowerValDateTime pass.
                            if ((reader[powervalOrPowervalsum] == DBNull.Value) || (reader[countOrCountOfPowerval] == DBNull.Value))
                            {
                                powerVal = 0;
                                count = expectCount; // トレンド取得は日の切れ目で行うので、余裕をもって、知りたい数の最大端の値になると、DBからは見つけられないはず。
                            }
                            else
                            {
                                powerVal = Convert.ToInt64(reader[powervalOrPowervalsum].ToString());
                                count = Convert.ToInt32(reader[countOrCountOfPowerval].ToString());
                            }
                        }
                        if (count != expectCount)
                        {
                            return INVALID_TREND_SUM_VAL;
                        }
                        // A sum equal to the marker value could not be told apart from failure, so
                        // it is also rejected.
                        if (powerVal >= INVALID_TREND_SUM_VAL)
                        {
                            return INVALID_TREND_SUM_VAL;
                        }
                        powerValSum = (uint)powerVal;
                    }
                }

                return powerValSum;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return INVALID_TREND_SUM_VAL;
            }
        }

        /// <summary>
        /// Splits a fetch range into a time-table part and a day-table part using the manage row.
        /// TIME_ONLY and DAY_ONLY keep the caller's range for both. A part whose end lies before
        /// its start selects nothing in FetchTrendDataFromTableCoreCore.
        /// </summary>
        private static bool AdjustFetchDateTime(DateTime fromDT, DateTime toDT, out DateTime timeFromDt, out DateTime timeToDt, out DateTime dayFromDt, out DateTime dayToDt, FetchMode fetchMode)
        {
            timeFromDt = fromDT;
            timeToDt = toDT;
            dayFromDt = fromDT;
            dayToDt = toDT;
            DateTime lastRecvDt;
            DateTime lastWithDayTrendDt;
            DateTime oldestWithTimeTrendDt;
            if (!GetLastDT(out lastRecvDt, out lastWithDayTrendDt, out oldestWithTimeTrendDt))
            {
                return false;
            }

            switch (fetchMode)
            {
                // TIME_PRIOR takes the time table from its first kept day, or from fromDT if that
                // is later, and lets the day table fill only the days before that. With
                // oldestWithTimeTrendDt 2023-04-01, a request for 2023-03-20 to 2023-04-10 gives
                // day 03-20 to 03-31 and time 04-01 to 04-10.
                case FetchMode.TIME_PRIOR:
                    if (oldestWithTimeTrendDt > fromDT)
                    {
                        timeFromDt = oldestWithTimeTrendDt;
                        // If the whole request predates the time table, the day part takes
                        // everything and the time part starts after toDT, so it selects nothing.
                        if (oldestWithTimeTrendDt > toDT)
                        {
                            dayToDt = toDT;
                        }
                        else
                        {
                            dayToDt = oldestWithTimeTrendDt.AddDays(-1.0);
                        }
                    }
                    else
                    {
                        timeFromDt = fromDT;
                        // When the whole request lies in the time table, the day part ends the day
                        // before fromDT, which binds equal bounds and returns no rows.
                        dayToDt = fromDT.AddDays(-1.0);
                    }
                    timeToDt = toDT;
                    dayFromDt = fromDT;
                    break;
                // DAY_PRIOR splits at the last rolled-up day instead: days up to
                // lastWithDayTrendDt come from the day table and later days from the time table.
                case FetchMode.DAY_PRIOR:
                    // When the entire request is already rolled up, the time part shrinks to
                    // fromDT and the next day. The time table normally has no rows there, because
                    // InsertTrendDataIntoTable deletes rolled-up days.
                    if (lastWithDayTrendDt > toDT)
                    {
                        timeFromDt = fromDT;
                        timeToDt = fromDT.AddDays(1.0);
                        dayFromDt = fromDT;
                        dayToDt = toDT;
                    }
                    else if (lastWithDayTrendDt < fromDT)
                    {
                        timeFromDt = fromDT;
                        timeToDt = toDT;
                        dayFromDt = fromDT;
                        dayToDt = toDT;
                    }
                    else
                    {
                        // When the request straddles the boundary, with lastWithDayTrendDt
                        // 2023-03-31, 2023-03-20 to 2023-04-10 becomes day 03-20 to 03-31 and time
                        // 04-01 to 04-10.
                        timeFromDt = lastWithDayTrendDt.AddDays(1.0);
                        timeToDt = toDT;
                        dayFromDt = fromDT;
                        dayToDt = lastWithDayTrendDt;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Same split as the DAY_PRIOR case of AdjustFetchDateTime, used for sums. Returns
        /// SUCCESS_UINT_VAL, or INVALID_TREND_SUM_VAL when the manage row cannot be read. In the
        /// first two cases one sub-range normally holds no rows, which GetPowerValSumCoreCore
        /// counts as complete with sum 0.
        /// </summary>
        private static uint AdjustGetPowerValDateTime(DateTime fromDT, DateTime toDT, out DateTime timeFromDt, out DateTime timeToDt, out DateTime dayFromDt, out DateTime dayToDt)
        {
            timeFromDt = fromDT;
            timeToDt = toDT;
            dayFromDt = fromDT;
            dayToDt = toDT;
            DateTime lastRecvDt;
            DateTime lastWithDayTrendDt;
            DateTime oldestWithTimeTrendDt;
            if (!GetLastDT(out lastRecvDt, out lastWithDayTrendDt, out oldestWithTimeTrendDt))
            {
                return INVALID_TREND_SUM_VAL;
            }

            if (lastWithDayTrendDt > toDT)
            {
                timeFromDt = fromDT;
                timeToDt = fromDT.AddDays(1.0);
                dayFromDt = fromDT;
                dayToDt = toDT;
            }
            else if (lastWithDayTrendDt < fromDT)
            {
                timeFromDt = fromDT;
                timeToDt = toDT;
                dayFromDt = fromDT;
                dayToDt = toDT;
            }
            else
            {
                timeFromDt = lastWithDayTrendDt.AddDays(1.0);
                timeToDt = toDT;
                dayFromDt = fromDT;
                dayToDt = lastWithDayTrendDt;
            }
            return SUCCESS_UINT_VAL;
        }

        /// <summary>
        /// Builds an SQL fragment restricting controller to the listed ids; [1, 3] gives " AND
        /// (controller = '1' OR controller = '3')", and circuits are not restricted. If 0 appears
        /// anywhere the loop stops and an empty string is returned, so no controller filter
        /// applies. Both callers reject a null or empty list before calling.
        /// </summary>
        private static string CreateControllerWhere(List<byte> controllerIdList)
        {
            bool isManual = false;
            string controllerWhere = " AND (";
            bool isFirst = true;
            foreach (byte controllerId in controllerIdList)
            {
                if (controllerId == 0)
                {
                    isManual = true;
                    break;
                }
                if (!isFirst)
                {
                    controllerWhere += " OR ";
                }
                // The quoted numbers still equal the INTEGER column values, because SQLite applies
                // the column's numeric affinity to the text literal in the comparison.
                controllerWhere += CONTROLLER_COLUMN + " = '" + controllerId.ToString() + "'";
                isFirst = false;
            }
            controllerWhere += ")";
            if (isManual)
            {
                controllerWhere = ""; // 手動操作も人感センサをコントローラーした回路を使用することを想定し、すべてが検索条件
            }
            return controllerWhere;
        }

        /// <summary>
        /// Chooses the largest unit in which maxPowerVal exceeds ten units, and returns its divider
        /// and the axis title with that unit. 25,000 W exceeds 10 kW, so the divider is 1000 and
        /// the title ends in [kW]. 9,000 W, and exactly 10,000 W because the test is strict, stay
        /// in [W] with divider 1.0.
        /// </summary>
        public static void GetPowerValDivider(ulong maxPowerVal, out double powerValDivider, out string yAxisTitle)
        {
            double floatDivNum = 10.0;

            yAxisTitle = Properties.Resources.ELECTRIC_POWER_TEXT;

            powerValDivider = 1000.0 * 1000.0 * 1000.0;
            if (maxPowerVal > powerValDivider * floatDivNum)
            {
                yAxisTitle = yAxisTitle + "[GW]";
                return;
            }

            powerValDivider = 1000.0 * 1000.0;
            if (maxPowerVal > powerValDivider * floatDivNum)
            {
                yAxisTitle = yAxisTitle + "[MW]";
                return;
            }

            powerValDivider = 1000.0;
            if (maxPowerVal > powerValDivider * floatDivNum)
            {
                yAxisTitle = yAxisTitle + "[kW]";
                return;
            }
            powerValDivider = 1.0;
            yAxisTitle = yAxisTitle + "[W]";
            return;
        }

        /// <summary>
        /// Earliest date held in either table, at midnight. When both tables are empty it returns
        /// DateTime.Now including the time of day. On an error it returns whatever it had found so
        /// far.
        /// </summary>
        public static DateTime GetOldestTrendDate()
        {
            DateTime oldestTrendDt = DateTime.Now;
            try
            {
                string dbFile = DB_FILE;

                if (CommonDef.isDemoModeFlag)
                {
                    dbFile = DB_FILE_DEMO;
                }

                using (SQLiteConnection connection = new SQLiteConnection(DATA_SOURCE_EQ_STR + dbFile))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MIN_DT_FROM_TIME_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if ((reader.Read()) && (reader[MIN_DT_STR] != DBNull.Value))
                            {
                                DateTime et = Convert.ToDateTime(reader[MIN_DT_STR].ToString());
                                oldestTrendDt = et.Date;
                            }
                        }
                    }
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = SELECT_MIN_DATE_FROM_DAY_TREND_TABLE_SQL;
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if ((reader.Read()) && (reader[MIN_DATE_STR] != DBNull.Value))
                            {
                                DateTime ed = Convert.ToDateTime(reader[MIN_DATE_STR].ToString());
                                // The day table is compared second and wins when its earliest date
                                // is older than the time table's.
                                if (ed < oldestTrendDt)
                                {
                                    oldestTrendDt = ed;
                                }
                            }
                        }
                    }
                }
                return oldestTrendDt;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                return oldestTrendDt;
            }
        }

        /// <summary>
        /// Builds a byte block in the layout CreateTrendDataList parses, with synthetic readings
        /// for every controller 1 to 10 and circuit 1 to 2 over the last 31 days through today.
        /// Readings follow a daily load profile plus random noise and are reduced on weekends.
        /// Today's slots after the current 10-minute slot get the 0xFFFF no-reading marker. Returns
        /// an empty array if the range cannot be set and null on an exception.
        /// </summary>
        public static byte[] CreateDummyTrendData(byte fromMonth, byte fromDay, byte toMonth, byte toDay)
        {
            byte[] retVal = new byte[0];
            DateTime fromDT;
            DateTime toDT;
            if (!SetFromToDt(fromMonth, fromDay, toMonth, toDay, out fromDT, out toDT))
            {
                return retVal;
            }

            // Index of the current 10-minute slot. At 14:37, 877 minutes / 10 floors to 87, so
            // slots above 87 (from 14:40) are left empty today.
            int currentMinAreMinute10Time = (int)Math.Floor(DateTime.Now.TimeOfDay.TotalMinutes / 10.0);

            Random random = new System.Random();
            try
            {
                // Inclusive day count. Today minus 31 days through today is 32 units, so the
                // buffer holds 4 + 5844 × 32 = 187,012 bytes.
                int unitBulk = (toDT - fromDT).Days + 1;

                retVal = new byte[TREND_DATA_HEADER_LEN + TREND_DATA_PER_DAY_MAX * unitBulk];
                int idx = 0;
                // Header: unit count, then the first day's year offset, month and day, with month
                // and day at the positions CreateTrendDataList validates.
                retVal[idx++] = (byte)((toDT - fromDT).Days + 1);
                retVal[idx++] = (byte)(fromDT.Year - 2000);
                retVal[idx++] = (byte)(fromDT.Month);
                retVal[idx++] = (byte)(fromDT.Day);
                int controllerLength = CONTROLLER_NUM_MAX;
                int circuitLength = CIRCUIT_NUM_MAX;
                for (int unitCnt = 0; unitCnt < unitBulk; unitCnt++)
                {
                    DateTime targetDt = fromDT.AddDays(unitCnt);
                    // Each day unit declares all 20 circuit blocks, which fills exactly the 5844
                    // bytes per unit.
                    retVal[idx++] = (byte)(controllerLength * circuitLength);
                    retVal[idx++] = (byte)(targetDt.Year - 2000);
                    retVal[idx++] = (byte)(targetDt.Month);
                    retVal[idx++] = (byte)(targetDt.Day);
                    for (byte controllerId = 1; controllerId <= controllerLength; controllerId++)
                    {
                        for (byte circuitId = 1; circuitId <= circuitLength; circuitId++)
                        {
                            // Packs the controller into the high nibble and the circuit into the
                            // low nibble, the inverse of CreateCircuitTrendDataList; controller
                            // 10, circuit 2 gives 0xA2.
                            byte targetControllerCircuit = (byte)(((controllerId & 0x0F) << 4) | ((circuitId) & 0x0F));
                            retVal[idx++] = targetControllerCircuit;
                            retVal[idx++] = (byte)(targetDt.Year - 2000);
                            retVal[idx++] = (byte)(targetDt.Month);
                            retVal[idx++] = (byte)(targetDt.Day);

                            for (int count = 0; count < TREND_DATA_PER_DAY_PER_CIRCUIT_MAX; count++)
                            {
                                // targetDt is always a midnight value because fromDT comes from a
                                // Date, so it equals today's date only for the last unit.
                                if ((targetDt == DateTime.Now.Date) && (count > currentMinAreMinute10Time))
                                {
                                    retVal[idx++] = 0xFF;
                                    retVal[idx++] = 0xFF;
                                }
                                else
                                {
                                    // Slot count covers the 10 minutes starting at hour count / 6.
                                    // The bands below pick a base load, and up to 4999 of noise is
                                    // added; slot 75 (12:30) on a weekday ends up between 5000 and
                                    // 9999.
                                    uint val = 35000;
                                    if (count < 48) // 0時から８時
                                    {
                                        val = 1000;
                                    }
                                    else if (count > 132) // 22時から24時
                                    {
                                        val = 1000;
                                    }
                                    else if (count > 102) // 17時から22時
                                    {
                                        val = 20000;
                                    }
                                    else if ((count > 72) && (count < 78)) // 12時から13時
                                    {
                                        val = 5000;
                                    }
                                    val += (uint)random.Next(5000);

                                    DayOfWeek dow = targetDt.DayOfWeek;
                                    switch (dow)
                                    {
                                        case DayOfWeek.Sunday:
                                            // Weekend scaling truncates: 38,000 becomes 3800 on a
                                            // Sunday. Generated values stay at most 39,999, below
                                            // 65535, so a generated reading never equals the
                                            // no-reading marker.
                                            val = (ushort)(val * 0.1);
                                            break;
                                        case DayOfWeek.Saturday:
                                            val = (ushort)(val * 0.3);
                                            break;
                                    }
                                    // Written high byte first, the order
                                    // CreateCircuitTrendDataList reads.
                                    retVal[idx++] = (byte)((val & 0xFF00) >> 8);
                                    retVal[idx++] = (byte)((val & 0x00FF));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
                // An exception yields null, unlike the empty array returned when the range cannot
                // be set.
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// The range comes from the current date: fromDT is midnight 31 days before today and toDT
        /// is today's midnight. On 2024-05-17 this gives 2024-04-16 to 2024-05-17.
        /// </summary>
        private static bool SetFromToDt(byte fromMonth, byte fromDay, byte toMonth, byte toDay, out DateTime fromDT, out DateTime toDT)
        {
            DateTime currentTime = DateTime.Now;
            currentTime = currentTime.Date;
            fromDT = currentTime.AddDays(-TREND_DAYS_IN_UNIT_MAX);
            currentTime = DateTime.Now;
            toDT = currentTime.Date;
            if (fromDT > toDT)
            {
                return false;
            }
            return true;
        }

    }
}
