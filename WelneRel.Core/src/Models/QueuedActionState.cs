/*
 * Persisted timing record for a queued action instance: start time, duration and a ModifiedTime
 * adjustment, plus its path and parameters. GetTimeRemaining and GetPercentComplete derive
 * progress from these against a caller-supplied now.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    public class QueuedActionState : BaseState
    {
        [DataMember(EmitDefaultValue = false)]
        public DateTime? StartTime;

        [DataMember(EmitDefaultValue = false)]
        public DateTime? LastUpdated;

        [DataMember(EmitDefaultValue = false)]
        public TimeSpan? ModifiedTime;

        [DataMember(EmitDefaultValue = false)]
        public TimeSpan? Duration;

        [DataMember(EmitDefaultValue = false)]
        public string Path;

        [DataMember(EmitDefaultValue = false)]        
        public Dictionary<string, ParameterState> Parameters;

        [DataMember(EmitDefaultValue = false)]        
        public int InstanceId;        

        public QueuedActionState() {}

        /// <summary>
        /// Takes only the action's Id; timing, path and parameters are left unset.
        /// </summary>
        public QueuedActionState(ActionState state)
        {
            this.Id = state.Id;
        }

        public override object Clone()
        {
            var state =  new QueuedActionState()
            {
                Id = this.Id,
                Path = this.Path,
                StartTime = this.StartTime,
                ModifiedTime = this.ModifiedTime,
                Duration = this.Duration,
            };

            if (this.Parameters != null)
            {
                state.Parameters = new Dictionary<string, ParameterState>();
                foreach (var pair in Parameters)
                {
                    state.Parameters[pair.Key] = pair.Value.Clone() as ParameterState;
                }
            }

            return state;
        }

        /// <summary>
        /// Before start, remaining time is the full duration plus ModifiedTime. After start it is
        /// start plus duration minus now plus ModifiedTime: start 10:00, duration 5 min, modified
        /// −1 min, now 10:02 gives 2 min; it turns negative once that point passes.
        /// </summary>
        public TimeSpan GetTimeRemaining(DateTime now)
        {
            if(!StartTime.HasValue)
                return (Duration ?? TimeSpan.Zero) + (ModifiedTime ?? TimeSpan.Zero);
            return StartTime.Value + (Duration ?? TimeSpan.Zero) - now + (ModifiedTime ?? TimeSpan.Zero);
        }

        /// <summary>
        /// Duration must be set whenever StartTime is. The total is Duration alone: 5 min total
        /// with 2 min remaining gives 60.
        /// </summary>
        public double GetPercentComplete(DateTime now)
        {
	        if (!StartTime.HasValue)
		        return 0;

            var total = Duration.Value;
            var remaining = GetTimeRemaining(now);
            return (total.TotalMilliseconds - remaining.TotalMilliseconds) / total.TotalMilliseconds * 100.0;
        }
    }
}
