using UnityEngine;

public class ContentButton : MonoBehaviour
{
    public int chapterPageIndex;
}
