/*
 * Shows a hand graphic that is kept at the control's size and can play its animation storyboard a
 * chosen number of times on request.
 */
using System.Windows;
using System.Windows.Controls;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserSettingHand.xaml の相互作用ロジック
    /// </summary>
    public partial class UserSettingHand : System.Windows.Controls.UserControl
    {
        public UserSettingHand()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the UserSettingHandStory storyboard in the control's resources, sets it to repeat
        /// repeatCount times and starts it on this control. For example, 2.5 plays two and a half
        /// cycles, and RepeatBehavior rejects a negative count.
        /// </summary>
        public void KickUserSettingHandStory(double repeatCount)
        {
           System.Windows.Media.Animation.Storyboard sb = this.Resources["UserSettingHandStory"] as System.Windows.Media.Animation.Storyboard;
           sb.RepeatBehavior = new System.Windows.Media.Animation.RepeatBehavior(repeatCount); 
           this.BeginStoryboard(sb);
        }

        /// <summary>
        /// Stretches vbCore to the control's set Width and Height.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            vbCore.Width = this.Width;
            vbCore.Height = this.Height;
        }
    }
}
