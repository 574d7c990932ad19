using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Board of scene "JS": lays out the 9x9 pieces, makes the player's boat, the computer player and the
/// shop, and moves boat1 to the cell that a piece sends.
/// </summary>
[System.Serializable]
public class GameBoardJS : MonoBehaviour
{
    public int state;
    public GameObject gamePiece;
    public float touchzone;
    public Texture2D tir2;
    public Texture2D tir3;
    public Texture2D tir4;
    public Texture2D tir5;
    public Texture2D tir6;
    public BoatObject boat;
    public AIObject cpu;
    public int[,] cpuGrid;
    public BoutiqueObject boutique;
    private Touch lastTouch;
    private float targetx;
    private float targetz;

    public virtual void Start()
    {
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                var piece = (GameObject)Object.Instantiate(gamePiece, transform.position + new Vector3(i, 0, j), Quaternion.identity);
                var script = (GamePieceJS)piece.GetComponent("GamePieceJS");
                script.SetGameboard(this);
                var cell = new Array();
                cell.push(i);
                cell.push(j);
                script.SetPosition(cell);
            }
        }
        boat = new BoatObject(1, "boat1", 0, 0.5f, 0, 0, 0.5f, 0);
        // Only a solo game has a computer player.
        if (!MainMenuGui.multiplayer)
        {
            cpu = new AIObject();
            cpuGrid = cpu.setupPlayer();
        }
        boutique = new BoutiqueObject(touchzone, tir2, tir3, tir4, tir5, tir6);
    }

    public virtual void Update()
    {
        // The last touch is kept after release, so the shop's glide goes on with no finger down.
        if (Input.touchCount > 0) lastTouch = Input.GetTouch(0);
        boutique.getTouch(Input.touchCount, lastTouch);
    }

    public virtual void OnGUI() => boutique.AfficheBoutique();

    public virtual void SetPosition(Array arr)
    {
        targetx = System.Convert.ToSingle(arr[0]);
        targetz = System.Convert.ToSingle(arr[1]);
    }

    /// <summary>
    /// Records the cell on the boat and moves boat1 to the position kept by SetPosition, plus the
    /// boat's offsets for its orientation.
    /// </summary>
    public virtual void SetTarget(Array arr)
    {
        boat.posx = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(arr[0]);
        boat.posy = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(arr[1]);
        GameObject.Find("boat1").transform.position = boat.orientation == 0
            ? new Vector3(targetx + boat.decalxh, boat.decalyh, targetz + boat.decalzh)
            : new Vector3(targetx + boat.decalxv, boat.decalyv, targetz + boat.decalzv);
    }
}
