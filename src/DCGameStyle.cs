/// <summary>
/// DCGameMode's three modes with equal numbers, plus Bonus as 3.
/// </summary>
public enum DCGameStyle
{
    AirGun,
    ShotGun,
    AirPistol,
    Bonus,
}
