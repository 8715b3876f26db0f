/// <summary>
/// Only the nested GridSquare type is used here, as the type of PathStructQueue's fields.
/// </summary>
public class GridGenerator
{
    public class GridSquare
    {
    }
}
