/*
 * Plays sets in the test scene "clasa4_tests", opening each from the menu through Play.Test and
 * answering through Play.Answer. Play.Answer knows which pick is right because the correct answer
 * is listed first in the data. Play.Until runs frames until a condition holds, failing after 5 s,
 * because screens appear and questions show over several frames. The checks read each screen's
 * IsHidden, ScoreKeeper.Instance.Score, the dot colours and lines such as "SOUND: good" in the
 * captured output. Romanian sets open a reading text first, while MATE sets use picture questions.
 */
using System.Linq;
using EduUtils.Interface.Navigation;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

public class TestRunTests
{
    [Fact]
    public void RomanianOpensTheReadingTextFirstAndItsButtonsToggleIt()
    {
        // RO_1 creates a TestRO clone that has three dots, one per question, and two reading
        // pages.
        Play.Test("RO_1");
        var read = FindObjectOfType<UITextReadScreen>();
        var dots = FindObjectOfType<UIDotsViewScreen>();
        Assert.Equal("TestRO(Clone)", FindObjectOfType<UITestScreen>().name);
        Assert.Equal(3, dots.dotContainer.childCount);
        Assert.Equal(new[] { "page1", "page2" }, read.pageContainer.GetComponentsInChildren<Image>().Select(i => i.sprite.name));
        Assert.False(read.IsHidden);
        Assert.True(dots.IsHidden);

        // CloseText and Read switch between the reading text and the dots, so exactly one of the
        // two is shown at a time.
        Host.Press("CloseText");
        Assert.True(read.IsHidden);
        Assert.False(dots.IsHidden);

        Host.Press("Read");
        Assert.False(read.IsHidden);
        Assert.True(dots.IsHidden);
    }

    [Fact]
    public void ARightPickOfATypedQuestionScoresWithTheGoodSoundFireworksAndAGreenDot()
    {
        var output = Play.Test("RO_1");
        Host.Press("CloseText");
        var question = FindObjectOfType<QuestionContainer>().questionText;
        Host.Wait(0.2f);
        // The full question is longer than 20 characters, so a length of 2 to 20 after 0.2 s shows
        // the text is still being revealed.
        Assert.InRange(question.text.Length, 2, 20);

        // Play.Answer first waits for the answer buttons, so by then the question text is
        // complete.
        Play.Answer(true);

        Assert.Equal("Ce parte de vorbire este cuvântul „casă”?", question.text);
        // Sorting makes the check pass whatever order the answers take on the buttons.
        Assert.Equal(new[] { "adjectiv", "numeral", "substantiv", "verb" }, FindObjectOfType<AnswerContainer>().answersTexts.Select(t => t.text).OrderBy(t => t));
        Assert.Equal(1, ScoreKeeper.Instance.Score);
        Assert.Contains("SOUND: good", output.ToString());
        // Any ParticleSystem in the scene counts as the fireworks.
        Assert.NotNull(FindObjectsOfType<ParticleSystem>().FirstOrDefault());
        Assert.Equal(Color.green, FindObjectOfType<UIDotsViewScreen>().dotContainer.GetChild(0).GetComponent<Image>().color);
    }

    [Fact]
    public void AWrongPickIsDisabledShowsTheCorrectAnswerAndFurtherPicksAreIgnored()
    {
        var output = Play.Test("RO_1");
        var wrong = Play.Answer(false);
        var answers = FindObjectOfType<AnswerContainer>();
        // After a wrong pick, exactly one button is tinted with correctColor, and it marks the
        // right answer.
        var correct = answers.answerButtons.Single(b => b.GetComponent<Image>().color.Equals(answers.correctColor));
        Assert.Equal("substantiv", correct.GetComponentsInChildren<TMP_Text>()[0].text);
        Assert.False(wrong.interactable);
        Assert.Contains("SOUND: bad", output.ToString());
        Assert.Equal(Color.red, FindObjectOfType<UIDotsViewScreen>().dotContainer.GetChild(0).GetComponent<Image>().color);

        // Once a question has been answered, a later press on the right answer adds no score and
        // plays no good sound.
        Host.Press(correct.name);
        Assert.Equal(0, ScoreKeeper.Instance.Score);
        Assert.DoesNotContain("SOUND: good", output.ToString());
    }

    [Fact]
    public void AShorterQuestionIsGradedOnItsShownButtonsNotOnAHiddenLeftoverText()
    {
        Play.Test("RO_1");
        var answers = FindObjectOfType<AnswerContainer>();
        Play.Until(() => answers.answerButtons[0].gameObject.activeSelf);
        // Filling all four slots first leaves text in the fourth slot; the two-answer call below
        // hides that slot without clearing it.
        answers.ShowTextAnswers(new[] { "unu", "doi", "trei", "patru" });
        string leftover = answers.answersTexts[3].text;

        // The leftover text comes first here, which makes it the right answer, so a score of 1
        // shows that grading read the visible button and not the hidden slot holding the same
        // text.
        answers.ShowTextAnswers(new[] { leftover, "cinci" });
        Host.Press(answers.answerButtons.First(b => b.gameObject.activeSelf && b.GetComponentsInChildren<TMP_Text>()[0].text == leftover).name);

        Assert.Equal(1, ScoreKeeper.Instance.Score);
    }

