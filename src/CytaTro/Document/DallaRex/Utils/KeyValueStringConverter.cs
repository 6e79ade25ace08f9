/*
 * Converts values of a fixed set of types to and from a flat string form: bool, string, Guid, the
 * integer and floating types, decimal, DateTime, string and byte arrays, SortArgument and enums.
 * StringToObject and ObjectToString each test the requested Type in turn and throw for a type they
 * do not match. For most scalar types an empty string decodes to zero, Guid.Empty or NullDate
 * rather than failing, and ObjectToString writes a null value as an empty string. Arrays go
 * through paired encode and decode helpers whose formats must stay in step.
 */
namespace CytaTro.Document.DallaRex.Utils
{
    using static TaltaBex.RoyalStore;
    using System;

    public static class KeyValueStringConverter
    {
        /// <summary>
        /// Value returned for an empty DateTime string.
        /// </summary>
        static readonly DateTime NullDate = new DateTime(1900, 01, 01, 0, 0, 0);
        /// <summary>
        /// Millisecond precision with invariant formatting, so written dates keep their
        /// milliseconds whatever the machine culture.
        /// </summary>
        static readonly string DateFormat = "MM/dd/yyyy HH:mm:ss.fff";

        /// <summary>
        /// The cast unboxes, so T must be exactly the type that the non-generic overload returns
        /// for typeof(T).
        /// </summary>
        public static T StringToObject<T>(string kvString)
        {
            return (T)KeyValueStringConverter.StringToObject(kvString, typeof(T));
        }

        public static object StringToObject(string kvString, Type type)
        {
            // Case-insensitive, and any text other than "true", including an empty string, gives
            // false.
            if (type == typeof(bool)) return kvString.ToLower() == "true";
            if (type == typeof(string)) return kvString;
            if (type == typeof(Guid))
            {
                if (kvString == String.Empty) return Guid.Empty;
                return new Guid(kvString);
            }
            if (type == typeof(short))
            {
                if (kvString == string.Empty) return (short)0;
                // short, int, long and float are parsed with the current culture, after any
                // leading Unicode minus sign is swapped for an ASCII hyphen.
                return short.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            if (type == typeof(int))
            {
                if (kvString == string.Empty) return 0;
                return int.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            if (type == typeof(long))
            {
                if (kvString == string.Empty) return 0L;
                return long.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            if (type == typeof(byte))
            {
                if (kvString == string.Empty) return (byte)0;
                return byte.Parse(kvString);
            }
            if (type == typeof(float))
            {
                if (kvString == string.Empty) return 0f;
                return float.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString));
            }
            if (type == typeof(DateTime))
            {
                if (kvString == string.Empty) return NullDate;
                // Dates are written in UTC by ObjectToString, so the parsed value is turned back
                // to local time.
                return DateTime.Parse(kvString,
                    System.Globalization.CultureInfo.InvariantCulture).ToLocalTime();
            }
            if (type == typeof(double))
            {
                if (kvString == string.Empty) return 0.0;
                // NumberStyles.Any with the invariant culture accepts signs, thousands separators
                // and exponents with '.' as the decimal point, matching how ObjectToString writes
                // double and decimal.
                return double.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString),
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type == typeof(decimal))
            {
                if (kvString == string.Empty) return decimal.Zero;
                return decimal.Parse(TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(kvString),
                    System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type == typeof(string[]))
            {
                return DecodeStringToStringArray(kvString);
            }
            if (type == typeof(byte[])) return DecodeStringToByteArray(kvString);
            if (type == typeof(SortArgument)) return new SortArgument(kvString);
            // Enum.Parse is case-sensitive here and accepts a member name or a number; if it
            // throws, control falls through to the unhandled-type exception below.
            if (type.IsEnum)
            {
                try
                {
                    return Enum.Parse(type, kvString, false);
                }
                catch (Exception)
                {

                }
            }
            throw new Exception(string.Format("Yet unhandled type found {0}", type));
        }

        /// <summary>
        /// Replaces only a first character of U+2212 with '-', so for example "−5" becomes "-5" and
        /// can be parsed; any other string is returned unchanged.
        /// </summary>
        private static string TEMPORARY_FIX_ForSwedishCultureInfoBugInMonoFramework(string kvString)
        {
            if (!string.IsNullOrWhiteSpace(kvString) && kvString.Length >= 1)
            {
                if (kvString[0] == '−')
                {
                    var chars = kvString.ToCharArray();
                    chars[0] = '-';
                    return new string(chars);
                }
            }
            return kvString;
        }

