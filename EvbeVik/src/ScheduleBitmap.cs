/*
 * Loads an image from an absolute path into an ImageBrush that scales it uniformly, centers it
 * without tiling and draws it at 75% opacity, tagged with an integer index.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace EvbeVik
{
    class ScheduleBitmap
    {
        public int Index { get; set; }

        public BitmapImage BitmapImage { get; set; }

        public ImageBrush Brush { get; set; }

        private ScheduleBitmap() { }
        public ScheduleBitmap(int index, string imagePath)
        {
            Index = index;

            try
            {
                // A relative or malformed path throws here, before Brush exists, so both
                // properties stay null.
                BitmapImage = new BitmapImage(new Uri(imagePath, UriKind.Absolute));
                Brush = new ImageBrush();
                Brush.ImageSource = BitmapImage;
                Brush.Stretch = Stretch.Uniform;
                Brush.TileMode = TileMode.None;
                Brush.AlignmentX = System.Windows.Media.AlignmentX.Center;
                Brush.AlignmentY = System.Windows.Media.AlignmentY.Center;
                Brush.Opacity = 0.75;
            }
            catch (Exception ex)
            {
                // Failures are not rethrown, so callers must check BitmapImage and Brush for null;
                // Index is always set.
                Utility.Unuse(ex);
            }
        }
    }

}
