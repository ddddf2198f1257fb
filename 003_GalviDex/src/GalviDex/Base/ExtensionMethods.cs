/*
 * Extension helpers used across the app: a readable dump of a DbCommand, a rough list of the
 * tables its SQL names, string-list lookups and joins, an in-place list transform, a blocking
 * colour blink for controls, and date pattern accessors. The only shared state is the two public
 * Blink settings and one cached DateTimeFormatInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base
{
  public static class DbCommandExtensions
  {
    public static string HumanReadableToString(this DbCommand cmd)
    {
      var cmdLiterals = new List<string>(cmd.Parameters.Count);
      foreach (DbParameter parameter in cmd.Parameters)
      {
        cmdLiterals.Add(String.Format("{0}={1}", parameter.ParameterName, parameter.Value));
      }

      if (cmd.Parameters.Count > 0)
      {
        return String.Format("'{0}' with ({1})", cmd.CommandText, String.Join(", ", cmdLiterals.ToArray()));
      }
      return String.Format("'{0}'", cmd.CommandText); 
    }

    /// <summary>
    /// Splits on the case-sensitive words FROM and JOIN, drops pieces starting with SELECT and
    /// keeps the first space-delimited token of each other piece: "SELECT a FROM t1 JOIN t2 ON x"
    /// gives "SELECT a ", " t1 ", " t2 ON x" and returns "t1,t2".
    /// </summary>
    public static string AffectedTables(this DbCommand cmd)
    {
      string commandText = cmd.CommandText;
      string[] part1 = commandText.Split(new string[]{ "FROM", "JOIN"}, StringSplitOptions.RemoveEmptyEntries);
      string[] part2 = (from s in part1             // break up selects
                        where !s.StartsWith("SELECT") // remove selects within the command (subqueries)
                        select s.Split(new string[] {" "}, StringSplitOptions.RemoveEmptyEntries)[0]).ToArray();
      return String.Join(",", part2.ToArray());
    }
  }

  public static class StringListExtensions
  {
    public static bool Contains(this IEnumerable<string> source, string toCheck, StringComparison comp = StringComparison.InvariantCultureIgnoreCase)
    {
      return source.Any(sstring => sstring.Equals(toCheck, comp));
    }
    
    /// <summary>
    /// Add action.Invoke to all elements of the list
    /// </summary>
    public static List<T> ForEachAsFor<T>(this List<T> source, Func<T,T> action)
    {
      // Results are written back into the same list, which is returned so calls can be chained.
      for (int i = 0; i < source.Count; i++ )
        source[i] = action.Invoke(source[i]);
      return source;
    }
    
    public static string AsString(this IEnumerable<string> listOfTokens, string separator = ",")
    {
      return String.Join(separator, listOfTokens.ToArray());
    }

  }
  
  public static class ControlExtensions
  {
    public static Color ErrorColor = Color.Pink;
    
    public static int BlinkDuration = 500;
    
    /// <summary>
    /// Highlight with color and wait for BlinkDuration milliseconds.
    /// Restore color afterwards
    /// </summary>
    public static void Blink(this Control tb)
    {
      var c = tb.BackColor;
      tb.BackColor = ErrorColor;
      // Refresh repaints at once because Sleep blocks this thread, so the highlight would
      // otherwise never be drawn before the colour is restored.
      tb.Refresh();
      System.Threading.Thread.Sleep(BlinkDuration);
      tb.BackColor = c;
      tb.Refresh();
    }
  }
  
  public static class Globalization
  {
    /// <summary>
    /// A new DateTimeFormatInfo is culture-independent, so ShortDatePattern ignores the user's
    /// regional settings.
    /// </summary>
    private static DateTimeFormatInfo DateTimeFmtInfo = new DateTimeFormatInfo();
    public static string ShortDatePattern { get { return DateTimeFmtInfo.ShortDatePattern; } }
    public static string InvariantFullDateTimePattern { get { return DateTimeFormatInfo.InvariantInfo.FullDateTimePattern; } }
    public static string UniversalSortableDateTimePattern { get { return DateTimeFormatInfo.InvariantInfo.UniversalSortableDateTimePattern; } }
  }
}
