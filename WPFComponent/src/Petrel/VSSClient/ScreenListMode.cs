/*
 * Lists screen split modes numbered implicitly from 0 to 14, so Mode1X1 is 0 while
 * LAYOUT_TYPE_LIST's layout_1X1 is 1.
 */
namespace WPFComponent.Petrel.VSSClient
{
    public enum ScreenListMode
    {
        Mode1X1,
        Mode2X2,
        Mode3X3,
        Mode4X4,
        Mode4X6,
        Mode5X5,
        Mode1P5,
        Mode3P4,
        Mode1P7,
        Mode1P9,
        Mode2P8,
        Mode1P12,
        Mode4P9,
        Mode1P1P12,
        Mode1P16
    }
}
