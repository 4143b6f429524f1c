/// <summary>
/// Static state that carries the chosen test and its counts from the menu scene into the test
/// scene.
/// </summary>
public static class InterfaceDataHelper
{
    public static TestType type;
    public static string testID;
    public static int capIndex;
    public static int questionIndex;
    public static int textIndex;
    public static int setIndex;
    public static int testCount;
}
