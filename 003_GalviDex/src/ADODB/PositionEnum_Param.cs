/*
 * Defines a COM-visible enumeration of the negative sentinel values for a record position:
 * unknown, before the first row, and past the last row.
 */
namespace ADODB
{
    using System;


    [System.Runtime.InteropServices.TypeLibType(((short)(16)))]
    [System.Runtime.InteropServices.Guid("A56187C5-D690-4037-AE32-A00EDC376AC3")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum PositionEnum_Param
    {
        
        adPosUnknown = -1,
        
        adPosBOF = -2,
        
        adPosEOF = -3,
    }
}
