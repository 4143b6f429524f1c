/*
 * Maps sprite sets to exercises. GetSpriteDefinition finds the first group whose DefinitionID
 * matches, then GetExercice scans that group for the first exercise with the given exerciseID. A
 * miss at either step returns null rather than throwing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Sprites Helper", menuName = "ScriptableObjects/SpritesLoadHelper", order = 3)]
public class TestsSpritesLoadHelper : ScriptableObject
{
    public string SET;
    /// <summary>
    /// Each entry groups its exercises under one DefinitionID.
    /// </summary>
    public List<SpriteArrayDefinition> spritesArrayDefintion;

    public SpritesDefinition GetSpriteDefinition(string definitionID, int exerciceID)
    {
        SpriteArrayDefinition spriteArrayDef = spritesArrayDefintion.Find((e) => e.DefinitionID == definitionID);

        if (spriteArrayDef != null)
        {
            SpritesDefinition spritesDefinition = GetExercice(spriteArrayDef, exerciceID);

            if (spritesDefinition != null)
            {
                return spritesDefinition;
            }
        }

        return null;
    }

    private SpritesDefinition GetExercice(SpriteArrayDefinition arrDef, int exerciceID)
    {
        // This is a linear scan, so when exerciseID values repeat, the earlier entry in the array
        // wins.
        foreach (var exercice in arrDef.ExerciceDefinitions)
        {
            if (exercice.exerciseID == exerciceID) return exercice;
        }

        return null;
    }
}

[System.Serializable]
public class SpritesDefinition
{
    public string exercise;
    public int exerciseID;
    public Sprite[] answerSprites;
    public bool _verticalAnswerSprites;
    public Sprite questionSprite;
}

[System.Serializable]
public class SpriteArrayDefinition
{
    public string DefinitionID;
    public SpritesDefinition[] ExerciceDefinitions;
}
