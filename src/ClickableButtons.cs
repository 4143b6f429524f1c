/*
 * Turns a cap sprite into a two-part button: hovering reveals its discipline container and sprite
 * mask, leaving hides them, and a click reports which half was hit. Start attaches a
 * MouseEventSystem and sends every mouse event to OnCapButtonClick, which branches on the event
 * type. A click at or above the object's own y counts as RO, below it as MATE, and the set number
 * is read from the object's name. The eventsLocked flag blocks only the hover show and hide, never
 * the click.
 */
using UnityEngine;
using EduUtils.Common;
using EduUtils.Events;

public class ClickableCapButton : MonoBehaviour
{
    public GameObject disciplineContainer;
    public SpriteMask mask;
    public ClickableSubgroupButton[] subgroupButtons;
    public bool eventsLocked;

    [SerializeField]
    private bool isShown;

    public event UnityEngine.Events.UnityAction<string,TestType,string,int> OnClick;

    void Start()
    {
        // Replaces any mask set in the inspector with the one on this object, so the sprite must
        // carry a SpriteMask.
        mask = GetComponent<SpriteMask>();
        subgroupButtons = GetComponentsInChildren<ClickableSubgroupButton>();

        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnCapButtonClick;
        mask.enabled = false;

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    void ShowDisciplineContainer()
    {
        isShown = true;
        disciplineContainer.SetActive(true);
        mask.enabled = true;
    }

    void HideDisciplineContainer()
    {
        mask.enabled = false;
        disciplineContainer.SetActive(false);
        isShown = false;
    }

    void OnCapButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            Collider2D collider = target.GetComponent<Collider2D>();

            TestType testType = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition).y >= transform.position.y ? TestType.RO : TestType.MATE;        

            // Expects a name such as Set_3. The text after the first underscore gives Cap3, and a
            // lower-half click gives Test2, so testID is Cap3Test2 and the last argument is 3.
            // That part of the name must parse as an int.
            string capIndex =  "Cap" + name.Split('_')[1];
            string testIndex = "Test" + ( (testType == TestType.RO) ? 1 : 2);
            string testID = capIndex + testIndex;

            OnClick?.Invoke(name, testType, testID, int.Parse(name.Split('_')[1]));

        }
        else if (type == MouseEventType.OVER || type == MouseEventType.ENTER)
        {
            if (!eventsLocked)
            {
                if (!isShown)
                    ShowDisciplineContainer();
            }
        }
        else if (type == MouseEventType.EXIT && !eventsLocked)
        {
            HideDisciplineContainer();
        }
    }
}

public class ClickableSubgroupButton : MonoBehaviour
{
    public TestType testType;

    public event UnityEngine.Events.UnityAction<TestType> OnClick;

    private bool _canClick;
    void Start()
    {
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        _canClick = true;
    }

    void OnButtonTrigger(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK)
        {
            if (_canClick)
            {
                _canClick = false;
            }

        }
    }
}
