/*
 * Selects whether the grid fixes its column count (0) or its row count (1).
 */
namespace SuperScrollView
{
    public enum GridFixedType
    {
        ColumnCountFixed = 0,
        RowCountFixed = 1
    }
}
