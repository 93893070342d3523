public enum DCControlType
{
    Drag,
    Gyro,
}
