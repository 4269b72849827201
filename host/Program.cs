// The start of the program: stands in for the Unity player. It builds the scene, then reads one
// user action a line from standard input and runs one frame after each; end of input quits.
using System;

public static class Program
{
    public static void Main()
    {
        Player player = new Player();
        player.Start();
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line))
        {
        }
        player.Quit();
    }
}
