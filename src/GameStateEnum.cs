/*
 * Phases of a game, from awaiting a player's move to game over.
 */
namespace Othello.Main.Enum
{
    public enum GameStateEnum
    {
        WaitingPlayerPlay,
        WaitingPlayerConfirm,
        WaitingDevice,
        GameOver
    }
}
