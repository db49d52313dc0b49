/*
 * Turns delimited strings into keys and values and back. Split items alternate key, value, key,
 * value, and the writers join them with the same delimiter between every item and none after the
 * last. Overloads without a delimiter argument use a default one, and the plain string overload
 * parses values with a cached identity converter.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace A
{
    public static class RM
    {
        private static readonly string[] emptyItems = new string[0];

        private static Converter<string, string> identityConverter;

        public static void C(string s, string valueDelimiter, out string[] keys, out string[] values)
        {
            // The identity delegate is created on the first call and reused afterwards instead of
            // being made anew each time.
            Converter<string, string> cache = identityConverter;
            if (identityConverter == null)
            {
                identityConverter = Identity;
                cache = identityConverter;
            }
            C(s, valueDelimiter, cache, out keys, out values);
        }

        public static void C<A>(string s, Converter<string, A> parseValue, out string[] keys, out A[] values)
        {
            C(s, UQ.C(6653), parseValue, out keys, out values);
        }

        public static void C<A>(string s, string valueDelimiter, Converter<string, A> parseValue, out string[] keys, out A[] values)
        {
            string[] items;
            if (!string.IsNullOrEmpty(s))
            {
                // Whether empty items are kept depends on the split options value cast here.
                items = s.Split(new[]
				{
					valueDelimiter
				}, (StringSplitOptions)VQ.C(60954));
            }
            else
            {
                // A null or empty string gives empty key and value arrays and no parse calls.
                items = emptyItems;
            }
            // Half the item count, rounded down, gives the pair count: four items give two pairs.
            // The count must be even, because with three items the loop still reads a fourth item
            // and throws.
            int num = (items.Length) >> 1;
            keys = new string[num];
            values = new A[num];
            int index = 0;
            for (int i = 0; i < (items.Length); i += 2)
            {
                string sKey = items[i];
                string s2 = items[i + 1];
                A value = parseValue(s2);
                keys[index] = sKey;
                values[index] = value;
                index++;
            }
        }

        public static void C<A, T1>(string s, Converter<string, A> parseKey, Converter<string, T1> parseValue, out Dictionary<A, T1> list)
        {
            list = new Dictionary<A, T1>();
            string[] array;
            if (!string.IsNullOrEmpty(s))
            {
                array = s.Split(new[]
				{
					UQ.C(6653)
				}, (StringSplitOptions)VQ.C(60990));
            }
            else
            {
                array = emptyItems;
            }
            int i;
            for (i = 0; i < array.Length; i += 2)
            {
                string sKey = array[i];
                string s2 = array[i + 1];
                A key = parseKey(sKey);
                T1 value = parseValue(s2);
                // Add throws on two equal parsed keys, so duplicate keys in the text fail rather
                // than overwrite.
                list.Add(key, value);
            }
        }

        public static string C<A, T1>(Dictionary<A, T1> list, Converter<T1, string> converter)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = 0;
            int count = list.Count;
            int num2 = count - 1;
            foreach (KeyValuePair<A, T1> current in list)
            {
                string value = converter(current.Value);
                stringBuilder.Append(current.Key);
                stringBuilder.Append(UQ.C(6653));
                stringBuilder.Append(value);
                // num2 is the last index, so with a delimiter written as | two pairs give a|1|b|2,
                // and an empty dictionary gives an empty string. Pairs come out in the
                // dictionary's enumeration order.
                if (num != num2)
                {
                    stringBuilder.Append(UQ.C(6653));
                }
                num++;
            }
            string result = stringBuilder.ToString();
            return result;
        }

        public static string C<A, T1>(A[] keys, T1[] values)
        {
            return C<A, T1>(UQ.C(6653), keys, values);
        }

        /// <summary>
        /// Values are read by the keys' indices, so values must be at least as long as keys; any
        /// extra values are left out.
        /// </summary>
        public static string C<A, T1>(string keyValueDelimiter, A[] keys, T1[] values)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = keys.Length;
            int num2 = num - 1;
            int i = 0;
            while (i < num)
            {
                stringBuilder.Append(keys[i]);
                stringBuilder.Append(keyValueDelimiter);
                stringBuilder.Append(values[i]);
                if (i != num2)
                {
                    stringBuilder.Append(keyValueDelimiter);
                }
                i++;
            }
            string result = stringBuilder.ToString();
            return result;
        }

        private static string Identity(string s)
        {
            return s;
        }
    }
}
