/*
 * Plain data holder for one workflow run: its guid, start and end times, a background flag, a
 * session id, state text, caption, description and progress.
 */
using System;

namespace TELTETEC.API.WorkFlow
{
    public class WorkFlowInfo
    {
        public Guid Guid;
        public DateTime StartTime;
        public DateTime EndTime;
        public bool InBackground;
        public Guid StartUpSafeSessionId;
        public string State;
        public string Caption;
        public string Description;
        public int Progress;


    }
}
