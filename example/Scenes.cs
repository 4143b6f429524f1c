// The host's scenes, built in code with just the objects and references that the scripts look up.
using System;
using EduUtils.Common;
using EduUtils.Interface;
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The test scene's testing fields, set as in the inspector for its next load; the debug command sets them.</summary>
    public static (TestType type, int cap, int question)? DebugStart;

    /// <summary>
    /// Maps each scene name accepted by Host.Load to the method that builds it; Program calls this
    /// before its first load.
    /// </summary>
    public static void Register()
    {
        Host.Register("Interface", Menu);
        Host.Register("clasa4_tests", Tests);
        Host.Register("book", Book);
        Host.Register("fx", Effects);
    }

    /// <summary>
    /// New objects go under parent's transform, or stay at the root when parent is null; passing
    /// active false creates the object already hidden.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the added component, not its object; reach the object through gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Looks up Resources/Art/name, giving null when there is no such asset.
    /// </summary>
    static Sprite Art(string name) => Resources.Load<Sprite>("Art/" + name);

    /// <summary>
    /// Every button gets an Image, which the screens below read back with GetComponent&lt;Image&gt;
    /// for their button image fields.
    /// </summary>
    static Button Btn(string name, GameObject parent)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static void Camera()
    {
        // Placed 10 units back on z, with EDUCam added after the Camera because EDUCam's Awake
        // looks that Camera up and publishes it through EDUCam.Instance.
        var cam = Add<Camera>("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.gameObject.AddComponent<EDUCam>();
    }

    static T Screen<T>(string name, GameObject parent, out GameObject root) where T : UIAbstractScreen
    {
        // The screen's widgets go under an inactive child named Root, which is stored in the
        // screen's _root field by name through Host.Set and handed back through root so callers
        // can fill it.
        var screen = Add<T>(name, parent);
        root = Obj("Root", screen.gameObject, false);
        Host.Set(screen, "_root", root.transform);
        return screen;
    }

    static void Menu()
    {
        Camera();
        var main = Add<MainInterface>("MainInterface");
        // The buy box starts hidden; showBuyBox is what activates it.
        main.buyBox = Obj("BuyBox", main.gameObject, false);

        var caps = new ClickableCapButton[3];
        for (int i = 0; i < caps.Length; i++)
        {
            var cap = Obj("Set_" + (i + 1));
            // Caps sit at x = -4, 0 and 4 on y = 2; each 3 by 3 collider spans 1.5 either side,
            // leaving 1 unit gaps, so no point hits two caps.
            cap.transform.position = new Vector3(4 * i - 4, 2);
            cap.AddComponent<SpriteRenderer>().sprite = Art("set" + (i + 1));
            cap.AddComponent<SpriteMask>();
            cap.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            // A hidden container with one subgroup button per TestType, linked to the cap below as
            // its disciplineContainer.
            var disciplines = Obj("Disciplines", cap, false);
            foreach (TestType type in Enum.GetValues<TestType>())
            {
                var subgroup = Add<ClickableSubgroupButton>(type.ToString(), disciplines);
                subgroup.testType = type;
                subgroup.gameObject.AddComponent<SpriteRenderer>();
                // RO sits 0.75 above the cap's centre and every other subject 0.75 below.
                subgroup.transform.localPosition = new Vector3(0, type == TestType.RO ? 0.75f : -0.75f);
            }
            caps[i] = cap.AddComponent<ClickableCapButton>();
            caps[i].disciplineContainer = disciplines;
        }
        Add<InterfaceController>("InterfaceController").capButtons = caps;

        // One grayscale material shared by all set buttons.
        var grayscale = new Material { name = "Grayscale" };
        var panel = Obj("SetButtons");
        // Three groups of set buttons for sets 1 to 3; the third is named UGSInit and also gets
        // the UGSInit component.
        foreach (var (parentName, set) in new[] { ("Set1", 1), ("Set2", 2), ("UGSInit", 3) })
        {
            var parent = Obj(parentName, panel);
            foreach (TestType type in Enum.GetValues<TestType>())
            {
                var setButton = Add<ContentClickableSetButton>(type + "_" + set, parent);
                setButton.testType = type;
                // The id joins set and subject number: set 2 with MATE, whose value is 1, gives
                // "Cap2Test2", and set 1 with RO gives "Cap1Test1".
                setButton.testID = "Cap" + set + "Test" + ((int)type + 1);
                setButton.setIndex = set;
                setButton.targetButton = setButton.gameObject.AddComponent<Button>();
                setButton.gameObject.AddComponent<Image>();
                setButton.grayScaleMaterial = grayscale;
            }
            // Only this group's UGSInit is listened to, and the handler just logs the flag it
            // reports.
            if (parentName == "UGSInit") parent.AddComponent<UGSInit>().UGSInitComplete += ready => Debug.Log("UGS ready: " + ready);
        }
    }

    static void Tests()
    {
        Camera();
        var global = Add<GlobalController>("GlobalController");
        var canvas = Obj("Canvas");
        var controller = Add<TestsMainController>("TestsMainController");
        controller.goodFXClip = Resources.Load<AudioClip>("Sounds/good");
        controller.badFXClip = Resources.Load<AudioClip>("Sounds/bad");
        controller.skinForManagementStyle = new GUIStyle();
        controller.textLoadHelper = Resources.Load<TextsLoadHelper>("Texts");
        controller.textReadButton = Btn("Read", canvas);
        // The read button starts hidden.
        controller.textReadButton.gameObject.SetActive(false);

        // root is reused through out for each screen in turn, so each block below fills only the
        // Root of the screen just made.
        var read = controller.textReadScreen = Screen<UITextReadScreen>("ReadScreen", canvas, out var root);
        read.pageContainer = Obj("Pages", root).transform;
        // The page is built as a scene object and passed through Host.Prefab; the read screen
        // instantiates this template once per page sprite.
        read.pagePrefab = Host.Prefab(Add<Image>("Page"));
        read.closeButton = Btn("CloseText", root);

        var dots = controller.dotsViewScreen = Screen<UIDotsViewScreen>("DotsScreen", canvas, out root);
        dots.dotContainer = Obj("Dots", root).transform;
        dots.dotPrefab = Host.Prefab(Add<Image>("Dot"));
        dots.dotPrefab.sprite = Art("dot");
        dots.correctColor = Color.green;
        dots.wrongColor = Color.red;

        var finish = controller.finishScreen = Screen<UISetFinishedScreen>("FinishScreen", canvas, out root);
        finish.panelImage = Add<Image>("Panel", root);
        finish.setImage = Add<Image>("SetPicture", root);
        finish.msgText = Add<TMP_Text>("Message", root);
        finish.ok_button = Btn("Home", root);
        finish.reload_button = Btn("Reload", root);
        // Both images are the ones Btn added to these buttons.
        finish.homeButtonImage = finish.ok_button.GetComponent<Image>();
        finish.reloadButtonImage = finish.reload_button.GetComponent<Image>();
        (finish.roPanelSprite, finish.matePanelSprite) = (Art("panel_ro"), Art("panel_mate"));
        (finish.roButtonSprite, finish.mateButtonSprite) = (Art("home_ro"), Art("home_mate"));
        (finish.roReloadButtonSprite, finish.mateReloadButtonSprite) = (Art("reload_ro"), Art("reload_mate"));
        finish.setSprites = new[] { Art("set1"), Art("set2"), Art("set3") };

        var next = controller.testCompletedScreen = Screen<UITestCompletedScreen>("ContinueScreen", canvas, out root);
        next.continueButton = Btn("Continue", root);
        next.buttonImage = next.continueButton.GetComponent<Image>();
        (next.roButtonSprite, next.mateButtonSprite) = (Art("continue_ro"), Art("continue_mate"));

        var exit = controller.confirmExitScreen = Screen<UIConfirmExitScreen>("ExitScreen", canvas, out root);
        exit.panelImage = Add<Image>("Panel", root);
        exit.confirmExitButton = Btn("ConfirmExit", root);
        exit.cancelExitButton = Btn("CancelExit", root);
        (exit.roPanelSprite, exit.matePanelSprite) = (Art("panel_ro"), Art("panel_mate"));

        // The cast throws InvalidCastException unless this object's transform is a RectTransform.
        controller.spawnContainer = (RectTransform)Obj("SpawnContainer", canvas).transform;
        // The order must follow TestType, RO then MATE, since the controller indexes this array by
        // (int)type; only the MATE container gets a sprite helper, so RO questions always show
        // text answers.
        controller.testsContainers = new[] { TestContainer("TestRO", "RO", null), TestContainer("TestMATE", "MATE", "MATESprites") };
        var fireworks = Add<ParticleSystem>("Fireworks");
        // Looping is turned off so the fireworks end after their duration instead of playing on.
        fireworks.loop = false;
        fireworks.gameObject.AddComponent<CFX_AutoDestructShuriken>();
        controller.fireworksPrefab = Host.Prefab(fireworks.gameObject);

        // A pending debug start is used once: it is cleared first, so the next load of this scene
        // starts normally, and the controller's private fields are set by name as the inspector
        // would set them.
        if (DebugStart is { } start)
        {
            DebugStart = null;
            global.IsDebug = true;
            Host.Set(controller, "type", start.type);
            Host.Set(controller, "capIndex", start.cap);
            Host.Set(controller, "questionIndex", start.question);
        }
    }

    /// <summary>A test-container prefab: question, four answer buttons whose first child holds text and picture, exit.</summary>
    static UITestScreen TestContainer(string name, string data, string sprites)
    {
        // Built at the root with no parent, then turned into a prefab at the end.
        var screen = Screen<UITestScreen>(name, null, out var root);
        // Questions come from Resources/Tests/ plus data, for example Tests/RO for the RO
        // container.
        screen.tests_data = Resources.Load<TestsScriptableObject>("Tests/" + data);
        if (sprites != null) screen.spritesLoadHelper = Resources.Load<TestsSpritesLoadHelper>("Tests/" + sprites);

        var question = screen.questionContainer = Add<QuestionContainer>("Question", root);
        question.skinForManagementStyle = new GUIStyle();
        question.verticalLayoutGroup = question.gameObject.AddComponent<VerticalLayoutGroup>();
        question.questionText = Add<TMP_Text>("QuestionText", question.gameObject);
        question.questionImage = Add<Image>("QuestionImage", question.gameObject);

        var answers = screen.answerContainer = Add<AnswerContainer>("Answers", root);
        answers.gridLayout = answers.gameObject.AddComponent<GridLayoutGroup>();
        answers.skinForManagementStyle = new GUIStyle();
        answers.correctColor = Color.green;
        answers.AutoDetectTextSize = true;
        // Four answer slots in three parallel arrays: index i of each array belongs to the same
        // button.
        answers.answerButtons = new Button[4];
        answers.answersTexts = new TMP_Text[4];
        answers.answerImages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            answers.answerButtons[i] = Btn("Answer" + (i + 1), answers.gameObject);
            // Text and picture share one Face child, the first child of each button.
            var face = Obj("Face", answers.answerButtons[i].gameObject);
            answers.answersTexts[i] = face.AddComponent<TMP_Text>();
            answers.answerImages[i] = face.AddComponent<Image>();
        }
        screen.exitButton = Btn("Exit", root);
        return Host.Prefab(screen);
    }

    static void Book()
    {
        Camera();
        var generator = ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>();
        // Five areas: two taller rects on the left at x = -5 and three on the right at x = 1.
        var rects = new[] { new Rect(-5, 0.5f, 4, 1.5f), new Rect(-5, -2, 4, 1.5f), new Rect(1, 1.5f, 4, 1), new Rect(1, 0, 4, 1), new Rect(1, -1.5f, 4, 1) };
        for (int i = 0; i < rects.Length; i++)
        {
            var side = i < 2 ? DrawnArea.BookSide.Left : DrawnArea.BookSide.Right;
            // indexOnPage restarts on each side: i = 0 and 1 give left 0 and 1, and i = 2, 3 and 4
            // give right 0, 1 and 2; every area uses left page number 2.
            string metadata = generator.Generate(new DrawnArea { Side = side }, 2, side == DrawnArea.BookSide.Left ? i : i - 2);
            var area = Add<ClickablePageArea>("Area" + metadata);
            area.InitArea(rects[i], metadata);
            // OVER comes every frame; it is printed once a hover.
            bool over = false;
            area.OnAreaOver += m => { if (!over) Debug.Log("over " + m); over = true; };
            area.OnAreaClick += m => Debug.Log("click " + m);
            // Clearing the flag lets the next hover log again; the exit event carries no metadata,
            // so it logs the string captured when the area was made.
            area.OnAreaExit += () => { over = false; Debug.Log("exit " + metadata); };
        }
    }

    static void Effects()
    {
        // This scene has no EDUCam; its camera is the rotating demo camera, turning around Center.
        var center = Obj("Center");
        var cam = Add<CFX_Demo_RotateCamera>("Main Camera");
        cam.gameObject.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 2, -10);
        cam.rotationCenter = center.transform;
        Add<CFX_AutoRotate>("AutoRotate").rotation = new Vector3(0, 90);
        Add<CFX_Demo_RandomDir>("RandomDir");
        Add<CFX_Demo_Translate>("Translate").speed = 1;
        Add<CFX_Demo_RandomDirectionTranslate>("RandomTranslate").speed = 1;
        var falling = Add<CFX_Demo_RandomDirectionTranslate>("Falling");
        falling.speed = 1;
        falling.gravity = true;
        // These two looped effects differ only in the OnlyDeactivate flag given to their
        // auto-destruct component.
        Effect("LoopedEffect", false);
        Effect("LoopedEffectKept", true);
    }

    static void Effect(string name, bool onlyDeactivate)
    {
        var effect = Add<ParticleSystem>(name).gameObject;
        // Each effect gets a 1 second effectDuration on its auto-stop component and moves at speed
        // 1.
        effect.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 1;
        effect.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
        effect.AddComponent<CFX_Demo_Translate>().speed = 1;
    }
}
