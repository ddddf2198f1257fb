/*
 * Exports tool assemblies from the tool database to a CAM system. A subclass supplies the CAM
 * identity and its tool types, and this base class loads each tool with its parts, cut data and
 * list or machine context into toolDataContainer objects collected in WTTools. SetEnvironment must
 * run first, because it registers the CAM row and declares the tool types. One of the generate
 * methods then fills WTTools, generateShapes or generateGeo runs the external shape executable on
 * a background worker and marks produced shapes in CAMtools, and the subclass's
 * generateExchangeFiles writes the result. UserModelsPath, the remembered material choice, the
 * store flag and the progress form are static, so every generator in the process shares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Datos.TALLANOR.Util;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;
using TalreVo.Mappings;
using Datos.WTTechnology;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;

namespace Datos.WTCAMInterface
{
	/// <summary>
	/// Subclasses implement the CAM identity properties, DeclareCAMToolTypes to fill CAMToolTypes,
	/// and generateExchangeFiles, which consumes WTTools.
	/// </summary>
	public abstract class IFDataGenerator
	{
		public const int NumOfWTCoolantTypes = 10;
		/// <summary>
		/// Filled by generateTool with one entry per exported tool, in generation order; a tool
		/// skipped for a missing cutting or name-giving flag never appears here.
		/// </summary>
		protected List<toolDataContainer> WTTools;
		/// <summary>
		/// Set by generateList from the ToolLists row; read by the List branch of cut data
		/// selection and by the /L shape argument, so it stays null in tool and machine exports.
		/// </summary>
		protected toolListDataContainer ToolList;
		protected WTDataProvider wtDP;
		protected string LanriNorAppPath;
		protected string ShapeExePath;
		protected string OutputPath;
        /// <summary>
        /// Static, so the last SetEnvironment call sets it for all instances; it is both the
        /// working directory and the output folder for the shape executable.
        /// </summary>
        protected static string UserModelsPath;
		/// <summary>
		/// Each table holds the result of the latest query and is overwritten per tool or per part;
		/// the field readers below read only row 0.
		/// </summary>
		protected DataTable ToolsTable;
		protected DataTable ToolPartsTable;
		protected DataTable PartsTable;
		protected DataTable ToolListTable;

		/// <summary>
		/// Created unsignaled by startShapeBW and set in the finally block of GenerateShapes, so a
		/// waiter is released even when shape generation throws.
		/// </summary>
		public static ManualResetEvent WaitForShape;

		public abstract int CAMID { get; }
		public abstract string CAMTag { get; }
		public abstract string CAMName { get; }
		public abstract int NumOfCutDataInCAMTool { get; }

		public abstract void generateExchangeFiles();

		/// <summary>
		/// Must be called before any generate method: wtDP has to be assigned before
		/// createInterfaceCode queries the database, and DeclareCAMToolTypes fills the CAMToolTypes
		/// list that GetCAMToolType relies on. WTTools is replaced with an empty list, so calling
		/// this again discards tools already generated.
		/// </summary>
		public void SetEnvironment(WTDataProvider wtDP, string OutputPath, string UserModelsPath, string LanriNorAppPath)
		{
			this.wtDP = wtDP;
			this.OutputPath = OutputPath;
			IFDataGenerator.UserModelsPath = UserModelsPath;
			this.LanriNorAppPath = LanriNorAppPath;
			this.WTTools = new List<toolDataContainer>();
			createInterfaceCode();
			DeclareCAMToolTypes();
			// The shape executable is looked for beside the running application first, then in the
			// directory of the fourth argument; if neither location has it, CheckShapeExeVersion
			// throws later.
			this.ShapeExePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WTxTShape.exe");
			if (!File.Exists(this.ShapeExePath))
				this.ShapeExePath = Path.Combine(Path.GetDirectoryName(this.LanriNorAppPath), "WTxTShape.exe");
		}

		protected abstract void DeclareCAMToolTypes();

		/// <summary>
		/// Upserts this CAM into the CAMs table. It inserts when no row has CAMID and updates
		/// otherwise; either way the row is made visible and the tag is stored with a leading
		/// slash, so tag AB is saved as /AB.
		/// </summary>
		protected void createInterfaceCode()
		{
			string sqlQuery = "SELECT ID FROM CAMs WHERE ID = @Id";
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			if (WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { new QueryParametersDefinition("@Id", DbType.Int32, 0, this.CAMID) })).Rows.Count == 0)
				sqlQuery = "INSERT INTO CAMs ([Name], [Tag], [Visible], [ID]) Values( @Name, @Tag, 1, @Id );";
			else
				sqlQuery = "UPDATE CAMs SET [Name] = @Name, [Tag] = @Tag, [Visible] = 1 WHERE ID = @Id;";
			this.wtDP.ExecuteNonQuery(sqlQuery, new string[] { "@Name", "@Tag", "@Id" }, new object[] { this.CAMName, "/" + this.CAMTag, this.CAMID });
		}

		/// <summary>
		/// Picks this CAM's style code out of a slash-separated field of the current tool row.
		/// Example with CAMTag AB: a Comment of '/XY05 /AB12' splits into '', 'XY05 ' and 'AB12'.
		/// The first trimmed entry that is longer than two characters and starts with AB gives
		/// '12'. If no entry matches, toolDataField keeps the value it already had.
		/// </summary>
		protected void getToolClass(string fieldName, ref string toolDataField, int CAMID)
		{
			List<string> StyleArray = new List<string>(this.ToolsTable.Rows[0][fieldName].ToString().Split('/'));
			string CAMStyle = "";
			foreach (string style in StyleArray)
			{
				CAMStyle = style.Trim();
				if (CAMStyle.Length > 2 && CAMStyle.StartsWith(this.CAMTag, StringComparison.InvariantCultureIgnoreCase))
				{
					toolDataField = CAMStyle.Substring(2);
					break;
				}
			}
		}

		#region wtDplocalGetField

		/// <summary>
		/// Each overload reads the named column from row 0 of ToolsTable, so it is valid only after
		/// generateTool has loaded that table. DBNull becomes null, which the Convert methods map
		/// to 0, false, an empty string or DateTime.MinValue.
		/// </summary>
		private void wtDpGetField(string fieldName, ref int Variable)
		{
			Variable = Convert.ToInt32(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}

		private void wtDpGetField(string fieldName, ref double Variable)
		{
			Variable = (double)Convert.ToDecimal(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}

		private void wtDpGetField(string fieldName, ref string Variable)
		{
			Variable = Convert.ToString(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}

		private void wtDpGetField(string fieldName, ref bool Variable)
		{
			Variable = Convert.ToBoolean(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}

		/// <summary>
		/// Unlike the other overloads, this one casts instead of converting, so the column must
		/// hold a boxed int or DBNull; DBNull gives null.
		/// </summary>
		private void wtDpGetField(string fieldName, ref int? Variable)
		{
			Variable = (int?)(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}

		/// <summary>
		/// Returns the raw column value, with DBNull mapped to null.
		/// </summary>
		private void wtDpGetField(string fieldName, ref object Variable)
		{
			Variable = this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName];
		}
		private void wtDpGetField(string fieldName, ref DateTime Variable)
		{
			Variable = Convert.ToDateTime(this.ToolsTable.Rows[0][fieldName] == DBNull.Value ? null : this.ToolsTable.Rows[0][fieldName]);
		}
		/// <summary>
		/// These read row 0 of PartsTable, which GetPart overwrites on every call, so they see the
		/// part that was fetched most recently.
		/// </summary>
		private void wtDpPartGetField(string fieldName, ref int Variable)
		{
			Variable = Convert.ToInt32(this.PartsTable.Rows[0][fieldName] == DBNull.Value ? null : this.PartsTable.Rows[0][fieldName]);
		}

		private void wtDpPartGetField(string fieldName, ref double Variable)
		{
			Variable = (double)Convert.ToDecimal(this.PartsTable.Rows[0][fieldName] == DBNull.Value ? null : this.PartsTable.Rows[0][fieldName]);
		}

		private void wtDpPartGetField(string fieldName, ref string Variable)
		{
			Variable = Convert.ToString(this.PartsTable.Rows[0][fieldName] == DBNull.Value ? null : this.PartsTable.Rows[0][fieldName]);
		}

		private void wtDpPartGetField(string fieldName, ref bool Variable)
		{
			Variable = Convert.ToBoolean(this.PartsTable.Rows[0][fieldName] == DBNull.Value ? null : this.PartsTable.Rows[0][fieldName]);
		}

		#endregion

		#region dtSetField

		/// <summary>
		/// Helpers for a single field value that use the same DBNull-to-null mapping as the readers
		/// above; for example, a DBNull T column yields a T-number of 0.
		/// </summary>
		public static int dtSetField_int(object rowField)
		{
			return Convert.ToInt32(rowField == DBNull.Value ? null : rowField);
		}
		
		public static double dtSetField_double(object rowField)
		{
			return (double)Convert.ToDecimal(rowField == DBNull.Value ? null : rowField);
		}
		
		public static string dtSetField_string(object rowField)
		{
			return Convert.ToString(rowField == DBNull.Value ? null : rowField);
		}

		public bool dtSetField_bool(object rowField)
		{
			return Convert.ToBoolean(rowField == DBNull.Value ? null : rowField);
		}

		#endregion

		/// <summary>
		/// Exports one tool without list context, so the private overload looks up the machine name
		/// itself and takes the T-number from the tool row.
		/// </summary>
		public virtual void generateTool(string toolID)
		{
			generateTool(toolID, "", "", "");
		}

		/// <summary>
		/// Builds one toolDataContainer and appends it to WTTools. In order, it loads the tool row,
		/// its non-measuring parts, the measure point and each part's details for the influence
		/// sums. It then reads the tool fields, the machine relation, the list or machine data, the
		/// CAMtools flags and this CAM's style, and finally the cut data, which may open dialogs.
		/// It throws WTException when the tool number does not exist.
		/// </summary>
		private void generateTool(string toolID, string listName, string listMachineName, string listToolID)
		{
			QueryParametersDefinition toolIDParameter = new QueryParametersDefinition("toolID", DbType.Int32, 0, toolID);
			QueryParametersDefinition CAMIDParameter = new QueryParametersDefinition("CamID", DbType.Int32, 0, this.CAMID);
			toolDataContainer toolData = new toolDataContainer();
			// toolID must parse as a number here; the same string is also passed as the Int32
			// query parameter.
			toolData.Nr = Convert.ToInt64(toolID);
			string sqlQuery = "SELECT Tools.Nr, Tools.[T-Number] as TNumber, Classes.Comment, Classes.Name, Tools.MachineNr, "
				+ "Tools.Descript, Tools.Design, Tools.Sort, Tools.Coolent, CoolentTypes.CoolentType as CoolentTypeName, "
				+ "Tools.CenterCut, Tools.Sense, Tools.Teeth, Tools.CRadius, Tools.DMC, Tools.NonMetric, ABS(NonMetric) AS ABSNonMetric, Tools.LColl, "
				+ "Tools.X1, Tools.Z1, Tools.Dp, Tools.MaskNr, Tools.C1, Tools.C2, Tools.C3, Tools.C4, Tools.C5, Tools.C6, Tools.C7, Tools.C8, "
				+ "Tools.C9, Tools.C10, Tools.C11, Tools.C12, Tools.C13, Tools.C14, Tools.C15, Tools.[Width] AS ToolWidth, "
				+ "Tools.CWidth AS ToolCWidth, Tools.[Length] AS ToolLength, Tools.p, Tools.RColl, Tools.CLength, Tools.CArc AS ToolCArc, "
				+ "Tools.CMainArc AS ToolCMainArc, Tools.CoolentType, Tools.g, Tools.Da AS ToolDA, Tools.La AS ToolLA, Tools.v2, "
				+ "Tools.OldName, Tools.Drawing, ClassNr, Tools.Weight, Tools.Xc, Tools.MSign, Tools.ReplacedBy, Tools.MDate, Tools.Orientation "
				+ "FROM CoolentTypes RIGHT JOIN (Tools LEFT JOIN Classes ON Tools.ClassNr = Classes.Nr) ON  CoolentTypes.Nr = Tools.CoolentType "
				+ "WHERE (Tools.Nr=@toolID)";
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			this.ToolsTable = WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { toolIDParameter }));
			if (this.ToolsTable.Rows.Count == 0)
				throw new WTException(string.Format("Tool assembly Nr. {0} doesn't exist in LanriNor database.", toolID));

			sqlQuery = "SELECT Tools.Nr, Parts.NameGiving AS NG, Parts.DMC, ToolParts.Pos, ToolParts.AdjDMVal, ToolParts.AdjZVal, " 
				+ "ToolParts.AdjArcVal, ToolParts.AdjXVal, ToolParts.PartID, Parts.Cutter, Parts.Adapter, Parts.ZInfluence, "
				+ "Parts.ZConflict, Parts.MaskNr, Classes.Name AS ClassName, Parts.Descript, Parts.NonMetric, "
				+ "Parts.NeckDia, Parts.DMMin, Parts.DMMax " 
				+ "FROM Classes RIGHT JOIN (Tools INNER JOIN (Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID) ON "
				+ "Tools.Nr = ToolParts.ToolNr) ON Classes.Nr = Parts.UClass " 
				+ "WHERE (((Tools.Nr)=@toolID) AND ((Parts.MeasurePoint)=0)) ORDER BY ToolParts.Pos;";
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			this.ToolPartsTable = WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { toolIDParameter }));
			// Rows arrive in Pos order; the loop below relies on this, because each part's offset
			// is rotated by the arcs of the parts before it.
			foreach (DataRow dr in ToolPartsTable.Rows)
				toolData.PartsArray.Add(new ToolParts(dr));

			sqlQuery = "SELECT ToolParts.Pos, ToolParts.AdjDMVal, ToolParts.AdjZVal " +
				"FROM Parts INNER JOIN ToolParts ON Parts.ID = ToolParts.PartID WHERE (((ToolParts.ToolNr)=@toolID) AND ((Parts.MeasurePoint)<>0)) ORDER BY ToolParts.Pos DESC;";
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			// Measuring-point parts are kept out of the parts list and handled here; with ORDER BY
			// Pos DESC, the row used is the one with the highest Pos.
			using (DataTable MeasureTable = WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { toolIDParameter })))
				if (MeasureTable.Rows.Count > 0)
					toolData.MeasurePoint = new MeasurePoint(MeasureTable.Rows[0]);
			//Find out cutting, name giving and holding part
			foreach (ToolParts TPart in toolData.PartsArray)
			{
				// This costs one extra query per part. Later flags win, so with two cutting parts
				// the last one in Pos order becomes PartCut, while only the first adapter becomes
				// PartHold.
				Part tmpPart = GetPart(TPart);
				if (TPart.Cutter)
					toolData.PartCut = tmpPart;
				if (TPart.NG)
					toolData.PartNG = tmpPart;
				if (TPart.Adapter && toolData.PartHold == null)	//if there are more than one adapter in parts list will be used the first
					toolData.PartHold = tmpPart;
				// Parts with MaskNr 15 do not add to sumarcinfl; for other parts, a non-zero
				// AdjArcVal on the tool part replaces the part's own ArcInfluence.
				if (tmpPart.MaskNr != 15)
				{
					if (TPart.AdjArcVal == 0)
						toolData.sumarcinfl += tmpPart.ArcInfluence;
					else
						toolData.sumarcinfl += TPart.AdjArcVal;
				}
				// These three sums ignore MaskNr and the adjusted value and always add the part's
				// own influences; sumarcinflY adds ArcInfluence.
				toolData.sumarcinflX += tmpPart.ArcInfluenceX;
				toolData.sumarcinflY += tmpPart.ArcInfluence;
				toolData.sumarcinflZ += tmpPart.ArcInfluenceZ;

				// A zero adjustment means the part's own value is used, so an adjustment of
				// exactly zero cannot override a non-zero part influence.
				double XInfluence = TPart.AdjXVal == 0 ? tmpPart.XInfluence : TPart.AdjXVal;
				double ZInfluence = TPart.AdjZVal == 0 ? tmpPart.ZInfluence : TPart.AdjZVal;
				double ArcInfluence = TPart.AdjArcVal == 0 ? tmpPart.ArcInfluence : TPart.AdjArcVal;

				// Rotates this part's X/Z offset by the arc accumulated from the previous parts,
				// in degrees, before adding this part's own arc. Example: a first part with arc
				// 90, X 0 and Z 50 adds Z 50 at angle 0. A second part with X 10 and Z 20 is then
				// rotated by 90, giving X = 0·10 + 1·20 = 20 and Z = 0·20 − 1·10 = −10.
				double tmpXinf = ((Math.Cos(toolData.SumArcInfluence * Math.PI / 180) * XInfluence) + (Math.Sin(toolData.SumArcInfluence * Math.PI / 180) * ZInfluence));
				double tmpZinf = ((Math.Cos(toolData.SumArcInfluence * Math.PI / 180) * ZInfluence) - (Math.Sin(toolData.SumArcInfluence * Math.PI / 180) * XInfluence));
				toolData.ToolShiftX += tmpXinf;
				toolData.ToolShiftZ += tmpZinf;
				toolData.SumArcInfluence += ArcInfluence;
			}
			// Without any adapter, the part with the lowest Pos becomes the holder; the sort
			// reorders PartsArray in place.
			if (toolData.PartHold == null && toolData.PartsArray.Count > 0)
			{
				toolData.PartsArray.Sort((ToolParts tp1, ToolParts tp2) => tp1.Pos.CompareTo(tp2.Pos));
				toolData.PartHold = GetPart(toolData.PartsArray[0]);
			}
			// The tool is left out of WTTools; when Quiet is set, this happens without a message.
			if (toolData.PartNG == null || toolData.PartCut == null)
			{
				if (!WTCAMInterfaceApp.Quiet)
					MessageBox.Show("There is no \"isCutting\" or no \"isNameGiving\" flag defined (in Tool " + toolID + "). The tool will not be exported.", WTCAMInterfaceApp.AppBaseName);
				return;
			}
			// The tool counts as monoblock when the name-giving part and the holding part have the
			// same part ID.
			toolData.IsMonoBlockTool = toolData.PartNG.ID == toolData.PartHold.ID;

			// These reads depend on ToolsTable still holding this tool's row. The names are the
			// column aliases from the first query, and ToolCArc fills both CArc and v1.
			wtDpGetField("Design", ref toolData.Design);
			wtDpGetField("DMC", ref toolData.DMC);
			wtDpGetField("CRadius", ref toolData.CRadius);
			wtDpGetField("LColl", ref toolData.LColl);
			wtDpGetField("Sense", ref toolData.Sense);
			wtDpGetField("Sort", ref toolData.Sort);
			wtDpGetField("Descript", ref toolData.Descript);
			wtDpGetField("Name", ref toolData.ClassesName);
			wtDpGetField("Coolent", ref toolData.Coolent);
			wtDpGetField("CenterCut", ref toolData.CenterC);
			wtDpGetField("ToolLength", ref toolData.Length);
			wtDpGetField("Teeth", ref toolData.Teeth);
			wtDpGetField("X1", ref toolData.X1);
			wtDpGetField("Z1", ref toolData.Z1);
			wtDpGetField("NonMetric", ref toolData.NonMetric);
			wtDpGetField("ToolWidth", ref toolData.Width);
			wtDpGetField("ToolCWidth", ref toolData.CWidth);
			wtDpGetField("p", ref toolData.p);
			wtDpGetField("DP", ref toolData.Dp);
			wtDpGetField("MaskNr", ref toolData.MaskNr);
			wtDpGetField("C1", ref toolData.C1);
			wtDpGetField("C2", ref toolData.C2);
			wtDpGetField("C3", ref toolData.C3);
			wtDpGetField("C4", ref toolData.C4);
			wtDpGetField("C5", ref toolData.C5);
			wtDpGetField("C6", ref toolData.C6);
			wtDpGetField("C7", ref toolData.C7);
			wtDpGetField("C8", ref toolData.C8);
			wtDpGetField("C9", ref toolData.C9);
			wtDpGetField("C10", ref toolData.C10);
			wtDpGetField("C11", ref toolData.C11);
			wtDpGetField("C12", ref toolData.C12);
			wtDpGetField("C13", ref toolData.C13);
			wtDpGetField("C14", ref toolData.C14);
			wtDpGetField("C15", ref toolData.C15);
			wtDpGetField("ToolCMainArc", ref toolData.CMainArc);
			wtDpGetField("ToolCArc", ref toolData.CArc);
			wtDpGetField("RColl", ref toolData.RColl);
			wtDpGetField("CLength", ref toolData.CLength);
			wtDpGetField("g", ref toolData.g);
			wtDpGetField("ToolDA", ref toolData.Da);
			wtDpGetField("ToolLA", ref toolData.La);
			wtDpGetField("ToolCArc", ref toolData.v1);
			wtDpGetField("v2", ref toolData.v2);
			wtDpGetField("CoolentType", ref toolData.CoolantType);
			wtDpGetField("MachineNr", ref toolData.MachNr);
			wtDpGetField("OldName", ref toolData.OldName);
			wtDpGetField("Drawing", ref toolData.Drawing);
			wtDpGetField("ClassNr", ref toolData.ClassNr);
			wtDpGetField("CoolentTypeName", ref toolData.CoolentTypeName);
			wtDpGetField("Weight", ref toolData.Weight);
			wtDpGetField("Xc", ref toolData.Xc);
			wtDpGetField("MSign", ref toolData.MSign);
			wtDpGetField("ReplacedBy", ref toolData.ReplacedBy);
			wtDpGetField("MDate", ref toolData.MDate);
			wtDpGetField("Orientation", ref toolData.Orientation);

			// ID defaults to the tool number as text; with the alternate-code ID type it becomes
			// OldName, which is empty when that column is null.
			toolData.ID = toolData.Nr.ToString();
			if (WTCAMInterfaceApp.TIDType == ToolIDType.altCode)
				toolData.ID = toolData.OldName;

			sqlQuery = "SELECT TRelation FROM Machines WHERE Nr = @MachNr";
			QueryParametersDefinition MachNrParameter = new QueryParametersDefinition("MachNr", DbType.Int32, 0, toolData.MachNr);
			// MachineTRelation is set only when the machine row has a TRelation value; otherwise
			// the container keeps its default.
			DataSet dsMachine = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { MachNrParameter }).DataSet;
			if (WTDataProvider.GetFieldValue(dsMachine, "TRelation") != null)	//Set MachineTRelation
				toolData.MachineTRelation = Convert.ToBoolean(WTDataProvider.GetFieldValue(dsMachine, "TRelation"));

			// In a list export, the T-number comes from the ToolList row given by listToolID and
			// the machine name is the list's machine; only that first row is wrapped in
			// ToolListData.
			if (!string.IsNullOrEmpty(listToolID))
			{
				QueryParametersDefinition ListIDParameter = new QueryParametersDefinition("ListID", DbType.Int32, 0, Convert.ToInt32(listToolID));
				sqlQuery = "SELECT T, Station, Revolver, Orientation, [Size], S, D, H, D2, H2, D3, H3, Time, "
					+ "OperatingTime, Rem, How, ToolQuantity, Pos, Nr FROM ToolList WHERE Nr = @ListID";
				WTDataSet wtdsToolList = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { ListIDParameter });
				toolData.TNumber = dtSetField_int(wtdsToolList.GetFieldValue("T"));
				toolData.Machine = listMachineName;
				this.ToolListTable = WTDataProvider.GetTable(wtdsToolList);
				if (ToolListTable.Rows.Count > 0 && ToolListTable.Rows[0] != null)    //new ToolListData only the first row which contains T
					toolData.ToolList = new ToolListData(ToolListTable.Rows[0]);
			}
			else
			{
				// Outside a list, the T-number comes from the tool row and the machine name is
				// looked up from the tool's own machine.
				wtDpGetField("TNumber", ref toolData.TNumber);
				sqlQuery = "SELECT Machines.[Name] As MachineName FROM Machines WHERE Nr = @Nr";
				QueryParametersDefinition MachineNrParameter = new QueryParametersDefinition("Nr", DbType.Int32, 0, toolData.MachNr);
				dsMachine = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { MachineNrParameter }).DataSet;
				toolData.Machine = dtSetField_string(WTDataProvider.GetFieldValue(dsMachine, "MachineName"));
			}
			
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			bool Transferred = false;
			sqlQuery = "SELECT Transferred, UserModel, UserModelName FROM CAMTools WHERE CamID = @CamID AND ToolNr = @toolID";
			DataSet dsCAMTools = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { CAMIDParameter, toolIDParameter }).DataSet;
			// With no CAMtools row for this CAM and tool, the tool counts as never transferred and
			// as having no user model.
			if (dsCAMTools.Tables[0].Rows.Count > 0)
			{
                Transferred = dtSetField_bool(WTDataProvider.GetFieldValue(dsCAMTools, "Transferred"));
                toolData.UserModel = dtSetField_bool(WTDataProvider.GetFieldValue(dsCAMTools, "UserModel"));
                toolData.UserModelName = dtSetField_string(WTDataProvider.GetFieldValue(dsCAMTools, "UserModelName"));
			}
			else
			{
				toolData.UserModel = false;
				toolData.UserModelName = "";
			}

			// A shape is regenerated only for a tool without a user model that is new to this CAM,
			// or when the transferred flag is ignored. For example, UserModel false and
			// Transferred true give false unless Ignore_TransferredFlag is set.
			toolData.generateShape = !toolData.UserModel && (WTCAMInterfaceApp.Ignore_TransferredFlag || !Transferred);

			// Must follow the field reads because it reads Comment from the same ToolsTable row;
			// Comment is the class comment from the first query.
			getToolClass("Comment", ref toolData.ToolStyle, this.CAMID);
			
			generateCutData(ref toolData);  //Read Cut data from database and call selection dialogs
			
			// The tool is added even when the cut data dialog was cancelled; it then simply
			// carries no cut data.
			WTTools.Add(toolData);
		}

		/// <summary>
		/// Loads one part and its class name into PartsTable and wraps row 0; a PartID with no
		/// Parts row makes the Rows[0] access throw.
		/// </summary>
		private Part GetPart(ToolParts tp)
		{
			string sqlQuery = "SELECT Id, Descript, Design, DMC, DMNose, MID, Length, DMConflict, DMMin, DMMax, MatchM1, MatchMMode1, MatchSize1, "
				+ "CFreeArc, NeckDia, UseLength, ZNose, Sort, CLength, CArc, CMainArc, CRadius, Sense, XInfluence, ZInfluence, UNr, CWidth, ZConflict, ZMin, "
				+ "ZMax, MaskNr, MasksSubNr, ArcInfluence, ArcInfluenceX, ArcInfluenceZ, Standard, Classes.Name AS ClassName, NonMetric, DINNorm, ISONorm "
				+ "FROM Parts LEFT JOIN Classes ON Classes.Nr = Parts.UClass WHERE ID = @PartID";
			QueryParametersDefinition PartsIDParameter = new QueryParametersDefinition("PartID", DbType.Int32, 0, Convert.ToInt32(tp.PartID));
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			this.PartsTable = WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { PartsIDParameter }));
			return new Part(PartsTable.Rows[0]);
		}

		/// <summary>
		/// Loads all cut data rows for the tool, keyed by CutData.Nr; the newer schema adds
		/// type-of-cut columns. With SelectCutData off, every row is attached. With it on and at
		/// least one row present, the export mode decides which rows are attached and whether a
		/// dialog appears. With no rows, nothing is attached.
		/// </summary>
		private void generateCutData(ref toolDataContainer toolData)
		{
			string sqlQuery = "";
			Dictionary<int, cutDataContainer> cutData = new Dictionary<int, cutDataContainer>();
			long toolNr = toolData.Nr;
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			if (this.wtDP.IsWT2010AndAbove)
			{
				sqlQuery = "SELECT CutData.MatClassNr, Materials.Nr AS MaterialNr, Materials.Description AS Description, "
				+ "Materials.Quality AS Quality, Materials.StNr, CutData.ap, CutData.ae, CutData.S, CutData.F, CutData.Vc, CutData.fz, CutData.Rem, "
				+ "CutData.Metric, CutData.CoolentType AS CoolentTypeNr, CoolentTypes.CoolentType AS CT, CutData.Nr, MatClasses.DMC, "
				+ "MatClasses.Description AS MatClassDescription, MatClasses.Quality AS MatClassQuality, TypeOfCut.Nr AS TypeOfCutNr, TypeOfCut.TypeOfCut "
				+ "FROM TypeOfCut RIGHT JOIN (Materials RIGHT JOIN (MatClasses INNER JOIN (CoolentTypes RIGHT JOIN CutData ON "
				+ "CoolentTypes.Nr = CutData.CoolentType) ON MatClasses.Nr = CutData.MatClassNr) ON Materials.Nr = CutData.MaterialNr) "
				+ "ON TypeOfCut.Nr = CutData.TypeOfCut WHERE CutData.ToolNr = @toolID ORDER BY CutData.Nr;";
			}
			else
			{
				sqlQuery = "SELECT CutData.MatClassNr, Materials.Nr AS MaterialNr, Materials.Description AS Description, "
				+ "Materials.Quality AS Quality, StNr, ap, ae, S, F, Vc, fz, Rem, Metric, CutData.CoolentType AS CoolentTypeNr, "
				+ "CoolentTypes.CoolentType AS CT, CutData.Nr, MatClasses.DMC, MatClasses.Description AS MatClassDescription, "
				+ "MatClasses.Quality AS MatClassQuality FROM Materials RIGHT JOIN (MatClasses INNER JOIN (CoolentTypes RIGHT JOIN CutData ON "
				+ "CoolentTypes.Nr = CutData.CoolentType) ON MatClasses.Nr = CutData.MatClassNr) ON Materials.Nr = CutData.MaterialNr "
				+ "WHERE CutData.ToolNr = @toolID ORDER BY CutData.Nr;";
			}
			QueryParametersDefinition[] CutDataParameter = new QueryParametersDefinition[] { new QueryParametersDefinition("toolID", DbType.Int32, 0, toolNr) };
			WTDataSet ds = this.wtDP.OpenDataset(sqlQuery, CutDataParameter);
			DataTable dt = ds.DefaultTable;

			foreach (DataRow row in dt.Rows)    //Read cut data from database
				cutData.Add(Convert.ToInt32(row["Nr"]), new cutDataContainer(row));

			if(WTCAMInterfaceApp.SelectCutData)
			{
				int? MatNr = null;
				int? MatClassNr = null;
				if (cutData.Count > 0)
					switch (WTCAMInterfaceApp.ExportAs)	//Export as Tool or ToolList or Machine
					{
						case ExportType.Tool:
							selectToolCutData(toolData, cutData);
							break;
						case ExportType.List:
							// For a list export, a material remembered from an earlier choice in
							// this run overrides the list's material, and the class is replaced
							// only when the remembered class is positive.
							MatNr = (_MatNr != null && _MatNr > 0) ? _MatNr : ToolList.MaterialNr;
							MatClassNr = (_MatClassNr > 0) ? _MatClassNr : ToolList.MatClassNr;
							selectCutData(toolData, cutData, MatNr, MatClassNr);
							break;
						case ExportType.Machine:
							// A machine export has no list default, so only a remembered choice
							// narrows the selection; before any choice both values stay null and
							// selectCutData opens the dialog.
							if(_MatNr != null && _MatNr > 0)
								MatNr = _MatNr;
							if(_MatClassNr > 0)
								MatClassNr = _MatClassNr;
							selectCutData(toolData, cutData, MatNr, MatClassNr);
							break;
					}
			}else{
				toolData.cutData.AddRange(cutData.Values);
			}
				
		}

		/// <summary>
		/// Shows the cutting data dialog on a separate thread and blocks until it closes, so the
		/// caller continues only after the user answers. The chosen number is read back from
		/// ActiveCutDataNrT in TempSettings. Cancelling, a null value or a read error gives 0,
		/// which normally matches no cut data key. An exception inside the dialog thread is
		/// captured and rethrown on the calling thread.
		/// </summary>
		private int ShowCutDataSelection(long ToolNr)
		{
			int selectedCutData = 0;
			Tool tool = new Tool(this.wtDP, ToolNr);
			tool.FillData(false);
			Exception cutDataEx = null;
			ParameterizedThreadStart threadStart = new ParameterizedThreadStart(delegate(object wtEntity)
			{
				try
				{
					CuttingDataForm cdf = new CuttingDataForm(this.wtDP, (WTEntity)wtEntity, true);
					if (cdf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						try
						{	
							selectedCutData = TempSettings.GetInstance().ActiveCutDataNrT.GetValueOrDefault();
						}
						catch
						{
							selectedCutData = 0;
						}
					}
					cdf.Close();
					cdf.Dispose();
					cdf = null;
				}
				catch (Exception ex)
				{
					cutDataEx = ex;
				}
			});
			Thread cutDataThread = new Thread(threadStart);
			cutDataThread.Start(tool);
			cutDataThread.Join();
			if (cutDataEx != null)
				throw cutDataEx;
			return selectedCutData;
		}

		#region CutDataSelection

		/// <summary>
		/// With a material or class given, rows matching both are preferred, then rows matching the
		/// class alone. If this CAM holds one cut data set and several rows match, the first match
		/// is preselected and the user picks one; otherwise all matches are attached. With no
		/// match, or with neither value given, the user picks from the dialog.
		/// </summary>
		private void selectCutData(toolDataContainer toolData, Dictionary<int, cutDataContainer> cutData, int? MatNr, int? MatClassNr)
		{
			// && binds tighter than ||, so this is true when either value is positive.
			if(MatNr != null && MatNr > 0 || MatClassNr != null && MatClassNr > 0)
			{
				List<cutDataContainer> TempCDList = new List<cutDataContainer>(cutData.Values);
				// Example: MatNr 5 and MatClassNr 2 keep rows with material 5 and class 2; if
				// there are none, every row of class 2 is kept, whatever its material.
				List<cutDataContainer> SelectedCutData = TempCDList.FindAll(delegate(cutDataContainer cd) { return cd.MatNr == MatNr && cd.MatClass == MatClassNr; });
				if (SelectedCutData.Count == 0)
					SelectedCutData = TempCDList.FindAll(delegate(cutDataContainer cd) { return cd.MatClass == MatClassNr; });
				if(SelectedCutData.Count > 0)
				{
					if (NumOfCutDataInCAMTool == 1 && SelectedCutData.Count > NumOfCutDataInCAMTool)
					{
						TempSettings.GetInstance().ActiveCutDataNrT = SelectedCutData[0].Nr;
						int selnr = ShowCutDataSelection(toolData.Nr);
						cutDataContainer tmpdc;
						if(cutData.TryGetValue(selnr, out tmpdc))
						{
							toolData.cutData.Add(tmpdc);
							saveMatSelections(tmpdc);
						}
					}
					else
						toolData.cutData.AddRange(SelectedCutData);
				}	
				else
				{
					int selnr = ShowCutDataSelection(toolData.Nr);
					cutDataContainer tmpdc;
					if(cutData.TryGetValue(selnr, out tmpdc))
					{
						toolData.cutData.Add(tmpdc);
						saveMatSelections(tmpdc);
					}			
				}
			}
			else
			{
				// Only this branch stores the choice in the static _MatNr and _MatClassNr, so
				// later tools of the same export are filtered by that material and class before
				// any dialog is shown.
				int selnr = ShowCutDataSelection(toolData.Nr);
				cutDataContainer tmpdc;
				if(cutData.TryGetValue(selnr, out tmpdc))
				{
					_MatNr = tmpdc.MatNr;
					_MatClassNr = tmpdc.MatClass;
					saveMatSelections(tmpdc);
					toolData.cutData.Add(tmpdc);
				}
			}
				
		}
		/// <summary>
		/// Preselects the first row matching the saved material and class, else the first row
		/// matching the class, else the first row overall, and then always shows the dialog.
		/// TempCDList[0] is reached only when rows exist, because generateCutData checks the count
		/// first.
		/// </summary>
		private void selectToolCutData(toolDataContainer toolData, Dictionary<int, cutDataContainer> cutData)
		{
			int MatNr = AppUserSelections.GetInstance().SelMaterialNr;
			int MatClassNr = AppUserSelections.GetInstance().SelMatClassNr;
			int selnr = 0;
			List<cutDataContainer> TempCDList = new List<cutDataContainer>(cutData.Values);
			List<cutDataContainer> SelectedCutData = TempCDList.FindAll(delegate(cutDataContainer cd) { return cd.MatNr == MatNr && cd.MatClass == MatClassNr; });
			if (SelectedCutData.Count == 0)
				SelectedCutData = TempCDList.FindAll(delegate(cutDataContainer cd) { return cd.MatClass == MatClassNr; });
			TempSettings.GetInstance().ActiveCutDataNrT = SelectedCutData.Count > 0 ? SelectedCutData[0].Nr : TempCDList[0].Nr;
			selnr = ShowCutDataSelection(toolData.Nr);
			cutDataContainer tmpdc;
			if (cutData.TryGetValue(selnr, out tmpdc))
			{
				toolData.cutData.Add(tmpdc);
				saveMatSelections(tmpdc);
			}
		}

		/// <summary>
		/// Stores the choice in AppUserSelections, which selectToolCutData reads as the starting
		/// material and class for the next tool.
		/// </summary>
		private void saveMatSelections(cutDataContainer cdc)
		{
			AppUserSelections.GetInstance().SelMaterialNr = cdc.MatNr;
			AppUserSelections.GetInstance().SelMatClassNr = Convert.ToInt32(cdc.MatClass);
		}

		#endregion

		/// <summary>
		/// Exports every tool in the list, ordered by Pos and then ToolNr, and passes generateTool
		/// the list ident, the list's machine name and the ToolList row Nr. Throws WTException when
		/// the list does not exist. ToolList is set before the loop because cut data selection
		/// reads the list's material.
		/// </summary>
		public virtual void generateList(string listID)
		{
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			DataTable dtToolList = WTDataProvider.GetTable(this.wtDP.OpenDataset("SELECT Nr FROM ToolLists WHERE Nr = @listID", new QueryParametersDefinition[] { new QueryParametersDefinition("listID", DbType.Int32, 0, listID) }));
			if (dtToolList.Rows.Count == 0)
				throw new WTException(string.Format("Tool list Nr. {0} doesn't exist in LanriNor database.", listID));

			string sqlQuery = "SELECT Nr, ToolNr FROM ToolList WHERE ToolListNr = @listID ORDER BY Pos, ToolNr;";
			DataTable dtTools = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { new QueryParametersDefinition("listID", DbType.Int32, 0, listID) }).DefaultTable;

			QueryParametersDefinition listIDParameter = new QueryParametersDefinition("Nr", DbType.Int32, 0, Convert.ToInt32(listID));
			// The newer schema has a GSign column that the older query leaves out.
			if (this.wtDP.IsWT2010AndAbove)
				sqlQuery = "SELECT Nr, Ident, Descript, GDate, MDate, GSign, MSign, MachineNr, MatClassNr, MaterialNr, [Order], Who, NCP,Rem, TDate, FileName, InfoLink, IsJobToolList FROM ToolLists WHERE Nr = @Nr";
			else
				sqlQuery = "SELECT Nr, Ident, Descript, GDate, MDate, MSign, MachineNr, MatClassNr, MaterialNr, [Order], Who, NCP,Rem, TDate, FileName, InfoLink, IsJobToolList FROM ToolLists WHERE Nr = @Nr";
			DataTable listTable = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { listIDParameter }).DefaultTable;
			ToolList = new toolListDataContainer(listTable.Rows[0]);	//first row is ToolList
			
			sqlQuery = "SELECT Machines.Name AS MachineName FROM Machines INNER JOIN ToolLists ON Machines.Nr = ToolLists.MachineNr WHERE (((ToolLists.Nr)=@listID));";
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			DataTable dtMachine = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { new QueryParametersDefinition("listID", DbType.Int32, 0, listID) }).DefaultTable;
			string listmachine = dtSetField_string(WTDataProvider.GetFieldValue(dtMachine.DataSet, "MachineName"));

			foreach (DataRow dr in dtTools.Rows)
				generateTool(dr["ToolNr"].ToString(), ToolList.Ident, listmachine, dr["Nr"].ToString()); //0 = Tool.ID, 1 = ToolList.ID(Name), 2 = MachineName
		}

		/// <summary>
		/// If several lists share the ident, the first returned row is exported.
		/// </summary>
		public virtual void generateListByIdent(string listIdent)
		{
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			DataTable dtToolList = WTDataProvider.GetTable(this.wtDP.OpenDataset("SELECT Nr FROM ToolLists WHERE Ident = @listIdent", new QueryParametersDefinition[] { new QueryParametersDefinition("listIdent", DbType.String, 0, listIdent) }));
			if (dtToolList.Rows.Count == 0)
				throw new WTException(string.Format("Tool list with name '{0}' doesn't exist in LanriNor database.", listIdent));

			generateList(dtToolList.Rows[0]["Nr"].ToString());
		}

		/// <summary>
		/// Exports every tool whose MachineNr is the given machine, in tool-number order and
		/// without list context; throws WTException when the machine does not exist.
		/// </summary>
		public virtual void generateMachine(string machineID)
		{
			if (!this.wtDP.IsConnectionActive)
				this.wtDP.OpenConnection();
			string sqlQuery = "SELECT Nr FROM Machines WHERE Nr = @machineID";
			using (DataTable dtMachine = WTDataProvider.GetTable(this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { new QueryParametersDefinition("machineID", DbType.Int32, 0, machineID) })))
			{
				if (dtMachine.Rows.Count == 0)
					throw new WTException(string.Format("Machine Nr. {0} doesn't exist in LanriNor database.", machineID));
			}

			sqlQuery = "SELECT Nr as ToolNr FROM Tools WHERE MachineNr = @machineID ORDER BY Nr;";
			DataTable dtTools = this.wtDP.OpenDataset(sqlQuery, new QueryParametersDefinition[] { new QueryParametersDefinition("machineID", DbType.Int32, 0, machineID) }).DefaultTable;

			foreach (DataRow dr in dtTools.Rows)
				generateTool(dr["ToolNr"].ToString());
		}

		/// <summary>
		/// Both entry points expect WTTools to be filled already, since the CAMtools updates cover
		/// only generated tools; the flag chooses DXF or GEO output.
		/// </summary>
		public virtual void generateShapes()
		{
			startShapeBW(true);
		}

		public virtual void generateGeo()
		{
			startShapeBW(false);
		}

		/// <summary>
		/// Runs GenerateShapes on the bwgs worker. For an older shape executable, progress and
		/// completion handlers are attached, and the modal progress form blocks this thread until
		/// it closes; cancelling asks the worker to stop. For a newer executable, no form is shown
		/// and this method returns right after starting the worker, so callers can wait on
		/// WaitForShape.
		/// </summary>
		private void startShapeBW(bool GenerateDXF)
		{
			bool ShapeWithoutListMachineParam = !CheckShapeExeVersion();
			WaitForShape = new ManualResetEvent(false);
			bwgs.DoWork += delegate(object s, DoWorkEventArgs e)
			{
				GenerateShapes(GenerateDXF, ShapeWithoutListMachineParam);
			};
			if (ShapeWithoutListMachineParam)
			{
				bwgs.ProgressChanged += this.bwgs_ProgressChanged;
				bwgs.RunWorkerCompleted += this.bwgs_RunWorkerCompleted;
			}
			bwgs.WorkerReportsProgress = ShapeWithoutListMachineParam;
			bwgs.WorkerSupportsCancellation = ShapeWithoutListMachineParam;
			bwgs.RunWorkerCompleted += this.bwgs_RunWorkerCompleted;
			bwgs.RunWorkerAsync(GenerateDXF);
			if (ShapeWithoutListMachineParam && sprog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				bwgs.CancelAsync();
		}

		/// <summary>
		/// Throws when the file is missing or all its version fields are zero; the result tells
		/// startShapeBW whether one run of the executable can cover a whole tool, list or machine.
		/// </summary>
		private bool CheckShapeExeVersion()
		{
			if (!File.Exists(this.ShapeExePath))
				throw new Exception("File not found:\n" + this.ShapeExePath);
			FileVersionInfo ShapeExeVersion = FileVersionInfo.GetVersionInfo(this.ShapeExePath);
			if (ShapeExeVersion.FileMajorPart == 0 && ShapeExeVersion.FileMinorPart == 0 && ShapeExeVersion.FileBuildPart == 0)
				throw new Exception("Version nr. of shape module not found in:\n" + this.ShapeExePath);
			// Version 3.0.1 is the lowest that takes list and machine arguments; an older one
			// (e.g. 2.9.9 or 2.10.0) falls back to one process per tool.
			if (new Version(ShapeExeVersion.FileMajorPart, ShapeExeVersion.FileMinorPart, ShapeExeVersion.FileBuildPart) < new Version(3, 0, 1))
				return false;
			return true;
		}

		/// <summary>
		/// Closes the shared progress form; on a worker error it shows the message and stack trace,
		/// then ends the whole process with the ShapeErr exit code.
		/// </summary>
		void bwgs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			sprog.Close();
			if (e.Error != null)
			{
				MessageBox.Show("Error while creating tool assembly shapes:\n" + e.Error.Message + "\n" + e.Error.StackTrace, Path.GetFileNameWithoutExtension(Application.ExecutablePath), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Environment.Exit((int)errCode.ShapeErr);
			}
		}

		/// <summary>
		/// Copies the percentage reported by the worker into the progress bar of the shared form.
		/// </summary>
		void bwgs_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			sprog.pbar.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// Runs on the worker thread.
		/// </summary>
		private void GenerateShapes(bool GenerateDXF, bool ShapeWithoutListMachineParam)
		{
			string sFileFormat = GenerateDXF ? "dxf" : "geo";
			ProcessStartInfo cmdExec = new ProcessStartInfo();
			cmdExec.FileName = this.ShapeExePath;
			cmdExec.WorkingDirectory = UserModelsPath;
			try
			{
				if (ShapeWithoutListMachineParam)
				{
					// Per-tool mode: the executable runs only when the tool needs a new shape or
					// its file is missing, and each run is waited on for at most 10 seconds before
					// the loop moves on.
					int counter = 0;
					foreach (toolDataContainer tc in WTTools)
					{
						if (bwgs.CancellationPending)
							Environment.Exit((int)errCode.AutoExit);	//Exit application from background thread
						string retFile = Path.Combine(UserModelsPath, tc.Nr + "." + sFileFormat);
						if(tc.generateShape || !File.Exists(retFile))
						{
							cmdExec.Arguments = "/T " + tc.Nr + " /" + sFileFormat.ToUpperInvariant() + " /P \"" + UserModelsPath + "\"";
							Process cmdProc = Process.Start(cmdExec);
							cmdProc.WaitForExit(10000);
							cmdProc.Dispose();
						}
						// Called for every tool, but it changes CAMtools only when the shape file
						// exists, so a tool whose file was kept is also marked transferred.
						UpdateCAMToolsTable(retFile, tc.Nr);
						counter++;
						// Example: after the third of four tools, 3 / 4.0 × 100 reports 75.
						bwgs.ReportProgress((int)((counter / (double)WTTools.Count) * 100));
					}
				}
				else
				{
					// Batch mode: one run covers the whole export, chosen by the export mode, and
					// receives the CAM ID and the ignore flag. The run is awaited with no time
					// limit, after which each generated tool is checked for its file.
					string commands = null;
					switch (WTCAMInterfaceApp.ExportAs)
					{
						case ExportType.Tool:
							commands = "/T " + WTCAMInterfaceApp.parsedArgs.tool;
							break;
						case ExportType.List:
							commands = "/L " + ToolList.Nr;
							break;
						case ExportType.Machine:
							commands = "/M " + WTCAMInterfaceApp.parsedArgs.machine;
							break;
					}
					cmdExec.Arguments = commands + " /" + sFileFormat.ToUpperInvariant() + " /P \"" + UserModelsPath + "\""
						+ " /SHOWPROGRESS" + (WTCAMInterfaceApp.Ignore_TransferredFlag ? " /ITF" :"") + " /CAMID " + this.CAMID;
					Process cmdProc = Process.Start(cmdExec);
					cmdProc.WaitForExit();
					foreach (toolDataContainer tc in WTTools)
						UpdateCAMToolsTable(Path.Combine(UserModelsPath, tc.Nr + "." + sFileFormat), tc.Nr);
				}
			}
			finally
			{
				WaitForShape.Set();
			}
		}

		/// <summary>
		/// Inserts or updates a CAMtools row with Transferred = 1 for this tool and CAM, but only
		/// when the shape file exists; a missing file leaves the table unchanged.
		/// </summary>
		private void UpdateCAMToolsTable(string ShapeFilePath, long ToolNr)
		{
			if (File.Exists(ShapeFilePath))
			{
				string sqlQuery = "SELECT Count(*) as inCAMtools FROM CAMtools WHERE ToolNr = @toolID AND CamID = @CAMID";
				if (!this.wtDP.IsConnectionActive)
					this.wtDP.OpenConnection();
				DataSet ds = this.wtDP.OpenDataset(sqlQuery, 
					new QueryParametersDefinition[] { new QueryParametersDefinition("toolID", DbType.Int32, 0, ToolNr), new QueryParametersDefinition("CAMID", DbType.Int32, 0, this.CAMID) }).DataSet;
				if ((int)WTDataProvider.GetFieldValue(ds, "inCAMtools") > 0)
				{
					sqlQuery = "UPDATE CAMtools SET CAMtools.Transferred = 1 WHERE CAMtools.ToolNr = @toolID AND CAMtools.CAMID = @CAMID;";
					if (!this.wtDP.IsConnectionActive)
						this.wtDP.OpenConnection();
				}
				else
				{
					sqlQuery = "INSERT INTO CAMtools (ToolNr, CamID, Transferred) VALUES (@toolID, @CAMID, 1);";
					if (!this.wtDP.IsConnectionActive)
						this.wtDP.OpenConnection();
				}
				this.wtDP.ExecuteNonQuery(sqlQuery, new string[] { "toolID", "CAMID" }, new object[] { ToolNr, this.CAMID });
			}
		}

		/// <summary>
		/// Shorthand that allows the style selection dialog to appear.
		/// </summary>
		protected CAMTool GetCAMToolType(toolDataContainer td)
		{
			return GetCAMToolType(td, false);
		}
		/// <summary>
		/// Maps the tool's style code to a copy of one of the CAMToolTypes entries, or returns null
		/// when the tool is to be left out.
		/// </summary>
		protected CAMTool GetCAMToolType(toolDataContainer td, bool IgnoreClassConfig)
		{
			// 00 is the Ignore type's StyleId, so tools with that style are never exported.
			if (this.CAMToolTypes.Count == 0 || td.ToolStyle.Equals("00"))	//Ignore tool
				return null;
			CAMTool TempTT = null;
			bool OSReference = false;
			CAMTool OsTT = null;

			// The search stops at the first type in declaration order that matches, either by an
			// alias from its |-separated old-style list (compared without case) or by exact
			// StyleId. An alias match is kept apart in OsTT because it still triggers the dialog
			// below.
			foreach (CAMTool tt in this.CAMToolTypes)
			{
				List<string> OldStyleArray = new List<string>(tt.OldStyleToolType.Split('|'));
				if (OldStyleArray.Exists(delegate(string s){return s.Equals(td.ToolStyle, StringComparison.InvariantCultureIgnoreCase);}))
				{
					OSReference = true;
					OsTT = (CAMTool)tt.Clone();
					break;
				}
				else if (tt.StyleId == td.ToolStyle)
				{
					TempTT = (CAMTool)tt.Clone();
					break;
				}
			}

			// The dialog appears for an unknown style or an alias match unless IgnoreClassConfig
			// or Quiet is set; in that case an alias match is returned as it is and an unknown
			// style gives null.
			if ((TempTT == null || OSReference) && !IgnoreClassConfig && !WTCAMInterfaceApp.Quiet)
			{
				StyleSelector ss = new StyleSelector(this.CAMToolTypes, td, OsTT);
				ss.store = store;
				if (ss.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					TempTT = (CAMTool)ss.SelectedToolType.Clone();
					// With store checked and a known class, the class Comment is rewritten: this
					// CAM's entries are dropped and the new one is appended. Example with tag XY
					// and style 07: '/AB12 /XY05' becomes '/AB12', then '/AB12 /XY07'. Tools
					// already loaded in WTTools with the same class receive the new style too.
					if (ss.store && td.ClassNr != null)
					{
						string StoreStyle = " /" + this.CAMTag + TempTT.StyleId;
						string sqlQuery = string.Empty;
						sqlQuery = "SELECT Classes.Comment FROM Classes WHERE Classes.Nr = @ClassNr;";
						QueryParametersDefinition[] ClassNrParameter = new QueryParametersDefinition[] { new QueryParametersDefinition("@ClassNr", DbType.Int32, 0, td.ClassNr) };
						// Only a warning is shown; a Comment longer than 255 characters is still
						// read and rewritten.
						if (WTDataProvider.GetFieldValueAsString(wtDP.OpenDataset(sqlQuery, ClassNrParameter).DataSet, "Comment").Length > 255 && !WTCAMInterfaceApp.Quiet)
							MessageBox.Show(string.Format("Too many Settings defined in Class {0}", td.ClassNr), WTCAMInterfaceApp.AppBaseName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						string CurrentCAMSettings = WTDataProvider.GetFieldValueAsString(wtDP.OpenDataset(sqlQuery, ClassNrParameter).DataSet, "Comment");
						string[] ClassRawData = CurrentCAMSettings.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
						string newClass = "";
						string CAMStyle = "";
						foreach (string style in ClassRawData)
						{
							CAMStyle = style.Trim();
							if (!string.IsNullOrEmpty(CAMStyle) && !(CAMStyle.StartsWith(this.CAMTag, StringComparison.InvariantCultureIgnoreCase)))
								newClass = newClass + " /" + CAMStyle;
						}
						newClass = newClass.Trim();
						foreach (toolDataContainer tc in WTTools)
							if (tc.ClassNr == td.ClassNr)
								tc.ToolStyle = TempTT.StyleId;
						sqlQuery = "UPDATE Classes SET Classes.Comment = @NewClass WHERE Classes.Nr = @ClassNr;";
						this.wtDP.ExecuteNonQuery(sqlQuery, new string[] { "@NewClass", "@ClassNr" }, new object[] { newClass + StoreStyle, td.ClassNr });
					}
					// The static store keeps the checkbox state for the next dialog, in this
					// generator and in any other.
					store = ss.store;
				}
				else
				{
					// Cancelling the dialog leaves the tool out.
					return null;
				}
			}
			// A selected or matched type whose StyleId is 00 also yields null.
			if (TempTT != null && TempTT.StyleId != "00")
				return TempTT;
			else if (OsTT != null && OsTT.StyleId != "00")
				return OsTT;
			else
				return null;
		}

		/// <summary>
		/// Reused by every startShapeBW call on this instance.
		/// </summary>
		public BackgroundWorker bwgs = new BackgroundWorker();
		public static bool store = false;
		/// <summary>
		/// One static progress form shared by all generators; the completion handler closes it.
		/// </summary>
		public static ShapeProgress sprog = new ShapeProgress();
		/// <summary>
		/// Filled by the subclass in DeclareCAMToolTypes; its order decides which type wins when
		/// several match a style.
		/// </summary>
		protected List<CAMTool> CAMToolTypes = new List<CAMTool>();
		/// <summary>
		/// Material and class remembered from the cut data dialog for the rest of the run and used
		/// by list and machine exports; null or 0 means nothing has been chosen.
		/// </summary>
		static int? _MatNr = null;
		static int _MatClassNr = 0;

		/// <summary>
		/// Base of the CAM-specific tool types; the entries in CAMToolTypes act as prototypes that
		/// GetCAMToolType clones for each tool.
		/// </summary>
		public abstract class CAMTool : ICloneable
		{
			protected toolDataContainer Tools;
			public abstract string StyleId { get;}
			public abstract string ToolType { get;}
			/// <summary>
			/// Defaults to ToolType, so without an override a type also matches a tool style equal
			/// to its ToolType name.
			/// </summary>
			public virtual string OldStyleToolType { get {return ToolType;}}
			public override string ToString()
			{
				return ToolType;
			}
			/// <summary>
			/// Meant for the clone returned by GetCAMToolType, so the declared prototype keeps no
			/// tool.
			/// </summary>
			public void SetToolData(toolDataContainer td)
			{
				this.Tools = td;
			}
			#region ICloneable Members

			/// <summary>
			/// MemberwiseClone is shallow: value fields are copied, while reference fields,
			/// including the tool container, are shared with the source.
			/// </summary>
			public object Clone()
			{
				return this.MemberwiseClone();
			}

			#endregion
		}

		/// <summary>
		/// Its StyleId 00 is the value that GetCAMToolType treats as leaving the tool out.
		/// </summary>
		public class Ignore : CAMTool
		{
			public override string StyleId { get { return "00"; } }
			public override string ToolType { get { return "Ignore"; } }
		}
	}
}
