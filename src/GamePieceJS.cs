/*
 * Makes a board piece react to touches and mouse clicks by tinting it and, when the board's state
 * is 2 or 4, reporting it to the board. A tap or click on the piece calls moveboat. moveboat sends
 * the board the piece's world x and z plus a 1 through SetPosition, then sends the grid x and y
 * stored by this piece's own SetPosition through SetTarget. Hover and reset never overwrite a red
 * or blue tint.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GamePieceJS : MonoBehaviour
{
    private Color currentColor;
    private Color blueColor;
    private Color redColor; 
	private Vector3 currentPosition;
	private Vector3 boatPosition;
	
    private bool isActive;
	
	private GUIText guiTextInstance;
	GameObject goBoat;
	int x;
	int y;
	int coordx;
	int coordy;
	
	GameBoardJS gameboard;
	
	public Array arr;
	
	public GamePieceJS()
	{
		arr = new Array();
	}
	
	//use this for initialization
	public virtual void Start()
    {
		currentColor = renderer.material.color;
		blueColor = new Color(0.149f, 0.149f, 0.799f, 0.38f);
		redColor = new Color(0.799f, 0.149f, 0.149f, 0.38f);
        currentPosition = transform.position;
        
				guiTextInstance = (GUIText)GameObject.Find("Text").GetComponent(typeof(GUIText));
				
				goBoat = GameObject.Find("boat1");
				// Replaces any board passed to SetGameboard before Start ran.
				gameboard = (GameBoardJS)GameObject.Find("GameBoard").GetComponent("GameBoardJS");
    }

    public virtual void SetGameboard(GameBoardJS gameBoard)
    {
        gameboard = gameBoard;
    }
	
	public virtual void SetPosition(Array arr)
    {
		// Only the first two elements are read, and each must unbox to an int.
		x = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(arr[0]);
		y = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(arr[1]);

    }
	
	 public virtual Array GetPosition()
     {
       
		// Writes into the shared arr field, so every caller gets the same Array instance and sees
		// later calls change it.
		arr[0] = transform.position.x;
		arr[1] = transform.position.z;
	
		 
		 return arr;
     }
	
	
    public virtual void Update()
    {
        //Convert mouse position into ray cast position
        if (Input.touchCount > 0) {
							Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
							RaycastHit hit = new RaycastHit();

							if (Physics.Raycast(ray, out hit))
							{
								// Matches by position, not identity: any hit collider sitting
								// exactly at this piece's position counts as a hit on it.
								if (hit.transform.position == transform.position)
								{
									
									Debug.Log("state piece:"+gameboard.state);
									//following code section allows you to move piece by clicking on it but only if state = 2 or 4
									
									
								   if((gameboard.state == 2 || gameboard.state == 4) && Input.GetTouch(0).phase == TouchPhase.Began) moveboat();
								   
								}
								else
								{
									
									// A touch that lands on another object resets the tint to
									// white unless it is red or blue.
									if(renderer.material.color != redColor && renderer.material.color != blueColor)
										renderer.material.color = Color.white;
								}
							}
        }
        else
        {
            //return the color to its original value
           
            if(renderer.material.color != redColor && renderer.material.color != blueColor)
                renderer.material.color = Color.white;
        }
    }

    public virtual void OnMouseEnter()
    {
        if (!isActive && renderer.material.color != redColor && renderer.material.color != blueColor)
            renderer.material.color = Color.green;
    }

    public virtual void OnMouseExit()
    {
        // Tweens back over 0.4 seconds to the position captured in Start.
        if (!isActive)
            iTween.MoveTo(gameObject, currentPosition, 0.4f);
    }

    public virtual void OnMouseDown()
    {
		
		
		// Mouse clicks, like touches, move the boat only in state 2 or 4.
		if(gameboard.state == 2 || gameboard.state == 4) moveboat();
		
    }

	
public virtual void moveboat(){
	

		
				Debug.Log("state moveboat:"+gameboard.state);
		
		Array arr = new Array();
		arr.push(transform.position.x);
		arr.push(transform.position.z);
		arr.push(1);
		
		gameboard.SendMessage("SetPosition", arr);
		
		
			Array a = new Array();
		
			// These stay 0 until SetPosition has been called on this piece.
			a[0] = x;
			a[1] = y;
			
			gameboard.SendMessage("SetTarget", a);
	
	
	
}

public virtual void Main(){}
	
}
