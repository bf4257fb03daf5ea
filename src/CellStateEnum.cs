/*
 * Colour of a disc, or Empty for a square without one.
 */
namespace Othello.Main.Enum
{
    public enum CellStateEnum
    {
        Empty,
        White,
        Black
    }
}
