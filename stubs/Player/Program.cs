// Stand-in for the Unity player: loads the first scene, runs frames and reads typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrame();
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!ScenePlayer.Execute(line))
            {
                break;
            }
        }
        return 0;
    }
}
