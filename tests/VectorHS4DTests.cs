using QualaLor;
using Xunit;

namespace Tests
{
    public class VectorHS4DTests
    {
        [Fact]
        public void CrossProductOfAxesGivesThirdAxisAndDotProductIsZero()
        {
            VectorHS4D x = new VectorHS4D(1, 0, 0), y = new VectorHS4D(0, 1, 0);
            VectorHS4D z = x ^ y;
            Assert.Equal(new[] { 0.0, 0.0, 1.0 }, new[] { z.x, z.y, z.z });
            Assert.Equal(0.0, z * x);
        }
    }
}