        public static string[] DecodeStringToStringArray(string s)
        {
            if (s == null) return null;
            // Strings shorter than two characters cannot hold both braces, so they decode to null.
            if (s.Length < 2) return null;
            s = s.Substring(1, s.Length - 2);
            // "{}" is what EncodeStringArrayToString writes for an empty array.
            if (s.Length == 0) return new string[0];
            // Items are joined by "};{" in the encoder; because every '{' inside an item was
            // escaped as "\{", that separator cannot occur inside an item.
            var items = s.Split(new string[] { "};{" }, StringSplitOptions.None);
            for (int i = 0; i < items.Length; i++)
            {
                // Undoes the encoder's escapes, e.g. "{a};{b\{c}" decodes to "a" and "b{c".
                items[i] = items[i].Replace(@"\{", @"{").Replace(@"\\", @"\");
            }
            return items;
        }

        /// <summary>
        /// Reads the "1;2;255" form written by EncodeByteArrayToString.
        /// </summary>
        private static byte[] DecodeStringToByteArray(string s)
        {
            // An empty string is what EncodeByteArrayToString writes for an empty array.
            if (s.Length == 0) return new byte[0];
            var parts = s.Split(';');
            byte[] bytes = new byte[parts.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                try
                {
                    // A part that int.Parse rejects is stored as 0 instead of failing the whole
                    // array.
                    bytes[i] = (byte)int.Parse(parts[i]);
                }
                catch (Exception)
                {
                    bytes[i] = 0;
                }
            }
            return bytes;
        }

        public static string ObjectToString(object value, Type type)
        {
            if (value == null) return string.Empty;
            if (type == typeof(bool)
                || type == typeof(string)
                || type == typeof(Guid)
                || type == typeof(short)
                || type == typeof(int)
                || type == typeof(long)
                || type == typeof(byte)
                || type == typeof(float)
                )
            {
                return value.ToString();
            }
            if (type == typeof(DateTime))
            {
                DateTime dt = (DateTime)value;
                // Stored in UTC so the text does not depend on the writer's time zone.
                dt = dt.ToUniversalTime();
                return dt.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type == typeof(double)) return ((Double)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(decimal)) return ((decimal)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(string[]))
            {
                return EncodeStringArrayToString((string[])value);
            }
            if (type == typeof(byte[])) return EncodeByteArrayToString((byte[])value);
            if (type == typeof(SortArgument)) return value.ToString();
            if (type.IsEnum)
            {
                try
                {
                    // Unboxing to int only succeeds for enums whose underlying type is int; any
                    // other enum hits the catch and then the exception below.
                    return ((int)value).ToString();
                }
                catch (Exception)
                {

                }
            }
            throw new Exception(string.Format("Yet unhandled type found {0}", value.GetType()));
        }

        public static string EncodeStringArrayToString(string[] sa)
        {
            // Estimates the length as each item plus its three-character separator.
            int capacity = 0;
            foreach (string s in sa)
            {
                capacity += s.Length;
                capacity += 3;
            }
            var sb = new System.Text.StringBuilder(capacity);
            sb.Append("{");
            bool first = true;
            foreach (var s in sa)
            {
                if (!first) sb.Append("};{");
                first = false;
                // Backslashes are doubled before braces are escaped, so the "\{" escapes just
                // added are not themselves doubled.
                sb.Append(s.Replace(@"\", @"\\").Replace(@"{", @"\{"));
            }
            if (sb.Length != 0) sb.Append("}");
            return sb.ToString();
        }

        private static string EncodeByteArrayToString(byte[] bytes)
        {
            // Room for up to three digits and a separator per byte.
            var sb = new System.Text.StringBuilder(bytes.Length * 4);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (sb.Length != 0) sb.Append(";");
                // An empty array leaves the builder empty, so it encodes as "", which the decoder
                // turns back into an empty array.
                sb.Append(bytes[i].ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Value types get their zeroed instance from Activator.CreateInstance, and reference types
        /// get null.
        /// </summary>
        public static object GetDefault(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            return null;
        }
    }
}
