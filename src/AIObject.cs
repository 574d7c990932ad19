/*
 * Picks computer shots and lays out a random fleet on 9×9 integer grids indexed as grid[first,
 * second]. FireCPU scans for cells equal to 1 and aims at an empty neighbour, falling back to a
 * random empty cell. setupPlayer places ships of length 5, 4, 3, 2 and 1 in that order on a fresh
 * grid. It uses PlaceShip to test each candidate run of cells before writing the ship's length
 * into those cells and recording its start and orientation in the pos and rot fields.
 */
using UnityEngine;

[System.Serializable]
public class AIObject
{
    public int type = default(int);
    public string name = default(string);
    /// <summary>
    /// Result buffer for FireCPU, which writes the first grid index at 0 and the second at 1 and
    /// returns this same instance on every call, so a kept result changes on the next shot.
    /// </summary>
    public UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
    /// <summary>
    /// Start cell and orientation of each ship by length, set by setupPlayer: rot 0 runs from posy
    /// toward lower second indices, rot 1 runs from posx toward higher first indices; the length-1
    /// ship always gets rot 0.
    /// </summary>
    public int posx5 = default(int);
    public int posx4 = default(int);
    public int posx3 = default(int);
    public int posx2 = default(int);
    public int posx1 = default(int);
    public int posy5 = default(int);
    public int posy4 = default(int);
    public int posy3 = default(int);
    public int posy2 = default(int);
    public int posy1 = default(int);
    public int rot5 = default(int);
    public int rot4 = default(int);
    public int rot3 = default(int);
    public int rot2 = default(int);
    public int rot1 = default(int);

