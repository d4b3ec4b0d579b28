namespace NORDERIX.MILCOSComm.Properties {
    /// <summary>
    ///   文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORDERIX.MILCOSComm.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての資源検索に対し、現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ADDRESS_NO_TEXT {
            get {
                return ResourceManager.GetString("ADDRESS_NO_TEXT", resourceCulture);
            }
        }
        
        public static string ALERT_DISP_TEXT {
            get {
                return ResourceManager.GetString("ALERT_DISP_TEXT", resourceCulture);
            }
        }
        
        public static string AUTO_ON_TEXT {
            get {
                return ResourceManager.GetString("AUTO_ON_TEXT", resourceCulture);
            }
        }
        
        public static string BUZZER_TEXT {
            get {
                return ResourceManager.GetString("BUZZER_TEXT", resourceCulture);
            }
        }
        
        public static string CANNOT_CLOSE_SERIAL_PORT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_CLOSE_SERIAL_PORT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_CONNECT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_CONNECT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_DISCONNECT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_DISCONNECT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_OPEN_SERIAL_PORT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_OPEN_SERIAL_PORT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_RECV_FROM_SERIAL_PORT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_RECV_FROM_SERIAL_PORT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_TRY_CONNECT_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_TRY_CONNECT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CHATTERING_TEXT {
            get {
                return ResourceManager.GetString("CHATTERING_TEXT", resourceCulture);
            }
        }
        
        public static string CIRCUIT1_TEXT_W_BR {
            get {
                return ResourceManager.GetString("CIRCUIT1_TEXT_W_BR", resourceCulture);
            }
        }
        
        public static string CIRCUIT2_TEXT_W_BR {
            get {
                return ResourceManager.GetString("CIRCUIT2_TEXT_W_BR", resourceCulture);
            }
        }
        
        public static string CIRCUIT3_TEXT_W_BR {
            get {
                return ResourceManager.GetString("CIRCUIT3_TEXT_W_BR", resourceCulture);
            }
        }
        
        public static string CIRCUIT4_TEXT_W_BR {
            get {
                return ResourceManager.GetString("CIRCUIT4_TEXT_W_BR", resourceCulture);
            }
        }
        
        public static string CLEAR_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CLEAR_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string CLEAR_SETTINGS {
            get {
                return ResourceManager.GetString("CLEAR_SETTINGS", resourceCulture);
            }
        }
        
        public static string COLOR_TEMP_TEXT {
            get {
                return ResourceManager.GetString("COLOR_TEMP_TEXT", resourceCulture);
            }
        }
        
        public static string CONFIRM_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("CONFIRM_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_TEXT", resourceCulture);
            }
        }
        
        public static string CONTROLLER_SYSTEM_ID_TEXT {
            get {
                return ResourceManager.GetString("CONTROLLER_SYSTEM_ID_TEXT", resourceCulture);
            }
        }
        
        public static string CONTROLLER_VERSION_TEXT {
            get {
                return ResourceManager.GetString("CONTROLLER_VERSION_TEXT", resourceCulture);
            }
        }
        
        public static string CREATE_COMMAND_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_COMMAND_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string CREATE_HEADER_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_HEADER_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string CREATE_MONITOR_COMMAND_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_MONITOR_COMMAND_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string CREATE_SEND_DATA_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_SEND_DATA_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string CREATE_SET_OR_ORDER_COMMAND_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_SET_OR_ORDER_COMMAND_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string DATE_TIME_TEXT {
            get {
                return ResourceManager.GetString("DATE_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string DAYLIGHT_CORRECT_TEXT {
            get {
                return ResourceManager.GetString("DAYLIGHT_CORRECT_TEXT", resourceCulture);
            }
        }
        
        public static string DEFAULT_GATEWAY_TEXT {
            get {
                return ResourceManager.GetString("DEFAULT_GATEWAY_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_MAX_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_MAX_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_MIN_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_MIN_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_NONE_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_NONE_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_OUTPUT_MODE_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_OUTPUT_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_RATE_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_RATE_TEXT", resourceCulture);
            }
        }
        
        public static string DUTY_TEXT {
            get {
                return ResourceManager.GetString("DUTY_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_TEXT {
            get {
                return ResourceManager.GetString("ERROR_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_CURRENT_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("EXEC_CURRENT_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_INITIAL_ILLUMI_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("EXEC_INITIAL_ILLUMI_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_LINKED_WITH_HUMAN_SENSOR_TEXT {
            get {
                return ResourceManager.GetString("EXEC_LINKED_WITH_HUMAN_SENSOR_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_SCENE_TEXT {
            get {
                return ResourceManager.GetString("EXEC_SCENE_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("EXEC_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_SELF_TEST_TEXT {
            get {
                return ResourceManager.GetString("EXEC_SELF_TEST_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_SPECIFIC_DAY_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("EXEC_SPECIFIC_DAY_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string FADE_IN_TIME_TEXT {
            get {
                return ResourceManager.GetString("FADE_IN_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string FADE_OUT_TIME_TEXT {
            get {
                return ResourceManager.GetString("FADE_OUT_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string FORWARD_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("FORWARD_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string GET_RESPONSE_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("GET_RESPONSE_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string GROUP_NO_TEXT {
            get {
                return ResourceManager.GetString("GROUP_NO_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_HOLDING_TIME_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_HOLDING_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_MODE_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_OFFSET_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_OFFSET_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_STATUS_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_STATUS_TEXT", resourceCulture);
            }
        }
        
        public static string INCAN_COLOR_TEMP_TEXT {
            get {
                return ResourceManager.GetString("INCAN_COLOR_TEMP_TEXT", resourceCulture);
            }
        }
        
        public static string INCAN_LUMINOUS_FLUX_TEXT {
            get {
                return ResourceManager.GetString("INCAN_LUMINOUS_FLUX_TEXT", resourceCulture);
            }
        }
        
        public static string INITIAL_ILLUMI_CORRECT_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("INITIAL_ILLUMI_CORRECT_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string INITIAL_ILLUMI_CORRECT_TIME_TEXT {
            get {
                return ResourceManager.GetString("INITIAL_ILLUMI_CORRECT_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string INITIAL_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("INITIAL_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string INVALID_ARGUMENT_TEXT {
            get {
                return ResourceManager.GetString("INVALID_ARGUMENT_TEXT", resourceCulture);
            }
        }
        
        public static string IP_ADDR_NOT_SET_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("IP_ADDR_NOT_SET_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string IP_ADDR_TEXT {
            get {
                return ResourceManager.GetString("IP_ADDR_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string LIGHTS_OUT_TEXT {
            get {
                return ResourceManager.GetString("LIGHTS_OUT_TEXT", resourceCulture);
            }
        }
        
        public static string MEASURED_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("MEASURED_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string MEMORY_RESET {
            get {
                return ResourceManager.GetString("MEMORY_RESET", resourceCulture);
            }
        }
        
        public static string MONITOR_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("MONITOR_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string NETWORK_ID_TEXT {
            get {
                return ResourceManager.GetString("NETWORK_ID_TEXT", resourceCulture);
            }
        }
        
        public static string NETWORK_PW_TEXT {
            get {
                return ResourceManager.GetString("NETWORK_PW_TEXT", resourceCulture);
            }
        }
        
        public static string NETWORKSTREAM_OBJECT_IS_NULL_MESSAGE {
            get {
                return ResourceManager.GetString("NETWORKSTREAM_OBJECT_IS_NULL_MESSAGE", resourceCulture);
            }
        }
        
        public static string NONE_FADE_TIME_TEXT {
            get {
                return ResourceManager.GetString("NONE_FADE_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string NOT_CONNECT_MESSAGE {
            get {
                return ResourceManager.GetString("NOT_CONNECT_MESSAGE", resourceCulture);
            }
        }
        
        public static string NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string OFF_DELAY_TIME_TEXT {
            get {
                return ResourceManager.GetString("OFF_DELAY_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string ON_OFF_TEXT {
            get {
                return ResourceManager.GetString("ON_OFF_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATING_TIME_TEXT {
            get {
                return ResourceManager.GetString("OPERATING_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string ORDER_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("ORDER_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string POPCORN_TEXT {
            get {
                return ResourceManager.GetString("POPCORN_TEXT", resourceCulture);
            }
        }
        
        public static string POWER_RESTORE_MODE_TEXT {
            get {
                return ResourceManager.GetString("POWER_RESTORE_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string POWER_TEXT {
            get {
                return ResourceManager.GetString("POWER_TEXT", resourceCulture);
            }
        }
        
        public static string PWM_FREQ_TEXT {
            get {
                return ResourceManager.GetString("PWM_FREQ_TEXT", resourceCulture);
            }
        }
        
        public static string RATED_POWER_TEXT {
            get {
                return ResourceManager.GetString("RATED_POWER_TEXT", resourceCulture);
            }
        }
        
        public static string READ_FROM_NETWORKSTREAM_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("READ_FROM_NETWORKSTREAM_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string RECV_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("RECV_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string RESET_INITIAL_ILLUMI_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("RESET_INITIAL_ILLUMI_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string RUNNING_MODE_TEXT {
            get {
                return ResourceManager.GetString("RUNNING_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_MODE_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_PATTERN_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_PATTERN_TEXT", resourceCulture);
            }
        }
        
        public static string SEND_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("SEND_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string SENSITIVITY_SETTING_MODE_TEXT {
            get {
                return ResourceManager.GetString("SENSITIVITY_SETTING_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string SENSOR_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("SENSOR_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string SENSOR_GAIN_VAL_TEXT {
            get {
                return ResourceManager.GetString("SENSOR_GAIN_VAL_TEXT", resourceCulture);
            }
        }
        
        public static string SERIAL_ERROR_RECEIVED_TEXT {
            get {
                return ResourceManager.GetString("SERIAL_ERROR_RECEIVED_TEXT", resourceCulture);
            }
        }
        
        public static string SERIAL_PORT_NOT_OPENED_MESSAGE {
            get {
                return ResourceManager.GetString("SERIAL_PORT_NOT_OPENED_MESSAGE", resourceCulture);
            }
        }
        
        public static string SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE {
            get {
                return ResourceManager.GetString("SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE", resourceCulture);
            }
        }
        
        public static string SET_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("SET_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string SET_ORDER_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("SET_ORDER_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string STEP_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("STEP_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string STOP_CONFIRM_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("STOP_CONFIRM_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string STOP_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("STOP_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string SYSTEM_ID_DELIVERY_TEXT {
            get {
                return ResourceManager.GetString("SYSTEM_ID_DELIVERY_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("TARGET_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("TARGET_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE {
            get {
                return ResourceManager.GetString("TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE", resourceCulture);
            }
        }
        
        public static string TIME_CORRECT_TEXT {
            get {
                return ResourceManager.GetString("TIME_CORRECT_TEXT", resourceCulture);
            }
        }
        
        public static string TIME_OUT_MESSAGE {
            get {
                return ResourceManager.GetString("TIME_OUT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TREND_DATA_RECV_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("TREND_DATA_RECV_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string VERSION_DATA_RECV_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("VERSION_DATA_RECV_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string WEEK_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("WEEK_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string WHITE_COLOR_TEMP_TEXT {
            get {
                return ResourceManager.GetString("WHITE_COLOR_TEMP_TEXT", resourceCulture);
            }
        }
        
        public static string WHITE_LUMINOUS_FLUX_TEXT {
            get {
                return ResourceManager.GetString("WHITE_LUMINOUS_FLUX_TEXT", resourceCulture);
            }
        }
        
        public static string WIRELESS_SETTING_INIT_TEXT {
            get {
                return ResourceManager.GetString("WIRELESS_SETTING_INIT_TEXT", resourceCulture);
            }
        }
        
        public static string WLAN_CHANNEL_TEXT {
            get {
                return ResourceManager.GetString("WLAN_CHANNEL_TEXT", resourceCulture);
            }
        }
        
        public static string WLAN_MODE_TEXT {
            get {
                return ResourceManager.GetString("WLAN_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string YEAR_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("YEAR_SCHEDULE_TEXT", resourceCulture);
            }
        }
    }
}
