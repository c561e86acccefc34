/*
 * Plays the Basics and Sequences scenes and samples the cubes' printed transforms after chosen
 * waits, with the times adding up from the scene's start.
 */
using Xunit;

/// <summary>
/// The Basics and Sequences scenes of issue 4, played on the DOTween replacement.
/// </summary>
public class TweenTests : GameTest
{
    [Fact]
    public void BasicsMovesBothCubesByTheOffsetAndBackForEver()
    {
        Start("Basics");

        // Samples are taken at 0.5, 1, 2 and 3 s. CubeA goes from (-2, 0) to (-4, 2) by 1 s,
        // passing midway at 0.5 s, and is back by 2 s, so 3 s repeats the 1 s sample.
        string[] screens = { Play("wait 0.5"), Play("wait 0.5"), Play("wait 1"), Play("wait 1") };

        Assert.Contains("CubeA: position (-3.00, 1.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)\nobject CubeB: position (1.00, 1.00, 0.00)", screens[0]);
        Assert.Contains("CubeA: position (-4.00, 2.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)\nobject CubeB: position (0.00, 2.00, 0.00)", screens[1]);
        Assert.Contains("CubeA: position (-2.00, 0.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)\nobject CubeB: position (2.00, 0.00, 0.00)", screens[2]);
        Assert.Contains("CubeA: position (-4.00, 2.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)\nobject CubeB: position (0.00, 2.00, 0.00)", screens[3]);
    }

    [Fact]
    public void SequencesRisesTurnsScalesAndSlidesThenEndsWhereItStarted()
    {
        const string START = "object Cube: position (0.00, 0.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)";
        const string END = "object Cube: position (4.00, 2.00, 0.00) rotation (0.00, 135.00, 0.00) scale (1.00, 0.20, 1.00)";
        Start("Sequences");

        // At 1 s the cube is at (2, 2) and turned 135 degrees, and by 2 s it reaches END with its
        // y scale at 0.2.
        Assert.Contains("object Cube: position (2.00, 2.00, 0.00) rotation (0.00, 135.00, 0.00) scale (1.00, 1.00, 1.00)", Play("wait 1"));
        Assert.Contains(END, Play("wait 1"));
        Assert.Contains(START, Play("wait 2"));
        Assert.Contains(END, Play("wait 2"));
        // Samples at 4, 6, 8 and 10 s read START, END, START and START, so after two passes the
        // cube stays where it began.
        Assert.Contains(START, Play("wait 2"));
        Assert.Contains(START, Play("wait 2"));
    }
}
