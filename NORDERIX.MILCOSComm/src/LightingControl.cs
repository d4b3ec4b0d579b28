/*
 * Defines the byte-valued enums carried in frames and the life cycle of the TCP communication
 * object. The constructor creates a TcpCommunication only when isIR is false. Open, Close,
 * IsConnected and the timeout accessors then forward to that object. Open, Close, SetTimeOutVal
 * and GetTimeOutVal throw MILCOSCommException when tcpCommObj is null, while IsConnected returns
 * false instead. Dispose disconnects and releases tcpCommObj at most once, guarded by the disposed
 * flag. The static helpers check arguments against Limits.CIRCUIT_NO_MAX and against the enum
 * definitions.
 */
using System;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// ライティングコントロール機器とLAN変換ユニット経由で通信するクラス
    /// </summary>
    /// <remarks>
    /// This part holds what the LAN path and LightingControlIR share: the communication objects,
    /// Open/Close/timeouts, the argument checks and the enums the frames carry. The LAN methods are
    /// in LightingControl.Lan.cs.
    /// </remarks>
    public partial class LightingControl : IDisposable
    {
        #region 定数・列挙型

        /// <summary>
        /// スケジュール時刻・カレンダー日付を保持するDateTimeの年
        /// </summary>
        public const int DATE_SCHEDULE_YEAR = 2000;

        /// <summary>
        /// シーン(フレーム上の値 0～7、UNKNOWNは未取得)
        /// </summary>
        public enum SCENE_ID : byte
        {
            NORMAL = 0,
            SCENE_1 = 1,
            SCENE_2 = 2,
            SCENE_3 = 3,
            SCENE_4 = 4,
            SCENE_5 = 5,
            SCENE_6 = 6,
            MANUAL = 7,
            /// <summary>
            /// 0xFF lies outside the frame range 0–7, so it can mark a value not yet read without
            /// colliding with a real scene. IsValidValue rejects it by name when isUnknownInvalid
            /// is true.
            /// </summary>
            UNKNOWN = 0xFF
        }

        /// <summary>
        /// 実行状態(フレーム上の値 0～2、UNKNOWNは未取得)
        /// </summary>
        public enum RUNNING_MODE : byte
        {
            NORMAL = 0,
            SPECIFIED_SCHEDULED = 1,
            HUMAN_SENSOR = 2,
            UNKNOWN = 0xFF
        }

        /// <summary>
        /// 人感センサモード(OFFはセンサ無効、他はフレーム上のモード値+1)
        /// </summary>
        public enum HUMAN_SENSOR_MODE : byte
        {
            /// <summary>
            /// This enum has no UNKNOWN member, so the isUnknownInvalid flag of IsValidValue makes
            /// no difference for it.
            /// </summary>
            OFF = 0,
            NORMAL = 1,
            ENERGY_SAVE = 2,
            LEFT_BEHIND = 3
        }

        /// <summary>
        /// 人感センサ状態
        /// </summary>
        public enum HUMAN_SENSOR_STATUS : byte
        {
            ABSENCE = 0,
            PRESENCE = 1,
            UNKNOWN = 0xFF
        }

        /// <summary>
        /// 接点モード
        /// </summary>
        public enum CONTACT_MODE : byte
        {
            IN_SCENE = 0,
            OR_DIMM_1 = 1,
            OR_DIMM_0_LINE_OFF_1 = 2,
            OR_DIMM_0 = 3,
            DIMM_1_LINE_OFF_1 = 4,
            DIMM_1 = 5,
            VENTI = 6
        }

        /// <summary>
        /// 調光出力モード(UNKNOWNは未取得)
        /// </summary>
        public enum DIMMER_OUTPUT_MODE : byte
        {
            INDIVIDUAL = 0,
            BALANCE = 1,
            COLOR_TEMP = 2,
            DAYLIGHT = 3,
            UNKNOWN = 0xFF
        }

        /// <summary>
        /// エラー状態
        /// </summary>
        public enum ERROR_STATUS : byte
        {
            /// <summary>
            /// NONE is the only member, so IsValidValue returns false for any other ERROR_STATUS
            /// value.
            /// </summary>
            NONE = 0
        }

        /// <summary>
        /// LAN通信モード
        /// </summary>
        public enum LAN_COMMUNICATION_MODE : byte
        {
            ACCESS_POINT = 0,
            UI = 1,
            CLIENT = 2,
            CLIENT_3 = 3
        }

        /// <summary>
        /// 無線LANモード
        /// </summary>
        public enum WLAN_MODE : byte
        {
            ACCESS_POINT = 0
        }

        /// <summary>
        /// スケジュール(NONEは未設定)
        /// </summary>
        public enum SCHEDULE_ID : byte
        {
            /// <summary>
            /// Because NONE is 0, default(SCHEDULE_ID) reads as not set.
            /// </summary>
            NONE = 0,
            SCHEDULE_1 = 1,
            SCHEDULE_2 = 2,
            SCHEDULE_3 = 3,
            SCHEDULE_4 = 4
        }

        /// <summary>
        /// 曜日(日曜日から 0～6)
        /// </summary>
        public enum DAY_OF_WEEK_ID : byte
        {
            SUNDAY = 0,
            MONDAY = 1,
            TUESDAY = 2,
            WEDNESDAY = 3,
            THURSDAY = 4,
            FRIDAY = 5,
            SATURDAY = 6
        }

        /// <summary>
        /// コントローラ監視結果
        /// </summary>
        public enum CONTROLLER_MONITOR_STATUS
        {
            /// <summary>
            /// Unlike the enums above, this one keeps int as its underlying type, so it is not
            /// meant to be packed into a frame byte.
            /// </summary>
            SUCCESS = 0,
            NETWORK_ERROR = 1,
            DISCONNECTED = 2,
            CONFIG_ERROR = 3
        }

        #endregion

        /// <summary>
        /// シリアル通信オブジェクト(LightingControlIRが生成する)
        /// </summary>
        internal SerialCommunication serialCommObj;

        /// <summary>
        /// TCP通信オブジェクト(LAN用)
        /// </summary>
        internal TcpCommunication tcpCommObj;

        /// <summary>
        /// tcpCommObj解放用
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isPersistentConnection">連続接続モード。trueの場合、接続状態を保持する。Open, Closeの明示的なメソッドの実行が必要。</param>
        /// <param name="isIR">赤外線(シリアル)で通信する場合はtrue。通信オブジェクトは派生クラスが生成する。</param>
        public LightingControl(bool isPersistentConnection, bool isIR)
        {
            // When isIR is true, neither communication field is set here. The base Open, Close and
            // timeout methods then throw MILCOSCommException, and IsConnected returns false.
            if (!isIR)
            {
                this.tcpCommObj = new TcpCommunication(isPersistentConnection);
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases tcpCommObj, and GC.SuppressFinalize follows the standard
            // IDisposable pattern.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="disposing">マネージドとアンマネージドの両方をクリーンアップするのかどうかを示すBoolean値</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so Disconnect and Dispose on tcpCommObj run at
            // most once.
            if (this.disposed)
            {
                return;
            }

            // Exceptions from Disconnect or Dispose are swallowed, so disposed still becomes true
            // when releasing fails.
            try
            {
                if (this.tcpCommObj != null)
                {
                    this.tcpCommObj.Disconnect();
                    this.tcpCommObj.Dispose();
                    // After disposal the null field makes IsConnected return false, and Open,
                    // Close and the timeout methods throw MILCOSCommException.
                    this.tcpCommObj = null;
                }
            }
            catch
            {
            }

            this.disposed = true;
        }

        /// <summary>
        /// 接続します。
        /// </summary>
        /// <remarks>isPersistentConnection=trueに限り、使用できる</remarks>
        public virtual void Open()
        {
            // The null check comes before IsPersistentConnection is read, so a missing object
            // gives TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE rather than a NullReferenceException.
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // Without a persistent connection, an explicit Open is refused with
            // MILCOSCommException instead of connecting.
            if (!this.tcpCommObj.IsPersistentConnection)
            {
                throw new MILCOSCommException(Properties.Resources.NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE);
            }

            this.tcpCommObj.Connect();
        }

        /// <summary>
        /// 切断します。
        /// </summary>
        /// <remarks>isPersistentConnection=trueに限り、使用できる</remarks>
        public virtual void Close()
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            if (!this.tcpCommObj.IsPersistentConnection)
            {
                throw new MILCOSCommException(Properties.Resources.NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE);
            }

            this.tcpCommObj.Disconnect();
        }

        /// <summary>
        /// 接続されているか確認する
        /// </summary>
        /// <returns>「True」：接続中、「False」：接続していない</returns>
        public virtual bool IsConnected()
        {
            // Unlike Open and Close, a missing communication object is reported as not connected
            // rather than as an error.
            if (this.tcpCommObj == null)
            {
                return false;
            }

            return this.tcpCommObj.IsConnected();
        }

        /// <summary>
        /// データ送受信のタイムアウトの値を指定された値で更新する
        /// </summary>
        /// <param name="writeTimeOutVal">送信したデータ書き込みのタイムアウト時間[ms]</param>
        /// <param name="readTimeOutVal">データ読み込みのタイムアウト時間[ms]</param>
        public virtual void SetTimeOutVal(int writeTimeOutVal, int readTimeOutVal)
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            // Values of -1 and above pass through unchanged, while -2 or less is rejected. For
            // example, (1000, -1) is accepted and (1000, -5) throws ArgumentException naming
            // readTimeOutVal. The write value is checked first, so when both are invalid the
            // exception names writeTimeOutVal.
            if (writeTimeOutVal < -1)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "writeTimeOutVal");
            }
            if (readTimeOutVal < -1)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "readTimeOutVal");
            }

            this.tcpCommObj.SetTimeOutVal(writeTimeOutVal, readTimeOutVal);
        }

        /// <summary>
        /// データ送受信のタイムアウトの現在値を返す
        /// </summary>
        /// <param name="writeTimeOutVal">送信したデータ書き込みのタイムアウト時間[ms]</param>
        /// <param name="readTimeOutVal">データ読み込みのタイムアウト時間[ms]</param>
        public virtual void GetTimeOutVal(out int writeTimeOutVal, out int readTimeOutVal)
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            this.tcpCommObj.GetTimeOutVal(out writeTimeOutVal, out readTimeOutVal);
        }

        /// <summary>
        /// 回路Noが有効か確認する
        /// </summary>
        /// <param name="circuitNo">回路No</param>
        /// <returns>1～Limits.CIRCUIT_NO_MAXの場合はtrue</returns>
        public static bool IsValidCircuitNo(byte circuitNo)
        {
            // With CIRCUIT_NO_MAX = 2, only 1 and 2 pass; 0 and 3 to 255 return false.
            return (circuitNo >= 1) && (circuitNo <= Limits.CIRCUIT_NO_MAX);
        }

        /// <summary>
        /// 列挙型の値が定義済みか確認する
        /// </summary>
        /// <param name="value">確認する値</param>
        /// <param name="isUnknownInvalid">trueの場合、UNKNOWN(未取得を表す値)も無効とする</param>
        /// <returns>有効な場合はtrue</returns>
        public static bool IsValidValue<T>(T value, bool isUnknownInvalid) where T : struct, Enum
        {
            // Enum.IsDefined compares the underlying value. For SCENE_ID, 7 (MANUAL) passes, while
            // a value cast from byte 8 returns false here.
            if (!Enum.IsDefined(typeof(T), value))
            {
                return false;
            }

            // UNKNOWN is recognised by its member name through ToString, whatever its numeric
            // value. For example, IsValidValue(SCENE_ID.UNKNOWN, true) is false, while
            // IsValidValue(SCENE_ID.UNKNOWN, false) is true.
            return !(isUnknownInvalid && (value.ToString() == "UNKNOWN"));
        }
    }
}
