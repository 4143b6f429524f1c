/*
 * xUnit tests that load the book and effects scenes and drive them through Host in real time: they
 * move and click the simulated mouse, step frames, then check the page areas' tint and reported
 * events, and how the effect scripts move, turn, stop or remove their objects over the game time
 * that actually passed.
 */
using System.Collections.Generic;
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using UnityEngine;
using Xunit;

public class BookAndEffectsTests
{
    static readonly Color Tint = new Color(0.25f, 0.25f, 0.25f, 0.25f), Clear = new Color(0, 0, 0, 0);

    /// <summary>
    /// Subscribes to all three area events and returns the list they append to, so one list records
    /// their firing order across frames.
    /// </summary>
    static List<string> Watch(ClickablePageArea area)
    {
        var events = new List<string>();
        area.OnAreaOver += metadata => events.Add("over " + metadata);
        area.OnAreaClick += metadata => events.Add("click " + metadata);
        area.OnAreaExit += () => events.Add("exit");
        return events;
    }

    [Fact]
    public void APageAreaTintsOnHoverAndReportsItsMetadata()
    {
        Play.Start("book");
        var area = Play.Find<ClickablePageArea>("Area3_3");
        var events = Watch(area);

        Host.Move(3, -1);
        Host.Frame();
        Assert.Equal(Tint, area.GetComponent<SpriteRenderer>().color);

        Host.Click(3, -1);
        Host.Move(9, 9);
        Host.Frame();
        // The expected order has one over for the hover frame, another for the click frame, then
        // the click, and exit only after the mouse moves away to (9, 9).
        Assert.Equal(new[] { "over 3_3", "over 3_3", "click 3_3", "exit" }, events);
        Assert.Equal(Clear, area.GetComponent<SpriteRenderer>().color);
        // Left side with arguments 2 and 0 is expected to give the metadata string "2_1".
        Assert.Equal("2_1", ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>().Generate(new DrawnArea { Side = DrawnArea.BookSide.Left }, 2, 0));
    }

    [Fact]
    public void APageAreaThatCapturesNoEventsIgnoresTheMouse()
    {
        Play.Start("book");
        var area = Play.Find<ClickablePageArea>("Area2_1");
        area.CaptureEvents = false;
        var events = Watch(area);

        Host.Click(-3, 1);
        Host.Move(9, 9);
        Host.Frame();

        Assert.Empty(events);
        Assert.Equal(Clear, area.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ALoopedEffectStopsAfterItsDurationThenGoesOrOnlyDeactivates()
    {
        Play.Start("fx");
        var effect = Play.Find<ParticleSystem>("LoopedEffect");
        var kept = Play.Find<ParticleSystem>("LoopedEffectKept");

        Host.Wait(1.2f);
        Assert.False(effect.GetComponent<CFX_Demo_Translate>().enabled);
        Assert.True(effect.IsAlive());

        // Until keeps going until effect compares equal to null, which an Object does once it is
        // destroyed.
        Play.Until(() => effect == null);
        Assert.True(kept != null);
        Assert.False(kept.gameObject.activeSelf);
    }

    [Fact]
    public void EffectScriptsMoveAndTurnTheirObjects()
    {
        Play.Start("fx");
        var spinner = Play.Find<Transform>("AutoRotate");
        var mover = Play.Find<Transform>("Translate");
        var falling = Play.Find<Transform>("Falling");
        var cam = Play.Find<Transform>("Main Camera");
        // Starting values and Time.time are taken together so that every rate below is checked
        // against the game time that really passed.
        var (t0, spin0, move0, fall0, cam0) = (Time.time, spinner.eulerAngles.y, mover.position, falling.position, cam.position);

        Host.Wait(0.5f);
        // Wait steps until Time.time reaches its end, so dt is at least 0.5 and usually a little
        // more.
        float dt = Time.time - t0;
        // For example, dt 0.52 expects 46.8 degrees more around y, checked to one decimal place.
        Assert.Equal(spin0 + 90 * dt, spinner.eulerAngles.y, 1);
        Assert.Equal(dt, (mover.position - move0).magnitude, 2);
        // The expected fall is linear in dt: dt 0.5 expects y lower by 4.905.
        Assert.Equal(fall0.y - 9.81f * dt, falling.position.y, 2);
        // An equal distance from the origin with a changed x means the camera circled rather than
        // moved away.
        Assert.Equal(cam0.magnitude, cam.position.magnitude, 2);
        Assert.NotEqual(cam0.x, cam.position.x);
        var randomDir = Play.Find<Transform>("RandomDir").eulerAngles;
        Assert.Equal((0f, 0f), (randomDir.x, randomDir.z));

        // rotating is static and outlives this test, so finally puts it back to true for the tests
        // that follow.
        CFX_Demo_RotateCamera.rotating = false;
        try
        {
            var stopped = cam.position;
            Host.Wait(0.1f);
            Assert.Equal(stopped.x, cam.position.x);
        }
        finally
        {
            CFX_Demo_RotateCamera.rotating = true;
        }
    }
}
