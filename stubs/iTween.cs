// Stand-in for the iTween library, which cannot be had here: a small working replacement for the
// calls the scripts make. Each tween is a component of the tweened object, run by the engine's
// frames: it waits its delay, runs for its time (1 s where none is given), eased by its easetype
// (easeOutBounce, else linear), then sends oncomplete with oncompleteparams to oncompletetarget, else
// to the tweened object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable args;
    private System.Action<float> step;
    private float delay;
    private float time;
    private float elapsed;

    private static float Get(Hashtable args, string key, float otherwise) => args[key] == null ? otherwise : System.Convert.ToSingle(args[key]);

    private static void Add(GameObject target, Hashtable args, System.Action<float> step)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.step = step;
        tween.delay = Get(args, "delay", 0);
        tween.time = Get(args, "time", 1);
    }

    public void Update()
    {
        if ((delay -= Time.deltaTime) > 0) return;
        elapsed += Time.deltaTime;
        var done = elapsed >= time;
        var p = done ? 1 : elapsed / time;
        step((string)args["easetype"] == "easeOutBounce" ? Bounce(p) : p);
        if (!done) return;
        Destroy(this);
        if (args["oncomplete"] is string method)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method, args["oncompleteparams"]);
    }

    /// <summary>Four falling arcs, each a parabola, the last ending at 1.</summary>
    private static float Bounce(float p)
    {
        const float k = 7.5625f, d = 2.75f;
        if (p < 1 / d) return k * p * p;
        if (p < 2 / d) return k * (p -= 1.5f / d) * p + 0.75f;
        if (p < 2.5f / d) return k * (p -= 2.25f / d) * p + 0.9375f;
        return k * (p -= 2.625f / d) * p + 0.984375f;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var from = target.transform.position;
        Add(target, new Hashtable { { "time", time } }, p => target.transform.position = from + (position - from) * p);
    }

    /// <summary>Puts the object at the given coordinates and moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var to = target.transform.position;
        var from = new Vector3(Get(args, "x", to.x), Get(args, "y", to.y), Get(args, "z", to.z));
        target.transform.position = from;
        Add(target, args, p => target.transform.position = from + (to - from) * p);
    }

    /// <summary>Sends onupdate each frame with the value in the type of from.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Get(args, "from", 0), to = Get(args, "to", 0);
        var receiver = (args["onupdatetarget"] as GameObject) ?? target;
        Add(target, args, p => receiver.SendMessage((string)args["onupdate"], System.Convert.ChangeType(from + (to - from) * p, args["from"].GetType())));
    }

    public static void CameraFadeAdd(Texture2D texture) => new GameObject("iTween Camera Fade").AddComponent<CameraFade>().texture = texture;

    /// <summary>Runs the overlay's amount down to 0.</summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        var fade = GameObject.Find("iTween Camera Fade");
        var overlay = fade.GetComponent<CameraFade>();
        var amount = Get(args, "amount", 1);
        overlay.alpha = amount;
        Add(fade, args, p => overlay.alpha = amount * (1 - p));
    }

    /// <summary>The overlay drawn over the whole screen with its alpha.</summary>
    public class CameraFade : MonoBehaviour
    {
        public Texture2D texture;
        public float alpha;

        public void OnGUI()
        {
            if (alpha <= 0) return;
            GUI.color = new Color(1, 1, 1, alpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
        }
    }
}
