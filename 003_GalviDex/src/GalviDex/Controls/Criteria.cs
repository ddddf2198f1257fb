/*
 * Builds filter expressions in a SQL-like syntax, using comparisons, LIKE, IS NULL and WHERE, from
 * values the user picks or types, and combines them into one string. Each Criterion keeps a column
 * Name and a FilterClause. Its Set turns an input into a clause, FilterString joins Name and
 * clause, and any real change of the clause raises FilterChanged. The subclasses differ mainly in
 * how Set checks and formats the input. DGVSelectionCriteriaSet collects criteria, passes on their
 * change events, and joins the FilterString of those with a value by AND or OR. The query sets
 * wrap that result in a WHERE clause and an optional template.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.Controls
{
    /// <summary>
    /// The clause starts empty, so FilterString and HasValue report no filter until a subclass's
    /// Set assigns a non-empty clause.
    /// </summary>
    public class Criterion : ICriterion
    {
        public string Name { get; set; }

        private string _FilterClause;
        /// <summary>
        /// The setter raises FilterChanged only when the text really changes, so assigning the same
        /// clause twice fires only once.
        /// </summary>
        protected virtual string FilterClause
        {
            get
            {
                return _FilterClause;
            }

            set
            {
                if (value != _FilterClause)
                {
                    _FilterClause = value;
                    OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// Name and clause are joined with no separator, so the clause carries its own operator:
        /// Name "Qty" with clause "=5" gives "Qty=5".
        /// </summary>
        public virtual string FilterString { get { return this.IsEmpty ? "" : String.Format("{0}{1}", this.Name, this.FilterClause); } }

        public event EventHandler FilterChanged;

        protected virtual void OnFilterChanged()
        {
            FilterChanged?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// Assigning "" moves the backing field off null, so IsEmpty can read Length. This goes
        /// through the virtual setter, so a subclass override of FilterClause runs here.
        /// </summary>
        private Criterion()
        {
            this.FilterClause = "";
        }

        public Criterion(string name) : this()
        {
            this.Name = name;
        }

        /// <summary>
        /// Does nothing in the base class, so a plain Criterion never gets a clause.
        /// </summary>
        public virtual void Set(object valueExpression)
        { }

        public virtual void Reset()
        {
            this.FilterClause = "";
        }
        
        protected virtual bool IsEmpty { get { return this.FilterClause.Length == 0; } }
        /// <summary>
        /// DGVSelectionCriteriaSet uses this to skip criteria that add nothing to the combined
        /// filter.
        /// </summary>
        public virtual bool HasValue { get { return this.FilterString.Length > 0; } }

        public override string ToString()
        {
            return String.Format("{0}('{1}':\"{2}\")", this.GetType().Name, this.Name, this.FilterString);
        }
    }

    /// <summary>
    /// Always reports an empty clause and filter and ignores assignments, so it never contributes
    /// to a set's filter and its base code never raises FilterChanged.
    /// </summary>
    public class DummyCriterion : Criterion
    {
        public DummyCriterion(string name) : base(name) { }
        protected override string FilterClause { get { return ""; } set { } }
        public override string FilterString { get { return ""; } }
    }

    public class SimpleCriterion : Criterion
    {
        public SimpleCriterion(string name) : base(name) { }
        public override void Set(object valueExpression)
        {
            // A null value, or one whose text is empty, yields just "=", which is treated as no
            // filter. The value 42 yields "=42".
            string FilterString = String.Format("={0}", valueExpression);

            this.FilterClause = FilterString == "=" ? "" : FilterString;
        }
    }

    public class ExactStringCriterion : Criterion
    {
        public ExactStringCriterion(string name) : base(name) { }
        public override void Set(object valueExpression)
        {
            // The text is quoted and embedded single quotes are doubled, so O'Brien becomes
            // ='O''Brien'. Unlike SimpleCriterion, an empty string still produces the clause =''.
            this.FilterClause = String.Format("='{0}'", Convert.ToString(valueExpression).Replace("'", "''"));
        }
    }

    public class BoolValueCriterion : SimpleCriterion
    {
        /// <summary>
        /// Null until the first Set, so the first call always applies its value and raises
        /// ValueChanged.
        /// </summary>
        protected bool? LastValue = null;
        public event EventHandler<ValueEventArgs<bool>> ValueChanged;

        public BoolValueCriterion(string name) : base(name) { }

        protected virtual void OnValueChanged(bool Value)
        {
            ValueChanged?.Invoke(this, new ValueEventArgs<bool>(Value));
        }

        /// <summary>
        /// The column is compared with zero: true gives Name&lt;&gt;0 and false gives Name=0.
        /// Subclasses return "" for a state that should not filter at all.
        /// </summary>
        protected virtual string FilterStringForTrue { get { return "<>0"; } }
        protected virtual string FilterStringForFalse { get { return "=0"; } }

        public override void Set(object valueExpression)
        {
            // The argument must be a non-null boxed bool; any other input makes the cast throw.
            bool Value = (bool)valueExpression;

            // Repeating the last value does nothing, so ValueChanged fires only on a real change.
            if (Value != LastValue)
            {
                LastValue = (bool)valueExpression;
                this.FilterClause = Value ? this.FilterStringForTrue : this.FilterStringForFalse;
                OnValueChanged(Value);
            }
        }
    }

    /// <summary>
    /// True keeps rows whose column is non-zero; false adds no filter.
    /// </summary>
    public class SubsetBoolCriterion : BoolValueCriterion
    {
        public SubsetBoolCriterion(string name) : base(name) { }
        protected override string FilterStringForFalse { get { return ""; } }
    }

    /// <summary>
    /// False keeps rows whose column is zero; true adds no filter.
    /// </summary>
    public class SubsetReverseBoolCriterion : BoolValueCriterion
    {
        public SubsetReverseBoolCriterion(string name) : base(name) { }
        protected override string FilterStringForTrue { get { return ""; } }
    }

    /// <summary>
    /// True keeps rows whose column is not null; false adds no filter.
    /// </summary>
    public class NotNullBoolCriterion : BoolValueCriterion
    {
        public NotNullBoolCriterion(string name) : base(name) { }
        protected override string FilterStringForTrue { get { return "NOT {0} IS NULL"; } }
        protected override string FilterStringForFalse { get { return ""; } }
        /// <summary>
        /// The true clause is a template with the column in place of {0}, so Name "Notes" gives NOT
        /// Notes IS NULL instead of the usual Name-plus-clause form.
        /// </summary>
        public override string FilterString { get { return this.IsEmpty ? "" : String.Format(this.FilterClause, this.Name); } }
    }

    /// <summary>
    /// Three states: null clears the clause through Reset, true gives Name&lt;&gt;0 and false gives
    /// Name=0.
    /// </summary>
    public class TriStateValueCriterion : SimpleCriterion
    {
        protected bool? LastValue = null;
        public event EventHandler<ValueEventArgs<bool?>> ValueChanged;

        public TriStateValueCriterion(string name) : base(name) { }

        protected virtual void OnValueChanged(bool? Value)
        {
            ValueChanged?.Invoke(this, new ValueEventArgs<bool?>(Value));
        }

        public override void Set(object valueExpression)
        {
            // Accepts a boxed bool or null. The same value as last time is ignored and raises no
            // event.
            bool? Value = (bool?)valueExpression;
            if (Value != LastValue)
            {
                LastValue = (bool?)valueExpression;
                if (!LastValue.HasValue)
                    Reset();
                else
                    this.FilterClause = LastValue.Value ? "<>0" : "=0";
                OnValueChanged(LastValue);
            }
        }
    }

    /// <summary>
    /// Adds a typed Value with its own ValueChanged event and an Enabled switch. When disabled, Set
    /// clears the clause instead of applying the input.
    /// </summary>
    public class TValueCriterion<T> : SimpleCriterion
    {
        public event EventHandler<ValueEventArgs<T>> ValueChanged;

        private T _Value;
        public bool Enabled = true;

        public TValueCriterion(string name) : base(name) { }

        protected virtual void OnValueChanged(T Value)
        {
            ValueChanged?.Invoke(this, new ValueEventArgs<T>(Value));
        }
        public T Value
        {
            get
            {
                return this._Value;
            }
            protected set
            {
                // Equals on the new value decides whether to store it and raise ValueChanged, so
                // assigning the current value raises nothing.
                if (!value.Equals(_Value))
                {
                    this._Value = value;
                    OnValueChanged(_Value);
                }
            }
        }

        public override void Set(object valueExpression)
        {
            if (this.Enabled)
            {
                // SimpleCriterion.Set formats the original argument, not the converted Value.
                base.Set(valueExpression);
            }
            else
            {
                this.FilterClause = string.Empty;
            }
        }
    }

    public class IntValueCriterion : TValueCriterion<int>
    {
        public IntValueCriterion(string name) : base(name)
        {
            // _Value already defaults to 0, so this assignment raises no ValueChanged.
            this.Value = 0;
        }
        /// <summary>
        /// Value goes back to 0, raising ValueChanged if it was not 0 already, before the clause is
        /// cleared.
        /// </summary>
        public override void Reset()
        {
            this.Value = 0;
            base.Reset();
        }

        public override void Set(object valueExpression)
        {
            if (this.Enabled)
            {
                // Convert.ToInt32 also takes strings and other numeric types. Input "7" sets Value
                // 7, and the clause is then built from the original argument as =7. Input it
                // cannot convert throws before the clause changes.
                this.Value = System.Convert.ToInt32(valueExpression);
            }
            base.Set(valueExpression);
        }
    }

    /// <summary>
    /// Works like IntValueCriterion for short values; input outside the short range makes
    /// Convert.ToInt16 throw OverflowException.
    /// </summary>
    public class ShortValueCriterion : TValueCriterion<short>
    {
        public ShortValueCriterion(string name) : base(name)
        {
            this.Value = 0;
        }
        public override void Reset()
        {
            this.Value = 0;
            base.Reset();
        }

        public override void Set(object valueExpression)
        {
            if (this.Enabled)
            {
                this.Value = System.Convert.ToInt16(valueExpression);
            }
            base.Set(valueExpression);
        }
    }

    /// <summary>
    /// The All flag hides the filter but keeps Value and clause, so clearing All brings back the
    /// previous filter.
    /// </summary>
    public class LimitedIntCriterion : IntValueCriterion
    {
        private bool _All;

        public bool All
        {
            get
            {
                return this._All;
            }

            set
            {
                if (value != this._All)
                {
                    this._All = value;
                    // FilterString changes here while the clause stays the same, so FilterChanged
                    // has to be raised explicitly for listening sets to notice.
                    OnFilterChanged();
                }
            }
        }

        public LimitedIntCriterion(string name) : base(name) { }
        public override string FilterString { get { return this.All ? string.Empty : base.FilterString; } }

    }

    /// <summary>
    /// Has the same All behaviour as LimitedIntCriterion, for short values.
    /// </summary>
    public class LimitedShortCriterion : ShortValueCriterion
    {
        private bool _All;

        public bool All
        {
            get
            {
                return this._All;
            }

            set
            {
                if (value != this._All)
                {
                    this._All = value;
                    OnFilterChanged();
                }
            }
        }

        public LimitedShortCriterion(string name) : base(name) { }
        public override string FilterString { get { return this.All ? "" : base.FilterString; } }

    }
    /// <summary>
    /// Like IntValueCriterion, except that null is a valid choice and filters for missing values.
    /// </summary>
    public class NullableIntValueCriterion : TValueCriterion<int?> 
    {
        public NullableIntValueCriterion(string name) : base(name)
        {
            this.Value = null;
        }
        public override void Reset()
        {
            this.Value = null;
            base.Reset();
        }

        public override void Set(object valueExpression)
        {
            if (this.Enabled)
            {
                // This is an unboxing cast: the argument must be a boxed int or null, and other
                // numeric types throw InvalidCastException.
                this.Value = (int?)(valueExpression);
                if (!this.Value.HasValue)
                {
                    // The leading space separates column and keyword: Name "Qty" gives "Qty IS
                    // NULL".
                    this.FilterClause = " IS NULL";
                }
                else
                    base.Set(valueExpression);
            }
            else
            {
                this.FilterClause = string.Empty;
            }
        }
    }

    /// <summary>
    /// Set stores the typed string itself as the clause once it matches a pattern, and rejects any
    /// other input.
    /// </summary>
    public class TextCriterion : Criterion
    {
        public TextCriterion(string name) : base(name) { this.FilterClause = ""; }
        /// <summary>
        /// There are two patterns. MatchingRegExp is checked on every Set and may accept partial
        /// input; SQLMatchingRegExp is checked by subclasses when they build FilterString and can
        /// be stricter. Both accept any string here.
        /// </summary>
        protected virtual string MatchingRegExp { get { return "^.*$"; } }
        protected virtual string SQLMatchingRegExp { get { return "^.*$"; } }

        public virtual bool TryParse(string stringExpression, out string filterExpression)
        {
            return this.TryParse(stringExpression, out filterExpression, this.MatchingRegExp);
        }

        public virtual bool TryParseAsSQL(string stringExpression, out string filterExpression)
        {
            return this.TryParse(stringExpression, out filterExpression, this.SQLMatchingRegExp);
        }

        /// <summary>
        /// On a match the filter expression is the unchanged input; otherwise it is "".
        /// </summary>
        protected virtual bool TryParse(string stringExpression, out string filterExpression, string matchingRegExp)
        {
            if (Regex.IsMatch(stringExpression, matchingRegExp))
            {
                filterExpression = stringExpression;
                return true;
            }
            filterExpression = "";
            return false;
        }

        public override void Set(object stringExpression)
        {
            string FilterString = "";
            // Empty input clears the clause without any pattern check.
            if (((string)stringExpression).Length == 0 || this.TryParse((string)stringExpression, out FilterString))
                this.FilterClause = FilterString;
            else
            {
                // Invalid input first clears the clause, raising FilterChanged if a clause was
                // set, and then throws, so no stale filter stays active.
                this.Reset();
                throw (new ArgumentException(string.Format("Argument is not valid: '{0}'", stringExpression)));
            }

        }
    }

    public class NumericTextCriterion : TextCriterion
    {
        public NumericTextCriterion(string name) : base(name) { }
        /// <summary>
        /// Every part is optional, so partial entries such as "&gt;" or "-" pass Set. The SQL
        /// pattern needs at least one trailing digit.
        /// </summary>
        protected override string MatchingRegExp { get { return "^(=|==|>|<|>=|<=|<>)?-?[0-9]*(\\.|\\,)?[0-9]*$"; } }
        protected override string SQLMatchingRegExp { get { return "^(=|==|>|<|>=|<=|<>)?-?[0-9]*(\\.|\\,)?[0-9]+$"; } }
        /// <summary>
        /// True when the clause starts with &lt;, &gt; or =, which includes &lt;&gt; and ==.
        /// </summary>
        protected virtual bool HasSign { get { return Regex.IsMatch(this.FilterClause, "^(>|<|=)+"); } }

        public override string FilterString
        {
            get
            {
                string grp;
                // With Name "Price": clause ">=10" gives Price>=10, and clause "10" has no sign so
                // gives Price=10. Clause ">" passes Set but fails the SQL pattern, so it gives "".
                return (!this.IsEmpty && this.TryParseAsSQL(this.FilterClause, out grp)) ? this.Name + (this.HasSign ? "" : "=") + grp : "";
            }
        }
    }

    public class IntTextCriterion : NumericTextCriterion
    {
        public IntTextCriterion(string name) : base(name) { }
        /// <summary>
        /// Allows only an optional operator followed by digits, with no minus sign or decimal
        /// separator.
        /// </summary>
        protected override string MatchingRegExp { get { return "^(=|==|>|<|>=|<=|<>)?[0-9]*$"; } }
        protected override string SQLMatchingRegExp { get { return "^(=|==|>|<|>=|<=|<>)?[0-9]+$"; } }
    }

    public class DecimalTextCriterion : NumericTextCriterion
    {
        public DecimalTextCriterion(string name) : base(name) { }
        /// <summary>
        /// Allows digits only, with no operator, so the result is always Name=digits.
        /// </summary>
        protected override string MatchingRegExp { get { return "^[0-9]*$"; } }
        protected override string SQLMatchingRegExp { get { return "^[0-9]+$"; } }
    }

    public class PositiveIntTextCriterion : IntTextCriterion
    {
        public PositiveIntTextCriterion(string name) : base(name) { }
        /// <summary>
        /// An empty clause still filters to Name &gt; 0, so HasValue is true even before any input.
        /// </summary>
        public override string FilterString { get { return this.IsEmpty ? this.Name + " > 0" : base.FilterString; } }
    }

    public class FloatTextCriterion : NumericTextCriterion
    {
        public FloatTextCriterion(string name) : base(name) { }
        public override void Set(object stringExpression)
        {
            // If base.Set throws, the replacement is skipped. Otherwise a comma clause such as
            // "1,5" is rewritten to "1.5"; that second assignment raises FilterChanged a second
            // time.
            base.Set(stringExpression);
            this.FilterClause = this.FilterClause.Replace(',', '.');
        }
    }

    /// <summary>
    /// The user types * as the wildcard, and it is mapped to StringWildCard when the LIKE
    /// expression is built.
    /// </summary>
    public class StringTextCriterion : TextCriterion
    {
        public StringTextCriterion(string name, string stringWildCard = "*") : base(name) { this.StringWildCard = stringWildCard; }
        protected string StringWildCard { get; set; }
        /// <summary>
        /// A wildcard may appear only at the start and/or end. With "*", the input "*ab*" passes,
        /// while "a*b" fails and makes Set throw.
        /// </summary>
        protected override string MatchingRegExp { get { return String.Format("^\\{0}?[^\\{0}]*\\{0}?$", this.StringWildCard); } }
        protected override string SQLMatchingRegExp { get { return String.Format("^\\{0}?[^\\{0}]*\\{0}?$", this.StringWildCard); } }

        public override string FilterString
        {
            get
            {
                // A lone "*" would match everything, so it gives no filter. The check is for "*"
                // even when StringWildCard is different.
                return (this.IsEmpty || this.FilterClause.Equals("*")) ? "" : this.BuildFilterString(this.Name);
            }
        }

        protected string BuildFilterString(string token)
        {
            // [, ] and % are wrapped in brackets so that LIKE treats them literally; trailing
            // spaces are dropped.
            string FilterTxt = Regex.Replace(this.FilterClause, @"(?<chr>[\[\]%])", "[${chr}]").TrimEnd();
            // * becomes the configured wildcard, and single quotes are doubled for the string
            // literal.
            FilterTxt = FilterTxt.Replace("*", this.StringWildCard).Replace("'", "''");
            // A trailing wildcard is added when missing, so matching is at least prefix-style.
            // With wildcard "%", clause "*ab" becomes "%ab" and then Name LIKE '%ab%'.
            return token + " LIKE '" + FilterTxt + (FilterTxt.EndsWith(this.StringWildCard) ? "'" : this.StringWildCard + "'");
        }
    }

    /// <summary>
    /// Applies the same LIKE pattern to several columns joined by OR; with no field list it uses
    /// only Name.
    /// </summary>
    public class MultiStringCriterion : StringTextCriterion
    {
        public MultiStringCriterion(string name, string stringWildCard = "*", string[] filterFieldNames = null) : base(name, stringWildCard)
        {
            if (filterFieldNames == null)
                this.FilterFieldNames = new string[] { name };
            else
                this.FilterFieldNames = filterFieldNames;
        }

        public override string FilterString
        {
            get
            {
                // Fields A and B with clause "x" and wildcard "*" give (A LIKE 'x*' OR B LIKE
                // 'x*').
                return (this.IsEmpty || this.FilterClause.Equals("*")) ? "" : "(" + String.Join(" OR ", this.FilterFieldNames.Select(s => this.BuildFilterString(s)).ToArray()) + ")";
            }
        }
        string[] FilterFieldNames;
    }

    /// <summary>
    /// A set is itself an ICriterion, so sets can nest inside other sets. FilterChanged reports any
    /// change, while FilteringRequested is raised separately by subclasses.
    /// </summary>
    public abstract class FilterCriteriaSet : ICriterion
    {
        public string Name { get; set; }
        /// <summary>
        /// Returns "TRUE" unless overridden, so HasValue is true for a set that does not override
        /// it.
        /// </summary>
        public virtual string FilterString { get { return "TRUE"; } }

        public event EventHandler FilteringRequested;
        protected virtual void OnFilteringRequested(EventArgs e)
        {
            if (this.FilteringRequested != null)
                this.FilteringRequested(this, e);
        }

        public event EventHandler FilterChanged;
        protected virtual void OnFilterChanged(EventArgs e)
        {
            if (this.FilterChanged != null)
                this.FilterChanged(this, e);
        }
        public virtual bool HasValue { get { return this.FilterString.Length > 0; } }

        public override string ToString()
        {
            return String.Format("{0}('{1}':\"{2}\")", this.GetType().Name, this.Name, this.FilterString);
        }

        protected FilterCriteriaSet() { }
    }

    public class DGVSelectionCriteriaSet : FilterCriteriaSet
    {
        protected List<ICriterion> Criteria;
        /// <summary>
        /// Read on each FilterString call, so a change takes effect at the next read without
        /// raising FilterChanged.
        /// </summary>
        public bool combineWithOr;

        /// <summary>
        /// Each added criterion's FilterChanged is watched; with fireFilteringRequestedEvent, its
        /// changes also raise FilteringRequested. Duplicates are not checked. The result is null
        /// when the item is not a Criterion, such as a nested set.
        /// </summary>
        public Criterion AddCriterion(ICriterion criterion, bool fireFilteringRequestedEvent = true)
        {
            Criteria.Add(criterion);
            criterion.FilterChanged += this.criterion_FilterChanged;
            if (fireFilteringRequestedEvent)
            {
                criterion.FilterChanged += this.criterion_FilteringRequested;
            }
            return criterion as Criterion;
        }

        public ICriterion this[string name]
        {
            get
            {
                // First throws InvalidOperationException when no criterion has that name; with
                // duplicate names, the earliest one added is returned.
                return this.Criteria.First(e => e.Name == name);
            }

            set
            {
                // The setter ignores the index name and appends value under its own Name, with
                // FilteringRequested enabled.
                this.AddCriterion(value);
            }
        }

        public bool Contains(string criterionName)
        {
            return this.Criteria.Any(e => e.Name == criterionName);
        }

        public bool IsEmpty { get { return this.Criteria.Count == 0; } }


        private void criterion_FilterChanged(object sender, EventArgs e)
        {
            // The changed criterion is passed on in ValueEventArgs, so listeners of the set can
            // tell which criterion changed.
            this.OnFilterChanged(new ValueEventArgs<ICriterion>(sender as ICriterion));
        }

        private void criterion_FilteringRequested(object sender, EventArgs e)
        {
            this.OnFilteringRequested(e);
        }

        public override string FilterString
        {
            get
            {
                string connector = this.combineWithOr ? " OR " : " AND ";
                // Only criteria with HasValue contribute. A=1 and B LIKE 'x*' give A=1 AND B LIKE
                // 'x*', or (A=1 OR B LIKE 'x*') in OR mode. With no contributing criteria the
                // result is "".
                string retVal = String.Join(connector, this.Criteria.Where(iCri => iCri.HasValue).Select(iCri => iCri.FilterString).ToArray());
                // The parentheses keep an OR group intact when this set is nested inside an AND
                // set.
                if (this.combineWithOr && retVal.Length > 0)
                    return "(" + retVal + ")";
                return retVal;
            }
        }

        public DGVSelectionCriteriaSet(bool CombineWithOr = false) : base()
        {
            this.Criteria = new List<ICriterion>();
            this.combineWithOr = CombineWithOr;
        }
    }

    public class DGVQueryBaseCriteriaSet : DGVSelectionCriteriaSet
    {
        public string QueryTemplate;

        public DGVQueryBaseCriteriaSet(bool CombineWithOr = false) : base(CombineWithOr) { }

        public virtual string Query
        {
            get
            {
                // WHERE is added only when there is a filter, so an empty set leaves the query
                // unfiltered.
                return (FilterString.Length > 0) ? " WHERE " + FilterString : "";
            }
        }
        public override string ToString()
        {
            return String.Format("{0}('{1}':\"{2}\")", this.GetType().Name, this.Name, this.Query);
        }
    }

    public class DGVQueryCriteriaSet : DGVQueryBaseCriteriaSet
    {
        public DGVQueryCriteriaSet(bool CombineWithOr = false) : base(CombineWithOr) { }

        public override string Query
        {
            get
            {
                // QueryTemplate must contain a {0} placeholder for the WHERE part: "SELECT * FROM
                // T{0}" with filter A=1 gives SELECT * FROM T WHERE A=1. A null template makes
                // string.Format throw.
                return string.Format(this.QueryTemplate, base.Query); 
            }
        }
    }
}
