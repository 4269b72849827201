using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The program started as the host starts it, with what it prints captured.</summary>
public sealed class Session : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly Player player = new Player();

    public Session()
    {
        Console.SetOut(output);
        player.Start();
    }

    /// <summary>Everything printed since the start.</summary>
    public string Output
    {
        get { return output.ToString(); }
    }

    /// <summary>Runs the actions as a user types them; returns what they printed.</summary>
    public string Run(params string[] actions)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string action in actions)
        {
            player.Run(action);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>Opens product n (1-based) of the product line's first group; returns its terrace.</summary>
    public Terrazza Choose(string line, int product)
    {
        Run("click Canvas/StartMenu/" + line, "click Canvas/ProductsUI/ProductScroller/Groups/UIGroup(Clone)/Products/UIProduct(Clone)#" + product);
        return ProjectController.Instance.actualProject.terrazza;
    }

    public T Get<T>(string path) where T : Component
    {
        return Player.Find(path).GetComponent<T>();
    }

    public void Dispose()
    {
        player.Quit();
        Console.SetOut(console);
    }
}
