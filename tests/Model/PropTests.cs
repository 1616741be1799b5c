/*
 * Checks how a prop's string type sets its channel count and its last circuit, and how gamma
 * corrects LED brightness.
 */
using System.Linq;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Model
{
    public class PropTests
    {
        [Theory]
        [InlineData(PropStringType.RGB, PropTraditionalType.Node, 18, 18)]
        [InlineData(PropStringType.RGBFlat, PropTraditionalType.Node, 18, 6)]
        [InlineData(PropStringType.Traditional, PropTraditionalType.Node, 12, 12)]
        [InlineData(PropStringType.Traditional, PropTraditionalType.Strobe, 6, 6)]
        public void StringTypeSetsTheChannelsOfEachNode(PropStringType stringType, PropTraditionalType traditionalType, int totalChannels, int lastCircuit)
        {
            // 2 strings of 3 nodes give 6 nodes: RGB uses 3 circuits per node (18), RGBFlat keeps
            // 18 channels but ends at circuit 6, traditional Node with two colors gives 12, and
            // Strobe gives 6.
            PropClass prop = new PropClass { StringType = stringType, TraditionalType = traditionalType, TraditionalColors = "Red,Green",
                                             StringCount = 2, NodesPerString = 3 };
            prop.Init();

            Assert.Equal(totalChannels, prop.TotalChannels());
            Assert.Equal(lastCircuit, prop.NodeList.Last().Channels.Last().circuit);
        }

        [Fact]
        public void LedBrightnessFollowsGamma()
        {
            PropClass prop = new PropClass { Gamma = 2 };
            // With gamma 2, 128 maps to 255 × (128/255)² ≈ 64.25, truncated to 64; 0 and 255 stay
            // as they are.
            Assert.Equal(new byte[] { 0, 64, 255 }, new[] { prop.CorrectLedBrightness(0), prop.CorrectLedBrightness(128), prop.CorrectLedBrightness(255) });
        }
    }
}
