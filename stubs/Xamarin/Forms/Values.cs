// Stands in for Xamarin.Forms' value types and enums (colours, sizes, layout options).
using System;

namespace Xamarin.Forms
{
    [Flags]
    public enum FontAttributes
    {
        Bold = 1, Italic = 2
    }

    public enum Aspect
    {
        AspectFill, Fill
    }

    public enum AbsoluteLayoutFlags
    {
        All, PositionProportional
    }

    public class Easing
    {
    }

    // Nothing reads a colour, a thickness or a layout option: they carry no value.
    public struct Color
    {
        public static readonly Color Black, White;
    }

    public struct Thickness
    {
        public Thickness(double uniformSize)
        {
        }
    }

    public struct Rectangle
    {
        /// <summary>
        /// The height is dropped; Xamarin.Forms' Rectangle keeps it in Height.
        /// </summary>
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
    }

    public struct LayoutOptions
    {
        public static readonly LayoutOptions Center, EndAndExpand;
    }

    public struct GridLength
    {
        public GridLength(double value)
        {
            Value = value;
        }

        public double Value { get; }

        /// <summary>
        /// A plain 1 here, with no unit telling Star apart from an absolute 1.
        /// </summary>
        public static readonly GridLength Star = new GridLength(1);

        public static implicit operator GridLength(double absoluteValue)
        {
            return new GridLength(absoluteValue);
        }
    }
}
