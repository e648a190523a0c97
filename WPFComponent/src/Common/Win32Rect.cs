/*
 * Four int edges in the Win32 RECT field order: Left, Top, Right, Bottom.
 */
namespace WPFComponent.Common
{
    public struct Win32Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
