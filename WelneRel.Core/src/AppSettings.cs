/*
 * Serializable settings record holding one flag that says whether a user exists.
 */
using System.Runtime.Serialization;

namespace WelneRel.Core
{
    [DataContract]
    public class AppSettings
    {
        [DataMember]
        public bool UserExists { get; set; }
    }
}
