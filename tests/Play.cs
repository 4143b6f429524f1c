using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that the start builds, as its commands do.</summary>
static class Play
{
    /// <summary>Loads a scene, runs its first frame and returns what the game prints from then on.</summary>
    public static StringWriter Start(string scene)
    {
        var output = new StringWriter();
        Host.Output = output;
        Scenes.Register();
        Host.Load(scene);
        Host.Frame();
        return output;
    }

    /// <summary>Runs frames until done, failing after the given seconds.</summary>
    public static void Until(Func<bool> done, float seconds = 5)
    {
        float end = Time.time + seconds;
        while (!done())
        {
            Assert.True(Time.time < end, "timed out");
            Host.Wait(0.05f);
        }
    }

    /// <summary>Starts a test from the menu with that set button, as a pupil does.</summary>
    public static StringWriter Test(string setButton)
    {
        var output = Start("Interface");
        Host.Press(setButton);
        Host.Frame();
        return output;
    }

    /// <summary>Once the answers are shown, presses the correct one (listed first in the data) or a wrong one.</summary>
    public static Button Answer(bool correct)
    {
        var answers = UnityEngine.Object.FindObjectOfType<AnswerContainer>();
        Until(() => answers.answerButtons[0].gameObject.activeSelf);
        var screen = UnityEngine.Object.FindObjectOfType<UITestScreen>();
        string question = UnityEngine.Object.FindObjectOfType<QuestionContainer>().questionText.text;
        var test = screen.tests_data.tests.SelectMany(t => t.testsDefinitions).First(d => d.question == question);
        var sprites = screen.spritesLoadHelper?.GetSpriteDefinition(InterfaceDataHelper.testID, test.testID);
        bool IsCorrect(Button b) => sprites != null
            ? b.transform.GetChild(0).GetComponent<Image>().sprite == sprites.answerSprites[0]
            : b.transform.GetChild(0).GetComponent<TMP_Text>().text == test.answers[0];
        var button = answers.answerButtons.First(b => b.gameObject.activeSelf && IsCorrect(b) == correct);
        Host.Press(button.name);
        return button;
    }

    public static T Find<T>(string name) => UnityEngine.Object.FindObjectsOfType<T>(true).First(c => (c as Component).name == name);
}
