namespace FenbeVio
{
    abstract class EffectBaseRALLEREX : RALLEREXUtility.EffectBaseClass
    {
        public override string Author()
        {
            return "ZenriVel";
        }
    }
}
