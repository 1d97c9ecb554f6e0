using System;
using System.Globalization;
using System.Linq;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// A setting of the scope. ValueHW reads it from and writes it to the instrument under its SCPI header;
    /// Value is the driver's copy, written through to the instrument and read from it when the copy is not current.
    /// A setting without a header (the math channel's) is kept in the driver only.
    /// </summary>
    public class Parameter<T>
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly ScpiIO io;
        private readonly string header;
        private T value;
        private int readAt = -1;

        public Parameter(ScpiIO io, string header, T value = default(T))
        {
            this.io = io;
            this.header = header;
            this.value = value;
        }

        /// <summary>
        /// The driver's copy of the setting.
        /// </summary>
        public T Value
        {
            get
            {
                return header != null && readAt != io.Epoch ? ValueHW : value;
            }
            set
            {
                ValueHW = value;
            }
        }

        /// <summary>
        /// The setting as the instrument holds it.
        /// </summary>
        public T ValueHW
        {
            get
            {
                if (header != null)
                {
                    value = Parse(io.Query(header + "?"));
                    readAt = io.Epoch;
                }
                return value;
            }
            set
            {
                if (header != null)
                {
                    io.Send(header + " " + Format(value));
                    readAt = io.Epoch;
                }
                this.value = value;
            }
        }

        public static explicit operator T(Parameter<T> parameter)
        {
            return parameter.Value;
        }

        private static string Format(T value)
        {
            object item = value;
            if (item is bool)
            {
                return (bool)item ? "1" : "0";
            }
            if (item is double)
            {
                return ((double)item).ToString("R", Inv);
            }
            if (item is double[])
            {
                return string.Join(",", ((double[])item).Select(number => number.ToString("R", Inv)));
            }
            if (item is int[])
            {
                return string.Join(",", (int[])item);
            }
            return Convert.ToString(item, Inv);
        }

        private static T Parse(string text)
        {
            object item;
            if (typeof(T) == typeof(bool))
            {
                item = text == "1" || text == "ON";
            }
            else if (typeof(T) == typeof(double[]))
            {
                item = text.Split(',').Select(number => double.Parse(number, Inv)).ToArray();
            }
            else if (typeof(T) == typeof(int[]))
            {
                item = text.Split(',').Select(number => int.Parse(number.Trim(), Inv)).ToArray();
            }
            else
            {
                item = Convert.ChangeType(text, typeof(T), Inv);
            }
            return (T)item;
        }
    }
}
