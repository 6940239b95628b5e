/*
 * xUnit tests for the laser block. xUnit makes a new instance for each test, so the constructor
 * turns simulation on, loads the mod, places block 107 and sends Start before the test body runs.
 * Frame sets both static key fields, sends Update and returns the beam's vertex count, which is 2
 * while the beam is drawn and 0 otherwise. Static state such as the Physics collider list outlives
 * each test.
 */
using Laser;
using TheGuysYouDespise;
using UnityEngine;
using Xunit;

public class LaserTests
{
    readonly GameObject block;

    public LaserTests()
    {
        AddPiece.isSimulating = true;
        new BesiegeModLoader().OnLoad();
        block = BlockLoader.Place(107);
        block.SendMessage("Start");
    }

    /// <summary>
    /// The beam sits on a separate object named Laser, so the search has to reach child transforms.
    /// </summary>
    LineRenderer Beam => block.transform.GetComponentInChildren<LineRenderer>();

    int Frame(string down = null, string up = null)
    {
        (Input.keyDown, Input.keyUp) = (down, up);
        block.SendMessage("Update");
        return Beam.positions.Length;
    }

    [Fact]
    public void LoadingRegistersTheLaserEmitter()
    {
        var info = block.GetComponent<MyBlockInfo>();
        Assert.True(block.name == "Laser Emitter" && block.GetComponent<LaserMod>() && info.key1 == "u" && !info.toggleModeEnabled);
    }

    [Fact]
    public void StartGivesTheBlockItsBeam()
    {
        var darkRed = new Color(0.5f, 0, 0);
        Assert.Equal(("Laser", "Particles/Additive"), (Beam.gameObject.name, Beam.material.shader.name));
        Assert.Equal(((0.1f, 0.1f), (darkRed, darkRed), 0), (Beam.width, Beam.colors, Beam.positions.Length));
    }

    [Fact]
    public void HoldModeDrawsTheBeamWhileTheKeyIsDown()
    {
        block.transform.position = new Vector3(1, 2, 3);
        block.transform.forward = new Vector3(1, 0, 0);
        Assert.Equal(0, Frame("i"));
        Frame("u");
        // Both points match position plus forward times 2 and times 500: (1,2,3)+(2,0,0) and
        // (1,2,3)+(500,0,0).
        Assert.Equal(new[] { new Vector3(3, 2, 3), new Vector3(501, 2, 3) }, Beam.positions);
        Assert.Equal(0, Frame(up: "u"));
    }

    [Fact]
    public void ToggleModeSwitchesTheBeamOnEachPress()
    {
        block.GetComponent<MyBlockInfo>().toggleModeEnabled = true;
        // The first press turns the beam on, the keyless frame keeps it on, and the second press
        // turns it off.
        Assert.Equal(new[] { 2, 2, 0 }, new[] { Frame("u"), Frame(), Frame("u") });
    }

    [Fact]
    public void NoBeamOutsideSimulation()
    {
        Frame("u");
        AddPiece.isSimulating = false;
        Assert.Equal(new[] { 0, 0 }, new[] { Frame(), Frame("u") });
    }

    [Fact]
    public void TheBeamSetsOffWhatItHits()
    {
        var target = new GameObject();
        target.transform.position = new Vector3(0, 0, 10);
        target.AddComponent<Collider>();
        var part = new GameObject().AddComponent<FireTag>();
        (part.bombCode, part.grenadeCode, part.glowCode) = (new(), new(), new());
        // part hangs under the hit object, and fire, wall and brick are added only after the first
        // frame, so the assert needs the beam to act again on the later keyless frame.
        part.transform.parent = target.transform;
        Frame("u");
        var fire = target.AddComponent<FireTag>(); // plain flammable block, no bomb code
        var wall = target.AddComponent<CastleWallBreak>();
        var brick = target.AddComponent<BreakOnForceNoSpawn>();
        Frame();
        Assert.True(part.burning && part.bombCode.exploded && part.grenadeCode.exploded && part.glowCode.glowing && fire.burning && wall.broken && brick.broken);
    }
}
