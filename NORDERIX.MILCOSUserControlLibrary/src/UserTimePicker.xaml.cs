/*
 * Keeps three combo boxes pointing at the same time: hour (00–23), minute (00–59) and a combined
 * hour:minute list in 5-minute steps (00:00–23:55). Each change is re-raised as one of the
 * control's bubbling routed events. When the user changes one combo, its SelectionChanged handler
 * writes the matching index into the others through the index properties, with
 * isSuppressSelectionChangedEvent set so the handlers those writes trigger stop after reflecting
 * the value instead of syncing back. Clearing any combo clears all three. Handlers do nothing
 * until the combos are loaded, so selections made before then are not synced and raise no event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserTimePicker.xaml の相互作用ロジック
    /// </summary>
    public partial class UserTimePicker : UserControl
    {
        /// <summary>
        /// 時刻指定コンボボックスの種類
        /// </summary>
        public enum ComboTimeKind { HOUR = 0, MINUTE = 1, HOUR_MINUTE = 2 };

        // 時コンボボックスのイベント
        public static readonly RoutedEvent comboHourSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "ComboHourSelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserTimePicker));
        // 分コンボボックスのイベント
        public static readonly RoutedEvent comboMinuteSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "ComboMinuteSelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserTimePicker));
        // 時分コンボボックスのイベント
        public static readonly RoutedEvent comboHourMinuteSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "ComboHourMinuteSelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserTimePicker));

        // コンストラクタ
        public UserTimePicker()
        {
            // Must run first: it creates comboHour, comboMinute and comboHourMinute, which every
            // later line uses.
            InitializeComponent();

            // ComboBoxに時刻を入力
            comboHour.Items.Clear();
            // Items are two-digit strings in ascending order, so an index equals its value: index
            // 7 is "07".
            for (int i = 0; i < 24; i++)
            {
                comboHour.Items.Add(String.Format("{0:D2}", i));
            }
            comboMinute.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                comboMinute.Items.Add(String.Format("{0:D2}", i));
            }
            comboHourMinute.Items.Clear();
            // 24 hours × 12 five-minute steps gives 288 entries, so item i is hour i / 12 and
            // minute (i % 12) × 5. The sync formulas in the handlers rely on this order.
            for (int h = 0; h < 24; h++)
            {
                for (int m = 0; m < 60; m += 5)
                {
                    comboHourMinute.Items.Add(String.Format("{0:D2}:{1:D2}", h, m));
                }
            }
            // 「選択なし」（=未設定）状態にする
            ClearAllSelection();
        }
        /// <summary>
        /// Shared by all three handlers and ClearAllSelection. It is true only around writes the
        /// control makes itself, telling a handler to stop after reflecting the value.
        /// </summary>
        private bool isSuppressSelectionChangedEvent;  // 他の時刻コンボの選択を連動させて変更することによる
                                                       // イベント抑制中であればtrue
                                                       // （時刻コンボを個々のユーザーが選択した場合はfalse）

        /// <summary>
        /// 時コンボボックスの選択されているインデックス
        /// </summary>
        public int HourSelectedIndex
        {
            get { return comboHour.SelectedIndex; }
            set
            {
                // Out-of-range values are ignored silently, not thrown. -1 is accepted and means
                // no selection, so HourSelectedIndex = 24 leaves the combo unchanged.
                if (value < -1 || value >= comboHour.Items.Count) return;
                comboHour.SelectedIndex = value;
            }
        }
        /// <summary>
        /// 分コンボボックスの選択されているインデックス
        /// </summary>
        public int MinuteSelectedIndex
        {
            get { return comboMinute.SelectedIndex; }
            set
            {
                if (value < -1 || value >= comboMinute.Items.Count) return;
                comboMinute.SelectedIndex = value;
            }
        }
        /// <summary>
        /// 時分コンボボックスの選択されているインデックス
        /// </summary>
        public int HourMinuteSelectedIndex
        {
            get { return comboHourMinute.SelectedIndex; }
            set
            {
                // The valid range is -1 to 287 for the 288 hour:minute entries.
                if (value < -1 || value >= comboHourMinute.Items.Count) return;
                comboHourMinute.SelectedIndex = value;
            }
        }

        /// <summary>
        /// 時コンボボックスの値が変更された時に発生するイベントと、イベントハンドラを定義
        /// </summary>
        public event RoutedEventHandler ComboHourSelectionChanged
        {
            add { this.AddHandler(comboHourSelectionChangedEvent, value); }
            remove { this.RemoveHandler(comboHourSelectionChangedEvent, value); }
        }
        /// <summary>
        /// 分コンボボックスの値が変更された時に発生するイベントと、イベントハンドラを定義
        /// </summary>
        public event RoutedEventHandler ComboMinuteSelectionChanged
        {
            add { this.AddHandler(comboMinuteSelectionChangedEvent, value); }
            remove { this.RemoveHandler(comboMinuteSelectionChangedEvent, value); }
        }
        /// <summary>
        /// 時分コンボボックスの値が変更された時に発生するイベントと、イベントハンドラを定義
        /// </summary>
        public event RoutedEventHandler ComboHourMinuteSelectionChanged
        {
            add { this.AddHandler(comboHourMinuteSelectionChangedEvent, value); }
            remove { this.RemoveHandler(comboHourMinuteSelectionChangedEvent, value); }
        }

        /// <summary>
        /// 時刻指定コンボボックスの選択を解除して「選択なし」にする
        /// </summary>
        public void ClearAllSelection()
        {
            // Once loaded, each -1 write runs that combo's handler, which sees index < 0 and calls
            // ClearAllSelection again. This ends because a write that leaves an index unchanged
            // raises no SelectionChanged.
            isSuppressSelectionChangedEvent = true;
            HourSelectedIndex = -1;
            MinuteSelectedIndex = -1;
            HourMinuteSelectedIndex = -1;
            isSuppressSelectionChangedEvent = false;
        }

        /// <summary>
        /// 時コンボボックスの値が変更された場合の処理
        /// （ユーザー操作だけでなく、アプリケーションによる選択値の変更でもトリガする外部公開イベント）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void comboHour_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // プロパティの初期化時のトリガー
            if (!comboHour.IsLoaded) return;

            // 選択状態をクリアした場合はクリアした側以外もクリア
            if (comboHour.SelectedIndex < 0)
            {
                // A clear returns before RaiseEvent, so none of the control's routed events are
                // raised for it.
                ClearAllSelection();
                return;
            }

            // 時間指定時刻コンボの選択を反映
            HourSelectedIndex = comboHour.SelectedIndex;
            // When the hour was written by another combo's sync, stop here so it neither pushes
            // back into the others nor raises its own event.
            if (isSuppressSelectionChangedEvent) return;  // 自制御により分コンボの選択と時間指定時刻コンボの
                                                          // 選択を連動させを更新する場合は下記処理は無効

            // 分コンボが選択なしであれば、0（=0分）をデフォルトに設定
            if (MinuteSelectedIndex < 0) MinuteSelectedIndex = 0;

            // 分コンボの選択と時間指定時刻コンボの選択とを連動させる
            // ※ComboBox_SelectionChanged関数を再帰呼出するが、下記コードではComboBox_SelectionChanged関数の
            // 　最後の行に記述したRaiseEventタグは実行されないので、結局連鎖的に再帰呼出する事には成らない。
            isSuppressSelectionChangedEvent = true;  // 他のSelectionChanged関数が呼ばれても、トリガ起動を抑制する
            // If the minute combo was defaulted to 0 just above, that write ran while the flag was
            // still false. It went through comboMinute_SelectionChanged in full, which already
            // synced the combined combo and raised ComboMinuteSelectionChanged. Example: hour 13,
            // minute 47 gives 13 × 12 + 47 / 5 = 156 + 9 = 165, the item "13:45".
            HourMinuteSelectedIndex = HourSelectedIndex * 12 + MinuteSelectedIndex / 5;
            isSuppressSelectionChangedEvent = false;   // トリガ起動の抑制を解除

            // イベント発火
            RoutedEventArgs newEvent = new RoutedEventArgs(comboHourSelectionChangedEvent);
            // Raised after syncing and after the flag is reset, so listeners see all three combos
            // agreeing.
            RaiseEvent(newEvent);
        }

        /// <summary>
        /// 分コンボボックスの値が変更された場合の処理
        /// （ユーザー操作だけでなく、アプリケーションによる選択値の変更でもトリガする外部公開イベント）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void comboMinute_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // プロパティの初期化時のトリガー
            if (!comboMinute.IsLoaded) return;

            // 選択状態をクリアした場合はクリアした側以外もクリア
            if (comboMinute.SelectedIndex < 0)
            {
                ClearAllSelection();
                return;
            }

            // 分間指定時刻コンボの選択を反映
            MinuteSelectedIndex = comboMinute.SelectedIndex;
            // When the minute was written by another combo's sync, stop here. Without this, the
            // combined combo's own sync would re-enter and the value could loop.
            if (isSuppressSelectionChangedEvent) return;  // 自制御により時コンボの選択と時間指定時刻コンボの
                                                          // 選択を連動させを更新する場合は下記処理は無効

            // 時コンボが選択なしであれば、0（=0時）をデフォルトに設定
            if (HourSelectedIndex < 0) HourSelectedIndex = 0;

            // 時コンボの選択と時間指定時刻コンボの選択とを連動させる
            // ※ComboBox_SelectionChanged関数を再帰呼出するが、下記コードではComboBox_SelectionChanged関数の
            // 　最後の行に記述したRaiseEventタグは実行されないので、結局連鎖的に再帰呼出する事には成らない。
            isSuppressSelectionChangedEvent = true;  // 他のSelectionChanged関数が呼ばれても、トリガ起動を抑制する
            // Minutes round down to the combined combo's step. Example: hour 8, minute 3 gives 96
            // + 0 = 96, which is "08:00", while the minute combo keeps 03.
            HourMinuteSelectedIndex = HourSelectedIndex * 12 + MinuteSelectedIndex / 5;
            isSuppressSelectionChangedEvent = false;   // トリガ起動の抑制を解除

            // イベント発火
            RoutedEventArgs newEvent = new RoutedEventArgs(comboMinuteSelectionChangedEvent);
            RaiseEvent(newEvent);
        }

        /// <summary>
        /// 時間指定時刻コンボボックスの値が変更された場合の処理
        /// （ユーザー操作だけでなく、アプリケーションによる選択値の変更でもトリガする外部公開イベント）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void comboHourMinute_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // プロパティの初期化時のトリガー
            if (!comboHourMinute.IsLoaded) return;

            // 選択状態をクリアした場合はクリアした側以外もクリア
            if (comboHourMinute.SelectedIndex < 0)
            {
                ClearAllSelection();
                return;
            }

            // 時分コンボの選択を反映
            HourMinuteSelectedIndex = comboHourMinute.SelectedIndex;
            // When the combined combo was written by the hour/minute sync, returning here keeps it
            // from rewriting the minute combo to a multiple of 5 (e.g. 47 snapped to 45).
            if (isSuppressSelectionChangedEvent) return;  // 自制御により時コンボ、分コンボの選択を連動
                                                          // させる場合は下記処理は無効

            // 分コンボの選択と、時コンボの選択とを連動させる
            // ※ComboBox_SelectionChanged関数を再帰呼出するが、下記コードではComboBox_SelectionChanged関数の
            // 　最後の行に記述したRaiseEventタグは実行されないので、結局連鎖的に再帰呼出する事には成らない。
            isSuppressSelectionChangedEvent = true;  // 他のSelectionChanged関数が呼ばれても、トリガ起動を抑制する
            // Inverse of the forward formula. Index 165 gives minute (165 % 12) × 5 = 45 and hour
            // 165 / 12 = 13, so picking from this combo always lands the minute combo on a
            // multiple of 5.
            MinuteSelectedIndex = HourMinuteSelectedIndex % 12 * 5;
            HourSelectedIndex = HourMinuteSelectedIndex / 12;
            isSuppressSelectionChangedEvent = false;   // トリガ起動の抑制を解除

            // イベント発火
            RoutedEventArgs newEvent = new RoutedEventArgs(comboHourMinuteSelectionChangedEvent);
            RaiseEvent(newEvent);
        }
    }
}