    public virtual string getname() => name;
    /// <summary>
    /// Returns a target cell for the next shot, read from the grid's 0 and 1 values; it needs at
    /// least one cell equal to 0, or the random fallback never ends.
    /// </summary>
    public virtual UnityScript.Lang.Array FireCPU(int[,] grid)
    {
        int i = default(int);
        int j = default(int);
        int xx = default(int);
        int yy = default(int);
        int sx = default(int);
        var gotouch = default(bool);
        int len = 9;
        int col = 9;
        // Pass 0 looks for a cell equal to 1 that lines up with another 1 and has an empty cell on
        // the far side; pass 1 accepts any 1 with an empty neighbour; once gotouch is set, every
        // later loop stops at once.
        for (j = 0; j < 2; j++)
        {
            // Cells are scanned with the first index outer and the second inner, so the first
            // match in that order wins.
            for (i = 0; i < col && gotouch == false; i++)
            {
                for (xx = 0; xx < len && gotouch == false; xx++)
                {
                    if (grid[i, xx] == 1)
                    {
                        yy = xx;
                        sx = i;
                        var prevx = i > 0 && grid[i - 1, xx] == 0;
                        var nextx = i < col - 1 && grid[i + 1, xx] == 0;
                        var prevy = xx > 0 && grid[i, xx - 1] == 0;
                        var nexty = xx < len - 1 && grid[i, xx + 1] == 0;
                        // Example: grid[3,4] and grid[3,5] are 1 and grid[3,3] is 0; at (3,4)
                        // prevy and nextytrue hold, so the target becomes (3,3), continuing the
                        // line of hits.
                        if (j == 0)
                        {
                            var prevtrue = i > 0 && grid[i - 1, xx] == 1;
                            var nexttrue = i < col - 1 && grid[i + 1, xx] == 1;
                            var prevytrue = xx > 0 && grid[i, xx - 1] == 1;
                            var nextytrue = xx < len - 1 && grid[i, xx + 1] == 1;
                            if (prevy && nextytrue)
                            {
                                yy = xx - 1;
                                gotouch = true;
                            }
                            else if (nexty && prevytrue)
                            {
                                yy = xx + 1;
                                gotouch = true;
                            }
                            else if (prevx && nexttrue)
                            {
                                sx = i - 1;
                                gotouch = true;
                            }
                            else if (nextx && prevtrue)
                            {
                                sx = i + 1;
                                gotouch = true;
                            }
                        }
                        else if (prevy)
                        {
                            // Pass 1 tries neighbours in the order lower second index, higher
                            // second index, lower first index, higher first index.
                            yy = xx - 1;
                            gotouch = true;
                        }
                        else if (nexty)
                        {
                            yy = xx + 1;
                            gotouch = true;
                        }
                        else if (prevx)
                        {
                            sx = i - 1;
                            gotouch = true;
                        }
                        else if (nextx)
                        {
                            sx = i + 1;
                            gotouch = true;
                        }
                    }
                }
            }
        }
        // A chosen target must still be an empty cell; otherwise the shot falls through to a
        // random pick.
        if (gotouch && grid[sx, yy] != 0) gotouch = false;
        if (gotouch == false)
        {
            // Draws random cells until one equals 0, so cells that are not 0 are never chosen.
            var gotpass = false;
            do
            {
                yy = Random.Range(0, len);
                sx = Random.Range(0, col);
                if (grid[sx, yy] == 0) gotpass = true;
            }
            while (gotpass == false);
        }
        arr[1] = yy;
        arr[0] = sx;
        return arr;
    }
    /// <summary>
    /// Builds a new 9×9 grid in which each ship's cells hold its length (5, 4, 3, 2, 1) and every
    /// other cell holds 0; each ship retries random spots until PlaceShip finds all its cells
    /// empty, so ships never overlap.
    /// </summary>
    public virtual int[,] setupPlayer()
    {
        var grid = new int[9, 9];
        int i = default(int);
        int j = default(int);
        for (i = 0; i < 9; i++)
        {
            for (j = 0; j < 9; j++) grid[j, i] = 0;
        }
        bool gotpos = false;
        int rslot = default(int);
        int yslot = default(int);
        int iorient = default(int);
        do
        {
            iorient = Random.Range(0, 2);
            if (iorient == 0)
            {
                // Orientation 0 runs from yslot down to yslot-4, so yslot is drawn from 6 to 8;
                // for example, yslot 6 covers second indices 6, 5, 4, 3 and 2, all inside the
                // grid.
                rslot = Random.Range(0, 9);
                yslot = Random.Range(6, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 5, grid);
                if (gotpos)
                {
                    rot5 = 0;
                    posx5 = rslot;
                    posy5 = yslot;
                    grid[rslot, yslot] = 5;
                    grid[rslot, yslot - 1] = 5;
                    grid[rslot, yslot - 2] = 5;
                    grid[rslot, yslot - 3] = 5;
                    grid[rslot, yslot - 4] = 5;
                }
            }
            else
            {
                // Orientation 1 runs from rslot up to rslot+4, so rslot is drawn from 0 to 3; for
                // example, rslot 3 ends at first index 7.
                rslot = Random.Range(0, 4);
                yslot = Random.Range(0, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 5, grid);
                if (gotpos)
                {
                    rot5 = 1;
                    posx5 = rslot;
                    posy5 = yslot;
                    grid[rslot, yslot] = 5;
                    grid[rslot + 1, yslot] = 5;
                    grid[rslot + 2, yslot] = 5;
                    grid[rslot + 3, yslot] = 5;
                    grid[rslot + 4, yslot] = 5;
                }
            }
        }
        while (gotpos == false);
        do
        {
            iorient = Random.Range(0, 2);
            if (iorient == 0)
            {
                rslot = Random.Range(0, 9);
                yslot = Random.Range(5, 9);
                // The shorter ships narrow their ranges the same way: length 4 draws yslot 5–8 or
                // rslot 0–4, length 3 draws yslot 4–8 or rslot 0–5, and length 2 draws yslot 3–8
                // or rslot 0–6.
                gotpos = PlaceShip(iorient, rslot, yslot, 4, grid);
                if (gotpos)
                {
                    rot4 = 0;
                    posx4 = rslot;
                    posy4 = yslot;
                    grid[rslot, yslot] = 4;
                    grid[rslot, yslot - 1] = 4;
                    grid[rslot, yslot - 2] = 4;
                    grid[rslot, yslot - 3] = 4;
                }
            }
            else
            {
                rslot = Random.Range(0, 5);
                yslot = Random.Range(0, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 4, grid);
                if (gotpos)
                {
                    rot4 = 1;
                    posx4 = rslot;
                    posy4 = yslot;
                    grid[rslot, yslot] = 4;
                    grid[rslot + 1, yslot] = 4;
                    grid[rslot + 2, yslot] = 4;
                    grid[rslot + 3, yslot] = 4;
                }
            }
        }
        while (gotpos == false);
        do
        {
            iorient = Random.Range(0, 2);
            if (iorient == 0)
            {
                rslot = Random.Range(0, 9);
                yslot = Random.Range(4, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 3, grid);
                if (gotpos)
                {
                    rot3 = 0;
                    posx3 = rslot;
                    posy3 = yslot;
                    grid[rslot, yslot] = 3;
                    grid[rslot, yslot - 1] = 3;
                    grid[rslot, yslot - 2] = 3;
                }
            }
            else
            {
                rslot = Random.Range(0, 6);
                yslot = Random.Range(0, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 3, grid);
                if (gotpos)
                {
                    rot3 = 1;
                    posx3 = rslot;
                    posy3 = yslot;
                    grid[rslot, yslot] = 3;
                    grid[rslot + 1, yslot] = 3;
                    grid[rslot + 2, yslot] = 3;
                }
            }
        }
        while (gotpos == false);
        do
        {
            iorient = Random.Range(0, 2);
            if (iorient == 0)
            {
                rslot = Random.Range(0, 9);
                yslot = Random.Range(3, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 2, grid);
                if (gotpos)
                {
                    rot2 = 0;
                    posx2 = rslot;
                    posy2 = yslot;
                    grid[rslot, yslot] = 2;
                    grid[rslot, yslot - 1] = 2;
                }
            }
            else
            {
                rslot = Random.Range(0, 7);
                yslot = Random.Range(0, 9);
                gotpos = PlaceShip(iorient, rslot, yslot, 2, grid);
                if (gotpos)
                {
                    rot2 = 1;
                    posx2 = rslot;
                    posy2 = yslot;
                    grid[rslot, yslot] = 2;
                    grid[rslot + 1, yslot] = 2;
                }
            }
        }
        while (gotpos == false);
        // The single cell fits anywhere, so only the emptiness check can reject it.
        do
        {
            rslot = Random.Range(0, 9);
            yslot = Random.Range(0, 9);
            gotpos = PlaceShip(0, rslot, yslot, 1, grid);
            if (gotpos)
            {
                rot1 = 0;
                posx1 = rslot;
                posy1 = yslot;
                grid[rslot, yslot] = 1;
            }
        }
        while (gotpos == false);
        return grid;
    }
    /// <summary>
    /// Returns true only if all lg cells are 0: orientation 0 checks second indices ry down to
    /// ry-lg+1, and any other orientation checks first indices rx up to rx+lg-1. It writes nothing
    /// and does no bounds checks, so a start too near the edge throws IndexOutOfRangeException.
    /// </summary>
    public virtual bool PlaceShip(int orientation, int rx, int ry, int lg, int[,] grid)
    {
        int i = default(int);
        if (orientation == 0)
        {
            for (i = 0; i < lg; i++)
            {
                if (grid[rx, ry - i] != 0) return false;
            }
            return true;
        }
        else
        {
            for (i = 0; i < lg; i++)
            {
                if (grid[rx + i, ry] != 0) return false;
            }
            return true;
        }
    }
}
