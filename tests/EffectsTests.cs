/*
 * Checks effect components by building small scenes through Play, feeding clicks in screen pixels
 * and advancing simulated time with Engine.Run. Each test then reads positions, rotations, spawned
 * clones or captured console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void ButtonSlidesItsObjectInAfterItsDelay()
    {
        GameObject slider = null;
        Play.Scene(() =>
        {
            Play.Camera();
            var button = Play.Thing("Button", -7, 2);
            button.AddComponent<Collider>();
            slider = Play.Thing("OnePlayer", -7, -2);
            button.AddComponent<ActionButton>().onePlayerButton = slider;
        });
        // With the top-down camera, pixel (162, 200) maps to world (-7, 2), where the button
        // stands.
        Play.Click(162, 200);
        Engine.Run(1.3f);
        // The slide is pinned at two moments: 0.5 below its end height after 1.3 s, and at y 0
        // after 2.5 s in total.
        Assert.Equal(-0.5f, slider.transform.position.y);
        Engine.Run(1.2f);
        Assert.Equal(0, slider.transform.position.y);
    }

    [Fact]
    public void AnimatedObjectTurnsFourDegreesAFrame()
    {
        GameObject globe = null;
        Play.Scene(() => (globe = new GameObject("Globe")).AddComponent<AnimatedTextureUV>());
        Engine.Run(0.2f);
        var expected = Quaternion.Euler(0, 40, 0);
        // Only y and w are compared, to four decimal places, because Euler(0, 40, 0) has zero x
        // and z, so these two fix the rotation.
        Assert.Equal(expected.y, globe.transform.rotation.y, 4);
        Assert.Equal(expected.w, globe.transform.rotation.w, 4);
    }

    [Fact]
    public void ClickOnWaterSplashesWithAPitchInRangeAndElsewhereNot()
    {
        Play.Scene(() =>
        {
            Play.Camera();
            var water = Play.Thing("Water", 0, 0);
            water.layer = 4;
            water.AddComponent<Collider>().size = new Vector3(10, 0.1f, 10);
            Play.Thing("Rock", 2, 0).AddComponent<Collider>();
            var splash = water.AddComponent<ClickSplash>();
            splash.splash = Engine.Prefab("Splash");
            splash.splashSound = Engine.Prefab("Sound");
            splash.splashSound.AddComponent<AudioSource>().clip = new AudioClip { name = "plouf" };
            var pitch = splash.splashSound.AddComponent<RandomPitchAudio>();
            pitch.pitchMinimum = 0.8f;
            pitch.pitchMaximum = 1.2f;
        });
        // Pixel 612 maps to world x 2, where the rock stands. Pixel 1000 maps to x 9.76, past the
        // ten-unit-wide water collider centred at the origin. Neither click may spawn a clone.
        Play.Click(612, 300);
        Play.Click(1000, 300);
        Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("(Clone)"));
        var log = Play.Log(() =>
        {
            // Pixel (512, 300) is the world origin, the water's centre, and the capture spans one
            // more frame before the clone and sound checks.
            Play.Click(512, 300);
            Engine.Frame();
        });
        Assert.Single(Engine.objects, o => o.name == "Splash(Clone)");
        var pitchPlayed = Engine.objects.Single(o => o.name == "Sound(Clone)").GetComponent<AudioSource>().pitch;
        Assert.InRange(pitchPlayed, 0.8f, 1.2f);
        // The logged sound line carries the clip name set on the prefab's AudioSource.
        Assert.Contains("sound plouf", log);
    }

    [Fact]
    public void RainBurstsElevenSplashesEverySplashFreq()
    {
        Play.Scene(() =>
        {
            var rain = new GameObject("Rain").AddComponent<RainSplash>();
            rain.rainSplash = Engine.Prefab("Drop");
            rain.splashFreq = 1;
        });
        int Drops() => Engine.objects.Count(o => o.name == "Drop(Clone)");
        // With splashFreq 1, nothing is spawned in the first second, eleven drops appear by 1.1 s
        // and eleven more by 2.1 s.
        Engine.Run(1f);
        Assert.Equal(0, Drops());
        Engine.Run(0.1f);
        Assert.Equal(11, Drops());
        Engine.Run(1f);
        Assert.Equal(22, Drops());
    }
}
