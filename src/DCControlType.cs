/// <summary>
/// Control type enum declaring no named members; its default is zero.
/// </summary>
public enum DCControlType
{
}
