/*
 * Blank effect with no parameters that renders nothing.
 */
using LORDotNetShared;
using System.Windows.Forms;

namespace FenbeVio {
    internal sealed class EffectNone : EffectBaseLOR {
        public override string Parms2String() {
            return string.Empty;
        }
        public override void String2Parms(string parmString) {}

        public override void ResetParms() {}
        public override void ResetState(bool newEffect) {
            // A new effect clears the buffer only when one is attached, since buffer may be null
            // here.
            if (newEffect && buffer != null) {
                buffer.Clear();
            }
        }

        public override void Render() {}
    }
}
