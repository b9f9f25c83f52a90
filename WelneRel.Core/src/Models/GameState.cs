/*
 * A serializable snapshot of a game. It holds the username, the root element tree, counters for
 * clones, actions and segments, random generator state, the game time and a Change.
 * EmitDefaultValue false leaves zero, null and default-valued fields out of the output. The
 * KnownType attributes let the data contract serializer handle QueueState and ResourceState
 * instances.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace WelneRel.Core.Models
{
    [DataContract]
    [KnownType(typeof(QueueState))]
    [KnownType(typeof(ResourceState))]
    public class GameState : BaseState
    {
        [DataMember(EmitDefaultValue = false)]
        public string Username;
        [DataMember(EmitDefaultValue = false)]
        public ElementState RootElement;
        [DataMember(EmitDefaultValue = false)]
        public int CloneId;
        [DataMember(EmitDefaultValue = false)]
        public int ActionId;
        [DataMember(EmitDefaultValue = false)]
        public int SegmentId;
        [DataMember(EmitDefaultValue = false)]
        public ulong RandomState;
        [DataMember(EmitDefaultValue = false)]
        public DateTime Time;
        [DataMember(EmitDefaultValue = false)]
        public Change Change;

        public override object Clone()
        {
            // The copy deep-clones RootElement through its own Clone and copies the scalar fields.
            // Username and Change are not set, so they stay null in the copy.
            GameState gameState = new GameState()
                                      {
                                          Id = Id,
                                          RootElement = (ElementState)RootElement.Clone(),
                                          CloneId = CloneId,
                                          ActionId = ActionId,
                                          SegmentId = SegmentId,
                                          RandomState = RandomState,
                                          Time = Time,
                                      };
            return gameState;
        }
    }
}
