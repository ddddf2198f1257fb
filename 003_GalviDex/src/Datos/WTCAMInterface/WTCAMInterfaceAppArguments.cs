namespace Datos.WTCAMInterface
{
    using Datos.TALLANOR.Util.CommandLineParser;

    /// <summary>
    /// The parser sets one field for each switch, and fields not given stay null, which CAMMain
    /// depends on to count them.
    /// </summary>
    public class WTCAMInterfaceAppArguments
    {
        [Argument(ArgumentType.AtMostOnce, LongName = "T", HelpText = "export single assembled tool")]
        public string tool;

        [Argument(ArgumentType.AtMostOnce, LongName = "L", HelpText = "export tool list by ToolLists.Nr")]
        public string list;

        [Argument(ArgumentType.AtMostOnce, LongName = "I", HelpText = "export tool list by ToolLists.Ident")]
        public string listIdent;

        [Argument(ArgumentType.AtMostOnce, LongName = "M", HelpText = "export all assembled tools for machine")]
        public string machine;
    }
}
