// The start: `dotnet run --project host -- [taps...]`. Each tap is a GameObject's name, or name:Method.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Start();
        foreach (var tap in args)
        {
            Debug.Log("[host] tap " + tap);
            Game.Tap(tap);
        }
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name + " ==");
        Console.Write(Game.Screen());
        EngineHost.Shutdown();
    }
}
