// The start: does the host's part that Unity does on a device. It sets the device, builds the
// scene's GameObjects with the project's components, plays frames and prints what happened.
using System;
using DorbeBex;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.width = 1280;
        Screen.height = 720;

        new GameObject("DorbeBexs").AddComponent<DorbeBexs>();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        ImageEffectBase effect = camera.AddComponent<ImageEffectBase>();
        effect.shader = new Shader();
        Engine.PlayFrames(2);

        RRScreen screen = DorbeBexs.GetInstance().Screen;
        screen.OnScreenResize += () => Console.WriteLine("Screen resized to " + Screen.width + "x" + Screen.height);
        Screen.width = 690;
        Screen.height = 1000;
        Engine.PlayFrame();
        Screen.width = 1280;
        Screen.height = 720;
        Engine.PlayFrame();

        Console.WriteLine("Image effect enabled: " + effect.enabled);
    }
}
