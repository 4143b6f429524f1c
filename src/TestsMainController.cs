/*
 * Runs one test session. Start registers the two answer sounds, hooks the continue, text-close and
 * exit-confirm events, then calls TestInit. TestInit picks the test type, spawns the matching test
 * screen prefab, sizes the progress dots and resets the score. Each answer colors a dot, plays
 * feedback, waits one second, then shows either the between-questions screen, whose continue
 * renders the next test, or the set-finished screen. Exit goes through the confirm screen, hides
 * every screen, and loads the Interface scene once all of them report hidden.
 */
using EduUtils.Events;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using UnityEngine;
using UnityEngine.UI;

public class TestsMainController : MonoBehaviour
{
    [Header("Audio")]
    public AudioClip goodFXClip;
    public AudioClip badFXClip;
    public GUIStyle skinForManagementStyle;
    [Header("Reference fields")]
    public Button textReadButton;
    public TextsLoadHelper textLoadHelper;
    public UITextReadScreen textReadScreen;
    public UIDotsViewScreen dotsViewScreen;
    public UISetFinishedScreen finishScreen;
    public UITestCompletedScreen testCompletedScreen;
    public UIConfirmExitScreen confirmExitScreen;
    public RectTransform spawnContainer;
    public UITestScreen[] testsContainers;
    public GameObject fireworksPrefab;

    private TestType currentType;
    private UITestScreen currentTestContainer;

    [Header("Testing settings")]
    [SerializeField]
    private TestType type;
    [SerializeField]
    private int capIndex;
    [SerializeField]
    private int testIndex;
    [SerializeField]
    private string testID;
    [SerializeField]
    private int questionIndex;

    readonly string testPrefix = "Cap";
    readonly string testSufix = "Test";

    private SoundManager _sManager;
    private SoundClip _goodFXSoundClip;
    private SoundClip _badFXSoundClip;
    private void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        _goodFXSoundClip = _sManager.addSound(goodFXClip, "SFX");
        _badFXSoundClip = _sManager.addSound(badFXClip, "SFX");

        testCompletedScreen.OnContinueClick += Next;

        // The text screen is optional here. When present, it gets the texts asset and brings the
        // dots back when it closes.
        if (textReadScreen != null)
        {
            textReadScreen.OnClose += OnTextViewClose;
            textReadScreen.textLoadHelper = textLoadHelper;
        }

        confirmExitScreen.OnExitConfirm += OnTestExit;

        TestInit();
    }
    private void OnTextViewClose(UIAbstractScreen screen)
    {
        dotsViewScreen.Show();
    }
    private void TestInit()
    {
        //Debug param switches
        if (GlobalController.Instance.IsDebug)
        {
            // Debug mode ignores the menu's choice and fills InterfaceDataHelper from the
            // inspector fields, so the scene can be played on its own.
            currentType = type;
            InterfaceDataHelper.type = type;
            InterfaceDataHelper.capIndex = capIndex;
            InterfaceDataHelper.setIndex = capIndex;
            InterfaceDataHelper.questionIndex = questionIndex;

            // Inside this branch IsDebug is true, so type decides: MATE gives 2 and anything else
            // gives 1. For example, capIndex 3 with MATE builds Cap3Test2.
            var set = (GlobalController.Instance.IsDebug ? type : InterfaceDataHelper.type) == TestType.MATE ? 2 : 1;

            var dbgTestID = testPrefix + capIndex.ToString() + testSufix + set.ToString();
            InterfaceDataHelper.testID = dbgTestID;
            Debug.Log(string.Format("LOADED: {0} \n Question: {1}", dbgTestID, (questionIndex + 1)));
        }
        else
        {
            currentType = InterfaceDataHelper.type;
        }

        //Destroy current container if any
        if (currentTestContainer != null)
        {
            Destroy(currentTestContainer.gameObject);
        }

        //Load container for currentType
        currentTestContainer = Instantiate(testsContainers[(int)currentType], spawnContainer);
        currentTestContainer.transform.SetAsFirstSibling();
        currentTestContainer.SetIndex = InterfaceDataHelper.capIndex;
        currentTestContainer.Show();
        currentTestContainer.OnAnswerClicked += OnAnswerClick;
        currentTestContainer.OnExit += OnExitClicked;

        // The count comes from the data entry whose ID equals testID. It sizes both the dots and
        // the final score message.
        InterfaceDataHelper.testCount = currentTestContainer.tests_data.CurrentCapTestsCount(InterfaceDataHelper.testID);

        //Init dots view and spawn dots
        dotsViewScreen.Show();
        dotsViewScreen.SpawnDots(InterfaceDataHelper.testCount);

        //Init text read
        if (InterfaceDataHelper.type == TestType.RO)
        {
            textReadButton.gameObject.SetActive(true);
            textReadButton.onClick.AddListener(OpenTextViewPanel);
            OpenTextViewPanel();
        }

        ScoreKeeper.Instance.ResetScore();
    }

    private void OnExitClicked()
    {
        confirmExitScreen.Show();
    }

    private async void OnTestExit()
    {
        if (currentTestContainer != null)
        {
            Destroy(currentTestContainer.gameObject);
        }
        dotsViewScreen.gameObject.SetActive(false);
        // This also finds inactive screens. Hide is virtual, so the set-finished screen's override
        // runs here too and itself asks the navigator for the Interface scene.
        UIAbstractScreen[] allScreens = GameObject.FindObjectsOfType<UIAbstractScreen>(true);
        foreach(var screen in allScreens)
        {
            screen.Hide();
        }
        textReadButton.gameObject.SetActive(false);

        // Polls until every screen reports IsHidden, yielding between checks so frames keep
        // running, and only then loads the menu.
        bool canLoad = false;
        while (!canLoad)
        {
            canLoad = true;
            foreach(var screen in allScreens)
            {
                if (!screen.IsHidden) canLoad = false;
            }

            await System.Threading.Tasks.Task.Yield();
        }

        Navigator.getInstance().LoadLevel("Interface");
    }
    private void OpenTextViewPanel()
    {
        dotsViewScreen.Hide();
        textReadScreen.Show();
    }
    private async void OnAnswerClick(bool correctAnswer, bool isComplete)
    {
        ScoreKeeper.Instance.IsCorrect = correctAnswer;
        // A finished set passes moveNext as false, so no next dot is highlighted.
        dotsViewScreen.ColorCurrentDot(correctAnswer, !isComplete);
        OnAnswered(correctAnswer);
        // The one-second pause lets the dot color, the sound and the fireworks play before the
        // next screen covers them.
        await System.Threading.Tasks.Task.Delay(1000);

        if (isComplete) finishScreen.Show();
        else testCompletedScreen.Show();
    }
    private void Next() {
        currentTestContainer.RenderTest();
    }


    private void OnAnswered(bool correct)
    {
        //CHANGE AUDIO ACCORDING TO ANSWER
        if (correct == true)
        {
            _goodFXSoundClip.Play();
            GameObject fireworks = Instantiate(fireworksPrefab, Vector3.zero, transform.rotation);
            Destroy(fireworks, 1.1f);
        }
        else
        {
            _badFXSoundClip.Play();
        }
    }
}
