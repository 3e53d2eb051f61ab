using System.IO;
using MoonSharp.Interpreter;
using UnityEngine;

/// <summary>
/// Runs the game's Lua files; Lua's print goes to Debug.Log.
/// </summary>
public class LuaManager : SingletonMono<LuaManager>
{
    private Script script;

    protected override void Awake()
    {
        base.Awake();
        script = new Script();
        script.Options.DebugPrint = (text) => Debug.Log(text);
        foreach (string file in new string[] { "GameMain.lua", "GameUIModule.lua" })
        {
            script.DoString(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)));
        }
    }

    /// <summary>
    /// Calls the Lua function named "Module.function" with args.
    /// </summary>
    public void CallFunction(string name, params object[] args)
    {
        string[] names = name.Split('.');
        script.Call(script.Globals.Get(names[0]).Table.Get(names[1]), args);
    }
}
