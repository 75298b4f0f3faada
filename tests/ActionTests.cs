using System;
using System.Linq;
using PriveRia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActionTests
{
    [Fact]
    public void Explore()
    {
        Harness.Start();
        Program.Command("show UIHome");
        Engine.Run(0.5f);
        GameObject home = GameObject.Find("UIHome(Clone)");
        Console.WriteLine("draw active: " + (GameObject.Find("UIDraw(Clone)") != null));
        Console.WriteLine("find Run parent: " + GameObject.Find("UIHome_Run").transform.parent.name);
        Console.WriteLine("find MainGird parent: " + GameObject.Find("MainGird").transform.parent.name);
        Program.Command("click UIHome_Refresh");
        Engine.Run(0.1f);
        Console.WriteLine("ResText: " + GameObject.Find("ResText").GetComponent<Text>().text);
        Transform grid = home.transform.Find("MainGird");
        Console.WriteLine("items: " + grid.childCount);
        for (int i = 0; i < grid.childCount; i++) { var it = grid.GetChild(i).GetComponent<ServoItem>(); Console.WriteLine(it.idText.text + " " + it.angleText.text + " " + it.slider.value); }
        Engine.Run(7f);
        foreach (var l in Engine.Logs.Where(l => l.Contains("动作") || l.Contains("rror") || l.Contains("xception"))) Console.WriteLine(l);
    }
}
