/*
 * Plain data holder for a workflow dialogue: its own guid and its workflow's guid, type and base
 * type names, caption, description and button text.
 */
using System;

namespace TELTETEC.API.WorkFlow
{
    public class WorkFlowDialogues
    {
        public Guid Guid;
        public Guid WorkflowGuid;
        public string TypeName;
        public string BaseTypeName;
        public string Caption;
        public string Description;
        public string Buttons;
    }
}
