namespace GalviDex.Base
{
    public static class StringExtensions
    {
        /// <summary>
        /// "Object" gives "[Object]": a column name that may be a reserved word, quoted for SQL.
        /// </summary>
        public static string WrapSquareBrackets(this string name)
        {
            return "[" + name.Trim('[', ']') + "]";
        }

        /// <summary>
        /// Replaces every occurrence of oldValue, found by the comparison given, with newValue.
        /// </summary>
        public static string Replace(this string text, string oldValue, string newValue, System.StringComparison comparison)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            int start = 0;
            for (int found = text.IndexOf(oldValue, comparison); found >= 0; found = text.IndexOf(oldValue, start, comparison))
            {
                result.Append(text, start, found - start).Append(newValue);
                start = found + oldValue.Length;
            }
            return result.Append(text, start, text.Length - start).ToString();
        }
    }
}
