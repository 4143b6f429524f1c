/*
 * Shows a question as a sprite, text or both inside a UI container. SetQuestionText measures the
 * text with a GUI style: text wider than 1000 is set at once, shorter text is typed out one
 * character at a time by a coroutine, and either path then invokes the supplied callback.
 * ResetContainer hides both image and text.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestionContainer : MonoBehaviour
{
    [Header("Reference fields")]

    public GUIStyle skinForManagementStyle;

    public VerticalLayoutGroup verticalLayoutGroup;

    public TMP_Text questionText;

    public Image questionImage;

    const float MAX_STRING_LENGTH = 1000f;

    public event UnityAction<Action> OnQuestionWriteComplete;

    public event UnityAction OnQuestionReadComplete;

    public void SetQuestionSprite(Sprite sprite)
    {
        questionImage.gameObject.SetActive(true);

        questionImage.sprite = sprite;

        //show the sprite image

        questionImage.SetNativeSize();
    }

    public void SetQuestionText(string text, UnityAction action)
    {
        bool hasTransition = true;

        questionText.gameObject.SetActive(true);

        //First check the question string length to see if it needs to be resized

        if (skinForManagementStyle.CalcSize(new GUIContent(text)).x > MAX_STRING_LENGTH)
        {
            // Long text skips the typing animation, so the callback runs before SetQuestionText
            // returns.
            hasTransition = false;
        }

        if (hasTransition)
        {
            StartCoroutine(ShowQuestionAnimated(text, action));
        }
        else
        {
            questionText.SetText(text);
            action?.Invoke();
        }
    }

    private IEnumerator ShowQuestionAnimated(string text, UnityAction action)
    {
        char[] chars = text.ToCharArray();

        string tempText = "";

        // At 0.025 seconds per character, a 40-character question takes about one second before
        // the callback runs.
        float delay = 0.025f;

        for (int i = 0; i < chars.Length; i++)
        {
            tempText += chars[i];
            questionText.SetText(tempText);
            yield return new WaitForSeconds(delay);
        }

        action?.Invoke();
    }

    public void ResetContainer()
    {
        questionImage.gameObject.SetActive(false);
        questionText.gameObject.SetActive(false);
    }
}
