/*
 * Envelope for a named event with a payload, source and target session ids, an option to skip the
 * source session and an optional delay. IsReady holds back delayed events, CanMerge and
 * MergeInSlave combine events through payloads implementing APIIEventData, and IsSame compares
 * events field by field.
 */
using System;
using System.Linq;

namespace TELTETEC.API {
    public class EventData {
		public EventData(string name, System.Guid sourceSafeSessionId, System.Guid targetSafeSessionId, bool excludeSourceSession, int delayedMs, object data) {
			this.Name = name;
			this.Data = data;
			this._delayedMs = delayedMs;
            // The creation time is recorded only when there is a delay, because IsReady reads it
            // only in that case.
            if (delayedMs > 0)
                this._created = DateTime.Now;
			this.SafeSourceSessionId = sourceSafeSessionId;
			this.ExcludeSourceSession = excludeSourceSession;
			// Excluding the source requires knowing it, so an exclusion request without a source
			// session id is rejected.
			if (excludeSourceSession && sourceSafeSessionId == System.Guid.Empty)
				throw new System.Exception("Source session must be set to exlude session from targets. ");

			this.SafeTargetSessionId = targetSafeSessionId;
			this.Timestamp = DateTime.Now;
		}
		public string Name { get; }
		public bool HasBeenMerged;
		public bool IsReady(DateTime now) {
			if (this._delayedMs > 0) {
				// Ready only once more than the delay has passed, e.g. with 500 ms a check 400 ms
				// after creation returns false and one 501 ms after returns true.
				return now.Subtract(_created).TotalMilliseconds > _delayedMs;
			} else {
				return true;
			}
		}
		private int _delayedMs;
		private DateTime _created;
		public object Data { get; }
		public bool ExcludeSourceSession { get; }
		public System.Guid SafeSourceSessionId { get; }
		public System.Guid SafeTargetSessionId { get; }
		public DateTime Timestamp { get; }
		public bool CanMerge(EventData other) {
			if (!(this.Data is APIIEventData) || !(other.Data is APIIEventData))
				return false;

			if (this.Name != other.Name)
				return false;
			if (this.SafeSourceSessionId != other.SafeSourceSessionId)
				return false;
			if (this.SafeTargetSessionId != other.SafeTargetSessionId)
				return false;
			// Parsed as (!a) == b, so this returns false exactly when the two flags differ.
			if (!this.ExcludeSourceSession == other.ExcludeSourceSession)
				return false;
			return (this.Data as APIIEventData).CanMerge(other.Data as APIIEventData);
		}
		/// <summary>
		/// Casts without checks, so a payload that is not APIIEventData throws
		/// NullReferenceException; call CanMerge first.
		/// </summary>
		public void MergeInSlave(EventData other) {
			(this.Data as APIIEventData).MergeInSlave(other.Data as APIIEventData);
		}
		public bool IsSame(EventData data) {
			// Two null payloads are the same payload; the other fields still have to match.
			if (this.Data != null && data.Data == null)
				return false;
			else if (this.Data == null && data.Data != null)
				return false;

			if (this.Name != data.Name)
				return false;
			// Uses object.Equals, so payloads match by their own Equals override or, without one,
			// by reference.
			if (!Equals(this.Data, data.Data))
				return false;
			if (this.SafeSourceSessionId != data.SafeSourceSessionId)
				return false;
			if (this.SafeTargetSessionId != data.SafeTargetSessionId)
				return false;
			if (!this.ExcludeSourceSession == data.ExcludeSourceSession)
				return false;
			return true;
		}
	}

}
