using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the pages of the current set's reading text; the close button hides it.
/// </summary>
public class UITextReadScreen : UIAbstractScreen
{
    public TextsLoadHelper textLoadHelper;
    public Image pagePrefab;
    public Transform pageContainer;
    public Button closeButton;

    private void Awake()
    {
        closeButton.onClick.AddListener(Hide);
    }

    public override void Show()
    {
        foreach (Transform page in pageContainer)
        {
            Destroy(page.gameObject);
        }

        foreach (Sprite pageSprite in textLoadHelper.allTexts[InterfaceDataHelper.setIndex - 1].textSprites)
        {
            Instantiate(pagePrefab, pageContainer).sprite = pageSprite;
        }

        base.Show();
    }
}
