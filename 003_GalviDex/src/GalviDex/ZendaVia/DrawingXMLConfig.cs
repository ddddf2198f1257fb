/*
 * Reads and writes drawing import and export options kept in an XML file under WTPath. Load parses
 * the file into a read-only XPathDocument and picks up the cutting measurement option. GetOptions
 * then collects the options of one view, turning layermapping children into layer options and
 * optimize elements into a list of options, and remembers the function and field it was given.
 * Save rereads WTComp.xml as an editable XmlDocument, writes back the cutting measurement value,
 * replaces the remembered view's content with the list's XML, and rewrites the file. Load must
 * come before GetOptions, and GetOptions before Save, for a view to be written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Xml;
using System.Text;

namespace GalviDex.ZendaVia
{
    public class DrawingXMLConfig
    {
        public const string ConfigFileName = @"WTComp.xml";
        public const string DefaultConfigFileName = @"WTComp.default.xml";
        public const string OptionsViewXPathTemplate = @"//{0}/view[@name='{1}']";
        public const string OptionsNodesXPathTemplate = @"//{0}/view[@name='{1}']/*";
        /// <summary>
        /// Selects assembling option elements that carry a clength_measurement attribute.
        /// </summary>
        public const string CuttingMeasurementXPath = @"//assembling/option[@clength_measurement]";

        /// <summary>
        /// Null until Load succeeds, and set back to null when Load fails; GetOptions needs it.
        /// </summary>
        private XPathDocument document;
        private string WTPath { get; set; }
        public string CurrentFunctionName { get; set; }
        public string CurrentFieldName { get; set; }
        /// <summary>
        /// True for import, false for export, and null before GetOptions or for any other function
        /// name.
        /// </summary>
        public bool? IsImportSelected
        {
            get
            {
                switch (CurrentFunctionName)
                {
                    case "import":
                        return true;
                    case "export":
                        return false;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Set only when Load finds the cutting measurement node; CuttingMeasurement reads and
        /// writes through it, so both depend on that node.
        /// </summary>
        private DrawingXMLCuttingMeasurementOption CuttingMeasurementOption { get; set; }
        public bool CuttingMeasurement
        {
            get
            {
                return CuttingMeasurementOption.CuttingMeasurement;
            }
            set
            {
                CuttingMeasurementOption.CuttingMeasurement = value;
            }
        }

        private string OptionsNodesXPathString
        {
            get
            {
                // Null until GetOptions sets CurrentFunctionName.
                return CurrentFunctionName == null ? null : string.Format(OptionsNodesXPathTemplate, CurrentFunctionName, CurrentFieldName);
            }
        }

        private string OptionsViewXPathString
        {
            get
            {
                return CurrentFunctionName == null ? null : string.Format(OptionsViewXPathTemplate, CurrentFunctionName, CurrentFieldName);
            }
        }

        /// <summary>
        /// Only stores the folder; nothing is read until Load.
        /// </summary>
        public DrawingXMLConfig(string wtPath)
        {
            WTPath = wtPath;
            CurrentFunctionName = null;
            CurrentFieldName = null;
        }

        /// <summary>
        /// Loads an XML file from the LanriNor configuration (e.g. WTComp.xml)
        /// </summary>
        /// <param name="fileName">File name of an XML file to load</param>
        /// <exception cref="DrawingXMLConfigException">Any kind of exception</exception>
        public void Load(string fileName)
        {
            // DTDs are parsed but XmlResolver is null, so external resources are not resolved; any
            // failure, a missing file included, clears document and is rethrown as
            // DrawingXMLConfigException with the original as inner exception.
            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(Path.Combine(WTPath, fileName), readerSettings))
                {
                    document = new XPathDocument(reader);
                }

                XPathNavigator nav = document.CreateNavigator();
                XPathNodeIterator iterator = nav.Select(XPathExpression.Compile(CuttingMeasurementXPath));
                // Only the first matching node is used; without one, the previous option object
                // stays as it was.
                if (iterator.MoveNext())
                {
                    CuttingMeasurementOption = new DrawingXMLCuttingMeasurementOption(iterator.Current);
                }
            }
            catch (Exception exception)
            {
                document = null;
                throw new DrawingXMLConfigException(string.Format("An error has occured when reading XML file from '{0}'", fileName), exception);
            }
        }
        public void Save(DrawingXMLConfigOptions drawingOptionsList)
        {
            // Always edits ConfigFileName, whatever file Load read: after loading
            // WTComp.default.xml, Save still reads and writes WTComp.xml.
            using (XmlTextReader xmlReader = new XmlTextReader(Path.Combine(WTPath, ConfigFileName)))
            {
                xmlReader.XmlResolver = null;
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(xmlReader);
                // The reader is closed before the writer opens the same file, which the reader
                // would otherwise still hold.
                xmlReader.Close();
                XmlNode cuttingMeasurementNode = xDoc.SelectSingleNode(CuttingMeasurementXPath);
                if (cuttingMeasurementNode != null)
                {
                    // Cutting Measurement option has accepted only one attribute
                    cuttingMeasurementNode.Attributes[0].Value = CuttingMeasurementOption.Value;
                }
                // Before any GetOptions call no view is selected, and the views stay as they are.
                XmlNode viewsNode = OptionsViewXPathString == null ? null : xDoc.SelectSingleNode(OptionsViewXPathString);
                if (viewsNode != null)
                {
                    // The whole content of the view is replaced, so options missing from the list
                    // are dropped from the file.
                    viewsNode.InnerXml = drawingOptionsList.ToXmlString();
                }

                // The file is rewritten as UTF-8 (without byte order mark) with four-space indentation.
                using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(WTPath, ConfigFileName), new UTF8Encoding(false)))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 4;
                    xDoc.Save(writer);
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Gets the the export/import program options from the XML file.
        /// </summary>
        /// <param name="functionName">Value should be either <strong>import</strong> or <strong>export</strong>.</param>
        /// <param name="fieldName">Manufacturing tools type: <strong>assembling</strong> or <strong>turning</strong></param>
        /// <returns>List of export/import program options. DrawingXMLConfigOptions object has property IsInitiallyEmpty that indicates if the returned object's DrawingXMLConfigOptions.Count==0 because the wanted view did not exist or because it was empty. </returns>
        public DrawingXMLConfigOptions GetOptions(string functionName, string fieldName)
        {
            // document must have been loaded, or CreateNavigator is called on null; function and
            // field are remembered even when the view does not exist, and a later Save then leaves
            // the views unchanged.
            DrawingXMLConfigOptions opts = new DrawingXMLConfigOptions(fieldName);
            XPathNavigator nav = document.CreateNavigator();
            if (nav != null)
            {
                CurrentFunctionName = functionName;
                CurrentFieldName = fieldName;
                XPathNodeIterator iterator = nav.Select(XPathExpression.Compile(OptionsNodesXPathString));
                if (iterator.Count > 0)
                {
                    while (iterator.MoveNext())
                    {
                        // Each child element of the view is handled by its name; anything other
                        // than layermapping or optimize becomes one option built from its first
                        // attribute.
                        if (iterator.Current.Name == "layermapping")
                        {
                            LoadLayerOptions(opts, iterator.Current.SelectChildren("layer", iterator.Current.NamespaceURI));
                        }
                        else if (iterator.Current.Name == "optimize")
                        {
                            opts.AddRange(new DrawingXMLConfigOptimizeOption().GetOptionsFromXMLNode(iterator.Current));
                        }
                        else
                        {
                            opts.Add(new DrawingXMLConfigOption(iterator.Current));
                        }
                    }
                }
            }
            // Also true when the view exists but has no children, since only the count is checked.
            opts.IsInitiallyEmpty = opts.Count == 0;
            return opts;
        }

        private void LoadLayerOptions(DrawingXMLConfigOptions optionsList, XPathNodeIterator nodes)
        {
            while (nodes.MoveNext())
            {
                optionsList.Add(new DrawingXMLConfigLayerOption(nodes.Current));
            }
        }
    }

    /// <summary>
    /// A list of options for one field that can render itself back into a view's XML.
    /// </summary>
    public class DrawingXMLConfigOptions : List<DrawingXMLConfigOption>
    {
        protected string FieldName { get; set; }
        public bool IsInitiallyEmpty { get; set; }

        public DrawingXMLConfigOptions(string fieldName)
        {
            FieldName = fieldName;
        }
        /// <summary>
        /// The name read by NameIsEqualTo, set just before each Find; being static, it is shared by
        /// every list.
        /// </summary>
        static string SearchedName;
        private static bool NameIsEqualTo(DrawingXMLConfigOption option)
        {
            return option.Name == SearchedName;
        }
        /// <summary>
        /// Returns the first option with that exact, case-sensitive name, or null when none
        /// matches.
        /// </summary>
        public DrawingXMLConfigOption GetOptionByName(string name)
        {
            SearchedName = name;
            return this.Find(NameIsEqualTo);
        }

        /// <summary>
        /// After a leading newline, gives one tab-indented line per option in the form type:
        /// name=value.
        /// </summary>
        public override string ToString()
        {
            if (this.Count == 0)
            {
                return "DrawingXMLConfigOptions is empty";
            }
            string result = "\n";
            foreach (DrawingXMLConfigOption opt in this)
            {
                result += string.Format("\t{0}: {1}={2}\n", opt.OptionType, opt.Name, opt.Value);
            }
            return result;
        }

        /// <summary>
        /// Writes the options in three groups, whatever their order in the list: plain options,
        /// then optimize options, then layer options. Example: a plain units option metric=1 and a
        /// layer CONTOUR mapped to L1 give &lt;units metric="1"/&gt;&lt;layermapping&gt;&lt;!--
        /// ISG-Layer --&gt;&lt;layer name="CONTOUR" target_layer="L1"/&gt;&lt;/layermapping&gt;.
        /// </summary>
        public virtual string ToXmlString()
        {
            var result = new System.Text.StringBuilder();
            foreach (DrawingXMLConfigOption opt in this)
            {
                // Only objects of exactly the base type pass here; each subclass instance is left
                // to the groups below.
                if (!opt.GetType().IsSubclassOf(typeof(DrawingXMLConfigOption)))
                {
                    result.Append(opt.XmlNodeString);
                }
            }
            // optimize options
            {
                bool firstOptimizeFound = false;
                foreach (DrawingXMLConfigOption opt in this)
                {
                    if (opt is DrawingXMLConfigOptimizeOption)
                    {
                        if (!firstOptimizeFound)
                        {
                            // The optimize strings go between a single "<optimize" opening and a
                            // single " />" closing, so together they form one element.
                            result.AppendLine("<optimize");
                            firstOptimizeFound = true;
                        }
                        result.Append(opt.XmlNodeString);
                    }
                }
                if (firstOptimizeFound)
                {
                    result.Append(" />");
                }
            }
            // layer options
            {
                bool firstLayerFound = false;
                foreach (DrawingXMLConfigOption opt in this)
                {
                    if (opt is DrawingXMLConfigLayerOption)
                    {
                        if (!firstLayerFound)
                        {
                            // The wrapper, with its fixed comment, is written only when at least
                            // one layer option exists.
                            result.Append("<layermapping><!--     ISG-Layer    -->");
                            firstLayerFound = true;
                        }
                        result.Append(opt.XmlNodeString);
                    }
                }
                if (firstLayerFound)
                {
                    result.Append("</layermapping>");
                }
                return result.ToString();
            }
        }
    }

    /// <summary>
    /// One option taken from a single element, held as element name, attribute name and attribute
    /// value.
    /// </summary>
    public class DrawingXMLConfigOption
    {
        public string OptionType { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public DrawingXMLConfigOption() { }
        public DrawingXMLConfigOption(XPathNavigator node)
        {
            FillFromXMLNode(node);
        }

        /// <summary>
        /// Keeps only the first attribute: &lt;units metric="1" scale="2"/&gt; gives units, metric
        /// and 1. With no attribute, MoveToFirstAttribute fails and the navigator stays on the
        /// element, so Name is the element name and Value its text.
        /// </summary>
        public virtual void FillFromXMLNode(XPathNavigator node)
        {
            OptionType = node.Name;
            node.MoveToFirstAttribute();
            Name = node.Name;
            Value = node.Value;
        }

        /// <summary>
        /// The base version wraps one option in a list with an empty field name; overrides can
        /// return several options from one node.
        /// </summary>
        public virtual DrawingXMLConfigOptions GetOptionsFromXMLNode(XPathNavigator node)
        {
            DrawingXMLConfigOption option = new DrawingXMLConfigOption(node);
            var optionsList = new DrawingXMLConfigOptions(string.Empty);
            optionsList.Add(option);
            return optionsList;
        }

        /// <summary>
        /// Rebuilds the element with its single attribute, e.g. &lt;units metric="1"/&gt;; the
        /// value is inserted as it stands.
        /// </summary>
        public virtual string XmlNodeString
        {
            get
            {
                return string.Format("<{0} {1}=\"{2}\"/>", OptionType, Name, Value);
            }
        }

        /// <summary>
        /// Prefixed with the runtime type name, e.g. DrawingXMLConfigLayerOption( layer: CONTOUR=L1
        /// ).
        /// </summary>
        public override string ToString()
        {
            return string.Format("{3}( {0}: {1}={2} )", OptionType, Name, Value, this.GetType().Name);
        }
    }

    /// <summary>
    /// A layermapping child whose name and target_layer attributes become Name and Value.
    /// </summary>
    public class DrawingXMLConfigLayerOption : DrawingXMLConfigOption
    {
        /// <summary>
        /// The 17 layer names, built once when the type is first used.
        /// </summary>
        public static List<string> PossibleValues;
        static DrawingXMLConfigLayerOption()
        {
            PossibleValues = new List<string> { "CONTOUR", "MEASURE", "HIDDEN", "CENTER", "TEXT", "CUT", "NOCUT", "CONTOURSHANK", "MEASURESHANK", "HIDDENSHANK", "CENTERSHANK", "TEXTSHANK", "CONTOUR2", "HIDDEN2", "MEASURE2", "TOOL", "MEASURETOOL" };
        }

        /// <summary>
        /// Sets OptionType so that a layer created in code renders as a layer element.
        /// </summary>
        public DrawingXMLConfigLayerOption()
        {
            OptionType = "layer";
        }
        /// <summary>
        /// The base constructor calls the virtual FillFromXMLNode, so this type's override reads
        /// the attributes.
        /// </summary>
        public DrawingXMLConfigLayerOption(XPathNavigator node)
            : base(node)
        { }
        public override void FillFromXMLNode(XPathNavigator node)
        {
            OptionType = node.Name;
            // GetAttribute gives an empty string when the attribute is missing.
            Name = node.GetAttribute("name", node.NamespaceURI);
            Value = node.GetAttribute("target_layer", node.NamespaceURI);
        }
        public override string XmlNodeString
        {
            get
            {
                return string.Format("<{0} name=\"{1}\" target_layer=\"{2}\"/>", OptionType, Name, Value);
            }
        }
    }
}