    [Fact]
    public void APictureQuestionShowsPicturesAndScores()
    {
        // MATE_1 creates a TestMATE clone with four dots and no reading text.
        var output = Play.Test("MATE_1");
        Assert.Equal("TestMATE(Clone)", FindObjectOfType<UITestScreen>().name);
        Assert.Equal(4, FindObjectOfType<UIDotsViewScreen>().dotContainer.childCount);
        Assert.True(FindObjectOfType<UITextReadScreen>().IsHidden);

        Play.Answer(true);

        Assert.Equal("shapes", FindObjectOfType<QuestionContainer>().questionImage.sprite.name);
        Assert.Equal(new[] { "circle", "rectangle", "square", "triangle" }, FindObjectOfType<AnswerContainer>().answerImages.Select(i => i.sprite.name).OrderBy(n => n));
        Assert.Equal(1, ScoreKeeper.Instance.Score);
        Assert.Contains("SOUND: good", output.ToString());
    }

    [Fact]
    public void AfterAnAnswerAClickOnTheContinueScreenGoesToTheNextQuestion()
    {
        Play.Test("MATE_1");
        var next = FindObjectOfType<UITestCompletedScreen>();
        Play.Answer(false);
        // The continue screen appears and becomes clickable only after some frames, hence the wait
        // for both conditions.
        Play.Until(() => !next.IsHidden && next.continueButton.interactable);

        // A click at (0, 0) is enough for the continue screen to move on.
        Host.Click(0, 0);

        Assert.True(next.IsHidden);
        Play.Until(() => FindObjectOfType<QuestionContainer>().questionText.text == "Cât face 7 x 8?");
    }

    [Fact]
    public void AfterTheLastAnswerTheFinishScreenGivesTheScoreAndItsButtonsWork()
    {
        Play.Test("RO_1");
        var finish = FindObjectOfType<UISetFinishedScreen>();
        var next = FindObjectOfType<UITestCompletedScreen>();
        // Answering right, wrong, right gives 2 of 3, the score expected in the finish message.
        foreach (bool correct in new[] { true, false, true })
        {
            Play.Answer(correct);
            // After the last answer the finish screen appears instead of the continue screen, so
            // the wait accepts either one.
            Play.Until(() => (!next.IsHidden && next.continueButton.interactable) || !finish.IsHidden);
            Host.Click(0, 0);
        }

        Assert.False(finish.IsHidden);
        Assert.Equal("Testul s-a încheiat. Ai răspuns corect la <b>2</b> din <b>3</b> întrebări.", finish.msgText.text);
        Assert.Equal("set1", finish.setImage.sprite.name);

        // Reload restarts the same set, with a new TestRO clone and the score back at 0.
        Host.Press("Reload");
        Host.Frame();
        Assert.Equal("TestRO(Clone)", FindObjectOfType<UITestScreen>().name);
        Assert.Equal(0, ScoreKeeper.Instance.Score);

        // The OK handler is invoked inside a frame, and the scene is back to "Interface" once that
        // frame ends.
        Host.Frame(FindObjectOfType<UISetFinishedScreen>().ok_button.onClick.Invoke);
        Assert.Equal("Interface", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitAsksCancelStaysAndConfirmReturnsToTheMenu()
    {
        Play.Test("MATE_1");
        var confirm = FindObjectOfType<UIConfirmExitScreen>();
        Host.Press("Exit");
        Assert.False(confirm.IsHidden);

        Host.Press("CancelExit");
        Assert.True(confirm.IsHidden);
        Assert.Equal("clasa4_tests", SceneManager.GetActiveScene().name);

        Host.Press("Exit");
        Host.Press("ConfirmExit");
        // Passing true includes inactive screens, so every screen must report hidden right after
        // confirming.
        Assert.All(FindObjectsOfType<UIAbstractScreen>(true), screen => Assert.True(screen.IsHidden));
        Play.Until(() => SceneManager.GetActiveScene().name == "Interface");
    }

    [Fact]
    public void ADebugStartBeginsAtTheTestingFieldsAndFinishes()
    {
        InterfaceDataHelper.setIndex = 0; // as on a fresh start, with no pick from the menu
        try
        {
            var output = Play.Start("Interface");
            // With no menu pick made, Scenes.DebugStart (MATE, 1, 3) starts Cap1Test2 at its
            // fourth question, as the LOADED line shows.
            Scenes.DebugStart = (TestType.MATE, 1, 3);
            Host.Load("clasa4_tests");
            Host.Frame();
            Assert.Contains("LOADED: Cap1Test2 \n Question: 4", output.ToString());

            Play.Answer(true);
            var finish = FindObjectOfType<UISetFinishedScreen>();
            Play.Until(() => !finish.IsHidden);
            Assert.Equal("set1", finish.setImage.sprite.name);
            // Starting at the last of four questions, one right answer reaches the finish screen
            // and gives 1 of 4.
            Assert.Contains("<b>1</b> din <b>4</b>", finish.msgText.text);
        }
        finally
        {
            // questionIndex is static, so it is reset to keep later tests starting at the first
            // question.
            InterfaceDataHelper.questionIndex = 0;
        }
    }
}
