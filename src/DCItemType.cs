/// <summary>
/// Eight item kinds numbered 0-7: three guns first, then other items.
/// </summary>
public enum DCItemType
{
    Airgun,
    Airpistol,
    Shotgun,
    Scope,
    Glove,
    Bullet,
    Goggle,
    License,
}
