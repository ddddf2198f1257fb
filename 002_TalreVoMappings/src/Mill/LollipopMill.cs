/*
 * Maps a lollipop mill onto an endmill entity with the common endmill properties and a corner
 * radius forced to zero.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class LollipopMill : MCToolMillBase
    {
        private TlToolEndmill LollipopMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Lollipop Mill";

        public override MCToolType MCToolType => MCToolType.MC_LOLLIPOP_MILL;

        /// <summary>
        /// Overriding this to 0 means SetCornerRadius receives 0 whatever the tool record holds.
        /// </summary>
        public override double EndMillCornerRadius => 0;

        public override void CreateMCEntity()
        {
            LollipopMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = LollipopMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();
            LollipopMillTool.SetCornerRadius(EndMillCornerRadius);
        }
    }
}
