/*
 * Drives the game through Program the way the console does: each test loads a fresh board, feeds
 * typed lines to Play, and checks cell names, which the assertions spell as team, power, x and y,
 * along with the shown texts and colours.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Load clears the scene and builds a fresh
    /// board each time.
    /// </summary>
    GameMangaer game = Program.Load();

    void Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Play(line);
    }

    void Shown(int x, int y, string power, Color color)
    {
        Assert.Equal(power, Program.CellAt(x, y).GetComponentInChildren<Text>().text);
        Assert.Equal(color, Program.CellAt(x, y).GetComponent<Image>().color);
    }

    [Fact]
    public void StartSetsUpAndDrawsTheBoard()
    {
        Assert.Equal(216, game.transform.childCount);
        Assert.Equal("1 30 0 0", Program.CellAt(0, 0).name);
        Assert.Equal("2 30 17 11", Program.CellAt(17, 11).name);
        Shown(0, 0, "30", game.team1);
        Shown(17, 11, "30", game.team2);
        Shown(5, 5, "0", game.team0);
        Assert.StartsWith("R 30 .  0 ", Program.Draw());
    }

    [Fact]
    public void SelectsOnlyACellOfTheTeamWhoseTurnItIs()
    {
        Play("17 11");
        Assert.Equal("", game.select_Team.text);
        Play("0 0");
        Assert.Equal("team: 1", game.select_Team.text);
        Assert.Equal("power: 30", game.select_Power.text);
        Assert.Equal("X: 0  Y: 0", game.select_Pos.text);
    }

    [Fact]
    public void KeysSetThePowerToSendOnceACellIsSelected()
    {
        Play("M");
        Assert.Equal("0", game.select_Power_Amout.text);
        // After selecting, three M presses then one N give 3 - 1 = 2, while M before any selection
        // leaves 0.
        Play("0 0", "M", "M", "M", "N");
        Assert.Equal("2", game.select_Power_Amout.text);
        Play("C", "N");
        Assert.Equal("0", game.select_Power_Amout.text);
    }

    [Fact]
    public void MovesToANeighbourAndPassesTheTurn()
    {
        Play("0 0", "M", "M", "M", "M", "M", "2 2");
        Assert.Equal("0 0 2 2", Program.CellAt(2, 2).name);
        Play("1 1");
        Assert.Equal("1 5 1 1", Program.CellAt(1, 1).name);
        Assert.Equal("1 25 0 0", Program.CellAt(0, 0).name);
        Shown(1, 1, "5", game.team1);
        Shown(0, 0, "25", game.team1);
        Play("1 1");
        Assert.Equal("X: 0  Y: 0", game.select_Pos.text);
    }

    [Theory]
    [InlineData("2 25 1 1", "2 20 1 1")]
    [InlineData("2 5 1 1", "2 0 1 1")]
    [InlineData("2 4 1 1", "1 1 1 1")]
    [InlineData("1 7 1 1", "1 12 1 1")]
    public void SendingFiveWearsDownTiesTakesOrReinforces(string target, string after)
    {
        // Renaming sets the target's team and power directly before five is sent from (0, 0), e.g.
        // 5 against 4 leaves 1 and the cell goes to team 1, while 5 against 5 leaves team 2 with
        // 0.
        Program.CellAt(1, 1).name = target;
        Play("0 0", "M", "M", "M", "M", "M", "1 1");
        Assert.Equal(after, Program.CellAt(1, 1).name);
    }
}
