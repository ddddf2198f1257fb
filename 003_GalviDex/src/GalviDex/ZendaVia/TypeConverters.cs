/*
 * Two option types read drawing configuration settings from XML through an XPathNavigator. The
 * cutting-measurement option parses the string Value that the base class fills in as a boolean,
 * and its property setter keeps the typed flag and the string Value in step. The optimize option
 * treats every attribute of an element as a separate option, named after the attribute and holding
 * its text. It writes itself back out as an attribute fragment that can be appended inside an
 * element tag.
 */
using System;
using System.Xml.XPath;

namespace GalviDex.ZendaVia
{
    #region class DrawingXMLCuttingMeasurementOption
    public class DrawingXMLCuttingMeasurementOption : DrawingXMLConfigOption
    {
        private bool _CuttingMeasurement;
        public bool CuttingMeasurement
        {
            get => _CuttingMeasurement; set
            {
                _CuttingMeasurement = value;
                Value = _CuttingMeasurement ? "true" : "false";
            }
        }

        public DrawingXMLCuttingMeasurementOption()
        {
        }

        public DrawingXMLCuttingMeasurementOption(XPathNavigator node) : base(node)
        {
        }

        public override void FillFromXMLNode(XPathNavigator node)
        {
            base.FillFromXMLNode(node);
            try
            {
                // Convert.ToBoolean accepts only "true" or "false", ignoring case and surrounding
                // white space, and returns false for null. Any other text falls back to false, and
                // the setter then rewrites Value as "false".
                CuttingMeasurement = Convert.ToBoolean(Value);
            }
            catch (FormatException)
            {
                CuttingMeasurement = false;
            }
        }
    }
    #endregion

    #region class DrawingXMLConfigOptimizeOption
    public class DrawingXMLConfigOptimizeOption : DrawingXMLConfigOption
    {
        public DrawingXMLConfigOptimizeOption() : base()
        {
        }

        public DrawingXMLConfigOptimizeOption(XPathNavigator node) : base(node)
        {
        }

        /// <summary>
        /// Renders a leading space followed by name="value". For example, Name speed and Value 2
        /// give ` speed="2"`.
        /// </summary>
        public override string XmlNodeString => $" {Name}=\"{Value}\"";

        public override void FillFromXMLNode(XPathNavigator node)
        {
            OptionType = "optimize";
            Name = node.Name;
            Value = node.Value;
        }

        public override DrawingXMLConfigOptions GetOptionsFromXMLNode(XPathNavigator node)
        {
            var options = new DrawingXMLConfigOptions("");
            // The loop runs only when the element has at least one attribute; otherwise the
            // returned collection is empty.
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    // The navigator passed in is positioned on the current attribute, so each
                    // option takes that attribute's name and value.
                    var optimize = new DrawingXMLConfigOptimizeOption(node);
                    options.Add(optimize);
                } while (node.MoveToNextAttribute());
            }
            return options;
        }
    }
    #endregion
}
