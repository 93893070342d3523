/// <summary>
/// 좌표 구조체
/// </summary>
public struct GridVector
{

    public int x;
    public int y;

    public GridVector(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
