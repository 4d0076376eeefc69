using System.Diagnostics.CodeAnalysis;

namespace TELTETEC.API
{
    /// <summary>
    /// Event payload that lets queued events of the same type be combined.
    /// </summary>
    public interface APIIEventData
    {
        // Slave instances that are waiting to be merged can get multiple events of same type
        // merged together. This method should return if an event can be merged with another event
        bool CanMerge(APIIEventData other);

        // If CanMerge(b) returns true when called on A, the same data is passed at some point with MergeInSlave(A)
        // being called on B.
        // This method should do whatever needed to include data from other to itself.
        // In most cases it's sufficient to just make sure that 'this' has Eventhandlers
        // for all event handlers that other has, but you need to look at your own classes to see
        // how it works.
        void MergeInSlave(APIIEventData other);
    }
}
