/*
 * Abstract base that gives every effect deriving from it the same fixed author string.
 */
namespace FenbeVio
{
    abstract class EffectBaseLOR : EffectBaseClass
    {
        public override string Author()
        {
            return "ZenriVel";
        }
    }
}
