// The start: does the host's part that Unity does on a device. It sets the device, builds the
// scene's GameObjects with the project's components, plays frames and prints what happened.
using System;
using System.Collections;
using DorbeBex;
using FenmeRen;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string server = StartGameServer(args.Length > 0 ? args[0] : "stubs/GameServer/www");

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

        // A game script's ad set-up: AdMob has no banner unit here, so the banner fails over.
        FenmeRenController ads = new GameObject("FenmeRen").AddComponent<FenmeRenController>();
        Engine.PlayFrame();
        Hashtable fyber = new Hashtable();
        fyber["app_id"] = "demo-app";
        fyber["token"] = "demo-token";
        ads.AddMediator(eMediator.Fyber, fyber);
        Hashtable admob = new Hashtable();
        admob["banner_id"] = string.Empty;
        admob["interstitial_id"] = "demo-interstitial";
        ads.AddMediator(eMediator.AdMob, admob);
        ads.AddMediator(eMediator.TestMed, null);
        ads.rewardReceivedEvent += amount => Console.WriteLine("Reward received: " + amount);
        Engine.PlayFrame();
        ads.StartMediation(server + "mediation/", "demo-publisher");
        Engine.PlayFrame();
        ads.ShowBannerAd();
        ads.RequestRichMedia();
        Engine.PlayFrames(2);
        Console.WriteLine("Banner served by: " + ads.CurrentBannerMediator.Name());
        if (ads.IsVideoAdLoaded())
            ads.ShowVideoAd();
        Engine.PlayFrames(2);
        Console.WriteLine("Interstitial shown: " + ads.ShowFullScreenAd());

        // Store, sharing and game services, as a game script uses them once they have started.
        RRIAPHandler store = RRIAPHandler.Instance;
        RRSocialSharing social = RRSocialSharing.Instance;
        RRNativeGameTool games = RRNativeGameTool.Instance;
        Engine.PlayFrame();
        RRIAPHandler.productPurchasedFailEvent += () => Console.WriteLine("Purchase not completed");
        store.InitializeIAP(new[] { "coins" }, new string[0], null, "demo-key");
        DorbeBexs.GetInstance().IAP.PurchaseProduct("coins");
        RRSocialSharing.socialSharedEvent += type => Console.WriteLine("Shared on " + type);
        social.InitializeSocialSharing("demo-key", "demo-secret");
        Hashtable message = new Hashtable();
        message[eSocialMessageKeys.Message.ToString()] = "New high score!";
        social.SharePost(message, eSocialType.Twitter);
        RRNativeGameTool.loggedInEvent += () => Console.WriteLine("Signed in to game services");
        games.Login();
        games.ReportLeaderboardScore(1200, "demo-leaderboard");

        // Push-token registration with the game server, and a reminder for later.
        RRPushNotification.APP_NAME = "demo";
        RRPushNotification.SERVER_URL = server + "save_token.php";
        new GameObject("RRPushNotification").AddComponent<RRPushNotification>();
        RRLocalNotification.Instance.ScheduleAfterHrs(8, "Your lives are full", "Play", new Hashtable());
        Engine.PlayFrames(3);

        // An Amazon ad test screen: two buttons tapped reach the Java plug-in.
        new GameObject("AmazonAdUI").AddComponent<AmazonAdUITestApp>();
        Engine.PlayFrame();
        Engine.Click("Initialize");
        Engine.Click("Create 320x50 Banner");
        Engine.PlayFrame();
        Console.WriteLine("Calls to the Java plug-ins: " + Engine.DeviceCalls.Count);
    }

    private static string StartGameServer(string folder)
    {
        int port = GameServer.FreePort();
        GameServer.Start(port, folder);
        return "http://127.0.0.1:" + port + "/";
    }
}
