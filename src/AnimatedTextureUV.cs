/*
 * Each frame, spins its object 4 degrees about its own y axis, so the speed follows the frame
 * rate; the constructor sets default tile counts and frame rate.
 */
using UnityEngine;

[System.Serializable]
public class AnimatedTextureUV : MonoBehaviour
{
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;

    public AnimatedTextureUV()
    {
        uvAnimationTileX = 24;
        uvAnimationTileY = 1;
        framesPerSecond = 10f;
    }

    public virtual void Update() => transform.Rotate(0, 4, 0, Space.Self);
}
