/// <summary>
/// Where the correct answer stands in a question's data, before the answers are shuffled.
/// </summary>
public enum QuestionAnswerIndex
{
    CorrectIndex = 0
}
