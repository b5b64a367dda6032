/*
 * Groups toolbar tools so that a group counts as visible while at least one of its tools would be
 * shown.
 */
using SpExec.Common.Tools;

namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    public class ToolbarGroup : Group
    {
        public ToolbarGroup(string name)
            :base(name)
        {
        }

        /// <summary>
        /// This scans Tools and stops at the first tool that is shown, judging a
        /// TemporaryHideableTool by IsReallyVisible and any other tool by IsVisible. An empty group
        /// gives false.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                foreach (ButtonTool tool in Tools)
                {
                    TemporaryHideableTool temporaryHideableTool = tool as TemporaryHideableTool;
                    if (temporaryHideableTool != null)
                    {
                        if(temporaryHideableTool.IsReallyVisible)
                        {
                            return true;
                        }
                    }
                    else if (tool.IsVisible)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
