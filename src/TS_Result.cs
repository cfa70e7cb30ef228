/// <summary>
/// Outcome of a TinySerializer call; Message says what went wrong when IsSuccessful is false.
/// </summary>
public class TS_Result
{
    public bool IsSuccessful;
    public string Message;

    public TS_Result(bool isSuccessful, string message)
    {
        IsSuccessful = isSuccessful;
        Message = message;
    }
}
