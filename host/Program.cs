// The host: does Unity's part for one run of the app. Boots the scene, runs frames at 30 per second,
// quits (the game saves), then prints what the game shows. Usage: Host [seconds=6] [saveFolder].
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 6;
        string save = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "save");
        int errors = 0;
        Application.logMessageReceived += (text, stackTrace, type) =>
        {
            bool error = type == LogType.Error || type == LogType.Exception;
            errors += error ? 1 : 0;
            Console.WriteLine("[" + type + "] " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
        };

        Scene.Boot(save);
        int frames = (int)Math.Round(seconds * 30);
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(1f / 30);
        }
        Framework.instance.SendMessage("OnApplicationQuit");

        var screens = new (string name, bool shown)[]
        {
            ("Loading", GUIWndLoading.instance.isShow), ("Main", GUIWndMain.instance.isShow),
            ("Setting", GUIWndSetting.instance.isShow), ("GuideTips", GUIWndGuideTips.instance.isShow),
            ("AdTips", GUIWndADTips.instance.isShow), ("Cangratulation", GUIWndCangratulation.instance.isShow),
        };
        Console.WriteLine("--- after " + frames + " frames (" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s), save in " + save);
        Console.WriteLine("screens shown: " + string.Join(", ", screens.Where(s => s.shown).Select(s => s.name)));
        var level = GameGlobal.instance.levelMono;
        if (level == null)
        {
            Console.WriteLine("level: not entered yet");
            return 0;
        }
        var data = PlayerDataManager.instance.PlayerData;
        var bbq = level.bbqs[0];
        Console.WriteLine("level entered: " + data.currentLevel + ", guide step: " + data.guide.currentGuideStep);
        Console.WriteLine("coins: " + data.coins + " (label " + GUIWndMain.instance.wnd.coinLabel.text + ")");
        Console.WriteLine("cart piles: on the cart " + level.foodProvider.pile.currentNum + ", to take " + level.foodProvider.targetPile.currentNum);
        Console.WriteLine("BBQ piles: raw " + bbq.rawMatPile.currentNum + ", grill " + bbq.bbqPile.currentNum + ", cooked " + bbq.productPile.currentNum);
        Console.WriteLine("open orders: " + FoodOrderMgr.instance.GetFoodOrders().Count);
        Console.WriteLine("errors logged: " + errors);
        return 0;
    }
}
