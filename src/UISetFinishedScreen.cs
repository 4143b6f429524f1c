/*
 * End-of-set screen. Show fills the message with the score and test count, uses MATE sprites for
 * MATE and RO sprites otherwise, and picks the set image. The ok button goes through Hide, which
 * loads the Interface scene, while the reload button reloads the active scene. Both do nothing
 * while the navigator is already loading.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISetFinishedScreen : UIAbstractScreen
{
    public Sprite roPanelSprite;
    public Sprite matePanelSprite;
    public Sprite roReloadButtonSprite;
    public Sprite mateReloadButtonSprite;
    public Sprite roButtonSprite;
    public Sprite mateButtonSprite;
    public Sprite[] setSprites;

    public Image panelImage;
    public Image setImage;
    public Image homeButtonImage;
    public Image reloadButtonImage;

    public Button ok_button;
    public Button reload_button;
    public TMP_Text msgText;

    public event UnityEngine.Events.UnityAction<bool> OnScreenClose;

    private void Start()
    {
        ok_button.onClick.AddListener(Hide);
        reload_button.onClick.AddListener(ReloadTest);
    }

    void ReloadTest()
    {
        if (EduUtils.Interface.Navigation.Navigator.getInstance().isLoading) return;

        EduUtils.Interface.Navigation.Navigator.getInstance().LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Calls the base Hide directly so the override does not also request the Interface scene.
        base.Hide();
    }

    public override void Hide()
    {
        // While loading, it returns before base.Hide, which leaves the screen shown and IsHidden
        // false.
        if (EduUtils.Interface.Navigation.Navigator.getInstance().isLoading) return;

        EduUtils.Interface.Navigation.Navigator.getInstance().LoadLevel("Interface");
        base.Hide();
    }

    public override void Show()
    {
        var numberOfQuestions = InterfaceDataHelper.testCount;
        // With Score 7 and testCount 10, the message reports 7 of 10 questions answered correctly.
        string msg = string.Format("Testul s-a încheiat. Ai răspuns corect la <b>{0}</b> din <b>{1}</b> întrebări.", ScoreKeeper.Instance.Score, numberOfQuestions);
        msgText.text = msg;
        homeButtonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateButtonSprite : roButtonSprite;
        reloadButtonImage.sprite = InterfaceDataHelper.type == TestType.MATE ? mateReloadButtonSprite : roReloadButtonSprite;
        panelImage.sprite = InterfaceDataHelper.type == TestType.MATE ? matePanelSprite : roPanelSprite;
        // setIndex starts at 1, from the menu or the debug start, so set 1 shows setSprites[0].
        setImage.sprite = setSprites[InterfaceDataHelper.setIndex-1];
        base.Show();
    }  
}
