/*
 * Every splashFreq seconds, spawns a burst of eleven rainSplash copies at random points on a fixed
 * horizontal area, at this object's rotation.
 */
using UnityEngine;

[System.Serializable]
public class RainSplash : MonoBehaviour
{
    public GameObject rainSplash;
    private float lastSplash = 0.0f;
    public float splashFreq;

    public virtual void Update()
    {
        // lastSplash starts at 0, so the first burst comes once game time passes splashFreq; a
        // splashFreq of 0 or less gives a burst on every frame in which time has advanced.
        if (Time.time > lastSplash + splashFreq)
        {
            // Each copy lands at height -1.7 with x drawn from -25 to 45 and z from 17 to 88, in
            // world units.
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            Object.Instantiate(rainSplash, new Vector3(Random.Range(-25f, 45f), -1.7f, Random.Range(17f, 88f)), transform.rotation);
            // Timing restarts from this frame rather than from when the burst was due.
            lastSplash = Time.time;
        }
    }
}
