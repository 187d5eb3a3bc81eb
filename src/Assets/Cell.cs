/*
 * Reads a grid cell's state from its GameObject name, laid out as whitespace-separated team,
 * power, x and y tokens, and passes it to the manager's select method. The manager reference is
 * found by tag in Start, so sendName relies on Start having already run.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    string nameString;
    string[] splitedNameString;
    public int _team;
    public int _power;
    public int _x;
    public int _y;

    GameObject Container;
    GameMangaer gameMangaer_scr;


    // Start is called before the first frame update
    void Start()
    {

        Container = GameObject.FindGameObjectWithTag("gameManager");
        gameMangaer_scr = Container.GetComponent<GameMangaer>();


    }

    public void sendName()
    {
        nameString = gameObject.name;
        splitedNameString = nameString.Split();
        _power = System.Int32.Parse(splitedNameString[1]);
        _x = System.Int32.Parse(splitedNameString[2]);
        _y = System.Int32.Parse(splitedNameString[3]);

        // Any first token other than "1" or "2" makes the cell neutral, team 0.
        if (splitedNameString[0] == "1") _team = 1;
        else if (splitedNameString[0] == "2") _team = 2;
        else _team = 0;
        gameMangaer_scr.select(_team, _power, new Vector2(_x, _y));

    }
}
