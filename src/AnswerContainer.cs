using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using TMPro;
using EduUtils.Common;
using DG.Tweening;


/// <summary>
/// Lays out shuffled text or picture answers on a fixed set of buttons and reports whether each
/// pick was correct.
/// </summary>
public class AnswerContainer : MonoBehaviour {

    [Header("Answer slot settings")]

    public float OneColumnSlotWidth = 1400;
    Vector2 twoColumnVec = new Vector2(700f, 100f);

    public float TwoColumnSlotWidth = 500f;
    Vector2 oneColumnVec = new Vector2(1400, 100f);

    [Header("Reference fields")]

    public GridLayoutGroup gridLayout;

    public GUIStyle skinForManagementStyle;

    public TMP_Text[] answersTexts;

    public Button[] answerButtons;

    public Image[] answerImages;

    public Color correctColor;

    public bool AutoDetectTextSize;   

    const float MAX_STRING_LENGTH = 1500f;
    private Vector3 _rectPosition;
    private RectTransform _rectTransform;

    public List<Sprite> answersSpriteArray;

    public List<string> answersTextArray;

    [SerializeField] private Button _correctButton;

    private bool _canClick = true;

    public event UnityAction<bool> OnAnswerClickDelegate;

    //INTERNAL USE

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _rectPosition = _rectTransform.localPosition;

        // Copying the button into tmpButton gives each listener its own button; a listener
        // capturing i directly would see the loop's final value.
        for (int i = answerButtons.Length - 1; i >= 0; i--)
        {
            var tmpButton = answerButtons[i];

            //add all the listeners
            tmpButton.onClick.AddListener(() => { OnButtonClick(tmpButton); });

        }
    }

    /// <summary>
    /// This will refresh the container to a default state 
    /// </summary>
    public void ResetContainer()
    {
        // Every button is hidden and made clickable again, and the Show methods then reactivate
        // one button per answer.
        for (int i = 0; i < answerButtons.Length; i++)
        {
            //reset the interactible boolean so we can click again
            Button b = answerButtons[i];

            b.interactable = true;

            b.GetComponent<Image>().color = Color.white;

            //deactivate all buttons

            answerButtons[i].gameObject.SetActive(false);
        }

        //Reset the text size

        foreach(TMP_Text text in answersTexts)
        {
            text.enableAutoSizing = false;
            // Auto sizing from the previous question is turned off and size 30 restored before
            // each answer is measured again.
            text.fontSize = 30;
        }

    }

    /// <summary>
    /// This function will show the text elements given on the string array
    /// </summary>
    public void ShowTextAnswers(string[] answers, bool twoColumnAnswers = false, TextAnchor anchor = TextAnchor.MiddleCenter)
    {
        ResetContainer();

        answersTextArray = new List<string>();

        // The caller must put the correct answer at QuestionAnswerIndex.CorrectIndex, and must not
        // pass more answers than there are buttons and texts.
        answersTextArray.AddRange(answers);

        //Set the grid layout group constraints
        gridLayout.constraintCount = (twoColumnAnswers == true) ? 2 : 1;
        gridLayout.cellSize = (twoColumnAnswers == true) ? twoColumnVec : oneColumnVec;
        gridLayout.childAlignment = anchor;

        //Get the correct answer before randomizing
        string correctAnswer = answersTextArray[(int)QuestionAnswerIndex.CorrectIndex];

        //randomize the list
        EduUtils.Common.ArrayUtils.randomizeList<string>(ref answersTextArray);

        //add all text elements
        for (int i = 0; i < answersTextArray.Count; i++)
        {

            //activate the text areas
            answerButtons[i].gameObject.SetActive(true);

            string s = answersTextArray[i]; //current text

            //show text
            answersTexts[i].SetText(s);

            //check to see if it needs to be resized
            //should be based on width then resized to fit the height

            var size = skinForManagementStyle.CalcSize(new GUIContent(s));

            // Only answers measured wider than 1500 pixels in the GUIStyle switch to auto sizing;
            // the rest keep size 30.
            if (AutoDetectTextSize && size.x > MAX_STRING_LENGTH)
            {
                answersTexts[i].enableAutoSizing = true;
            }

            //Show transition
            answerButtons[i].transform.DOScale(1f, 0.5f).From(0).SetDelay(i * 0.1f).SetEase(Ease.OutExpo);
        }

        //Set the correct answer button among the shown ones; hidden buttons keep stale texts
        for (int i = 0; i < answersTextArray.Count; i++)
        {
            //find the button with the correct text
            var text = answerButtons[i].transform.GetChild(0).GetComponent<TMP_Text>();

            // Matching is by displayed text; if texts repeat, the last matching button wins.
            if (text.text == correctAnswer)
            {
                _correctButton = answerButtons[i];
            }
        }
    }

    public void FixPosition(bool moveUp = false)
    {
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        var yOffset = 50;

        // Moving up adds 50 to the y saved in Awake, e.g. 200 becomes 250; false restores the
        // saved position.
        _rectTransform.localPosition = (moveUp == true) ? new Vector3(_rectPosition.x, _rectPosition.y + yOffset) : _rectPosition;
    }

    /// <summary>
    /// This function will show the sprite elements given on the sprite array
    /// </summary>
    public void ShowGraphicsAnswers(Sprite[] answers)
    {
        ResetContainer();

        answersSpriteArray = new List<Sprite>();

        // The sprite at CorrectIndex is taken as correct and captured before the list is shuffled.
        answersSpriteArray.AddRange(answers);

        //Get the correct answer before randomizing
        Sprite correctAnswer = answersSpriteArray[(int)QuestionAnswerIndex.CorrectIndex];

        //randomize the list
        EduUtils.Common.ArrayUtils.randomizeList<Sprite>(ref answersSpriteArray);

        //add all image elements
        for (int i = 0; i < answersSpriteArray.Count; i++)
        {

            //activate the text area for the image
            answerButtons[i].gameObject.SetActive(true);

            Sprite s = answersSpriteArray[i]; //current sprite

            //show the image
            answerImages[i].sprite = s;

            //show transition

            answerButtons[i].transform.DOScale(1f, 0.5f).From(0).SetDelay(i * 0.1f).SetEase(Ease.OutExpo);
        }


        //Set the correct answer button among the shown ones; hidden buttons keep stale sprites
        for (int i = 0; i < answersSpriteArray.Count; i++)
        {
            //find the button with the correct image
            var image = answerButtons[i].transform.GetChild(0).GetComponent<Image>();

            // Sprites compare by reference; with duplicates, the last matching button wins.
            if (image.sprite == correctAnswer)
            {
                _correctButton = answerButtons[i];
            }
        }
    }

    public void DisableEvents() => _canClick = false;
    
    public void EnableEvents() => _canClick = true;

    private void OnButtonClick(Button button)
    {
        // While disabled, clicks neither report a result nor change any colour.
        if (!_canClick) return;

        var areButtonIdentical = _correctButton == button;

        OnAnswerClickDelegate?.Invoke(areButtonIdentical);

        if (!areButtonIdentical)
        {
            // Only a wrong pick is disabled, so the correct button stays clickable.
            button.interactable = false;
        }

        // The correct button is highlighted after every pick, right or wrong.
        ShowCorrectAnswer();
    }

    private void ShowCorrectAnswer()
    {
        _correctButton.GetComponent<Image>().color = correctColor;
    }

}
