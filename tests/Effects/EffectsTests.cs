using System.Linq;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Effects
{
    public class EffectsTests
    {
        [Fact]
        public void EffectNamesAreFoundByReflection()
        {
            Assert.Contains("bars", rgbEffectsClass.GetEffectNames());
        }
    }
}
