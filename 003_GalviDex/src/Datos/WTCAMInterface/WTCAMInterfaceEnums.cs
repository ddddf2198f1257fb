namespace Datos.WTCAMInterface
{
    /// <summary>
    /// Which tool field is exported as the CAM tool ID (cfg key ToolID, parsed ignoring case).
    /// </summary>
    public enum ToolIDType : int
    {
        /// <summary>The tool number (Tools.Nr).</summary>
        ID = 0,
        /// <summary>The alternative code (Tools.OldName).</summary>
        altCode = 1
    }

    /// <summary>
    /// Exit code of the program (Main returns it).
    /// </summary>
    public enum ReturnCodeType
    {
        OK = 0,
        Error = 1
    }

    /// <summary>
    /// Exit codes used when the program is ended from the shape worker thread (Environment.Exit).
    /// They follow ReturnCodeType so the caller can tell them apart.
    /// </summary>
    public enum errCode
    {
        /// <summary>The shape module failed.</summary>
        ShapeErr = 2,
        /// <summary>The user cancelled the shape progress.</summary>
        AutoExit = 3
    }
}
