/*
 * Offers one static setter per operation flag for the operation with the given ID. Each forwards
 * opID and state to SetOperationFlag with its own OpFlag value and returns that call's bool result
 * unchanged.
 */
using System;


namespace Dorriria.Database.Interop
{
    //===============================================
    // DATABASE ACCESS FUNCTIONS
    //===============================================
    // Operation Settings functions
    public partial class OpSettings
    {
        #region Flags
        /// <summary>
        /// Members take values 0 to 4 in order (Selected = 0, Dirty = 4) and match by name OpData's
        /// IsSelected, IsLocked, IsVisible, IsGhosted and IsDirty.
        /// </summary>
        public enum OpFlag
        {
            Selected,
            Locked,
            Visible,
            Ghosted,
            Dirty
        }
        #endregion Flags

        #region Public Methods

        public static bool SetOperationSelected(int opID, bool state)
        {
            return SetOperationFlag(opID, state, OpFlag.Selected);
        }

        /// <summary>
        /// Uses OpFlag.Visible, the same flag OpData exposes as IsVisible.
        /// </summary>
        public static bool SetOperationToolpathVisibility(int opID, bool state)
        {
            return SetOperationFlag(opID, state, OpFlag.Visible);
        }

        public static bool SetOperationLocked(int opID, bool state)
        {
            return SetOperationFlag(opID, state, OpFlag.Locked);
        }

        public static bool SetOperationGhosted(int opID, bool state)
        {
            return SetOperationFlag(opID, state, OpFlag.Ghosted);
        }

        public static bool SetOperationDirty(int opID, bool state)
        {
            return SetOperationFlag(opID, state, OpFlag.Dirty);
        }
        #endregion Public Methods

	}
}
