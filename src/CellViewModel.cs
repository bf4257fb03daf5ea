/*
 * State of one board square: its disc and whether it is a legal move or the move awaiting
 * confirmation.
 */
namespace Othello.Main.ViewModel
{
    public class CellViewModel : ViewModelBase
    {
        bool isPlaying, isPending;

        /// <summary>
        /// The disc is set once here and never replaced.
        /// </summary>
        public CellViewModel(DiscViewModel disc) => Disc = disc;

        public DiscViewModel Disc { get; }

        public bool IsPlaying { get => isPlaying; set => Set(ref isPlaying, value); }

        public bool IsPending { get => isPending; set => Set(ref isPending, value); }
    }
}
