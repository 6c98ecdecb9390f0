/*
 * Drives the Race scene for hundreds of frames with fixed axes. Each test recomputes from the
 * previous state line what the next one must show: torque, drag, steering band, gear, pitch and
 * the track pieces' layout. The test then requires that every branch of each rule was reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Scene;

public class PlayerTests
{
    /// <summary>
    /// The car's gear ratios, 4, 1.5 and 0.6, read from the loaded scene.
    /// </summary>
    float[] ratio;

    /// <summary>
    /// Loads Race and runs one frame a line; the state before the first frame comes first.
    /// </summary>
    List<string> Drive(int frames, string line, string then = null)
    {
        Load("Race");
        ratio = Find<Player>().GearRatio;
        // Written as the first frame's Start leaves the scene, so frame one has a before state to
        // check against.
        var states = new List<string> { "z=0 speed=0 gear=0 rpm=0 trackCounter=0 onTrack=1 pieces=0,49,98,147,196,-49" };
        for (int frame = 0; frame < frames; frame++)
            states.Add(Step(then != null && frame >= frames / 2 ? then : line));
        return states;
    }

    [Fact]
    public void StartLaysPiecesTwoToFiveEndToEnd()
    {
        Assert.Equal("0,49,98,147,196,-49", Value(Drive(1, "")[1], "pieces"));
    }

    [Fact]
    public void ThrottleSteeringAndDragFollowTheGearAndTheSpeed()
    {
        var states = Drive(400, "Vertical=0.5 Horizontal=-1");
        var bands = new HashSet<float>();
        for (int i = 2; i < states.Count; i++)
        {
            string state = states[i];
            // Torque is 380 over the gear's ratio times throttle, so in gear 0 at 0.5 it is
            // 380/4*0.5 = 47.5.
            Assert.Equal(380 / ratio[(int)Number(state, "gear")] * 0.5f, Number(state, "torque"), tolerance: 1e-3f);
            // Drag is the previous frame's speed over 250.
            Assert.Equal(Number(states[i - 1], "speed") / 250, Number(state, "drag"), tolerance: 1e-3f);
            // The wheel takes last frame's band, set from the speed at that frame's start.
            float speed = Number(states[i - 2], "speed") * 3;
            float band = speed < 30 ? 10 : speed > 150 ? 1 : speed > 100 ? 2 : speed > 60 ? 4 : 7;
            Assert.Equal(-band, Number(state, "steer"));
            bands.Add(band);
        }
        // All five steering bands must occur.
        Assert.Equal(5, bands.Count);
    }

    [Fact]
    public void GearboxShiftsUpAtMaxAndDownAtMinEngineRpmElseTheGearStays()
    {
        var states = Drive(600, "Vertical=1", "Vertical=-1");
        var shifts = new HashSet<string>();
        for (int i = 1; i < states.Count; i++)
        {
            float rpm = Number(states[i - 1], "rpm");
            int gear = (int)Number(states[i - 1], "gear"), expected = gear, now = (int)Number(states[i], "gear");
            // The engine rpm is wheel rpm / 2 * ratio. At or above 3000, the expected gear is the
            // first one whose ratio times wheel rpm is under 3000; at or below 1000, it is the
            // last one above 1000.
            if (rpm / 2 * ratio[gear] >= 3000 && Array.FindIndex(ratio, r => rpm * r < 3000) is int up && up >= 0)
                expected = up;
            if (rpm / 2 * ratio[gear] <= 1000 && Array.FindLastIndex(ratio, r => rpm * r > 1000) is int down && down >= 0)
                expected = down;
            Assert.Equal(expected, now);
            shifts.Add(now > gear ? "up" : now < gear ? "down" : "stays");
        }
        // Shifting up, shifting down and staying must each occur.
        Assert.Equal(3, shifts.Count);
    }

    [Fact]
    public void PitchIsEngineRpmOverMaxPlusOneAtMostTwo()
    {
        var states = Drive(300, "Vertical=1");
        Assert.Equal(1, Number(states[1], "pitch"));
        for (int i = 2; i < states.Count; i++)
        {
            float engine = Number(states[i - 1], "rpm") / 2 * ratio[(int)Number(states[i - 1], "gear")];
            // An engine at 1500 rpm gives pitch 1.5; pitch is capped at 2.
            Assert.Equal(Math.Min(Math.Abs(engine / 3000) + 1, 2), Number(states[i], "pitch"), tolerance: 1e-3f);
        }
        Assert.Contains(states, state => Value(state, "pitch") == "2");
    }

    [Fact]
    public void TheTrackMovesThePieceBehindAheadRoundAllSix()
    {
        var states = Drive(300, "Vertical=1");
        for (int i = 1; i < states.Count; i++)
        {
            string before = states[i - 1], state = states[i];
            int counter = (int)Number(before, "trackCounter"), flag = (int)Number(before, "onTrack");
            var pieces = Value(before, "pieces").Split(',');
            // Example: with counter 0 and flag 1, once z reaches 4, piece index 5 (at -49) moves
            // to 245, and counter and flag become 1 and 2.
            if (Number(before, "z") >= counter * 49 + 4)
            {
                pieces[(flag + 4) % 6] = ((counter + 5) * 49).ToString();
                (counter, flag) = (counter + 1, flag % 6 + 1);
            }
            Assert.Equal((counter, flag), ((int)Number(state, "trackCounter"), (int)Number(state, "onTrack")));
            Assert.Equal(string.Join(",", pieces), Value(state, "pieces"));
        }
        // More than six moves show the layout wraps round all six pieces.
        Assert.True(Number(states.Last(), "trackCounter") > 6);
    }
}
