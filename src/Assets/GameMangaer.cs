/*
 * Runs a two-team grid game in which each cell's GameObject name, "team power x y", is the game
 * state itself. SetUp creates an 18 by 12 grid and names the cells, Render parses those names to
 * set each cell's label and colour, and select applies moves by rewriting the names. A turn takes
 * two clicks: the first on a cell of the team whose turn it is stores _team, _power and _pos.
 * Update's M, N and C keys then set selectedPowerAmout, and a second click on a neighbouring cell
 * moves that power, switches teamTurn and re-renders.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMangaer : MonoBehaviour
{

    public GameObject emptyCell;
    public GameObject team1Cell;
    public GameObject team2Cell;
    GameObject[,] map;
    public Text select_Team;
    public Text select_Power;
    public Text select_Pos;
    public Text to_select_Team;
    public Text to_select_Power;
    public Text to_select_Pos;
    public Text select_Power_Amout;

    /// <summary>
    /// When nonzero, this switches select from picking a source cell to applying a move.
    /// </summary>
    public int selectedPowerAmout;

    int _team;
    int _power;
    /// <summary>
    /// Position of the selected source cell; (999, 999) marks it as cleared after a move.
    /// </summary>
    Vector2 _pos;
    int teamTurn = 1;

    public Color team1;
    public Color team2;
    public Color team0;



    void Start()
    {
        SetUp(18, 12);
        Render(18, 12);
        teamTurn = 1;

    }

    void Update()
    {
        select_Power_Amout.text = selectedPowerAmout.ToString();

        // M only counts up once select_Team shows a selection; the upper limit is checked in
        // select against _power.
        if (Input.GetKeyDown(KeyCode.M) && select_Team.text != "")
        {
            selectedPowerAmout = selectedPowerAmout + 1;
        }
        if (Input.GetKeyDown(KeyCode.N) && selectedPowerAmout > 0)
        {
            selectedPowerAmout = selectedPowerAmout - 1;
        }
        if (Input.GetKeyDown(KeyCode.C) && selectedPowerAmout > 0)
        {
            selectedPowerAmout = 0;
        }




    }


    void SetUp(int width, int height)
    {
        Vector3 cellPosition;
        float cellSize = 80;

        map = new GameObject[width, height];


        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Columns run right and rows run down from the top, so cell (2, 3) sits at
                // 2*80+100 = 260 and Screen.height - 3*80 - 100 = Screen.height - 340.
                cellPosition = new Vector3(x * cellSize + 100, -y * cellSize + Screen.height - 100, 0);
                GameObject cell = Instantiate(emptyCell, cellPosition, Quaternion.identity, gameObject.transform);
                map[x, y] = cell;

                // Only the two opposite corners start owned, each with power 30; every other cell
                // starts as team 0 with power 0.
                if (x == 0 && y == 0)
                    cell.name = "1 30 " + x.ToString() + " " + y.ToString();
                else if (x == width - 1 && y == height - 1)
                    cell.name = "2 30 " + x.ToString() + " " + y.ToString();
                else
                    cell.name = "0 0 " + x.ToString() + " " + y.ToString();
            }
        }
    }
    void Render(int width, int height)
    {

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                string[] spliting = map[x, y].name.Split();
                if (System.Int32.Parse(spliting[1]) >= 0)
                {
                    map[x, y].GetComponentInChildren<Text>().text = spliting[1];


                }
                // A cell with zero power is drawn in the neutral colour whatever its team token,
                // because only the local copy is changed here.
                if (System.Int32.Parse(spliting[1]) == 0)
                    spliting[0] = "0";
                //Plaers
                if (System.Int32.Parse(spliting[0]) >= 0)
                {
                    Image image = map[x, y].GetComponent<Image>();


                    if (System.Int32.Parse(spliting[0]) == 1)
                        image.color = team1;
                    else if (System.Int32.Parse(spliting[0]) == 2)
                        image.color = team2;
                    else
                        image.color = team0;
                }
            }
        }

    }



    public void select(int team, int power, Vector2 pos)
    {

        // A move needs a nonzero amount no larger than the stored source power, and a target no
        // more than one step away on each axis, so diagonals count.
        if (selectedPowerAmout != 0 && _power >= selectedPowerAmout)
        {
            if (pos.x == _pos.x + 1 || pos.x == _pos.x - 1 || pos.x == _pos.x)
            {
                if (pos.y == _pos.y + 1 || pos.y == _pos.y - 1 || pos.y == _pos.y)
                {
                    // This rejects a click on the source itself and a click made after a move has
                    // cleared _pos.
                    if (pos != _pos && _pos != new Vector2(999, 999))
                    {



                        to_select_Team.text = "team: " + team.ToString();
                        to_select_Power.text = "power: " + power.ToString();
                        to_select_Pos.text = "X: " + pos.x + "  Y: " + pos.y;


                        string[] toSpliting = map[Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y)].name.Split();
                        string[] fromSpliting = map[Mathf.RoundToInt(_pos.x), Mathf.RoundToInt(_pos.y)].name.Split();

                        // power is parsed by the cell from this same name. For example, moving 8
                        // onto a cell of the other team that holds 5 leaves 8-5 = 3 there, owned
                        // by the mover. Neutral cells with power 0 also fall here.
                        if (System.Int32.Parse(toSpliting[1]) < selectedPowerAmout && _team != team)
                        {
                            toSpliting[1] = (selectedPowerAmout - power).ToString();
                            if (_team == 1)
                                toSpliting[0] = "1";
                            else
                                toSpliting[0] = "2";

                        }
                        else if (System.Int32.Parse(toSpliting[1]) == selectedPowerAmout && _team != team)
                        {
                            // Equal forces cancel to 0, which Render then draws in the neutral
                            // colour.
                            toSpliting[1] = "0";
                        }
                        else if (System.Int32.Parse(toSpliting[1]) > selectedPowerAmout && _team != team)
                        {
                            // A weaker attack shrinks the defender, so 5 sent against 8 leaves 3,
                            // and the cell keeps its team.
                            toSpliting[1] = (power - selectedPowerAmout).ToString();

                        }
                        else if (_team == team)
                        {
                            // Moving onto a cell of your own team merges the two, so 8 onto 5
                            // gives 13.
                            toSpliting[1] = (power + selectedPowerAmout).ToString();

                        }

                        // The source loses the moved amount whatever the outcome, so 30 - 8 = 22.
                        fromSpliting[1] = (System.Int32.Parse(fromSpliting[1]) - selectedPowerAmout).ToString();

                        // Clearing the amount sends the next click back to the selection branch.
                        selectedPowerAmout = 0;

                        // The tokens are joined with single spaces so that Split and Render can
                        // read the name again.
                        string toName = "";
                        for (int i = 0; i < toSpliting.Length; i++)
                        {
                            if (i == toSpliting.Length - 1)
                                toName = toName + toSpliting[i];

                            else
                                toName = toName + toSpliting[i] + " ";
                        }

                        string fromName = "";
                        for (int i = 0; i < fromSpliting.Length; i++)
                        {
                            if (i == fromSpliting.Length - 1)
                                fromName = fromName + fromSpliting[i];

                            else
                                fromName = fromName + fromSpliting[i] + " ";
                        }



                        map[Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y)].transform.name = toName;
                        map[Mathf.RoundToInt(_pos.x), Mathf.RoundToInt(_pos.y)].transform.name = fromName;

                        // The turn passes only after a completed move.
                        if (teamTurn == 1)
                            teamTurn = 2;
                        else
                            teamTurn = 1;


                        _pos = new Vector2(999, 999);
                        Render(18, 12);

                        return;
                    }
                }
            }
        }
        // A click reaches this branch when a move's conditions fail. It selects only a non-neutral
        // cell of the current team, and only while no amount is pending.
        if (team != 0 && selectedPowerAmout == 0 && team == teamTurn)
        {

            select_Team.text = "team: " + team.ToString();
            select_Power.text = "power: " + power.ToString();
            select_Pos.text = "X: " + pos.x + "  Y: " + pos.y;
            _team = team;
            _power = power;
            _pos = pos;
        }

    }


}
