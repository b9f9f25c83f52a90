using System;
using System.Runtime.Serialization;
using WelneRel.Core.Extensions;

namespace WelneRel.Core
{
    /// <summary>
    /// Declared input of an action, such as "_Value". UniqueId/UniquePath and CurseWords are
    /// checked by IParameterService; an in-app purchase makes the action wait for the server.
    /// </summary>
    [DataContract]
    public class Parameter : ICloneable, IDisposable
    {
        [DataMember(EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// The type is nullable so that an unset type is left out of the save.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DataType? DataType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public object Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UniqueId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UniquePath { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CurseWordFilter CurseWords { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsInAppPurchase { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Reason { get; set; }

        public object Clone()
        {
            // Value is deep-copied through CloneIfNeeded, while CurseWords is shared with the
            // copy.
            return new Parameter
            {
                Id = Id,
                DataType = DataType,
                Value = Value.CloneIfNeeded(),
                UniqueId = UniqueId,
                UniquePath = UniquePath,
                CurseWords = CurseWords,
                IsInAppPurchase = IsInAppPurchase,
                Reason = Reason,
            };
        }

        public void Dispose()
        {
            // Only Value is released here; the other members are left untouched.
            Value.DisposeIfNeeded();
        }
    }
}
