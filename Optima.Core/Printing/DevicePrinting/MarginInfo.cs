/*
 * Four integer margins fixed at construction; the one-argument constructor copies a single value
 * to every side, so MarginInfo(5) gives 5 on all four.
 */
namespace Optima.Printing.DevicePrinting
{
    public struct MarginInfo
    {
        public MarginInfo(int top, int bottom, int left, int right)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
        }

        public MarginInfo(int all) : this(all, all, all, all)
        {
        }

        public int Top { get; }

        public int Bottom { get; }

        public int Left { get; }

        public int Right { get; }
    }
}
