/*
 * Data types for test questions. The asset holds VisualTest entries keyed by ID, each with an
 * ordered array of question definitions. Lookups take the first entry whose ID matches.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Sound;

[System.Serializable]
public class TestDefinition
{
    public string testName;
    public TestItem[] testsItems;
}

public class TestItem
{
    public int testID;
    public string question;
    public string[] answers;
}

[System.Serializable]
public class TestContainer
{
    public TestDefinition[] _array;
}

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/SpawnManagerScriptableObject", order = 1)]
public class TestsScriptableObject : ScriptableObject
{
    public List<VisualTest> tests = new List<VisualTest>();
    public VisualTestDefinition GetTest(string testID,  int testIndex)
    {
        // Find yields null when no ID matches, so an unknown testID throws here, as does an index
        // outside testsDefinitions. CurrentCapTestsCount throws the same way on a missing ID.
        return tests.Find((e) => e.ID == testID).testsDefinitions[testIndex];
    }

    public int CurrentCapTestsCount(string testID)
    {
        return tests.Find((e) => e.ID == testID).testsDefinitions.Length;
    }
}

[System.Serializable]
public class VisualTest
{
    public string ID;
    public VisualTestDefinition[] testsDefinitions;
}

[System.Serializable]
public class VisualTestDefinition
{
    public int testID;
    public string question;
    public string[] answers;
}
