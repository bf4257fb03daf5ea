using System.Linq;
using Othello.Main;
using Othello.Main.Enum;
using Othello.Main.View;
using Othello.Main.ViewModel;
using PlatformStandIn;
using Xamarin.Forms;
using Xunit;

public class GameTests
{
    /// <summary>
    /// White on 27 and 36, black on 28 and 35, matching the board's starting square.
    /// </summary>
    const string Opening = "...........................WB......BW";
    readonly App app;

    public GameTests()
    {
        // xUnit builds a new instance for each test, so each test gets fresh platform services and
        // a fresh app.
        PhonePlatform.Install();
        app = new App();
    }

    GameViewModel Game => (GameViewModel)app.MainPage.BindingContext;

    Element[] Screen => PhonePlatform.Visible(app.MainPage).ToArray();

    /// <summary>
    /// A frame with an orange background shows as '*', marking the selected game mode.
    /// </summary>
    string Texts => string.Join("|", Screen.Select(e => e is Frame f && f.BackgroundColor == Color.Orange ? "*" : Text(e)).Where(t => t != null));

    /// <summary>
    /// Relies on the cell views coming before the disc views, in board order, in the tree.
    /// </summary>
    CellView[] Cells => Screen.OfType<CellView>().ToArray();

    string Marked => string.Join(",", Enumerable.Range(0, 64).Where(i => Cells[i].IsPlaying));

    static string Text(Element element) => (element as Label)?.Text ?? (element as Button)?.Text;

    void Tap(string text) => PhonePlatform.Tap(Screen.First(e => Text(e) == text));

    string Board()
    {
        // Waits up to five seconds for flips to finish, since a disc view takes its new colour
        // only halfway through its turn.
        Assert.True(PhonePlatform.RunUntil(() => !Game.Board.IsAnimating));
        var board = new string('.', 64).ToCharArray();
        // Only visible discs, which are those in use, are listed.
        foreach (var disc in Screen.OfType<DiscView>())
            board[Grid.GetRow(disc) * 8 + Grid.GetColumn(disc)] = disc.Color == Color.White ? 'W' : 'B';
        return new string(board).TrimEnd('.');
    }

    void PlayD3(string position, params string[] taps)
    {
        Tap("Start Game");
        for (var i = 0; i < 64; i++)
        {
            // Clearing InUse before Put keeps the rewrite from animating flips; the legal-move
            // marks stay those of the opening.
            Game.Board.Discs[i].InUse = false;
            if (i < position.Length && position[i] != '.')
                Game.Board.Discs[i].Put(position[i] == 'W' ? CellStateEnum.White : CellStateEnum.Black);
        }
        // Cell 0 is unmarked, so this tap must change nothing before Black plays 19 (row 2, column
        // 3).
        PhonePlatform.Tap(Cells[0]);
        PhonePlatform.Tap(Cells[19]);
        // Checked right after the tap, while the flips are still animating and before Board()
        // waits them out.
        Assert.False(((Grid)Screen.OfType<Label>().First(l => l.Text == "Confirm").Parent.Parent).IsEnabled);
        Board();
        foreach (var text in taps)
            Tap(text);
    }

    void AssertOpening()
    {
        Assert.Equal(Opening, Board());
        Assert.Equal("2|Black Turn|2", Texts);
        Assert.Equal("19,26,37,44", Marked);
    }

    [Fact]
    public void StartShowsTheNewGameScreen()
    {
        Assert.Equal("*|Player versus Player|Player versus Device|Start Game", Texts);
    }

    [Fact]
    public void TapOnAModeSelectsIt()
    {
        Tap("Player versus Device");
        Assert.Equal("Player versus Player|*|Player versus Device|Start Game", Texts);
    }

    [Fact]
    public void StartGameShowsTheOpening()
    {
        Tap("Start Game");
        AssertOpening();
    }

    [Fact]
    public void PlayTurnsEveryClosedLineAndAwaitsConfirm()
    {
        PlayD3("...............BWWW.W.....WWW....B.B.B");
        Assert.Equal("...............BWWWBW.....BBB....B.B.B", Board());
        Assert.True(Cells[19].IsPending);
        Assert.Equal("4|Confirm|Undo|8", Texts);
    }

    [Fact]
    public void UndoTakesTheMoveBack()
    {
        PlayD3(Opening, "Undo");
        AssertOpening();
    }

    /// <summary>
    /// The cases cover a normal handover, a pass when White has no move, and two games that end,
    /// one in a win and one in a draw.
    /// </summary>
    [Theory]
    [InlineData(Opening, "1|White Turn|4", "18,20,34")]
    [InlineData("...........................W.......B....................BW", "1|Black Turn|4", "58")]
    [InlineData("...........................W.......B", "0|Black wins by 3|3", "")]
    [InlineData("W..........................W.......B....................W......W", "3|Draw|3", "")]
    public void ConfirmPassesTheTurnOrEndsTheGame(string position, string texts, string marked)
    {
        PlayD3(position, "Confirm");
        Assert.Equal(texts, Texts);
        Assert.Equal(marked, Marked);
    }

    [Fact]
    public void DevicePlaysTheMoveThatTurnsMost()
    {
        Tap("Player versus Device");
        PlayD3("...........................WB......BW......B........W", "Confirm");
        Assert.Contains("Device Playing ...", Texts);
        // White is the device here, and this tap falls in its one-second wait, so it is ignored.
        PhonePlatform.Tap(Cells[18]);
        // RunUntil pumps the queued timer callback that makes the device's move.
        Assert.True(PhonePlatform.RunUntil(() => Game.GameState == GameStateEnum.WaitingPlayerPlay));
        Assert.Equal("...................B.......BB.....WWW......W........W", Board());
        Assert.Equal("5|Black Turn|3", Texts);
    }

    [Fact]
    public void BoardTurnsADiscWhenItsColourChanges()
    {
        Tap("Start Game");
        // Changing the colour of an in-use disc starts its turn animation through the binding.
        Game.Board.Discs[27].DiscColor = CellStateEnum.Black;
        Assert.True(Game.Board.IsAnimating);
        Assert.Equal("...........................BB......BW", Board());
    }
}
