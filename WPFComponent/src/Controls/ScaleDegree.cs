/*
 * Ranks time scale steps from FiveMinutes = 1 to OneWeek = 10; 0 matches no member.
 */
using System.Windows.Controls;

namespace WPFComponent.Controls
{
    public enum ScaleDegree
    {
        FiveMinutes = 1,
        TenMinutes = 2,
        HalfHour = 3,
        OneHour = 4,
        TwoHours = 5,
        SixHours = 6,
        OneDay = 7,
        TwoDays = 8,
        ThreeDays = 9,
        OneWeek = 10,
    }
}
