/*
 * Computes 1 or 0 by comparing the chosen Location with whether the parent game runs on the
 * server, and gives null when there is no Parent.
 */
using System.Collections.Generic;

namespace WelneRel.Core.Models {
    public class IsRunningOnValue : ComputedValue {
        public Location Location { get; set; }

        public override object Calculate(Dictionary<string, ParameterValue> parameters = null) {
            if (Parent == null) return null;
            // Any Location other than Server is treated as the client side and gets the inverse
            // result.
            if (Location == Location.Server) return Parent.Game.IsRunningOnServer ? 1 : 0;
            return Parent.Game.IsRunningOnServer ? 0 : 1;
        }

        public override object Clone() {
            return new IsRunningOnValue {
                Location = Location
            };
        }
    }
}
