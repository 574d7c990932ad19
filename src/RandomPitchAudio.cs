/*
 * On Awake, gives the object's audio source a random pitch between pitchMinimum and pitchMaximum,
 * so copies of one sound vary.
 */
using UnityEngine;

[System.Serializable]
public class RandomPitchAudio : MonoBehaviour
{
    public float pitchMinimum;
    public float pitchMaximum;

    public virtual void Awake() => audio.pitch = UnityEngine.Random.Range(pitchMinimum, pitchMaximum);

    public virtual void Update()
    {
    }
}
