namespace EvbeVik.Properties {
    /// <summary>
    ///   指定された型の、ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスはStronglyTypedResourceBuilderが Resources.resxなどのリソース ファイルから
    // 自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvbeVik.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   すべての検索リソースの現在のスレッドの CurrentUICulture プロパティを
        ///   オーバーライドします。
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
        
        public static string ABORT_TEXT {
            get {
                return ResourceManager.GetString("ABORT_TEXT", resourceCulture);
            }
        }
        
        public static string ABORTING_TEXT {
            get {
                return ResourceManager.GetString("ABORTING_TEXT", resourceCulture);
            }
        }
        
        public static string ABOUT_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("ABOUT_WINDOW_TITLE", resourceCulture);
            }
        }
        
        public static string ABSENCE_TEXT {
            get {
                return ResourceManager.GetString("ABSENCE_TEXT", resourceCulture);
            }
        }
        
        public static string ABSOLUTE_TEXT {
            get {
                return ResourceManager.GetString("ABSOLUTE_TEXT", resourceCulture);
            }
        }
        
        public static string ADDRESS_CHANGE_CONFIRM_MESSAGE {
            get {
                return ResourceManager.GetString("ADDRESS_CHANGE_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        
        public static string ADDRESS_CHANGE_CONFIRM_MESSAGE_ADD {
            get {
                return ResourceManager.GetString("ADDRESS_CHANGE_CONFIRM_MESSAGE_ADD", resourceCulture);
            }
        }
        
        public static string ADDRESS_DUPLICATE_MESSAGE {
            get {
                return ResourceManager.GetString("ADDRESS_DUPLICATE_MESSAGE", resourceCulture);
            }
        }
        
        public static string ADJUST_TEXT {
            get {
                return ResourceManager.GetString("ADJUST_TEXT", resourceCulture);
            }
        }
        
        public static string AFTER_TEXT {
            get {
                return ResourceManager.GetString("AFTER_TEXT", resourceCulture);
            }
        }
        
        public static string ALERT_DISP_TEXT {
            get {
                return ResourceManager.GetString("ALERT_DISP_TEXT", resourceCulture);
            }
        }
        
        public static string ALERT_TEXT {
            get {
                return ResourceManager.GetString("ALERT_TEXT", resourceCulture);
            }
        }
        
        public static string ALL_CONTROLLER_TEXT {
            get {
                return ResourceManager.GetString("ALL_CONTROLLER_TEXT", resourceCulture);
            }
        }
        
        public static string ALL_FILES_TEXT {
            get {
                return ResourceManager.GetString("ALL_FILES_TEXT", resourceCulture);
            }
        }
        
        public static string ALL_SETTINGS_TEXT {
            get {
                return ResourceManager.GetString("ALL_SETTINGS_TEXT", resourceCulture);
            }
        }
        
        public static string ALL_SOURCE_CONTROLLER_INFO_TEXT {
            get {
                return ResourceManager.GetString("ALL_SOURCE_CONTROLLER_INFO_TEXT", resourceCulture);
            }
        }
        
        public static string ALL_TEXT {
            get {
                return ResourceManager.GetString("ALL_TEXT", resourceCulture);
            }
        }
        
        public static string AUTO_GET_FAILURE {
            get {
                return ResourceManager.GetString("AUTO_GET_FAILURE", resourceCulture);
            }
        }
        
        public static string AUTO_GET_STOP_TEXT {
            get {
                return ResourceManager.GetString("AUTO_GET_STOP_TEXT", resourceCulture);
            }
        }
        
        public static string AUTO_GET_SUCCESS {
            get {
                return ResourceManager.GetString("AUTO_GET_SUCCESS", resourceCulture);
            }
        }
        
        public static string AUTO_GET_TEXT {
            get {
                return ResourceManager.GetString("AUTO_GET_TEXT", resourceCulture);
            }
        }
        
        public static string AUTO_MULTI_GET_SUCCESS {
            get {
                return ResourceManager.GetString("AUTO_MULTI_GET_SUCCESS", resourceCulture);
            }
        }
        
        public static string AUTO_TEXT {
            get {
                return ResourceManager.GetString("AUTO_TEXT", resourceCulture);
            }
        }
        
        public static string BACK_TEXT {
            get {
                return ResourceManager.GetString("BACK_TEXT", resourceCulture);
            }
        }
        
        public static string BALANCE_RATE_TEXT {
            get {
                return ResourceManager.GetString("BALANCE_RATE_TEXT", resourceCulture);
            }
        }
        
        public static string BAR_TEXT {
            get {
                return ResourceManager.GetString("BAR_TEXT", resourceCulture);
            }
        }
        
        public static string BATCH_RECV_TEXT {
            get {
                return ResourceManager.GetString("BATCH_RECV_TEXT", resourceCulture);
            }
        }
        
        public static string BATCH_SEND_RECV_TEXT {
            get {
                return ResourceManager.GetString("BATCH_SEND_RECV_TEXT", resourceCulture);
            }
        }
        
        public static string BATCH_SEND_TEXT {
            get {
                return ResourceManager.GetString("BATCH_SEND_TEXT", resourceCulture);
            }
        }
        
        public static string BEFORE_TEXT {
            get {
                return ResourceManager.GetString("BEFORE_TEXT", resourceCulture);
            }
        }
        
        public static string BRIGHTNESS_SETTING_TEXT {
            get {
                return ResourceManager.GetString("BRIGHTNESS_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string CANCEL_TEXT {
            get {
                return ResourceManager.GetString("CANCEL_TEXT", resourceCulture);
            }
        }
        
        public static string CANNOT_SELECT_FUTURE_DAY_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_SELECT_FUTURE_DAY_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_SELECT_FUTURE_MONTH_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_SELECT_FUTURE_MONTH_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string CANNOT_SELECT_FUTURE_YEAR_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CANNOT_SELECT_FUTURE_YEAR_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string CHANGE_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_TEXT", resourceCulture);
            }
        }
        
        public static string CHART_TEXT {
            get {
                return ResourceManager.GetString("CHART_TEXT", resourceCulture);
            }
        }
        
        public static string CIRCUIT_ABBR_TEXT {
            get {
                return ResourceManager.GetString("CIRCUIT_ABBR_TEXT", resourceCulture);
            }
        }
        
        public static string CIRCUIT_TEXT {
            get {
                return ResourceManager.GetString("CIRCUIT_TEXT", resourceCulture);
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
        
        public static string CLEAR_SETTINGS_CONFIRM_MESSAGE {
            get {
                return ResourceManager.GetString("CLEAR_SETTINGS_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        
        public static string CLOSE_TEXT {
            get {
                return ResourceManager.GetString("CLOSE_TEXT", resourceCulture);
            }
        }
        
        public static string COLOR_TEMP_TEXT {
            get {
                return ResourceManager.GetString("COLOR_TEMP_TEXT", resourceCulture);
            }
        }
        
        public static string COLOR_TEMP_TEXT2 {
            get {
                return ResourceManager.GetString("COLOR_TEMP_TEXT2", resourceCulture);
            }
        }
        
        public static string COMFIRM_TEXT {
            get {
                return ResourceManager.GetString("COMFIRM_TEXT", resourceCulture);
            }
        }
        
        public static string COMMUNICATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("COMMUNICATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string COMPARE_CONDITION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("COMPARE_CONDITION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string COMPARE_TEXT {
            get {
                return ResourceManager.GetString("COMPARE_TEXT", resourceCulture);
            }
        }
        
        public static string CONFIG_UPDATE_CONFIRM_MESSAGE {
            get {
                return ResourceManager.GetString("CONFIG_UPDATE_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        
        public static string CONFIGURATION_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CONFIGURATION_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string CONFIRM_TEXT {
            get {
                return ResourceManager.GetString("CONFIRM_TEXT", resourceCulture);
            }
        }
        
        public static string CONNECT_FAILURE {
            get {
                return ResourceManager.GetString("CONNECT_FAILURE", resourceCulture);
            }
        }
        
        public static string CONNECT_SUCCESS {
            get {
                return ResourceManager.GetString("CONNECT_SUCCESS", resourceCulture);
            }
        }
        
        public static string CONNECT_TEST_TEXT {
            get {
                return ResourceManager.GetString("CONNECT_TEST_TEXT", resourceCulture);
            }
        }
        
        public static string CONNECT_WLAN_TEXT {
            get {
                return ResourceManager.GetString("CONNECT_WLAN_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_COMBINATION_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_COMBINATION_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_FUNCTION_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_FUNCTION_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_0_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_0_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_1_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_1_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_2_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_2_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_3_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_3_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_4_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_4_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_5_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_5_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_MODE_6_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_MODE_6_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_POINT1_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_POINT1_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT_POINT2_TEXT {
            get {
                return ResourceManager.GetString("CONTACT_POINT2_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT1_LOGIC_TEXT {
            get {
                return ResourceManager.GetString("CONTACT1_LOGIC_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT1_MODE_TEXT {
            get {
                return ResourceManager.GetString("CONTACT1_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT1_VENTI_DELAY_TEXT {
            get {
                return ResourceManager.GetString("CONTACT1_VENTI_DELAY_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT2_LOGIC_TEXT {
            get {
                return ResourceManager.GetString("CONTACT2_LOGIC_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT2_MODE_TEXT {
            get {
                return ResourceManager.GetString("CONTACT2_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string CONTACT2_VENTI_DELAY_TEXT {
            get {
                return ResourceManager.GetString("CONTACT2_VENTI_DELAY_TEXT", resourceCulture);
            }
        }
        
        public static string CONTROL_TEXT {
            get {
                return ResourceManager.GetString("CONTROL_TEXT", resourceCulture);
            }
        }
        
        public static string CONTROLLER_NAME_TEXT {
            get {
                return ResourceManager.GetString("CONTROLLER_NAME_TEXT", resourceCulture);
            }
        }
        
        public static string CONTROLLER_TEXT {
            get {
                return ResourceManager.GetString("CONTROLLER_TEXT", resourceCulture);
            }
        }
        
        public static string COPY_DESTINATION_TEXT {
            get {
                return ResourceManager.GetString("COPY_DESTINATION_TEXT", resourceCulture);
            }
        }
        
        public static string COPY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("COPY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string COPY_SOURCE_TEXT {
            get {
                return ResourceManager.GetString("COPY_SOURCE_TEXT", resourceCulture);
            }
        }
        
        public static string COPY_TEXT {
            get {
                return ResourceManager.GetString("COPY_TEXT", resourceCulture);
            }
        }
        
        public static string COPYRIGHT_TEXT {
            get {
                return ResourceManager.GetString("COPYRIGHT_TEXT", resourceCulture);
            }
        }
        
        public static string CORP_TEXT {
            get {
                return ResourceManager.GetString("CORP_TEXT", resourceCulture);
            }
        }
        
        public static string CREATE_DB_FILE_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_DB_FILE_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string CSV_FOLDER_BROWSER_DESC {
            get {
                return ResourceManager.GetString("CSV_FOLDER_BROWSER_DESC", resourceCulture);
            }
        }
        
        public static string CSV_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("CSV_FOLDER_TEXT", resourceCulture);
            }
        }
        
        public static string CSV_PREFIX_TEXT {
            get {
                return ResourceManager.GetString("CSV_PREFIX_TEXT", resourceCulture);
            }
        }
        
        public static string CSV_SAVE_DATE_TEXT {
            get {
                return ResourceManager.GetString("CSV_SAVE_DATE_TEXT", resourceCulture);
            }
        }
        
        public static string CSV_SAVE_SETTING_TITLE {
            get {
                return ResourceManager.GetString("CSV_SAVE_SETTING_TITLE", resourceCulture);
            }
        }
        
        public static string CSV_SAVE_TEXT {
            get {
                return ResourceManager.GetString("CSV_SAVE_TEXT", resourceCulture);
            }
        }
        
        public static string CSV_TARGET_CIRCUIT_TEXT {
            get {
                return ResourceManager.GetString("CSV_TARGET_CIRCUIT_TEXT", resourceCulture);
            }
        }
        
        public static string CSV_TARGET_CONTROLLER_TEXT {
            get {
                return ResourceManager.GetString("CSV_TARGET_CONTROLLER_TEXT", resourceCulture);
            }
        }
        
        public static string DATE_TEXT {
            get {
                return ResourceManager.GetString("DATE_TEXT", resourceCulture);
            }
        }
        
        public static string DAY_TEXT {
            get {
                return ResourceManager.GetString("DAY_TEXT", resourceCulture);
            }
        }
        
        public static string DAYS_TEXT {
            get {
                return ResourceManager.GetString("DAYS_TEXT", resourceCulture);
            }
        }
        
        public static string DB_FILE_ACCESS_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("DB_FILE_ACCESS_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string DEFAULT_GATEWAY_TEXT {
            get {
                return ResourceManager.GetString("DEFAULT_GATEWAY_TEXT", resourceCulture);
            }
        }
        
        public static string DELETE_TEXT {
            get {
                return ResourceManager.GetString("DELETE_TEXT", resourceCulture);
            }
        }
        
        public static string DETAILED_OPERATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("DETAILED_OPERATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string DEVICE_NOT_CONNECTED_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("DEVICE_NOT_CONNECTED_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string DIMMER_COLOR_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_COLOR_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_OUTPUT_MODE0_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_OUTPUT_MODE0_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_OUTPUT_MODE1_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_OUTPUT_MODE1_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_OUTPUT_MODE2_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_OUTPUT_MODE2_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_OUTPUT_MODE3_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_OUTPUT_MODE3_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMER_TEXT {
            get {
                return ResourceManager.GetString("DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMING_CONTROL_TEXT {
            get {
                return ResourceManager.GetString("DIMMING_CONTROL_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMING_OPERATION_TEXT {
            get {
                return ResourceManager.GetString("DIMMING_OPERATION_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMING_RATE_TEXT {
            get {
                return ResourceManager.GetString("DIMMING_RATE_TEXT", resourceCulture);
            }
        }
        
        public static string DIMMING_RATE_TITLE_TEXT {
            get {
                return ResourceManager.GetString("DIMMING_RATE_TITLE_TEXT", resourceCulture);
            }
        }
        
        public static string DONE_TEXT {
            get {
                return ResourceManager.GetString("DONE_TEXT", resourceCulture);
            }
        }
        
        public static string EACH_SOURCE_CONTROLLER_INFO_TEXT {
            get {
                return ResourceManager.GetString("EACH_SOURCE_CONTROLLER_INFO_TEXT", resourceCulture);
            }
        }
        
        public static string EASY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("EASY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string EASY_SWITCH_TEXT {
            get {
                return ResourceManager.GetString("EASY_SWITCH_TEXT", resourceCulture);
            }
        }
        
        public static string ELECTRIC_POWER_TEXT {
            get {
                return ResourceManager.GetString("ELECTRIC_POWER_TEXT", resourceCulture);
            }
        }
        
        public static string EMPTY_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("EMPTY_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string ENERGY_SAVING_RATIO_TEXT {
            get {
                return ResourceManager.GetString("ENERGY_SAVING_RATIO_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_MONITOR_TEXT {
            get {
                return ResourceManager.GetString("ERROR_MONITOR_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS0_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS0_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS1_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS1_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS2_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS2_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS3_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS3_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS4_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS4_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS5_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS5_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS6_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS6_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS7_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS7_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_STATUS8_TEXT {
            get {
                return ResourceManager.GetString("ERROR_STATUS8_TEXT", resourceCulture);
            }
        }
        
        public static string ERROR_TEXT {
            get {
                return ResourceManager.GetString("ERROR_TEXT", resourceCulture);
            }
        }
        
        public static string EXEC_TEXT {
            get {
                return ResourceManager.GetString("EXEC_TEXT", resourceCulture);
            }
        }
        
        public static string EXIT_TEXT {
            get {
                return ResourceManager.GetString("EXIT_TEXT", resourceCulture);
            }
        }
        
        public static string FADE_TEXT {
            get {
                return ResourceManager.GetString("FADE_TEXT", resourceCulture);
            }
        }
        
        public static string FILE_TEXT {
            get {
                return ResourceManager.GetString("FILE_TEXT", resourceCulture);
            }
        }
        
        public static string FRIDAY_TEXT {
            get {
                return ResourceManager.GetString("FRIDAY_TEXT", resourceCulture);
            }
        }
        
        public static string GROUP_CHANGE_CONFIRM_MESSAGE {
            get {
                return ResourceManager.GetString("GROUP_CHANGE_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        
        public static string GROUP_CHANGE_CONFIRM_MESSAGE_ADD {
            get {
                return ResourceManager.GetString("GROUP_CHANGE_CONFIRM_MESSAGE_ADD", resourceCulture);
            }
        }
        
        public static string GROUP_NAME_TEXT {
            get {
                return ResourceManager.GetString("GROUP_NAME_TEXT", resourceCulture);
            }
        }
        
        public static string GROUP_TEXT {
            get {
                return ResourceManager.GetString("GROUP_TEXT", resourceCulture);
            }
        }
        
        public static string HOST_ADDRESS_LIST_TEXT {
            get {
                return ResourceManager.GetString("HOST_ADDRESS_LIST_TEXT", resourceCulture);
            }
        }
        
        public static string HOUR_TEXT {
            get {
                return ResourceManager.GetString("HOUR_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_MODE0_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_MODE0_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_MODE1_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_MODE1_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_MODE2_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_MODE2_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_MODE3_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_MODE3_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_OFFSET_CENTER_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_OFFSET_CENTER_TEXT", resourceCulture);
            }
        }
        
        public static string HUMAN_SENSOR_OFFSET_WIDTH_TEXT {
            get {
                return ResourceManager.GetString("HUMAN_SENSOR_OFFSET_WIDTH_TEXT", resourceCulture);
            }
        }
        
        public static string ILLUMI_SENSOR_TEXT {
            get {
                return ResourceManager.GetString("ILLUMI_SENSOR_TEXT", resourceCulture);
            }
        }
        
        public static string ILLUMI_VARIATION_TEXT {
            get {
                return ResourceManager.GetString("ILLUMI_VARIATION_TEXT", resourceCulture);
            }
        }
        
        public static string ILLUMINANCE_TEXT {
            get {
                return ResourceManager.GetString("ILLUMINANCE_TEXT", resourceCulture);
            }
        }
        
        public static string INCANDESCENT_COLOR_TEXT {
            get {
                return ResourceManager.GetString("INCANDESCENT_COLOR_TEXT", resourceCulture);
            }
        }
        
        public static string INFORMATION_TEXT {
            get {
                return ResourceManager.GetString("INFORMATION_TEXT", resourceCulture);
            }
        }
        
        public static string INI_ILLUMI_CORRECT_TIMER_TEXT {
            get {
                return ResourceManager.GetString("INI_ILLUMI_CORRECT_TIMER_TEXT", resourceCulture);
            }
        }
        
        public static string INITIAL_OPERATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("INITIAL_OPERATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string INPUT_TEXT {
            get {
                return ResourceManager.GetString("INPUT_TEXT", resourceCulture);
            }
        }
        
        public static string INVALID_VALUE_ERROR_TEXT {
            get {
                return ResourceManager.GetString("INVALID_VALUE_ERROR_TEXT", resourceCulture);
            }
        }
        
        public static string INVALID_VALUE_OPERATION_ERROR_TEXT {
            get {
                return ResourceManager.GetString("INVALID_VALUE_OPERATION_ERROR_TEXT", resourceCulture);
            }
        }
        
        public static string IR_ADAPTER_NOT_FOUND_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("IR_ADAPTER_NOT_FOUND_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string IR_RECV_DATA_MESSAGE_DEFAULT {
            get {
                return ResourceManager.GetString("IR_RECV_DATA_MESSAGE_DEFAULT", resourceCulture);
            }
        }
        
        public static string IR_RECV_DATA_MESSAGE_FAILURE {
            get {
                return ResourceManager.GetString("IR_RECV_DATA_MESSAGE_FAILURE", resourceCulture);
            }
        }
        
        public static string IR_SEND_DATA_MESSAGE_DEFAULT {
            get {
                return ResourceManager.GetString("IR_SEND_DATA_MESSAGE_DEFAULT", resourceCulture);
            }
        }
        
        public static string IR_SEND_DATA_MESSAGE_DIMMING_RATE_INITIAL {
            get {
                return ResourceManager.GetString("IR_SEND_DATA_MESSAGE_DIMMING_RATE_INITIAL", resourceCulture);
            }
        }
        
        public static string IR_SEND_DATA_MESSAGE_FAILURE {
            get {
                return ResourceManager.GetString("IR_SEND_DATA_MESSAGE_FAILURE", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE_SHORTEN_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE_SHORTEN_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE0_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE0_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE1_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE1_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE2_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE2_TEXT", resourceCulture);
            }
        }
        
        public static string LAN_COMMUNICATION_MODE3_TEXT {
            get {
                return ResourceManager.GetString("LAN_COMMUNICATION_MODE3_TEXT", resourceCulture);
            }
        }
        
        public static string LANG_EN_TEXT {
            get {
                return ResourceManager.GetString("LANG_EN_TEXT", resourceCulture);
            }
        }
        
        public static string LANG_JA_TEXT {
            get {
                return ResourceManager.GetString("LANG_JA_TEXT", resourceCulture);
            }
        }
        
        public static string LANGUAGE_CHANGE_MESSAGE {
            get {
                return ResourceManager.GetString("LANGUAGE_CHANGE_MESSAGE", resourceCulture);
            }
        }
        
        public static string LANGUAGE_TEXT {
            get {
                return ResourceManager.GetString("LANGUAGE_TEXT", resourceCulture);
            }
        }
        
        public static string LAST_STATUS_TEXT {
            get {
                return ResourceManager.GetString("LAST_STATUS_TEXT", resourceCulture);
            }
        }
        
        public static string LIGHTING_CONTROL_TEXT {
            get {
                return ResourceManager.GetString("LIGHTING_CONTROL_TEXT", resourceCulture);
            }
        }
        
        public static string LINE_TEXT {
            get {
                return ResourceManager.GetString("LINE_TEXT", resourceCulture);
            }
        }
        
        public static string LOAD_DEST_TEXT {
            get {
                return ResourceManager.GetString("LOAD_DEST_TEXT", resourceCulture);
            }
        }
        
        public static string LOAD_TEXT {
            get {
                return ResourceManager.GetString("LOAD_TEXT", resourceCulture);
            }
        }
        
        public static string LOGIC_TEXT {
            get {
                return ResourceManager.GetString("LOGIC_TEXT", resourceCulture);
            }
        }
        
        public static string MANUAL_TEXT {
            get {
                return ResourceManager.GetString("MANUAL_TEXT", resourceCulture);
            }
        }
        
        public static string MEASURED_ILLUMI_MONITOR_TEXT {
            get {
                return ResourceManager.GetString("MEASURED_ILLUMI_MONITOR_TEXT", resourceCulture);
            }
        }
        
        public static string MESSAGE_FONTSIZE_TEXT {
            get {
                return ResourceManager.GetString("MESSAGE_FONTSIZE_TEXT", resourceCulture);
            }
        }
        
        public static string MESSAGE_TEXT {
            get {
                return ResourceManager.GetString("MESSAGE_TEXT", resourceCulture);
            }
        }
        
        public static string MILCOS_SETTING_FILES_TEXT {
            get {
                return ResourceManager.GetString("MILCOS_SETTING_FILES_TEXT", resourceCulture);
            }
        }
        
        public static string MILCOS_SYS_SETTING_FILES_TEXT {
            get {
                return ResourceManager.GetString("MILCOS_SYS_SETTING_FILES_TEXT", resourceCulture);
            }
        }
        
        public static string MINUTE_TEXT {
            get {
                return ResourceManager.GetString("MINUTE_TEXT", resourceCulture);
            }
        }
        
        public static string MIXING_COLORS_TEXT {
            get {
                return ResourceManager.GetString("MIXING_COLORS_TEXT", resourceCulture);
            }
        }
        
        public static string MODEL_TYPE1_TEXT {
            get {
                return ResourceManager.GetString("MODEL_TYPE1_TEXT", resourceCulture);
            }
        }
        
        public static string MODEL_TYPE2_TEXT {
            get {
                return ResourceManager.GetString("MODEL_TYPE2_TEXT", resourceCulture);
            }
        }
        
        public static string MODEL_TYPE3_TEXT {
            get {
                return ResourceManager.GetString("MODEL_TYPE3_TEXT", resourceCulture);
            }
        }
        
        public static string MODEL_UNKNOWN_TEXT {
            get {
                return ResourceManager.GetString("MODEL_UNKNOWN_TEXT", resourceCulture);
            }
        }
        
        public static string MODEL_WLAN_TEXT {
            get {
                return ResourceManager.GetString("MODEL_WLAN_TEXT", resourceCulture);
            }
        }
        
        public static string MONDAY_TEXT {
            get {
                return ResourceManager.GetString("MONDAY_TEXT", resourceCulture);
            }
        }
        
        public static string MONITOR_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("MONITOR_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string MONTH_TEXT {
            get {
                return ResourceManager.GetString("MONTH_TEXT", resourceCulture);
            }
        }
        
        public static string MONTHS_TEXT {
            get {
                return ResourceManager.GetString("MONTHS_TEXT", resourceCulture);
            }
        }
        
        public static string MULTIPLE_START_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("MULTIPLE_START_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string NAME_TEXT {
            get {
                return ResourceManager.GetString("NAME_TEXT", resourceCulture);
            }
        }
        
        public static string NEGATIVE_TEXT {
            get {
                return ResourceManager.GetString("NEGATIVE_TEXT", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_A {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_A", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_B {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_B", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_C {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_C", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_D {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_D", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_E {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_E", resourceCulture);
            }
        }
        
        public static string NETWORK_ADDR_ERROR_MESSAGE_F {
            get {
                return ResourceManager.GetString("NETWORK_ADDR_ERROR_MESSAGE_F", resourceCulture);
            }
        }
        
        public static string NETWORK_SETTING_TEXT {
            get {
                return ResourceManager.GetString("NETWORK_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string NO_DATE_SELECTED_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("NO_DATE_SELECTED_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        public static string NORMAL_SCENE_SETTING_TEXT {
            get {
                return ResourceManager.GetString("NORMAL_SCENE_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string NORMAL_SCENE_TEXT {
            get {
                return ResourceManager.GetString("NORMAL_SCENE_TEXT", resourceCulture);
            }
        }
        
        public static string NORMAL_SCENE_TITLE_TEXT {
            get {
                return ResourceManager.GetString("NORMAL_SCENE_TITLE_TEXT", resourceCulture);
            }
        }
        
        public static string NOT_EXIST_MESSAGE {
            get {
                return ResourceManager.GetString("NOT_EXIST_MESSAGE", resourceCulture);
            }
        }
        
        public static string NOTICE_TEXT {
            get {
                return ResourceManager.GetString("NOTICE_TEXT", resourceCulture);
            }
        }
        
        public static string NUM_OF_SPECIFIC_DAYS_OVER_LIMIT_MESSAGE {
            get {
                return ResourceManager.GetString("NUM_OF_SPECIFIC_DAYS_OVER_LIMIT_MESSAGE", resourceCulture);
            }
        }
        
        public static string OBTAIN_TEXT {
            get {
                return ResourceManager.GetString("OBTAIN_TEXT", resourceCulture);
            }
        }
        
        public static string OFF_TEXT {
            get {
                return ResourceManager.GetString("OFF_TEXT", resourceCulture);
            }
        }
        
        public static string OFF_TEXT_B {
            get {
                return ResourceManager.GetString("OFF_TEXT_B", resourceCulture);
            }
        }
        
        public static string ON_TEXT {
            get {
                return ResourceManager.GetString("ON_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATING_TIME_TEXT2 {
            get {
                return ResourceManager.GetString("OPERATING_TIME_TEXT2", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND00_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND00_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND01_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND01_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND02_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND02_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND03_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND03_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND04_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND04_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND05_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND05_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND06_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND06_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND07_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND07_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND08_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND08_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND09_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND09_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND10_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND10_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_KIND11_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_KIND11_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("OPERATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string OPERATION_TIME_UPDATE_CONFIRM_MESSAGE {
            get {
                return ResourceManager.GetString("OPERATION_TIME_UPDATE_CONFIRM_MESSAGE", resourceCulture);
            }
        }
        
        public static string OUTPUT_TEXT {
            get {
                return ResourceManager.GetString("OUTPUT_TEXT", resourceCulture);
            }
        }
        
        public static string PC_CURRENT_TIME_TEXT {
            get {
                return ResourceManager.GetString("PC_CURRENT_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string PC_DATETIME_TEXT {
            get {
                return ResourceManager.GetString("PC_DATETIME_TEXT", resourceCulture);
            }
        }
        
        public static string POPCORN_PULSE_WIDTH_TEXT {
            get {
                return ResourceManager.GetString("POPCORN_PULSE_WIDTH_TEXT", resourceCulture);
            }
        }
        
        public static string POPCORN_TIMES_TEXT {
            get {
                return ResourceManager.GetString("POPCORN_TIMES_TEXT", resourceCulture);
            }
        }
        
        public static string POSITIVE_TEXT {
            get {
                return ResourceManager.GetString("POSITIVE_TEXT", resourceCulture);
            }
        }
        
        public static string POWER_TREND_TEXT {
            get {
                return ResourceManager.GetString("POWER_TREND_TEXT", resourceCulture);
            }
        }
        
        public static string POWER_TREND_TITLE_TEXT {
            get {
                return ResourceManager.GetString("POWER_TREND_TITLE_TEXT", resourceCulture);
            }
        }
        
        public static string PRESENCE_TEXT {
            get {
                return ResourceManager.GetString("PRESENCE_TEXT", resourceCulture);
            }
        }
        
        public static string PRINT_TEXT {
            get {
                return ResourceManager.GetString("PRINT_TEXT", resourceCulture);
            }
        }
        
        public static string RECEIVING_TEXT {
            get {
                return ResourceManager.GetString("RECEIVING_TEXT", resourceCulture);
            }
        }
        
        public static string RECV_ALL_TEXT {
            get {
                return ResourceManager.GetString("RECV_ALL_TEXT", resourceCulture);
            }
        }
        
        public static string RECV_CONFIRMATION_DATA_FAIL_MESSAGE {
            get {
                return ResourceManager.GetString("RECV_CONFIRMATION_DATA_FAIL_MESSAGE", resourceCulture);
            }
        }
        
        public static string RECV_DATA_FAIL_MESSAGE {
            get {
                return ResourceManager.GetString("RECV_DATA_FAIL_MESSAGE", resourceCulture);
            }
        }
        
        public static string RECV_TEXT {
            get {
                return ResourceManager.GetString("RECV_TEXT", resourceCulture);
            }
        }
        
        public static string RELATIVE_TEXT {
            get {
                return ResourceManager.GetString("RELATIVE_TEXT", resourceCulture);
            }
        }
        
        public static string RENAME_DONE_TEXT {
            get {
                return ResourceManager.GetString("RENAME_DONE_TEXT", resourceCulture);
            }
        }
        
        public static string RENAME_TEXT {
            get {
                return ResourceManager.GetString("RENAME_TEXT", resourceCulture);
            }
        }
        
        public static string RETRY_TEXT {
            get {
                return ResourceManager.GetString("RETRY_TEXT", resourceCulture);
            }
        }
        
        public static string RUNNING_MODE_RECV_ERROR_TEXT_ADDITIONAL {
            get {
                return ResourceManager.GetString("RUNNING_MODE_RECV_ERROR_TEXT_ADDITIONAL", resourceCulture);
            }
        }
        
        public static string RUNNING_MODE0_TEXT {
            get {
                return ResourceManager.GetString("RUNNING_MODE0_TEXT", resourceCulture);
            }
        }
        
        public static string RUNNING_MODE1_TEXT {
            get {
                return ResourceManager.GetString("RUNNING_MODE1_TEXT", resourceCulture);
            }
        }
        
        public static string RUNNING_MODE2_TEXT {
            get {
                return ResourceManager.GetString("RUNNING_MODE2_TEXT", resourceCulture);
            }
        }
        
        public static string RUNNING_STATE_TEXT {
            get {
                return ResourceManager.GetString("RUNNING_STATE_TEXT", resourceCulture);
            }
        }
        
        public static string SATURDAY_TEXT {
            get {
                return ResourceManager.GetString("SATURDAY_TEXT", resourceCulture);
            }
        }
        
        public static string SAVE_LOAD_TEXT {
            get {
                return ResourceManager.GetString("SAVE_LOAD_TEXT", resourceCulture);
            }
        }
        
        public static string SAVE_SOURCE_TEXT {
            get {
                return ResourceManager.GetString("SAVE_SOURCE_TEXT", resourceCulture);
            }
        }
        
        public static string SAVE_TEXT {
            get {
                return ResourceManager.GetString("SAVE_TEXT", resourceCulture);
            }
        }
        
        public static string SAVING_TEXT {
            get {
                return ResourceManager.GetString("SAVING_TEXT", resourceCulture);
            }
        }
        
        public static string SCENE_NAME0 {
            get {
                return ResourceManager.GetString("SCENE_NAME0", resourceCulture);
            }
        }
        
        public static string SCENE_TEXT {
            get {
                return ResourceManager.GetString("SCENE_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_CHART_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_CHART_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_NAME0 {
            get {
                return ResourceManager.GetString("SCHEDULE_NAME0", resourceCulture);
            }
        }
        
        public static string SCHEDULE_PATTERN_SETTING_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_PATTERN_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_SETTING_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string SECOND_TEXT {
            get {
                return ResourceManager.GetString("SECOND_TEXT", resourceCulture);
            }
        }
        
        public static string SELF_TEST_TEXT {
            get {
                return ResourceManager.GetString("SELF_TEST_TEXT", resourceCulture);
            }
        }
        
        public static string SEND_FAILURE_MESSAGE {
            get {
                return ResourceManager.GetString("SEND_FAILURE_MESSAGE", resourceCulture);
            }
        }
        
        public static string SEND_MINIMUM_INTERVAL_TEXT {
            get {
                return ResourceManager.GetString("SEND_MINIMUM_INTERVAL_TEXT", resourceCulture);
            }
        }
        
        public static string SEND_RECV_TEXT {
            get {
                return ResourceManager.GetString("SEND_RECV_TEXT", resourceCulture);
            }
        }
        
        public static string SEND_TEXT {
            get {
                return ResourceManager.GetString("SEND_TEXT", resourceCulture);
            }
        }
        
        public static string SENDING_TEXT {
            get {
                return ResourceManager.GetString("SENDING_TEXT", resourceCulture);
            }
        }
        
        public static string SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string SENSOR_GAIN_TEXT {
            get {
                return ResourceManager.GetString("SENSOR_GAIN_TEXT", resourceCulture);
            }
        }
        
        public static string SENSOR_VAL_TEXT {
            get {
                return ResourceManager.GetString("SENSOR_VAL_TEXT", resourceCulture);
            }
        }
        
        public static string SET_IP_ADDR_MESSAGE {
            get {
                return ResourceManager.GetString("SET_IP_ADDR_MESSAGE", resourceCulture);
            }
        }
        
        public static string SETTING_DATA_MANAGEMENT_TEXT {
            get {
                return ResourceManager.GetString("SETTING_DATA_MANAGEMENT_TEXT", resourceCulture);
            }
        }
        
        public static string SETTING_DATA_TEXT {
            get {
                return ResourceManager.GetString("SETTING_DATA_TEXT", resourceCulture);
            }
        }
        
        public static string SETTING_TEXT {
            get {
                return ResourceManager.GetString("SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string SETTING_XML_FILE_TEXT {
            get {
                return ResourceManager.GetString("SETTING_XML_FILE_TEXT", resourceCulture);
            }
        }
        
        public static string SIMPLE_TEXT {
            get {
                return ResourceManager.GetString("SIMPLE_TEXT", resourceCulture);
            }
        }
        
        public static string SOFTWARE_SETTINGS_TEXT {
            get {
                return ResourceManager.GetString("SOFTWARE_SETTINGS_TEXT", resourceCulture);
            }
        }
        
        public static string SPECIFIC_DAYS_TEXT {
            get {
                return ResourceManager.GetString("SPECIFIC_DAYS_TEXT", resourceCulture);
            }
        }
        
        public static string START_TEXT {
            get {
                return ResourceManager.GetString("START_TEXT", resourceCulture);
            }
        }
        
        public static string START2_TEXT {
            get {
                return ResourceManager.GetString("START2_TEXT", resourceCulture);
            }
        }
        
        public static string STEP_TEXT {
            get {
                return ResourceManager.GetString("STEP_TEXT", resourceCulture);
            }
        }
        
        public static string STEP1_MESSAGE {
            get {
                return ResourceManager.GetString("STEP1_MESSAGE", resourceCulture);
            }
        }
        
        public static string STEP1_MESSAGE_IR {
            get {
                return ResourceManager.GetString("STEP1_MESSAGE_IR", resourceCulture);
            }
        }
        
        public static string STEP2_MESSAGE {
            get {
                return ResourceManager.GetString("STEP2_MESSAGE", resourceCulture);
            }
        }
        
        public static string STEP3_MESSAGE {
            get {
                return ResourceManager.GetString("STEP3_MESSAGE", resourceCulture);
            }
        }
        
        public static string STORE_BRIGHTNESS_TEXT {
            get {
                return ResourceManager.GetString("STORE_BRIGHTNESS_TEXT", resourceCulture);
            }
        }
        
        public static string STORING_TEXT {
            get {
                return ResourceManager.GetString("STORING_TEXT", resourceCulture);
            }
        }
        
        public static string SUCCESS_TEXT {
            get {
                return ResourceManager.GetString("SUCCESS_TEXT", resourceCulture);
            }
        }
        
        public static string SUNDAY_TEXT {
            get {
                return ResourceManager.GetString("SUNDAY_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_CONTROLLER_TEXT {
            get {
                return ResourceManager.GetString("TARGET_CONTROLLER_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_MODE_TEXT {
            get {
                return ResourceManager.GetString("TARGET_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_SETTING_NOT_SELECTED_TEXT {
            get {
                return ResourceManager.GetString("TARGET_SETTING_NOT_SELECTED_TEXT", resourceCulture);
            }
        }
        
        public static string TARGET_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TARGET_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string THURSDAY_TEXT {
            get {
                return ResourceManager.GetString("THURSDAY_TEXT", resourceCulture);
            }
        }
        
        public static string TIME_TEXT {
            get {
                return ResourceManager.GetString("TIME_TEXT", resourceCulture);
            }
        }
        
        public static string TIMER_TEXT {
            get {
                return ResourceManager.GetString("TIMER_TEXT", resourceCulture);
            }
        }
        
        public static string TIMES_TEXT {
            get {
                return ResourceManager.GetString("TIMES_TEXT", resourceCulture);
            }
        }
        
        public static string TITLE_TEXT {
            get {
                return ResourceManager.GetString("TITLE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ABORT_SENDRECV_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ABORT_SENDRECV_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ADDRESS_NO_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ADDRESS_NO_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ADDRESS_NO_TEXT_IR {
            get {
                return ResourceManager.GetString("TOOLTIP_ADDRESS_NO_TEXT_IR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ALERT_DISP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ALERT_DISP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_AUTO_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_AUTO_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_BATCH_SEND_RECV_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_BATCH_SEND_RECV_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_BUZZER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_BUZZER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CHATTERING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CHATTERING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CLEAR_SETTINGS_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CLEAR_SETTINGS_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CLEAR_SETTINGS_TEXT_IR {
            get {
                return ResourceManager.GetString("TOOLTIP_CLEAR_SETTINGS_TEXT_IR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CLEAR_SETTINGS_TEXT_WLAN {
            get {
                return ResourceManager.GetString("TOOLTIP_CLEAR_SETTINGS_TEXT_WLAN", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COLOR_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_COLOR_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COLOR_TEMP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_COLOR_TEMP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMBINATION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_COMBINATION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COMMUNICATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_COMMUNICATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONFIRM_SCHEDULE_FORWARD_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIRM_SCHEDULE_FORWARD_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONFIRM_SCHEDULE_STEP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIRM_SCHEDULE_STEP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONFIRM_SCHEDULE_STOP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIRM_SCHEDULE_STOP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONFIRM_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONFIRM_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE_COMBI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE_COMBI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_C {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_C", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_D {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_D", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_E {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_E", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_F {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_F", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_G {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_G", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE1_TEXT_NOTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE1_TEXT_NOTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_C {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_C", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_D {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_D", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_E {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_E", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_F {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_F", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_G {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_G", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTACT_MODE2_TEXT_NOTE {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTACT_MODE2_TEXT_NOTE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CONTROLLER_SYSTEM_ID_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CONTROLLER_SYSTEM_ID_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_COPY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_COPY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CSV_FOLDER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CSV_FOLDER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CSV_PREFIX_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CSV_PREFIX_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_CSV_SAVE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_CSV_SAVE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DATE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DATE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DAYLIGHT_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DAYLIGHT_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DEFAULT_GATEWAY_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DEFAULT_GATEWAY_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_COLOR_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_COLOR_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_OUTPUT_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_OUTPUT_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_C {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_C", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_D {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_D", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DIMMER2_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DIMMER2_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_DUTY_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_DUTY_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EASY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EASY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXEC_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXEC_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXEC_SENSOR_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXEC_SENSOR_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_EXEC_SPECIFIC_DAY_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EXEC_SPECIFIC_DAY_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_FADE_IN_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_FADE_IN_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_FADE_OUT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_FADE_OUT_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_GROUP_NO_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_GROUP_NO_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_HOLDING_TIME_ADD_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_HOLDING_TIME_ADD_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_MODE_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_MODE_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_MODE_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_MODE_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_MODE_TEXT_C {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_MODE_TEXT_C", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_MODE_TEXT_D {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_MODE_TEXT_D", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_OFFSET_CENTER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_OFFSET_CENTER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_OFFSET_WIDTH_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_OFFSET_WIDTH_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_HUMAN_SENSOR_STATUS_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_HUMAN_SENSOR_STATUS_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_SENSOR_BASE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_SENSOR_BASE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_SENSOR_TEXT_BALANCE {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_SENSOR_TEXT_BALANCE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_SENSOR_TEXT_COLOR_TEMP {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_SENSOR_TEXT_COLOR_TEMP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_SENSOR_TEXT_DAY_LIGHT {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_SENSOR_TEXT_DAY_LIGHT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_SENSOR_TEXT_INDIVIDUAL {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_SENSOR_TEXT_INDIVIDUAL", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_ILLUMI_VARIATION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_ILLUMI_VARIATION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INCAN_COLORTEMP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INCAN_COLORTEMP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_CORRECTION_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_CORRECTION_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_CORRECTION_TIME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_CORRECTION_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_CORRECTION_TIMER1_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_CORRECTION_TIMER1_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_CORRECTION_TIMER2_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_CORRECTION_TIMER2_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_MONITOR_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_MONITOR_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_INI_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_INI_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IP_ADDR_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_IP_ADDR_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IP_ADDRESS_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_IP_ADDRESS_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IP_ADDRESS_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_IP_ADDRESS_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IP_ADDRESS_TEXT_C {
            get {
                return ResourceManager.GetString("TOOLTIP_IP_ADDRESS_TEXT_C", resourceCulture);
            }
        }
        
        public static string TOOLTIP_IP_ADDRESS_TEXT_D {
            get {
                return ResourceManager.GetString("TOOLTIP_IP_ADDRESS_TEXT_D", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LAN_COMMUNICATION_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_LAN_COMMUNICATION_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LANGUAGE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_LANGUAGE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LOGIC_COMBI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_LOGIC_COMBI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LOGIC_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_LOGIC_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_LUMINOUS_FLUX_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_LUMINOUS_FLUX_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_MAX_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_MAX_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_MEASURED_ILLUMI_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_MEASURED_ILLUMI_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_MESSAGE_FONTSIZE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_MESSAGE_FONTSIZE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_MIN_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_MIN_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NETWORK_ID_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_NETWORK_ID_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NETWORK_ID_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_NETWORK_ID_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NETWORK_PASSWD_TEXT_A {
            get {
                return ResourceManager.GetString("TOOLTIP_NETWORK_PASSWD_TEXT_A", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NETWORK_PASSWD_TEXT_B {
            get {
                return ResourceManager.GetString("TOOLTIP_NETWORK_PASSWD_TEXT_B", resourceCulture);
            }
        }
        
        public static string TOOLTIP_NETWORK_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_NETWORK_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPERATION_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_OPERATION_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_OPERATION_SETTING_KIND_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_OPERATION_SETTING_KIND_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PC_DATE_TIME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_PC_DATE_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PERCENT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_PERCENT_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POPCORN_PULSE_TIMES {
            get {
                return ResourceManager.GetString("TOOLTIP_POPCORN_PULSE_TIMES", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POPCORN_PULSE_WIDTH {
            get {
                return ResourceManager.GetString("TOOLTIP_POPCORN_PULSE_WIDTH", resourceCulture);
            }
        }
        
        public static string TOOLTIP_POWER_RESTORATION_MODE {
            get {
                return ResourceManager.GetString("TOOLTIP_POWER_RESTORATION_MODE", resourceCulture);
            }
        }
        
        public static string TOOLTIP_PWM_FREQ_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_PWM_FREQ_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RATED_POWER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_RATED_POWER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RECEIVE_TREND_DATA_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_RECEIVE_TREND_DATA_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RENAME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_RENAME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RENAME_TEXT_CONTROLLER {
            get {
                return ResourceManager.GetString("TOOLTIP_RENAME_TEXT_CONTROLLER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RENAME_TEXT_GROUP {
            get {
                return ResourceManager.GetString("TOOLTIP_RENAME_TEXT_GROUP", resourceCulture);
            }
        }
        
        public static string TOOLTIP_RESET_INITIAL_ILLUMINATION_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_RESET_INITIAL_ILLUMINATION_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCENE_NAME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCENE_NAME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCENE_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCENE_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCHEDULE_EXEC_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCHEDULE_EXEC_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCHEDULE_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCHEDULE_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCHEDULE_NAME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCHEDULE_NAME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCHEDULE_PATTERN_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCHEDULE_PATTERN_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELECT_CSV_FOLDER {
            get {
                return ResourceManager.GetString("TOOLTIP_SELECT_CSV_FOLDER", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SELF_TEST_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SELF_TEST_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SEND_MINIMUM_INTERVAL_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SEND_MINIMUM_INTERVAL_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SENSITIVITY_SETTING_NOTICE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SENSITIVITY_SETTING_NOTICE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SENSOR_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SENSOR_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SENSOR_GAIN_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SENSOR_GAIN_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SENSOR_VAL_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SENSOR_VAL_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SETTING_DATA_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SETTING_DATA_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SETTING_DATA_TEXT_IR {
            get {
                return ResourceManager.GetString("TOOLTIP_SETTING_DATA_TEXT_IR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SETTING_FILE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SETTING_FILE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SETTING_FILE_TEXT_IR {
            get {
                return ResourceManager.GetString("TOOLTIP_SETTING_FILE_TEXT_IR", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SIMPLE_SENSITIVITY_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SIMPLE_SENSITIVITY_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SOFTWARE_SETTINGS_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SOFTWARE_SETTINGS_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SPECIFICDAYS_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SPECIFICDAYS_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_STOP_SCHEDULE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_STOP_SCHEDULE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_SYSTEM_ID_DELIVERY_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SYSTEM_ID_DELIVERY_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TARGET_MODE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TARGET_MODE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_CHANGE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_CHANGE_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_CORRECTION_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_CORRECTION_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_TIME10_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_TIME10_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_UPDATE_CONFIG_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_UPDATE_CONFIG_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_UPDATE_OPERATING_TIME_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_UPDATE_OPERATING_TIME_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_VENTILATOR_DELAY_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_VENTILATOR_DELAY_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_WEEK_SCHEDULE_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_WEEK_SCHEDULE_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_WHITE_COLORTEMP_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_WHITE_COLORTEMP_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_WIRELESS_SETTING_INIT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_WIRELESS_SETTING_INIT_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_WIRELESS_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_WIRELESS_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_WLAN_CHANNEL_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_WLAN_CHANNEL_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT_DIGIT {
            get {
                return ResourceManager.GetString("TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT_DIGIT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_YEAR_SCHEDULE_SELECT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_YEAR_SCHEDULE_SELECT_TEXT", resourceCulture);
            }
        }
        
        public static string TOOLTIP_YEAR_SCHEDULE_SETTING_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_YEAR_SCHEDULE_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string TUESDAY_TEXT {
            get {
                return ResourceManager.GetString("TUESDAY_TEXT", resourceCulture);
            }
        }
        
        public static string TYPE_CONFIRMATION_TEXT {
            get {
                return ResourceManager.GetString("TYPE_CONFIRMATION_TEXT", resourceCulture);
            }
        }
        
        public static string TYPE_TEXT {
            get {
                return ResourceManager.GetString("TYPE_TEXT", resourceCulture);
            }
        }
        
        public static string UPDATE_CONFIGURATION_TEXT {
            get {
                return ResourceManager.GetString("UPDATE_CONFIGURATION_TEXT", resourceCulture);
            }
        }
        
        public static string UPDATE_TEXT {
            get {
                return ResourceManager.GetString("UPDATE_TEXT", resourceCulture);
            }
        }
        
        public static string UPDATING_TEXT {
            get {
                return ResourceManager.GetString("UPDATING_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_DUTY_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_DUTY_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_FADEINOUT_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_FADEINOUT_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_INTEGER_DECA_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_INTEGER_DECA_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_INTEGER_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_INTEGER_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_MAX_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_MAX_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_MIN_DIMMER_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_MIN_DIMMER_TEXT", resourceCulture);
            }
        }
        
        public static string VALIDATION_NETWORK_INFO_TEXT {
            get {
                return ResourceManager.GetString("VALIDATION_NETWORK_INFO_TEXT", resourceCulture);
            }
        }
        
        public static string WARNING_TEXT {
            get {
                return ResourceManager.GetString("WARNING_TEXT", resourceCulture);
            }
        }
        
        public static string WEDNESDAY_TEXT {
            get {
                return ResourceManager.GetString("WEDNESDAY_TEXT", resourceCulture);
            }
        }
        
        public static string WEEK_SCHEDULE_TITLE {
            get {
                return ResourceManager.GetString("WEEK_SCHEDULE_TITLE", resourceCulture);
            }
        }
        
        public static string WIRELESS_SETTING_TEXT {
            get {
                return ResourceManager.GetString("WIRELESS_SETTING_TEXT", resourceCulture);
            }
        }
        
        public static string YEAR_SCHEDULE_TITLE {
            get {
                return ResourceManager.GetString("YEAR_SCHEDULE_TITLE", resourceCulture);
            }
        }
        
        public static string YEAR_TEXT {
            get {
                return ResourceManager.GetString("YEAR_TEXT", resourceCulture);
            }
        }
        
        public static string YEARS_TEXT {
            get {
                return ResourceManager.GetString("YEARS_TEXT", resourceCulture);
            }
        }
    }
}
