// Stand-in for the Visual Basic runtime (Microsoft.VisualBasic.dll), which Debian's Mono does not ship
// and NuGet serves only for .NET Core. It holds just the members that src/radiologyhome.aspx.cs calls,
// behaving as Visual Basic does on the values that page feeds them.
using System;
using System.Globalization;
using System.Text;

namespace Microsoft.VisualBasic
{
    public enum VbStrConv { ProperCase = 3 }
    public enum DateInterval { Minute = 8 }
    public enum FirstDayOfWeek { Sunday = 1 }
    public enum FirstWeekOfYear { Jan1 = 1 }

    public static class Interaction
    {
        public static object IIf(bool Expression, object TruePart, object FalsePart)
        {
            return Expression ? TruePart : FalsePart;
        }
    }

    public static class Conversion
    {
        public static double Int(double Number)
        {
            return Math.Floor(Number);
        }

        // Reads the leading number of the text, skipping blanks: "0930" gives 930, "12ab" gives 12.
        public static double Val(string InputStr)
        {
            StringBuilder number = new StringBuilder();
            foreach (char c in InputStr ?? "")
            {
                if (c == ' ' || c == '\t') continue;
                if (char.IsDigit(c) || (c == '.' && number.ToString().IndexOf('.') < 0) || ((c == '-' || c == '+') && number.Length == 0))
                    number.Append(c);
                else
                    break;
            }
            double value;
            return double.TryParse(number.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    public static class Strings
    {
        public static string StrConv(string str, VbStrConv Conversion, int LocaleID = 0)
        {
            if (Conversion != VbStrConv.ProperCase) throw new ArgumentException("Conversion");
            StringBuilder result = new StringBuilder(str ?? "");
            for (int i = 0; i < result.Length; i++)
                result[i] = i == 0 || char.IsWhiteSpace(result[i - 1]) ? char.ToUpper(result[i]) : char.ToLower(result[i]);
            return result.ToString();
        }

        public static string Format(object Expression, string Style = "")
        {
            IFormattable formattable = Expression as IFormattable;
            return formattable != null ? formattable.ToString(Style, null) : Convert.ToString(Expression);
        }

        public static string Trim(string str)
        {
            return (str ?? "").Trim(' ');
        }
    }

    public static class DateAndTime
    {
        // Whole minutes from Date1 to Date2.
        public static long DateDiff(DateInterval Interval, DateTime Date1, DateTime Date2, FirstDayOfWeek DayOfWeek = FirstDayOfWeek.Sunday, FirstWeekOfYear WeekOfYear = FirstWeekOfYear.Jan1)
        {
            if (Interval != DateInterval.Minute) throw new ArgumentException("Interval");
            return (long)Date2.Subtract(Date1).TotalMinutes;
        }
    }

    public static class VBMath
    {
        static readonly Random Generator = new Random();

        // With a positive argument, as the page calls it: the next number of the sequence, in [0, 1).
        public static float Rnd(float Number)
        {
            return (float)Generator.NextDouble();
        }
    }

    public static class Information
    {
        public static bool IsDBNull(object Expression)
        {
            return Expression is DBNull;
        }
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    public static class Conversions
    {
        public static string ToString(object Value)
        {
            return Value == null ? null : Convert.ToString(Value, CultureInfo.CurrentCulture);
        }

        // CInt: text is read as a number, and halves round to even.
        public static int ToInteger(object Value)
        {
            return Convert.ToInt32(Value is string ? ToDouble(Value) : Value, CultureInfo.CurrentCulture);
        }

        public static bool ToBoolean(object Value)
        {
            return Convert.ToBoolean(Value, CultureInfo.CurrentCulture);
        }

        public static DateTime ToDate(object Value)
        {
            return Convert.ToDateTime(Value, CultureInfo.CurrentCulture);
        }

        public static double ToDouble(object Value)
        {
            return Convert.ToDouble(Value, CultureInfo.CurrentCulture);
        }
    }

    public static class Operators
    {
        public static int CompareString(string Left, string Right, bool TextCompare)
        {
            int result = TextCompare
                ? string.Compare(Left ?? "", Right ?? "", StringComparison.CurrentCultureIgnoreCase)
                : string.CompareOrdinal(Left ?? "", Right ?? "");
            return Math.Sign(result);
        }

        // Nothing and DBNull stand for the other side's empty value: "" beside text, 0 beside a number.
        static int CompareObject(object Left, object Right, bool TextCompare)
        {
            if (Left is DBNull) Left = null;
            if (Right is DBNull) Right = null;
            if ((Left == null || Left is string) && (Right == null || Right is string))
                return CompareString((string)Left, (string)Right, TextCompare);
            if (Left is DateTime || Right is DateTime)
                return Conversions.ToDate(Left).CompareTo(Conversions.ToDate(Right));
            return Conversions.ToDouble(Left).CompareTo(Conversions.ToDouble(Right));
        }

        public static bool ConditionalCompareObjectEqual(object Left, object Right, bool TextCompare)
        {
            return CompareObject(Left, Right, TextCompare) == 0;
        }

        public static bool ConditionalCompareObjectGreaterEqual(object Left, object Right, bool TextCompare)
        {
            return CompareObject(Left, Right, TextCompare) >= 0;
        }

        public static bool ConditionalCompareObjectLessEqual(object Left, object Right, bool TextCompare)
        {
            return CompareObject(Left, Right, TextCompare) <= 0;
        }

        public static object CompareObjectGreaterEqual(object Left, object Right, bool TextCompare)
        {
            return CompareObject(Left, Right, TextCompare) >= 0;
        }

        public static object CompareObjectLess(object Left, object Right, bool TextCompare)
        {
            return CompareObject(Left, Right, TextCompare) < 0;
        }

        public static object AndObject(object Left, object Right)
        {
            return Conversions.ToBoolean(Left) & Conversions.ToBoolean(Right);
        }

        static bool IsWhole(object Value)
        {
            return Value == null || Value is int || Value is long || Value is short || Value is byte;
        }

        // Whole numbers give a whole number (Integer when both are Integer), anything else a Double.
        public static object AddObject(object Left, object Right)
        {
            if (Left is int && Right is int) return (int)Left + (int)Right;
            if (IsWhole(Left) && IsWhole(Right)) return Convert.ToInt64(Left) + Convert.ToInt64(Right);
            return Conversions.ToDouble(Left) + Conversions.ToDouble(Right);
        }

        public static object MultiplyObject(object Left, object Right)
        {
            if (Left is int && Right is int) return (int)Left * (int)Right;
            if (IsWhole(Left) && IsWhole(Right)) return Convert.ToInt64(Left) * Convert.ToInt64(Right);
            return Conversions.ToDouble(Left) * Conversions.ToDouble(Right);
        }

        // "/" always divides in floating point.
        public static object DivideObject(object Left, object Right)
        {
            return Conversions.ToDouble(Left) / Conversions.ToDouble(Right);
        }

        public static object ConcatenateObject(object Left, object Right)
        {
            return (Left is DBNull ? null : Conversions.ToString(Left)) + (Right is DBNull ? null : Conversions.ToString(Right));
        }
    }
}
