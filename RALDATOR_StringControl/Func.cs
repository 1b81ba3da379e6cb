/*
 * Joins any number of strings into one, in order, by appending each to a new StringBuilder held in
 * a per-thread field.
 */
using System;
using System.Text;

namespace RALDATOR_StringControl
{
    public static class Func
    {
        [ThreadStatic]
        private static StringBuilder builder;

        public static string PlusStrings(params string[] strs)
        {
            builder = new StringBuilder();
            // Null elements add nothing, while a null array throws when its Length is read.
            for (int a = 0; a < strs.Length; a++) builder.Append(strs[a]);

            return builder.ToString();
        }
    }
}
