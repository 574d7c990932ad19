/*
 * On click, logs debug text and uses iTween to animate onePlayerButton from y -0.5 to its current
 * position after a 1.4 second delay; hovering only prints a message.
 */
using UnityEngine;

[System.Serializable]
public class ActionButton : MonoBehaviour
{
    public GameObject onePlayerButton;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        print("toucheeeeeeeeeeeeee");
        Debug.Log("eeee");
        var options = new Boo.Lang.Hash(){
            {
                "y",
                -0.5f
            },
            {
                "delay",
                1.4f
            }
        };
        iTween.MoveFrom(onePlayerButton, options);
    }

    public virtual void OnMouseEnter() => print("entrerrrrr");
}
