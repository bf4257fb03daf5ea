/*
 * Runs the game flow over a BoardViewModel. Begin scores the board and marks the legal moves of
 * the side to move. If that side has none, it passes the turn to the other side, and if neither
 * side can move, it ends the game. A tapped marked cell is played tentatively and then waits for
 * Confirm, which hands the turn over, or Undo, which restores the turn for the same side. In
 * player-versus-device mode, DevicePlay makes White's moves one second after White's turn begins.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Othello.Main.Enum;
using Xamarin.Forms;
using static Othello.Main.Enum.CellStateEnum;
using static Othello.Main.Enum.GameStateEnum;

namespace Othello.Main.ViewModel
{
    public class GameViewModel : ViewModelBase
    {
        /// <summary>
        /// Player versus player by default; setting either flag true clears the other, while
        /// setting one false leaves the other unchanged.
        /// </summary>
        bool isPlayerPlayer = true, isPlayerDevice;
        int whiteScore, blackScore;
        GameStateEnum gameState;
        CellStateEnum turn;
        string gameOverText;
        /// <summary>
        /// Cell of the move awaiting confirmation, which Undo takes back.
        /// </summary>
        CellViewModel pending;

        public GameViewModel(Action started)
        {
            Board = new BoardViewModel(new Command<CellViewModel>(Play));
            // Every new game begins with Black to move, and only then does the started callback
            // run.
            StartNewGameCommand = new Command(() => { Begin(Black); started(); });
            ConfirmCommand = new Command(() => Begin(BoardViewModel.Other(Turn)), () => GameState == WaitingPlayerConfirm);
            // Begin is called with the same side, which re-marks that side's legal moves.
            UndoCommand = new Command(() => { Board.Undo(pending); Begin(Turn); }, () => GameState == WaitingPlayerConfirm);
        }

        public bool IsPlayerPlayer
        {
            get => isPlayerPlayer;
            set { Set(ref isPlayerPlayer, value); if (value) IsPlayerDevice = false; }
        }

        public bool IsPlayerDevice
        {
            get => isPlayerDevice;
            set { Set(ref isPlayerDevice, value); if (value) IsPlayerPlayer = false; }
        }

        public int WhiteScore { get => whiteScore; set => Set(ref whiteScore, value); }

        public int BlackScore { get => blackScore; set => Set(ref blackScore, value); }

        public GameStateEnum GameState { get => gameState; set => Set(ref gameState, value); }

        public CellStateEnum Turn { get => turn; set => Set(ref turn, value); }

        public string GameOverText { get => gameOverText; set => Set(ref gameOverText, value); }

        public BoardViewModel Board { get; }

        public ICommand StartNewGameCommand { get; }

        public ICommand ConfirmCommand { get; }

        public ICommand UndoCommand { get; }

        void Play(CellViewModel cell)
        {
            // Taps outside a player's turn, or on unmarked cells, are ignored.
            if (GameState != WaitingPlayerPlay || !cell.IsPlaying)
                return;
            Board.Play(pending = cell, Turn);
            // Clearing every mark prevents a second move before Confirm or Undo.
            foreach (var other in Board.Cells)
                other.IsPlaying = false;
            cell.IsPending = true;
            GameState = WaitingPlayerConfirm;
            // The scores include the tentative move.
            Score();
        }

        bool DevicePlay()
        {
            // Picks the cell that would turn the most discs; ties go to the first cell in board
            // order, since OrderByDescending keeps tied items in order. Begin schedules this only
            // after Mark has found a White move, so the best count is above zero.
            Board.Play(Board.Cells.OrderByDescending(cell => Board.Flips(cell, White).Count).First(), White);
            Begin(Black);
            // Returning false stops the timer after one call.
            return false;
        }

        void Begin(CellStateEnum side)
        {
            Score();
            // The second Mark runs only when the first finds nothing; it reassigns side, so a pass
            // gives the turn to the other colour.
            if (!Board.Mark(side) && !Board.Mark(side = BoardViewModel.Other(side)))
            {
                // For example, White 3 and Black 5 gives 'Black wins by 2'.
                GameOverText = WhiteScore == BlackScore ? "Draw"
                    : $"{(WhiteScore > BlackScore ? "White" : "Black")} wins by {Math.Abs(WhiteScore - BlackScore)}";
                GameState = GameOver;
                return;
            }
            Turn = side;
            // The device only ever plays White.
            GameState = IsPlayerDevice && side == White ? WaitingDevice : WaitingPlayerPlay;
            if (GameState == WaitingDevice)
                Device.StartTimer(TimeSpan.FromSeconds(1), DevicePlay);
        }

        void Score()
        {
            WhiteScore = Board.Count(White);
            BlackScore = Board.Count(Black);
        }
    }
}
