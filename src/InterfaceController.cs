/*
 * Wires the menu's cap buttons to test loading. Without ownsGame, each button not named Set_1 is
 * grayed out and its hover reveal is locked, yet it stays subscribed, so a click on it opens the
 * buy box. Other clicks store the type, test ID and set number in InterfaceDataHelper and load
 * clasa4_tests.
 */
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Navigation;
using UnityEngine;

using EduUtils.Visual;

public class InterfaceController : MonoBehaviour
{
    public ClickableCapButton[] capButtons;

    private MainInterface mainInterface;
    private void Start()
    {
        for (int i=0;i<capButtons.Length;i++)
        {
            var target = capButtons[i];
            // Locking stops only the hover reveal; ClickableCapButton still raises OnClick for
            // locked buttons.
            if (!MainInterface.ownsGame && target.name != "Set_1")
            {
                target.gameObject.AddComponent<EDUGrayscale>();
                target.eventsLocked = true;
            }
            target.OnClick += OnCapButtonClick;
        }
        mainInterface = FindObjectOfType<MainInterface>();
    }

    void OnCapButtonClick(string targetButtonName, TestType testType, string testID, int setID)
    {
        if (!MainInterface.ownsGame && targetButtonName != "Set_1")
        {
            mainInterface.showBuyBox(null, MouseEventType.CLICK);
            return;
        }
        InterfaceDataHelper.type = testType;
        InterfaceDataHelper.testID = testID;
        InterfaceDataHelper.setIndex = setID;

        Debug.Log(string.Format("LOADING: {0} {1}", InterfaceDataHelper.testID, InterfaceDataHelper.type));
        Navigator.getInstance().LoadLevel("clasa4_tests");
    }
}
