/*
 * Renders a 170 by 160 pixel bitmap that shows one schedule image in each day cell of a WPF
 * Calendar month view, and wraps it in an ImageBrush. The constructor loads two static image lists
 * (specific-day images and weekly images, indices 0 to 4) and then chooses per-OS cell offsets.
 * CreateBackgroundImageBrush walks 42 consecutive dates from the date GetInitialTargetDay returns.
 * A matching specific-day entry with a nonzero schedule number is drawn; otherwise the weekday's
 * weekly schedule is drawn. The lists and offsets are static, so all instances share the values
 * set last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvbeVik
{
    class CalenderBackgroundImageBrush
    {
        //All schedule for Calendar
        static private List<ScheduleBitmap> ScheduleBitmapList;

        //Only week schedule for Calendar
        static private List<ScheduleBitmap> ScheduleWBitmapList;

        /// <summary>
        /// Supplies DisplayDate and FirstDayOfWeek, which GetInitialTargetDay reads to find the
        /// first visible date.
        /// </summary>
        private Calendar ScheduleCalender;

        //X position variable
        static private double XposCoefficient;
        /// <summary>
        /// A cell's top-left corner is coefficient times column (or row) plus constant; see
        /// CalcXAndYPos.
        /// </summary>
        static private double XposConstant;

        //Y position variable
        static private double YposCoefficient;
        static private double YposConstant;

        //Coefficient constant value
        const double X_POS_COEFFICIENT_DEFAULT = 21.5;
        const double X_POS_CONSTANT_DEFAULT = 10.0;

        /// <summary>
        /// Windows 10 is the only case that replaces the default X pair; the other versions change
        /// only the Y pair.
        /// </summary>
        const double X_POS_COEFFICIENT_WIN10 = 20.1;
        const double X_POS_CONSTANT_WIN10 = 14.9;

        const double Y_POS_COEFFICIENT_WIN10 = 15.3;
        const double Y_POS_CONSTANT_WIN10 = 52.1;

        const double Y_POS_COEFFICIENT_WIN8 = 14.8;
        const double Y_POS_CONSTANT_WIN8 = 51.0;

        const double Y_POS_COEFFICIENT_WIN7 = 16.8;
        const double Y_POS_CONSTANT_WIN7 = 52.3;

        /// <summary>
        /// At 96 DPI one device-independent unit is one pixel, so the Rect coordinates used when
        /// drawing map straight to bitmap pixels.
        /// </summary>
        const int BITMAP_PIXEL_WIDTH = 170;
        const int BITMAP_PIXEL_HEIGHT = 160;

        const int BITMAP_DPI_X = 96;
        const int BITMAP_DPI_Y = 96;

        /// <summary>
        /// The month view shows 6 rows of 7 days, so 42 cells are filled.
        /// </summary>
        const int WEEKS_IN_MONTH_CALENDER = 6;

        private CalenderBackgroundImageBrush()
        {
        }

        public CalenderBackgroundImageBrush(Calendar calender)
        {
            ScheduleCalender = calender;
            // On failure the constructor returns before SetXandYParameter, so the position fields
            // keep their earlier values, or zero if no instance has set them yet.
            if (!CreateScheduleBitmapList())
                return;

            SetXandYParameter();
        }

        public ImageBrush CreateBackgroundImageBrush(ControllerInfo controllerInfo)
        {
            var targetDay = GetInitialTargetDay();
            var renderBitmap = new RenderTargetBitmap(BITMAP_PIXEL_WIDTH, BITMAP_PIXEL_HEIGHT, BITMAP_DPI_X, BITMAP_DPI_Y, PixelFormats.Default);
            var drawingVisual = new DrawingVisual();

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())   //Drawing context
            {
                //Make Image
                for (int weekIndex = 0; weekIndex < WEEKS_IN_MONTH_CALENDER; weekIndex++)
                {
                    for (int dayOfWeek = 0; dayOfWeek < 7; dayOfWeek++)
                    {
                        //Calculate X and Y position
                        double xPos = 0;
                        double yPos = 0;
                        // Example on Windows 10, column 3, row 2: x = 3 * 20.1 + 14.9 = 75.2 and y
                        // = 2 * 15.3 + 52.1 = 82.7.
                        CalcXAndYPos(dayOfWeek, weekIndex, out xPos, out yPos);

                        bool isDrawed = false;
                        // Specific dates are matched with the year fixed at 2000, so the match
                        // ignores the year; 2000 is a leap year, so February 29 still builds a
                        // valid date.
                        var dateInScheduleYear = new DateTime(2000, targetDay.Month, targetDay.Day);
                        foreach (var scheduleNo in controllerInfo.ScheduleInfo.SpecificDayList.Where(ds => ds.SpecificDate == dateInScheduleYear).Select(ds => ds.ScheduleNo))
                        {
                            // A schedule number of 0 is skipped, so such an entry leaves the cell
                            // to the weekly schedule below.
                            if (scheduleNo != 0)
                            {
                                foreach (var schedule in ScheduleBitmapList)
                                {
                                    if (schedule.Index == scheduleNo)
                                    {
                                        // The rectangle is half the width and height that the
                                        // schedule's BitmapImage reports. Any drawing exception
                                        // abandons the whole image and returns null rather than a
                                        // partial brush.
                                        try
                                        {
                                            //Draw schedule bitmap at display specific position
                                            drawingContext.DrawRectangle(schedule.Brush, null, new Rect(xPos, yPos, schedule.BitmapImage.Width / 2, schedule.BitmapImage.Height / 2));
                                        }
                                        catch (Exception e)
                                        {
                                            Utility.Unuse(e);
                                            return null;
                                        }
                                        isDrawed = true;
                                        // This break leaves only the image scan; later specific
                                        // entries for the same date are still tried and drawn over
                                        // this one.
                                        break;
                                    }
                                }
                            }
                        }

                        if (!isDrawed) //It will be regarded normal day
                        {
                            //It will be regarded normal day
                            var day = (int)targetDay.DayOfWeek;
                            // DayOfWeek casts to 0 for Sunday through 6 for Saturday, which
                            // indexes WeekSchedules. If no weekly bitmap has an Index equal to
                            // this ScheduleId, the cell stays blank.
                            var weekSchedule = (int)controllerInfo.ScheduleInfo.WeekSchedules[day].ScheduleId;

                            foreach (var schedule in ScheduleWBitmapList)
                            {
                                if (schedule.Index == weekSchedule)
                                {
                                    try
                                    {
                                        //Base calendar
                                        drawingContext.DrawRectangle(schedule.Brush, null, new Rect(xPos, yPos, schedule.BitmapImage.Width / 2, schedule.BitmapImage.Height / 2));
                                        break;
                                    }
                                    catch (Exception e)
                                    {
                                        Utility.Unuse(e);
                                        return null;
                                    }
                                }
                            }
                        }
                        // One date per cell, so rows fill left to right with consecutive dates.
                        targetDay = targetDay.AddDays(1);
                    }
                }
            }

            // Render runs after the using block has closed the DrawingContext, because the
            // visual's content is only committed on close.
            renderBitmap.Render(drawingVisual);

            return new ImageBrush(renderBitmap);
        }

        private void SetXandYParameter()
        {
            XposCoefficient = X_POS_COEFFICIENT_DEFAULT;
            XposConstant = X_POS_CONSTANT_DEFAULT;

            // Unrecognised versions fall back to the Windows 7 Y values with the default X values.
            switch (CommonDef.OsVersion)
            {
                case CommonDef.OSVersion.OS_WIN7:
                    YposCoefficient = Y_POS_COEFFICIENT_WIN7;
                    YposConstant = Y_POS_CONSTANT_WIN7;
                    break;
                case CommonDef.OSVersion.OS_WIN8:
                    YposCoefficient = Y_POS_COEFFICIENT_WIN8;
                    YposConstant = Y_POS_CONSTANT_WIN8;
                    break;
                case CommonDef.OSVersion.OS_WIN10:
                    //Win 10
                    XposCoefficient = X_POS_COEFFICIENT_WIN10;
                    XposConstant = X_POS_CONSTANT_WIN10;

                    YposCoefficient = Y_POS_COEFFICIENT_WIN10;
                    YposConstant = Y_POS_CONSTANT_WIN10;
                    break;
                default:
                    YposCoefficient = Y_POS_COEFFICIENT_WIN7;
                    YposConstant = Y_POS_CONSTANT_WIN7;
                    break;
            }
        }
        private void CalcXAndYPos(int dayNoOfWeek, int weekNo, out double xPos, out double yPos)
        {
            xPos = (dayNoOfWeek * XposCoefficient) + XposConstant;
            yPos = (weekNo * YposCoefficient) + YposConstant;
        }

        /// <summary>
        /// Returns the date in the top-left cell. Example with Monday first: if the month starts on
        /// Wednesday (3), the result is the 1st minus 2 days, the preceding Monday. If it starts on
        /// Monday, the value becomes 8 and the result is the 1st minus 7 days, so a full previous
        /// week fills row one.
        /// </summary>
        private DateTime GetInitialTargetDay()
        {
            var displayCalender = ScheduleCalender.DisplayDate;
            //The first day of a month
            var firstDayInMonth = new DateTime(displayCalender.Year, displayCalender.Month, 1);

            //Day of week: 0...Sun 1...Mon .....6...Sat
            var dayOfweek = (int)firstDayInMonth.DayOfWeek;
            // Sunday is moved to 7 so it sorts after Saturday, as in a Monday-first week.
            if (dayOfweek == 0)
            {
                //Change Sunday from zero to seven.
                dayOfweek = 7;
            }

            //User's first day of week
            if (dayOfweek == (int)ScheduleCalender.FirstDayOfWeek)
            {
                //Search for the begining of previouse week
                dayOfweek = 8;
            }

            // With Sunday first, the extra day moves the start back to Sunday. Example: a month
            // starting on Wednesday gives 3 + 1 = 4, and the 1st minus 3 days is Sunday. A month
            // starting on Sunday gives 7 + 1 = 8, the previous Sunday. A Sunday first day never
            // matches the equality test above, because 0 was already changed to 7.
            if ((int)ScheduleCalender.FirstDayOfWeek == 0)
            {
                //When Sunday start to display ,Add one day for the begining of previouse week
                dayOfweek++;

            }
            return firstDayInMonth.AddDays(-dayOfweek + 1);
        }

        /// <summary>
        /// Each image's Index equals the number in its file name, and schedule numbers and weekly
        /// ScheduleIds are matched against it. Any exception makes the method return false.
        /// </summary>
        private static bool CreateScheduleBitmapList()
        {
            try
            {
                //Create normal schedule
                ScheduleBitmapList = new List<ScheduleBitmap>();
                for (int index = 0; index <= 4; index++)
                {
                    // The pack URI names a resource built into the application assembly, not a
                    // file on disk.
                    var fileName = "pack://application:,,,/images/" + string.Format("schedule{0}", index) + ".png";
                    var bitmap = new ScheduleBitmap(index, fileName);
                    ScheduleBitmapList.Add(bitmap);
                }

                //Create only week schedule
                ScheduleWBitmapList = new List<ScheduleBitmap>();
                for (int index = 0; index <= 4; index++)
                {
                    var fileName = "pack://application:,,,/images/" + string.Format("schedule{0}w", index) + ".png";
                    var bitmap = new ScheduleBitmap(index, fileName);
                    ScheduleWBitmapList.Add(bitmap);
                }
                return true;
            }
            catch (Exception e)
            {
                Utility.Unuse(e);
            }
            return false;
        }
    }
}
