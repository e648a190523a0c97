/*
 * Holds a double offset and a DateTime together as a mutable value type.
 */
using System;

namespace WPFComponent.Controls
{
    public struct OffsetTimePair
    {
        public double Offset;
        public DateTime Time;
    }
}
