/*
 * Marks a field with an optional display name and a numeric range, which defaults to 0 to 1; int
 * ranges are stored as floats.
 */
using System;
using System.Diagnostics;

namespace Renrebex.Devel.O7Debug
{
    /// <summary>
    /// Because the attribute class is conditional on FALSE, uses of it are kept in metadata only
    /// when that symbol is defined.
    /// </summary>
    [Conditional("FALSE")]
    [AttributeUsage(AttributeTargets.Field)]
    public class DebugField : Attribute
    {
        public string FieldName;

        public float StartF = 0; //for float or int fields
        public float EndF = 1;

        public DebugField()
        {
        }

        public DebugField(string name)
        {
            FieldName = name;
        }

        public DebugField(int start, int end)
            : this(start, end, String.Empty)
        {
        }

        public DebugField(int start, int end, string name)
            : this(start, (float) end, name)
        {
        }

        public DebugField(float start, float end)
            : this(start, end, String.Empty)
        {
        }

        public DebugField(float start, float end, string name)
        {
            StartF = start;
            EndF = end;
            FieldName = name;
        }
    }
}
