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
    }
}
