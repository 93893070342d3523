/// <summary>
/// Holds Handler, a delegate type taking no arguments and returning nothing.
/// </summary>
public class DCHandler
{
    public delegate void Handler();
}
