/// <summary>
/// Three gun modes, numbered 0-2 like the first three DCGameStyle values.
/// </summary>
public enum DCGameMode
{
    AirGun,
    ShotGun,
    AirPistol,
}
