/*
 * Asset that lists the reading texts, each one a set of sprites. TestsMainController hands it to
 * the text read screen.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Texts", menuName = "ScriptableObjects/TextsScriptableObject", order = 2)]
public class TextsLoadHelper : ScriptableObject
{
    public List<Texts> allTexts;
}

[System.Serializable]
public class Texts
{
    public Sprite[] textSprites;
}
