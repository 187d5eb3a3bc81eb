// Plays Unity's part in a console: builds what the scene holds, runs the frames,
// turns typed lines into clicks ("x y") and keys (M, N, C), and prints the screen as text.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by Load and read by Play, Draw and CellAt, so Load must run before any of them.
    /// </summary>
    public static GameMangaer game;

    public static void Main()
    {
        Load();
        Console.Write(Draw());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.Write(Draw());
        }
    }

    /// <summary>
    /// Starts from an empty scene, builds a cell object (an Image and a Cell with a child Text) and
    /// the manager with its seven readout texts and three team colours, then runs one frame so
    /// every Start has run before the first Play or Draw.
    /// </summary>
    public static GameMangaer Load()
    {
        Engine.LoadScene();
        GameObject emptyCell = new GameObject("emptyCell");
        emptyCell.AddComponent<Image>();
        emptyCell.AddComponent<Cell>();
        NewText().transform.SetParent(emptyCell.transform);

        GameObject manager = new GameObject("GameManager");
        manager.tag = "gameManager";
        game = manager.AddComponent<GameMangaer>();
        game.emptyCell = emptyCell;
        game.select_Team = NewText();
        game.select_Power = NewText();
        game.select_Pos = NewText();
        game.to_select_Team = NewText();
        game.to_select_Power = NewText();
        game.to_select_Pos = NewText();
        game.select_Power_Amout = NewText();
        game.team1 = new Color(1, 0, 0);
        game.team2 = new Color(0, 0, 1);
        game.team0 = new Color(1, 1, 1);
        Engine.Frame();
        return game;
    }

    public static void Play(string line)
    {
        string input = line.Trim();
        string[] words = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int x, y;
        // Only a line of two integers inside the 18 by 12 board clicks a cell, e.g. "3 4" clicks
        // child 3*12+4 = 40; any other line but M, N or C does nothing, though both frames still
        // run.
        if (words.Length == 2 && int.TryParse(words[0], out x) && int.TryParse(words[1], out y) && x >= 0 && x < 18 && y >= 0 && y < 12)
            CellAt(x, y).GetComponent<Cell>().sendName();
        else if (input == "M" || input == "N" || input == "C")
            Engine.KeyDown(Enum.Parse<KeyCode>(input));
        // GameMangaer.Update shows the amount before it reads the keys, so the new amount shows a frame later.
        Engine.Frame();
        Engine.Frame();
    }

    public static string Draw()
    {
        StringBuilder screen = new StringBuilder();
        for (int y = 0; y < 12; y++)
        {
            for (int x = 0; x < 18; x++)
            {
                GameObject cell = CellAt(x, y);
                Color color = cell.GetComponent<Image>().color;
                // Only the two team colours get a letter; team0 white and any other colour print a
                // dot.
                string mark = color.Equals(game.team1) ? "R" : color.Equals(game.team2) ? "B" : ".";
                // Each cell takes five characters, e.g. a red 30 prints "R 30 " and a neutral 0
                // prints ".  0 ".
                screen.Append(mark + cell.GetComponentInChildren<Text>().text.PadLeft(3) + " ");
            }
            screen.AppendLine();
        }
        screen.AppendLine("selected: " + game.select_Team.text + "  " + game.select_Power.text + "  " + game.select_Pos.text);
        screen.AppendLine("target: " + game.to_select_Team.text + "  " + game.to_select_Power.text + "  " + game.to_select_Pos.text);
        screen.AppendLine("power to send: " + game.select_Power_Amout.text);
        return screen.ToString();
    }

    public static GameObject CellAt(int x, int y)
    {
        // Cells sit column by column under the manager, so (17, 11) is child 17*12+11 = 215, the
        // last of the 216 the tests expect.
        return game.transform.GetChild(x * 12 + y).gameObject;
    }

    static Text NewText()
    {
        return new GameObject("Text").AddComponent<Text>();
    }
}
