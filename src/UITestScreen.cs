/*
 * Shows a test's questions one at a time and reports each answer. Show copies the starting index
 * from InterfaceDataHelper.questionIndex, and RenderTest loads that question of
 * InterfaceDataHelper.testID from tests_data and fills the question. In the callback of
 * SetQuestionText it then shows the answers as pictures when the sprite helper has some, else as
 * text. A pick comes back from AnswerContainer to OnAnswer, which locks the answers, counts a
 * correct one on ScoreKeeper, advances the index and raises OnAnswerClicked. The next question
 * appears only when RenderTest is called again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One test container: renders the questions of InterfaceDataHelper.testID one at a time, scores
/// the picks and reports each answer.
/// </summary>
public class UITestScreen : UIAbstractScreen
{
    public TestsScriptableObject tests_data;
    public TestsSpritesLoadHelper spritesLoadHelper;
    public QuestionContainer questionContainer;
    public AnswerContainer answerContainer;
    public Button exitButton;

    public int SetIndex { get; set; }

    /// <summary>
    /// Raised with (correct, isComplete); isComplete is true after the set's last question.
    /// </summary>
    public event UnityAction<bool, bool> OnAnswerClicked;
    public event UnityAction OnExit;

    private int _questionIndex;

    private void Awake()
    {
        answerContainer.OnAnswerClickDelegate += OnAnswer;
        exitButton.onClick.AddListener(() => OnExit?.Invoke());
    }

    public override void Show()
    {
        base.Show();
        // A local copy: OnAnswer advances only this field, not InterfaceDataHelper.questionIndex.
        _questionIndex = InterfaceDataHelper.questionIndex;
        RenderTest();
    }

    public void RenderTest()
    {
        string testID = InterfaceDataHelper.testID;
        VisualTestDefinition test = tests_data.GetTest(testID, _questionIndex);
        SpritesDefinition sprites = spritesLoadHelper != null ? spritesLoadHelper.GetSpriteDefinition(testID, test.testID) : null;

        questionContainer.ResetContainer();
        answerContainer.ResetContainer();
        answerContainer.EnableEvents();

        if (sprites != null && sprites.questionSprite != null)
        {
            questionContainer.SetQuestionSprite(sprites.questionSprite);
        }

        questionContainer.SetQuestionText(test.question, () =>
        {
            if (sprites != null && sprites.answerSprites != null && sprites.answerSprites.Length > 0)
                answerContainer.ShowGraphicsAnswers(sprites.answerSprites);
            else
                answerContainer.ShowTextAnswers(test.answers);
        });
    }

    private void OnAnswer(bool correct)
    {
        // Answers stay locked until RenderTest enables them again, so one question scores at most
        // one pick.
        answerContainer.DisableEvents();
        if (correct) ScoreKeeper.Instance.Score++;

        _questionIndex++;
        // With 5 questions for the test id, the fifth pick moves the index from 4 to 5, which
        // equals the count, so isComplete is true.
        OnAnswerClicked?.Invoke(correct, _questionIndex == tests_data.CurrentCapTestsCount(InterfaceDataHelper.testID));
    }
}
