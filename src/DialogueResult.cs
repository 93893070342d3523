// Dialog answer; the value is the button index passed to the handler.
public enum DialogueResult
{
    Yes = 0,
}
