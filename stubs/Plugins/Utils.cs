// Stand-in for Prime31's Utils: logObject writes an object (lists and dictionaries item by item)
// to the Unity log.
using System.Collections;
using System.Text;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            StringBuilder builder = new StringBuilder();
            Append(builder, obj);
            UnityEngine.Debug.Log(builder.ToString());
        }

        private static void Append(StringBuilder builder, object obj)
        {
            if (obj is IDictionary dictionary)
            {
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (!first) builder.Append(", ");
                    first = false;
                    Append(builder, entry.Key);
                    builder.Append(": ");
                    Append(builder, entry.Value);
                }
                builder.Append('}');
            }
            else if (obj is IEnumerable list && !(obj is string))
            {
                builder.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first) builder.Append(", ");
                    first = false;
                    Append(builder, item);
                }
                builder.Append(']');
            }
            else
            {
                builder.Append(obj == null ? "null" : obj.ToString());
            }
        }
    }
}
