using System.Windows.Controls;
using System.Windows.Input;

namespace EvbeVik
{
    /// <summary>
    /// A Button for the touch panel: holding a finger on it is not turned into a right click, so
    /// a slow tap still clicks it.
    /// </summary>
    public class TouchableButton : Button
    {
        public TouchableButton()
            : base()
        {
            Stylus.SetIsPressAndHoldEnabled(this, false);
        }
    }
}
