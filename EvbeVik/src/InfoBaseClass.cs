using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace EvbeVik
{
    /// <summary>
    /// Through IExtensibleDataObject, members the data contract does not know are kept in
    /// ExtensionData when read and written back on save.
    /// </summary>
    [DataContract()]
    abstract class InfoBaseClass : INotifyPropertyChanged, IExtensibleDataObject
    {
        protected ExtensionDataObject _extensionData = null;
        public ExtensionDataObject ExtensionData { get { return _extensionData; } set { _extensionData = value; } }

        //속성이 변경될때 발생한느 이벤트 처리부
        public event PropertyChangedEventHandler PropertyChanged;
        //PropertyChanged 이벤트 발생할떄 사용하는 메서드
        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)//이벤트를 처리할 핸들러가 있다면
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        //필드값을 변경할 떄 사용하는 메서드 - PropertyChanged 이벤트도 함께 사용.
        protected bool SetProperty<T>(ref T _field, T value, string propertyName)
        {
            // object.Equals also handles null on either side; an unchanged value raises no
            // PropertyChanged. The result tells whether the value changed, so a property shown
            // under a second name can raise that name too.
            if (object.Equals(_field, value))//필드값이 같다. 즉,,변경할 필요가 없다.
            {
                return false;//메서드를 종료해버림,
            }
            _field = value;//변경하겠죠..

            //필드값이 변경이 되었다면 PropertyChanged 이벤트 발생함.
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
