/*
 * Keeps two observable collections of DateTimeVal items that serve as list sources, one per
 * circuit. Replacing either collection raises a change notification through RaisePropertyChanged
 * from InfoBaseClass, and the constructor starts both as empty collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

using NORDERIX.MILCOSUserControlLibrary;



namespace EvbeVik
{
    /// <summary>
    /// 목록 드로잉에 사용할 목록 데이터 소스 모음
    /// </summary>
    sealed class ScheduleDataItemSources : InfoBaseClass
    {
        /// <summary>
        /// 회로1,순차점등 를 담는 소스
        /// </summary>
        private ObservableCollection<DateTimeVal> _scheduleDataCircuit1 = null;
        /// <summary>
        /// 회로2,연속점등 를 담는 소스
        /// </summary>
        private ObservableCollection<DateTimeVal> _scheduleDataCircuit2 = null;


        #region >>>>>>> 속성 >>>>>>>
        /// <summary>
        /// Reassigns and notifies only when the field is null or the new value is not Equals to the
        /// current one, so setting the same instance again raises nothing.
        /// </summary>
        public ObservableCollection<DateTimeVal> ScheduleDataCircuit1 { get { return this._scheduleDataCircuit1; } set { if (this._scheduleDataCircuit1 == null || this._scheduleDataCircuit1.Equals(value) == false) { this._scheduleDataCircuit1 = value; RaisePropertyChanged("ScheduleDataCircuit1"); } } }
        /// <summary>
        /// Follows the same rule as ScheduleDataCircuit1.
        /// </summary>
        public ObservableCollection<DateTimeVal> ScheduleDataCircuit2 { get { return this._scheduleDataCircuit2; } set { if (this._scheduleDataCircuit2 == null || this._scheduleDataCircuit2.Equals(value) == false) { this._scheduleDataCircuit2 = value; RaisePropertyChanged("ScheduleDataCircuit2"); } } }

        #endregion <<<<<<<

        #region >>>>>>> 생성자 >>>>>>>
        /// <summary>
        /// 빈 목록으로 클래스 인스턴스를 초기화한다.
        /// </summary>
        public ScheduleDataItemSources()
        {
            // Goes through the setters while the fields are still null, so each assignment raises
            // a notification.
            this.ScheduleDataCircuit1 = new ObservableCollection<DateTimeVal>();
            this.ScheduleDataCircuit2 = new ObservableCollection<DateTimeVal>();
      
        }
        #endregion <<<<<<<
    }
}
