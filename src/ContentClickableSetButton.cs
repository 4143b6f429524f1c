/*
 * Starts a test from a set button. It writes the chosen type, test ID and set index into
 * InterfaceDataHelper and loads the clasa4_tests scene, which reads them back. Without ownsGame,
 * each button whose parent is not named Set1 is grayed out and opens the buy box instead.
 */
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Events;

public class ContentClickableSetButton : MonoBehaviour
{
    public TestType testType;
    public string testID;
    public int setIndex;
    public Button targetButton;
    public Material grayScaleMaterial;

    private MainInterface mainInterface;
    private Image targetImage;
    private string targetName;

    private void Start()
    {
        targetName = transform.parent.name;
        mainInterface = FindObjectOfType<MainInterface>();
        targetButton.onClick.AddListener(OnClick);
        targetImage = targetButton.GetComponent<Image>();
        if (!MainInterface.ownsGame && targetName != "Set1") targetImage.material = grayScaleMaterial;
    }

    void OnClick()
    {
        if (!MainInterface.ownsGame && targetName != "Set1")
        {
            mainInterface.showBuyBox(null, MouseEventType.CLICK);
            return;
        }

        // Ignores clicks while the navigator is already loading, so repeated taps do not start a
        // second load.
        if (Navigator.getInstance().isLoading)
        {
            return;
        }

        InterfaceDataHelper.type = testType;
        InterfaceDataHelper.testID = testID;
        InterfaceDataHelper.setIndex = setIndex;

        Debug.Log(string.Format("LOADING: {0} {1}", InterfaceDataHelper.testID, InterfaceDataHelper.type));
        Navigator.getInstance().LoadLevel("clasa4_tests");
    }
}
