using System;
using Infragistics.Controls.Gauges;
using Xunit;

namespace Gauges.Tests
{
    public class BulletGraphFrameTests
    {
        [Fact]
        public void InterpolateBlendsTheActualValueBarBetweenTwoFrames()
        {
            var previous = new BulletGraphFrame();
            var next = new BulletGraphFrame();
            ((BulletGraphScaleFrame)previous.ScaleFrame).ActualValue = new LinearGraphRectFrame { Start = 0, End = 10, InnerExtent = 0.2, OuterExtent = 0.6 };
            ((BulletGraphScaleFrame)next.ScaleFrame).ActualValue = new LinearGraphRectFrame { Start = 0, End = 50, InnerExtent = 0.4, OuterExtent = 0.8 };

            var current = new BulletGraphFrame();
            var before = ((BulletGraphScaleFrame)current.ScaleFrame).ActualValue;
            current.ScaleFrame.Interpolate(0.25, previous.ScaleFrame, next.ScaleFrame);

            var bar = ((BulletGraphScaleFrame)current.ScaleFrame).ActualValue;
            Assert.NotSame(before, bar);
            Assert.Equal(20, bar.End, 9);
            Assert.Equal(0.25, bar.InnerExtent, 9);
            Assert.Equal(0.65, bar.OuterExtent, 9);
        }

        [Fact]
        public void InterpolateWithAPlainScaleFrameThrows()
        {
            var current = new BulletGraphScaleFrame();

            Assert.Throws<InvalidCastException>(() => current.Interpolate(0.5, new LinearGraphScaleFrame(), new BulletGraphScaleFrame()));
        }
    }
}
