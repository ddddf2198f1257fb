/*
 * Search criteria that turn a value from a search control, passed to Set, into a filter fragment
 * stored in FilterClause. A true/false, an account number or the shared match-code settings decide
 * whether the fragment is cleared or built. RCStateLimitedCriterion keeps a "{0}" placeholder in
 * its clause and fills it with Name only when FilterString is read. MineOnlyCriterion updates and
 * raises OnValueChanged only when the value differs from LastValue. MatchCodeCriterion ignores its
 * argument and reads the Variables singleton, joining per-code alternatives with OR and then
 * ANDing adapter and add-on/measure-point conditions onto them.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
	/// <summary>
	/// This criterion limits search result to include only tools that:
	///  are released or (RC IS NOT NULL AND RC is withing mentioned states)
	/// </summary>
	public class RCStateLimitedCriterion : BoolValueCriterion
	{
		/// <summary>
		/// The state limit defaults to Release when the caller gives none.
		/// </summary>
		public RCStateLimitedCriterion(string name, RevisionStates _RCStateIDLimit = RevisionStates.Release) : base(name)
		{
			RCStateIDLimit = _RCStateIDLimit;
		}
		private RevisionStates RCStateIDLimit { get; set; }
		public override void Set(object valueExpression)
		{
			// A non-bool argument makes this cast throw InvalidCastException.
			bool show = (bool)valueExpression;
			if (show)
			{
				// True means no limit is wanted, so the clause is cleared rather than built.
				Reset();
			}
			else
			{
				// "{0}" is passed as a format argument so the placeholder survives into
				// FilterClause; the limit is written as the enum's integer value, and rows with no
				// state (NULL) still pass.
				FilterClause = String.Format("({0}<={1} OR {0} IS NULL)", "{0}", (int)RCStateIDLimit);
			}
		}
		public override string FilterString
		{
			get
			{
				// Fills the stored placeholder with the column name; with Name "RCState" the
				// clause becomes "(RCState<=N OR RCState IS NULL)", where N is the limit's integer
				// value.
				return String.Format(FilterClause, Name);
			}
		}

	}

	/// <summary>
	/// Account limiter for:
	///   Units: DSum>=1 AND State=2
	/// </summary>
	public class PartAvailabilityCriterion : LimitedIntCriterion
	{
		/// <summary>
		/// AccountNr reads and writes the base Value, so Set changes both.
		/// </summary>
		public int AccountNr
		{
			get
			{
				return Value;
			}
			set
			{
				Value = value;
			}
		}

		public PartAvailabilityCriterion(string name) : base(name)
		{
		}
		public override void Set(object valueExpression)
		{
			// A null argument converts to 0, which takes the reset branch below.
			AccountNr = Convert.ToInt32(valueExpression);
			if (AccountNr == 0)
			{
				Reset();
			}
			else
			{
				// The clause starts with "=", so it only forms a full condition when it follows a
				// column reference; account 5 gives "=5 AND DSum>=1 AND State=2".
				FilterClause = String.Format("={0} AND DSum>=1 AND State={1}", AccountNr, 2);
			}
		}
	}

	public class MineOnlyCriterion : BoolValueCriterion
	{

		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		public MineOnlyCriterion(string name) : base(name) { }

		public override void Set(object valueExpression)
		{
			bool show = (bool)valueExpression;
			// Setting the same value twice raises no event and leaves the clause as it is.
			if (show != LastValue)
			{
				LastValue = show;
				// An empty clause stands for no restriction when the flag is false.
				FilterClause = show ? "Len(User)>0" : ""; // If we have value in "User" only then it is our tool.
				OnValueChanged((bool)valueExpression);
			}
		}
		public override string FilterString
		{
			get
			{
				// Unlike RCStateLimitedCriterion, the clause is returned unformatted, so Name is
				// not put into it.
				return FilterClause;
			}
		}
	}

	public class MatchCodeCriterion : Criterion
	{

		public MatchCodeCriterion(string name) : base(name)
		{

		}

		/// <summary>
		/// Filter for up to three match-codes with different units(mm, cm, inch)
		/// </summary>
		public override void Set(object valueExpression)
		{
			// All match-code inputs come from this shared instance, not from valueExpression.
			Variables variables = Variables.GetInstance();

			//Check if toolmatchcodes (length and diameter) are set
			if (variables.ToolDirectionC)
			{
				//length match-codes
				if (variables.ToolMatchC1 != null || variables.ToolMatchC2 != null || variables.ToolMatchC3 != null)
				{
					// Each non-null C code adds one MatchM1 equality; C1 = 4 and C3 = 7 give
					// "((MatchM1 = 4) OR (MatchM1 = 7))".
					List<String> matchCSelections = new List<string>();
					if (variables.ToolMatchC1 != null)
					{
						matchCSelections.Add("(MatchM1 = " + variables.ToolMatchC1.Value.ToString() + ")");
					}
					if (variables.ToolMatchC2 != null)
					{
						matchCSelections.Add("(MatchM1 = " + variables.ToolMatchC2.Value.ToString() + ")");
					}
					if (variables.ToolMatchC3 != null)
					{
						matchCSelections.Add("(MatchM1 = " + variables.ToolMatchC3.Value.ToString() + ")");
					}
					FilterClause = "(" + String.Join(" OR ", matchCSelections.ToArray()) + ")";
				}
				else
				{
					// "(0 = 1)" is never true, so no row matches when no code is set.
					FilterClause = "(0 = 1)";
				}
			}
			else
			{
				//diameter match-codes
				if (variables.ToolMatchM1 != null)
				{
					// In this direction the single M1 value is compared against each of the three
					// MatchC columns.
					List<String> matchMSelections = new List<string>();
					matchMSelections.Add("(MatchC1 = " + variables.ToolMatchM1.Value.ToString() + ")");
					matchMSelections.Add("(MatchC2 = " + variables.ToolMatchM1.Value.ToString() + ")");
					matchMSelections.Add("(MatchC3 = " + variables.ToolMatchM1.Value.ToString() + ")");
					FilterClause = "(" + String.Join(" OR ", matchMSelections.ToArray()) + ")";
				}
				else
				{
					FilterClause = "(0 = 1)";
				}
			}

			// The extra conditions are ANDed onto the clause built above, and only when
			// ToolMatchNone is false.
			if (!variables.ToolMatchNone)
			{
				List<String> AddOnOrMeasPointSelections = new List<string>();

				if (variables.ToolMachineMatch != null)
				{
					// Rows without an adapter pass; rows with one must have MatchM1 equal to the
					// machine match code.
					FilterClause += " AND (Adapter = 0 OR (Adapter <> 0 AND MatchM1 = " + variables.ToolMachineMatch.Value + "))";
				}

				// Add-on or measure-point rows pass this group whatever the detailed match-code
				// test below returns.
				AddOnOrMeasPointSelections.Add("(AddOn <> 0) OR (MeasurePoint <> 0)");

				if (variables.ToolDirectionC)
				{
					AddOnOrMeasPointSelections.Add(MatchCodesCFilter(variables.ToolMatchC1, variables.ToolMatchCMode1, variables.ToolMatchCMin1, variables.ToolMatchCMax1,
						variables.ToolMatchC2, variables.ToolMatchCMode2, variables.ToolMatchCMin2, variables.ToolMatchCMax2,
						variables.ToolMatchC3, variables.ToolMatchCMode3, variables.ToolMatchCMin3, variables.ToolMatchCMax3));
				}
				else
				{
					AddOnOrMeasPointSelections.Add(MatchCodesMFilter(variables.ToolMatchM1, variables.ToolMatchMMode1, variables.ToolMatchSize1));
				}

				// The outer parentheses keep the inner ORs from escaping the preceding AND.
				FilterClause += " AND (" + String.Join(" OR ", AddOnOrMeasPointSelections.ToArray()) + ")";
			}
		}

		/// <summary>
		/// Each code with a value yields "(MatchM1 = code) AND mode test": mode 1 accepts any size,
		/// mode 2 requires MatchSize1 equal to the min, and mode 3 requires MatchSize1 between min
		/// and max inclusive.
		/// </summary>
		private string MatchCodesCFilter(int? C1, short CMode1, float CMin1, float CMax1, int? C2, short CMode2, float CMin2, float CMax2, int? C3, short CMode3, float CMin3, float CMax3)
		{
			string CMin1Str = Invariant.ToStr(CMin1);
			string CMax1Str = Invariant.ToStr(CMax1);
			string CMin2Str = Invariant.ToStr(CMin2);
			string CMax2Str = Invariant.ToStr(CMax2);
			string CMin3Str = Invariant.ToStr(CMin3);
			string CMax3Str = Invariant.ToStr(CMax3);

			List<String> MatchCs = new List<string>();

			// With no codes set, the result is the never-true "(0=1)".
			if (!C1.HasValue && !C2.HasValue && !C3.HasValue)
				return "(0=1)";

			if (C1.HasValue)
			{
				var C1Filter = "(MatchM1 = " + C1.Value + ") AND ";
				switch (CMode1)
				{
					case 1: // Universal
						C1Filter += "(1=1)";
						break;
					case 2: //Fix
						C1Filter += "(" + CMin1Str + " = MatchSize1)";
						break;
					case 3: //Range
						// For min 10 and max 20, the range keeps rows whose MatchSize1 lies from
						// 10 to 20.
						C1Filter += "((" + CMax1Str + ">=MatchSize1) AND (" + CMin1Str + "<=MatchSize1))";
						break;
				}
				MatchCs.Add("(" + C1Filter + ")");
			}
			if (C2.HasValue)
			{
				var C2Filter = "(MatchM1 = " + C2.Value + ") AND ";
				switch (CMode2)
				{
					case 1: // Universal
						C2Filter += "(1=1)";
						break;
					case 2: //Fix
						C2Filter += "(" + CMin2Str + " = MatchSize1)";
						break;
					case 3: //Range
						C2Filter += "((" + CMax2Str + ">=MatchSize1) AND (" + CMin2Str + "<=MatchSize1))";
						break;
				}
				MatchCs.Add("(" + C2Filter + ")");
			}
			if (C3.HasValue)
			{
				var C3Filter = "(MatchM1 = " + C3.Value + ") AND ";
				switch (CMode3)
				{
					case 1: // Universal
						C3Filter += "(1=1)";
						break;
					case 2: //Fix
						C3Filter += "(" + CMin3Str + " = MatchSize1)";
						break;
					case 3: //Range
						C3Filter += "((" + CMax3Str + ">=MatchSize1) AND (" + CMin3Str + "<=MatchSize1))";
						break;
				}
				MatchCs.Add("(" + C3Filter + ")");
			}

			var combined = string.Join(" OR ", MatchCs.ToArray());
			// The NOT NULL guard is ANDed in front of the ORed per-code tests.
			return "(NOT MatchM1 IS NULL) AND (" + combined + ")";
		}

		/// <summary>
		/// One template with a {0} column suffix is formatted for suffixes 1 to 3 and the results
		/// are ORed, so M1 may match any of the row's three stored codes under that code's stored
		/// mode.
		/// </summary>
		private string MatchCodesMFilter(int? M1, short MMode1, float Size1)
		{
			List<String> MatchCs = new List<string>();
			string Val1 = Invariant.ToStr(Size1);
			if (M1 == null)
				return "(0=1)";

			// For M1 = 5 and Size1 = 12, suffix 2 gives "(MatchC2 = 5)" with mode 2 requiring
			// MatchCMin2 = 12, or mode 3 requiring 12 between MatchCMin2 and MatchCMax2.
			string Filter = ("(NOT MatchC{0} IS NULL) AND (MatchC{0} = " + M1.Value + ") "
									+ "AND ((MatchCMode{0} = 1) "
									+ "OR ((MatchCMode{0} = 2) AND (MatchCMin{0} = " + Val1 + ")) "
									+ "OR ((MatchCMode{0} = 3) AND ((" + Val1 + "<=MatchCMax{0}) AND (" + Val1 + ">=MatchCMin{0}))))");

			for (int i = 1; i <= 3; i++)
			{
				MatchCs.Add(String.Format(Filter, i));
			}
			// The result has no outer parentheses; the caller at the AND step wraps it.
			return String.Join(" OR ", MatchCs.ToArray());
		}
	}
}
