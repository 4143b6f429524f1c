/*
 * Drives the menu scene with simulated pointer moves, clicks and button presses, then checks what
 * is shown, which scene is active, the static InterfaceDataHelper fields and what the game
 * printed. Each test opens with Play.Start, which registers the scenes, loads "Interface", runs
 * one frame and returns the writer that collects the output from then on. Static flags changed by
 * a test are put back in a finally block, since the tests share one world and run one at a time.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void HoveringAFreeChapterShowsItsSubjectsAndLeavingHidesThem()
    {
        Play.Start("Interface");
        // Play.Find also searches inactive objects, so the container can be fetched while it is
        // still hidden.
        var disciplines = Play.Find<ClickableCapButton>("Set_1").disciplineContainer;

        // The move only takes effect on the next frame, which is why each move is followed by
        // Host.Frame before the check.
        Host.Move(-4, 2);
        Host.Frame();
        Assert.True(disciplines.activeSelf);

        Host.Move(-4, -3);
        Host.Frame();
        Assert.False(disciplines.activeSelf);
    }

    /// <summary>
    /// Each row pairs a height on the free chapter with the subject expected there: 2.5 opens RO as
    /// Cap1Test1, and 1.5 opens MATE as Cap1Test2.
    /// </summary>
    [Theory]
    [InlineData(2.5f, TestType.RO, "Cap1Test1")]
    [InlineData(1.5f, TestType.MATE, "Cap1Test2")]
    public void ClickingAHalfOfAFreeChapterStartsThatSubject(float y, TestType type, string testID)
    {
        var output = Play.Start("Interface");

        Host.Click(-4, y);

        Assert.Equal("clasa4_tests", SceneManager.GetActiveScene().name);
        // The tuple compares all three static fields in one assert; setIndex is 1 for the first,
        // free set.
        Assert.Equal((type, testID, 1), (InterfaceDataHelper.type, InterfaceDataHelper.testID, InterfaceDataHelper.setIndex));
        // For the first row, the expected line is "LOADING: Cap1Test1 RO".
        Assert.Contains($"LOADING: {testID} {type}", output.ToString());
    }

    [Fact]
    public void LockedSetsAreGreyDoNotOpenAndShowTheBuyBox()
    {
        var output = Play.Start("Interface");
        var cap = Play.Find<ClickableCapButton>("Set_2");
        var buyBox = Object.FindObjectOfType<MainInterface>().buyBox;
        Host.Frame();
        Assert.Equal(Color.gray, cap.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.white, Play.Find<ClickableCapButton>("Set_1").GetComponent<SpriteRenderer>().color);

        // (0, 2.5) lies over Set_2, which is locked, so the click opens the buy box instead of the
        // subjects.
        Host.Click(0, 2.5f);
        Assert.False(cap.disciplineContainer.activeSelf);
        Assert.True(buyBox.activeSelf);

        // The box is closed by hand so the next press can show that the locked subject button
        // reopens it.
        buyBox.SetActive(false);
        // Locked subject buttons carry the "Grayscale" material, while free ones have none.
        Assert.Equal("Grayscale", Play.Find<Image>("RO_2").material.name);
        Assert.Null(Play.Find<Image>("RO_1").material);
        Host.Press("RO_2");
        Assert.True(buyBox.activeSelf);

        // One more frame gives any queued load the chance to run; the scene stays "Interface" and
        // no LOADING line is printed.
        Host.Frame();
        Assert.Equal("Interface", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("LOADING", output.ToString());
    }

    [Fact]
    public void OwningTheGameUnlocksTheOtherSets()
    {
        MainInterface.ownsGame = true; // the test's own call: nothing in the game sets it
        try
        {
            var output = Play.Start("Interface");
            // (0, 2) hovers Set_2, which only shows its subjects once the game is owned.
            Host.Move(0, 2);
            Host.Frame();
            Assert.True(Play.Find<ClickableCapButton>("Set_2").disciplineContainer.activeSelf);
            Assert.Null(Play.Find<Image>("RO_2").material);

            Host.Press("MATE_2");
            Assert.Contains("LOADING: Cap2Test2 MATE", output.ToString());
        }
        finally
        {
            MainInterface.ownsGame = false;
        }
    }

    [Fact]
    public void AFreeSetButtonStartsItsOwnTestAndIgnoresClicksWhileTheSceneLoads()
    {
        var output = Play.Start("Interface");
        var mate = Play.Find<Button>("MATE_1");
        var ro = Play.Find<Button>("RO_1");
        bool loadingBetween = false;

        // Both clicks run inside one frame, so the RO click arrives while the MATE load is still
        // pending, and loadingBetween captures isLoading between them.
        Host.Frame(() =>
        {
            mate.onClick.Invoke();
            loadingBetween = Navigator.getInstance().isLoading;
            ro.onClick.Invoke();
        });

        Assert.True(loadingBetween);
        Assert.False(Navigator.getInstance().isLoading);
        Assert.Equal("clasa4_tests", SceneManager.GetActiveScene().name);
        Assert.Equal((TestType.MATE, "Cap1Test2", 1), (InterfaceDataHelper.type, InterfaceDataHelper.testID, InterfaceDataHelper.setIndex));
        // A single LOADING line, together with MATE's data, shows that the second click was
        // dropped.
        Assert.Single(Regex.Matches(output.ToString(), "LOADING"));
    }

    [Fact]
    public void MouseEventsComeInOrderEnterOverExitClick()
    {
        Play.Start("Interface");
        var events = new List<MouseEventType>();
        // Subscribing after Start leaves the events of the first frame out of the list.
        Play.Find<MouseEventSystem>("Set_1").MouseEvent += (target, type) => events.Add(type);

        Host.Move(-4, 2);
        Host.Frame();
        Host.Move(4, -4);
        Host.Frame();
        Host.Click(-4, 2);

        // The hover frame gives ENTER and OVER, and moving to (4, -4) gives EXIT. The click then
        // gives ENTER, OVER and CLICK again.
        Assert.Equal(new[] { MouseEventType.ENTER, MouseEventType.OVER, MouseEventType.EXIT, MouseEventType.ENTER, MouseEventType.OVER, MouseEventType.CLICK }, events);
    }

    [Fact]
    public void ServicesReportReadyOnceOnTheFirstFrame()
    {
        var output = Play.Start("Interface");
        Assert.Contains("UGS ready: True", output.ToString());

        // Waiting 0.1 s runs further frames, and a single match shows the ready line is not
        // printed again.
        Host.Wait(0.1f);
        Assert.Single(Regex.Matches(output.ToString(), "UGS ready"));
    }
}
