// Stand-in for Xamarin.Forms: the value types the app and its XAML use, and the conversion of XAML text to them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2
    }

    [Flags]
    public enum TextDecorations
    {
        None = 0,
        Underline = 1,
        Strikethrough = 2
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal
    }

    public enum SeparatorVisibility
    {
        Default,
        None
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill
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

        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Gray = FromHex("808080");
        public static readonly Color Blue = FromHex("0000FF");
        public static readonly Color LightSlateGray = FromHex("778899");

        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = "";
                foreach (var c in hex)
                {
                    expanded += new string(c, 2);
                }
                hex = expanded;
            }
            var argb = uint.Parse(hex, NumberStyles.HexNumber);
            var alpha = hex.Length == 8 ? (argb >> 24) & 0xFF : 0xFF;
            return new Color(((argb >> 16) & 0xFF) / 255.0, ((argb >> 8) & 0xFF) / 255.0, (argb & 0xFF) / 255.0, alpha / 255.0);
        }

        internal static Color Parse(string text)
        {
            text = text.Trim();
            if (text.StartsWith("#"))
            {
                return FromHex(text);
            }
            // A named color resolves only to a static field of this struct. Most color names that
            // Xamarin.Forms accepts in XAML, and its rgb and hsl forms, fail here with
            // FormatException.
            var field = typeof(Color).GetField(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (field == null)
            {
                throw new FormatException("Cannot convert \"" + text + "\" into Xamarin.Forms.Color");
            }
            return (Color)field.GetValue(null);
        }
    }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform)
        {
        }

        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical)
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

        internal static Thickness Parse(string text)
        {
            var parts = Array.ConvertAll(text.Split(','), p => double.Parse(p, CultureInfo.InvariantCulture));
            switch (parts.Length)
            {
                case 1:
                    return new Thickness(parts[0]);
                case 2:
                    return new Thickness(parts[0], parts[1]);
                case 4:
                    return new Thickness(parts[0], parts[1], parts[2], parts[3]);
                default:
                    throw new FormatException("Cannot convert \"" + text + "\" into Xamarin.Forms.Thickness");
            }
        }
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

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType type = GridUnitType.Absolute)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

        internal static GridLength Parse(string text)
        {
            text = text.Trim();
            if (text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
            {
                return Auto;
            }
            if (text.EndsWith("*"))
            {
                var factor = text.TrimEnd('*');
                return new GridLength(factor.Length == 0 ? 1 : double.Parse(factor, CultureInfo.InvariantCulture), GridUnitType.Star);
            }
            return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
        }
    }

    public class Keyboard
    {
        readonly string _name;

        Keyboard(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Xamarin.Forms also offers Chat, Numeric, Plain, Telephone, Text and Url keyboards. This
        /// stub has only these two, so XAML that names any other keyboard fails to convert.
        /// </summary>
        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Email { get; } = new Keyboard("Email");

        public override string ToString()
        {
            return _name;
        }
    }

    public class ImageSource
    {
        public string File { get; private set; }

        public static ImageSource FromFile(string file)
        {
            return new ImageSource { File = file };
        }

        public override string ToString()
        {
            return File;
        }
    }

    // A value that depends on the device (OnIdiom, OnPlatform): resolved when it is applied.
    interface IDeviceValue
    {
        object Resolve();
    }

    static class TypeConversion
    {
        public static object Convert(object value, Type target)
        {
            var device = value as IDeviceValue;
            if (device != null)
            {
                return Convert(device.Resolve(), target);
            }
            if (target == typeof(object))
            {
                return value;
            }
            if (value == null)
            {
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            target = Nullable.GetUnderlyingType(target) ?? target;
            var text = value as string;
            if (target == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (text == null)
            {
                if (target == typeof(ImageSource))
                {
                    return ImageSource.FromFile(value.ToString());
                }
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            if (target.IsEnum)
            {
                return Enum.Parse(target, text.Replace('|', ','), true);
            }
            if (target == typeof(Color))
            {
                return Color.Parse(text);
            }
            if (target == typeof(Thickness))
            {
                return Thickness.Parse(text);
            }
            if (target == typeof(GridLength))
            {
                return GridLength.Parse(text);
            }
            if (target == typeof(ImageSource))
            {
                // Xamarin.Forms turns text that is an absolute non-file URI into a URI image
                // source, but this stub makes every string a file source.
                return ImageSource.FromFile(text);
            }
            if (target == typeof(IList<string>))
            {
                return new List<string>(Array.ConvertAll(text.Split(','), p => p.Trim()));
            }
            if (target == typeof(LayoutOptions) || target == typeof(Keyboard))
            {
                var member = target.GetField(text.Trim(), BindingFlags.Public | BindingFlags.Static);
                return member != null ? member.GetValue(null) : target.GetProperty(text.Trim(), BindingFlags.Public | BindingFlags.Static).GetValue(null);
            }
            return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }
    }
}
