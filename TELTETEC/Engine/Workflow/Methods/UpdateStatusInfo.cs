using System;

namespace TELTETEC.Engine.Workflow.Methods
{
    /// <summary>
    /// Progress of a website update, raised by SystemUpdateUtils.ProgressUpdate.
    /// </summary>
    public class UpdateStatusInfo : EventArgs
    {
        public string Caption;
        public string Description;
        /// <summary>
        /// 0 to 100.
        /// </summary>
        public double ProgressInPercentage;

        public UpdateStatusInfo(string caption, string description, double progressInPercentage)
        {
            Caption = caption;
            Description = description;
            ProgressInPercentage = progressInPercentage;
        }
    }
}
