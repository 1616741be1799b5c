/*
 * Builds effect parameter strings: the movie builder fills a fresh EffectMovie and returns its
 * serialized form, while the none variant returns an empty string.
 */
namespace FenbeVio
{
    public static class EffectFactory
    {
        public static string MovieParms(string movieFile, bool scale, bool fullLength)
        {
            EffectMovie aFx = new EffectMovie();
            aFx.ResetParms();
            aFx.e_Movie_File = movieFile;
            aFx.e_Scale_Image = scale;
            aFx.e_Full_Length = fullLength;
            return aFx.Parms2String();
        }

        public static string NoneParms()
        {
            return string.Empty;
        }

    }
}
