/*
 * Feeds touch lines to the Touch scene and reads the marker and box positions from each returned
 * state, checking that touches over the box move the marker and moving touches drag the box.
 */
using Xunit;
using static Scene;

public class TouchTests
{
    [Fact]
    public void TouchOverTheBoxMovesTheMarkerJustInFrontOfTheTouchedPoint()
    {
        Load("Touch");
        Assert.Equal("0,0,0", Value(Step("touch Began 100 100"), "marker"));
        Assert.Equal("0.2083,1.5,0.2083", Value(Step("touch Began 410 250"), "marker"));
    }

    [Fact]
    public void MovingTouchDragsTheBoxOnXAndZUntilItEnds()
    {
        Load("Touch");
        Assert.Equal("0,0,0", Value(Step("touch Moved 410 250"), "box"));
        Assert.Equal("2,0,1", Value(Step("touch Moved 506 298"), "box"));
        Step("touch Ended 506 298");
        // After Ended, a later Moved touch must leave the box where the drag put it.
        Assert.Equal("2,0,1", Value(Step("touch Moved 100 100"), "box"));
    }
}
