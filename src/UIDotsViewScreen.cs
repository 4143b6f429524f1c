/*
 * Progress dots, one per question. SpawnDots rebuilds the row with pop-in tweens. ColorCurrentDot
 * marks the dot at DotIndex with the answer's color, then advances the index and can enlarge the
 * next dot as the current marker.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UIDotsViewScreen : UIAbstractScreen
{   
    public Image dotPrefab;
    public Transform dotContainer;
    public Color correctColor;
    public Color wrongColor;

    private List<Image> _dotsList = new List<Image>();

    private int _dotIndex;
    public int DotIndex { 
        get => _dotIndex;
    
        set
        {
            _dotIndex = value;
        }
    }
    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }
    public async void SpawnDots(int count)
    {
        //Destroy any existing dots
        foreach(Image dot in _dotsList.Where((dot)=>dot != null))
        {
            Destroy(dot.gameObject);
        }

        _dotsList = new List<Image>();

        //Spawn the dots
        for(int i=0;i<count; i++)
        {
            Image newDot = Instantiate(dotPrefab, dotContainer);
            newDot.transform.DOScale(1, 0.1f).From(0).SetEase(Ease.OutExpo);
            _dotsList.Add(newDot);
        }

        //Wait for all animations to complete
        await Task.Delay((int)(count * 0.1f * 1000));
    }

    public void ColorCurrentDot(bool correct, bool moveNext)
    {
        Color targetColor = correct ? correctColor : wrongColor;

        Image currentDot = _dotsList[DotIndex];
        currentDot.color = targetColor;
        // Returns a dot that ScaleCurrentDot enlarged to 1.25 back to normal size.
        currentDot.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);

        DotIndex++;
        if (moveNext)  ScaleCurrentDot();
    }

    private void ScaleCurrentDot()
    {
        if (_dotsList[DotIndex] != null)
            _dotsList[DotIndex].transform.DOScale(1.25f, 0.25f);
    }
}
