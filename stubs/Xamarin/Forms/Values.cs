// Stands in for Xamarin.Forms' value types and enums (colours, sizes, layout options).
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    [Flags]
    public enum FontAttributes
    {
        None = 0, Bold = 1, Italic = 2
    }

    public enum Aspect
    {
        AspectFit, AspectFill, Fill
    }

    [Flags]
    public enum AbsoluteLayoutFlags
    {
        None = 0, All = ~0
    }

    public enum GridUnitType
    {
        Absolute, Star, Auto
    }

    public enum LayoutAlignment
    {
        Start, Center, End, Fill
    }

    public class Easing
    {
    }

    public struct Color
    {
        public Color(double r, double g, double b, double a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static readonly Color Black = FromHex("#000000"), White = FromHex("#FFFFFF"), Beige = FromHex("#F5F5DC"),
            Coral = FromHex("#FF7F50"), SkyBlue = FromHex("#87CEEB"), Gold = FromHex("#FFD700"), Cyan = FromHex("#00FFFF");

        // #RGB, #ARGB, #RRGGBB or #AARRGGBB
        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length <= 4)
            {
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            }
            uint Argb = uint.Parse(hex.Length == 6 ? "FF" + hex : hex, NumberStyles.HexNumber);
            return new Color((Argb >> 16 & 255) / 255.0, (Argb >> 8 & 255) / 255.0, (Argb & 255) / 255.0, (Argb >> 24) / 255.0);
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
    }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false),
            Center = new LayoutOptions(LayoutAlignment.Center, false), End = new LayoutOptions(LayoutAlignment.End, false),
            Fill = new LayoutOptions(LayoutAlignment.Fill, false), StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true),
            CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true), EndAndExpand = new LayoutOptions(LayoutAlignment.End, true),
            FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto), Star = new GridLength(1, GridUnitType.Star);

        public static implicit operator GridLength(double absoluteValue)
        {
            return new GridLength(absoluteValue);
        }
    }
}
