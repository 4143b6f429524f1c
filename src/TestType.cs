/// <summary>
/// The subject of a test. The order matters: TestsMainController picks testsContainers[(int)type].
/// </summary>
public enum TestType
{
    RO,
    MATE
}
