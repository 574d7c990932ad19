/*
 * Runs the main menu. Start loads text for the system language and fades the camera in over 1.2 s,
 * and the fade's completion calls ChangeState(1). ChangeState sets the screen and slides positionX
 * from 1024 to 800 through newPosX. ChangeStateout slides it back out, and OnComplete then
 * switches between the main menu (1) and options (2). OnGUI scales a 1024×600 layout to the screen
 * size captured in Start. State 0, before the fade ends, draws nothing. The solo and multiplayer
 * buttons set the static multiplayer flag and load the "JS" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenuGui : MonoBehaviour
{
    public int Swidth = default(int);
    public int Sheight = default(int);
    public int state = default(int);
    [System.NonSerialized]
    public static bool multiplayer;
    public GUISkin newSkin;
    public float native_width = 1024;
    public float native_height = 600;
    public Texture2D logo;
    public AudioClip BTSound;
    public TextManager tm = new TextManager();
    public string Language = default(string);
    /// <summary>
    /// These options flags are kept only in this component: banimation false makes the slides take
    /// 0 seconds, and bsound false silences the button clicks.
    /// </summary>
    private bool banimation = true;
    private bool bsound = true;
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.3f;
    public int drawDepth = -1000;
    private float alpha = 1.0f;
    private bool fadein = false;
    private bool fadeout = false;
    /// <summary>
    /// X of the menu controls; 1024 is the right edge of the native layout, so controls start
    /// off-screen until the first slide-in.
    /// </summary>
    private int positionX = 1024;

    public virtual void newPosX(int newValue) => positionX = newValue;
    /// <summary>
    /// Called when the slide-out ends, so the other screen (options from the main menu, the main menu
    /// from options) appears only after the current buttons have left.
    /// </summary>
    public virtual void OnComplete()
    {
        ChangeState(state == 2 ? 1 : 2);
    }
    public virtual void Start()
    {
        Swidth = Screen.width;
        Sheight = Screen.height;
        Debug.Log("lang:" + Application.systemLanguage);
        Language = Application.systemLanguage.ToString();
        tm.LoadLanguage(Application.systemLanguage.ToString());
        iTween.CameraFadeAdd(fadeOutTexture);
        var options = new Hashtable();
        options.Add("amount", 1);
        options.Add("time", 1.2f);
        options.Add("oncomplete", "ChangeState");
        options.Add("oncompletetarget", this.gameObject);
        options.Add("oncompleteparams", 1);
        iTween.CameraFadeFrom(options);
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // Integer screen size over float native size gives a float scale; for example, 2048×1200
        // gives 2 on both axes.
        var scalex = Swidth / native_width;
        var scaley = Sheight / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scalex, scaley, 1));
        GUI.skin = newSkin;
        switch (state)
        {
            case 1:
                GUI.DrawTexture(new Rect(192, 10, 640, 311), logo, ScaleMode.ScaleToFit, true, 0);
                MenuPrincipal();
                break;
            case 2:
                MenuOptions();
                break;
            default:
                break;
        }
    }
    public virtual void ChangeState(int st)
    {
        state = st;
        Hashtable options = new Hashtable();
        options.Add("from", 1024);
        options.Add("to", 800);
        // A time of 0 makes the slide jump straight to 800.
        options.Add("time", banimation ? 0.6f : 0);
        options.Add("easetype", "easeOutBounce");
        options.Add("onupdatetarget", this.gameObject);
        options.Add("onupdate", "newPosX");
        iTween.ValueTo(gameObject, options);
    }
    public virtual void ChangeStateout()
    {
        Hashtable options = new Hashtable();
        options.Add("from", 800);
        options.Add("to", 1024);
        options.Add("time", banimation ? 0.6f : 0);
        options.Add("easetype", "easeOutBounce");
        options.Add("oncomplete", "OnComplete");
        options.Add("onupdatetarget", this.gameObject);
        options.Add("onupdate", "newPosX");
        iTween.ValueTo(gameObject, options);
    }

    public virtual void MenuPrincipal()
    {
        if (GUI.Button(new Rect(positionX, 280, 175, 55), tm.GetText("sologame")))
        {
            if (bsound) audio.PlayOneShot(BTSound);
            Lib.test();
            multiplayer = false;
            Debug.Log("fin menu");
            Application.LoadLevel("JS");
       }

        if (GUI.Button(new Rect(positionX, 350, 175, 55), tm.GetText("multiplayer")))
        {
            if (bsound) audio.PlayOneShot(BTSound);
            multiplayer = true;
            Application.LoadLevel("JS");
        }

        if (GUI.Button(new Rect(positionX, 420, 175, 55), tm.GetText("options")))
        {
            if (bsound) audio.PlayOneShot(BTSound);
            // The options screen appears only once the slide-out finishes and OnComplete switches
            // the state.
            ChangeStateout();
        }

        if (GUI.Button(new Rect(positionX, 490, 175, 55), tm.GetText("quit")))
        {
            if (bsound) audio.PlayOneShot(BTSound);
            Application.Quit();
        }
    }

    public virtual void MenuOptions()
    {
        var centre = positionX - 100;
        GUI.Label(new Rect(centre - 150, 280, 140, 55), tm.GetText("animations"));

        // Each option has two arrow buttons; for the on/off options, both arrows just flip the
        // flag.
        if (GUI.Button(new Rect(centre, 280, 80, 55), "<"))
        {
            banimation = !banimation;
        }

        GUI.Label(new Rect(centre + 90, 280, 120, 55), tm.GetText(banimation ? "yes" : "no"));

        if (GUI.Button(new Rect(centre + 220, 280, 80, 55), ">"))
        {
            banimation = !banimation;
        }

        GUI.Label(new Rect(centre - 150, 350, 140, 55), tm.GetText("sounds"));

        if (GUI.Button(new Rect(centre, 350, 80, 55), "<"))
        {
            bsound = !bsound;
        }

        GUI.Label(new Rect(centre + 90, 350, 120, 55), tm.GetText(bsound ? "yes" : "no"));

        if (GUI.Button(new Rect(centre + 220, 350, 80, 55), ">"))
        {
            bsound = !bsound;
        }

        GUI.Label(new Rect(centre - 150, 420, 140, 55), tm.GetText("lang"));

        // nextLanguage steps through the languages (back for false, forward for true), and
        // LoadLanguage then reloads the texts for the new lang.
        if (GUI.Button(new Rect(centre, 420, 80, 55), "<"))
        {
            tm.nextLanguage(false);
            tm.LoadLanguage(tm.lang);
        }

        GUI.Label(new Rect(centre + 90, 420, 120, 55), tm.lang);

        if (GUI.Button(new Rect(centre + 220, 420, 80, 55), ">"))
        {
            tm.nextLanguage(true);
            tm.LoadLanguage(tm.lang);
        }

        if (GUI.Button(new Rect(centre + 90, 490, 175, 55), tm.GetText("return")))
        {
            if (bsound) audio.PlayOneShot(BTSound);
            // The slide-out ends in ChangeState(1) through OnComplete.
            ChangeStateout();
        }
    }

    /// <summary>
    /// Moves alpha by fadedir × fadeSpeed per second, kept within 0–1, then draws fadeOutTexture
    /// over the whole native layout. It must run inside OnGUI, and it leaves GUI.color at the new
    /// alpha for later drawing.
    /// </summary>
    public virtual void fade(float fadedir)
    {
        alpha += fadedir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        Color guiColor = GUI.color;
        guiColor.a = alpha;
        GUI.color = guiColor;
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fadeOutTexture);
    }
}
