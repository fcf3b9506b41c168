/*
 * Base class whose Clone returns a shallow copy through MemberwiseClone.
 */
using System;

namespace Prideno.Source.Controls.ModuleSurvey {
    public class AbstractCloneable : ICloneable {
        public virtual object Clone() {
            return this.MemberwiseClone();
        }
    }
}
