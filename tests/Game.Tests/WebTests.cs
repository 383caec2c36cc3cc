/*
 * Tests the game's web features against LocalServer, an in-process HTTP server whose Files map
 * answers requests and whose Requests queue and Answered count let tests wait for and check what
 * was asked. Each test points the game at the server through environment variables, runs frames
 * with RunUntil until a condition holds, and reads the game's console output through Log. Dispose
 * clears those variables and the UUID because they outlive a single test.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Misc;
using UnityEngine;
using Xunit;

// A small HTTP server on 127.0.0.1 at a free port: answers each path with fixed bytes (else 404) and records requests.
internal sealed class LocalServer : IDisposable
{
    private readonly HttpListener m_Listener = new HttpListener();
    public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
    public readonly string Url;
    /// <summary>
    /// Incremented on the serving thread and read from the test thread, hence Interlocked and
    /// Volatile.
    /// </summary>
    private int m_Answered;

    public LocalServer()
    {
        // Binding port 0 lets the system pick a free port; the probe is stopped so HttpListener
        // can take that port for Url.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        m_Listener.Prefixes.Add(Url);
        m_Listener.Start();
        Task.Run(Serve);
    }

    public int Answered
    {
        get { return Volatile.Read(ref m_Answered); }
    }

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await m_Listener.GetContextAsync();
            }
            catch (Exception)
            {
                // GetContextAsync fails once Dispose closes the listener, and that is how this
                // loop ends.
                return;
            }
            // The full path and query are recorded before answering, while the lookup below uses
            // only the path, so query strings don't change which file is served.
            Requests.Enqueue(context.Request.Url.PathAndQuery);
            byte[] body;
            context.Response.StatusCode = Files.TryGetValue(context.Request.Url.AbsolutePath, out body) ? 200 : 404;
            body = body ?? new byte[0];
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            // Counted only after the response is closed, so a test waiting on Answered knows the
            // reply has been sent.
            Interlocked.Increment(ref m_Answered);
        }
    }

    public void Dispose()
    {
        m_Listener.Close();
    }
}

public class WebTests : GameTest
{
    public override void Dispose()
    {
        Environment.SetEnvironmentVariable("KART_UPDATE_URL", null);
        Environment.SetEnvironmentVariable("KART_AD_URL", null);
        SystemConfig.Instance.UUID = null;
        base.Dispose();
    }

    private static byte[] Bytes(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    // Runs frames (each gives a pending download up to 0.02 s) until done holds; about 10 s at most.
    private static void RunUntil(Func<bool> done)
    {
        // 400 tries, each a frame plus a 5 ms sleep; the final assert turns a timeout into a
        // failed test instead of a silent return.
        for (int i = 0; i < 400 && !done(); i++)
        {
            PlayerLoop.RunFrames(1);
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    // The game's log lines printed while action runs.
    private static string Log(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Console output is restored in finally so a failing action doesn't leave later tests
            // writing into this StringWriter.
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    private static void StartGame(string channel, string version)
    {
        ScenePlayer.LoadFirstScene();
        PlayerLoop.RunFrames(1);
        AppMain.Instance.channel = channel;
        AppMain.Instance.currVersion = version;
    }

    // A scene's VersionUpdateChecker fetches the channel list; true when it showed the update toast.
    private static bool NoticeShown(LocalServer server, string serverVersion)
    {
        // Only the android entry varies; the ios entry stays far higher, so a notice for the
        // android channel depends on serverVersion alone.
        server.Files["/version.xml"] = Bytes("<ICarAndroidVersion><Version channel=\"ios\">9.9.9</Version>"
            + "<Version channel=\"android\">" + serverVersion + "</Version></ICarAndroidVersion>");
        int answered = server.Answered;
        string log = Log(() =>
        {
            // The answer count goes into the object name, so each call adds a new, separately
            // named checker.
            ScenePlayer.Add("UpdateNotice" + answered + " VersionUpdateChecker updateMessage=NewVersionOut");
            RunUntil(() => server.Answered > answered);
            // After the reply arrives, 10 more frames let the checker act on it before the log is
            // read.
            PlayerLoop.RunFrames(10);
        });
        return log.Contains("UtilBinding.ShowToast(NewVersionOut)");
    }

    [Fact]
    public void UpdateNoticeShowsEachVersionNewerThanTheStoredAndRunningOnesOnce()
    {
        using (LocalServer server = new LocalServer())
        {
            Environment.SetEnvironmentVariable("KART_UPDATE_URL", server.Url + "version.xml");
            StartGame("android", "1.0.0");
            LocalUserConfig.Instance.SaveLastRequiredUpdateVersion("1.0.0");

            Assert.True(NoticeShown(server, "1.2.0"));
            Assert.Equal("1.2.0", LocalUserConfig.Instance.LoadLastRequiredUpdateVersion());
            // Shown once: the same version again, or an older one, shows nothing, and the stored
            // version stays 1.2.0.
            Assert.False(NoticeShown(server, "1.2.0"));
            Assert.False(NoticeShown(server, "1.1.9"));
            Assert.Equal("1.2.0", LocalUserConfig.Instance.LoadLastRequiredUpdateVersion());

            AppMain.Instance.currVersion = "1.3.0";
            // A served version equal to the running 1.3.0 is not newer than it, so nothing shows
            // and 1.2.0 is not overwritten.
            Assert.False(NoticeShown(server, "1.3.0"));
            Assert.Equal("1.2.0", LocalUserConfig.Instance.LoadLastRequiredUpdateVersion());
        }
    }

    [Fact]
    public void AdBannerShowsTheServedPictureAndAClickOpensTheDownloadAndReportsIt()
    {
        using (LocalServer server = new LocalServer())
        {
            Environment.SetEnvironmentVariable("KART_AD_URL", server.Url + "advertise.fcgi");
            server.Files["/advertise.fcgi"] = Bytes("<garvobex_ad><id>7</id><down_url>" + server.Url + "app.apk</down_url>"
                + "<pic_url>" + server.Url + "banner.png</pic_url><words>hi</words></garvobex_ad>");
            // A PNG's signature and IHDR chunk: 300 x 100 pixels.
            server.Files["/banner.png"] = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52,
                0, 0, 1, 44, 0, 0, 0, 100, 8, 2, 0, 0, 0 };
            StartGame("android", "1.0.0");

            AdvertisementBehaviour ad = ScenePlayer.Add("Ad AdvertisementBehaviour").GetComponent<AdvertisementBehaviour>();
            RunUntil(() => ad.IsImageAvailable);
            // The request's query carries the channel built from StartGame's channel and version.
            Assert.Contains(server.Requests, r => r.Contains("Type=get_advertise_content") && r.Contains("Channel=icar_1.0.0_android"));

            string log = Log(() =>
            {
                PlayerLoop.QueueClick("banner.png");
                // Waits for the click report carrying the ad's id 7, then checks the log for the
                // opened download address.
                RunUntil(() => server.Requests.Any(r => r.Contains("Type=add_click_stat") && r.Contains("Appname=7")));
            });
            Assert.Contains("OpenURL: " + server.Url + "app.apk", log);
        }
    }

    [Fact]
    public void AdReplyIsReadOnlyWithItsDownloadAndPictureAddresses()
    {
        AdInfo info = new AdInfo();
        Assert.True(new AdInfoReader(info).Read(Bytes("<garvobex_ad><id>7</id><down_url>http://d/app</down_url>"
            + "<pic_url>http://d/a.png</pic_url><words>hi</words></garvobex_ad>")));
        Assert.Equal(new[] { "7", "http://d/app", "http://d/a.png", "hi" }, new[] { info.ID, info.DownloadUrl, info.ImageUrl, info.Words });

        // Each of these is refused: pic_url missing, a different root element, and truncated XML.
        Assert.False(new AdInfoReader(new AdInfo()).Read(Bytes("<garvobex_ad><id>7</id><down_url>http://d/app</down_url></garvobex_ad>")));
        Assert.False(new AdInfoReader(new AdInfo()).Read(Bytes("<other_ad><down_url>http://d/app</down_url><pic_url>http://d/a.png</pic_url></other_ad>")));
        Assert.False(new AdInfoReader(new AdInfo()).Read(Bytes("<garvobex_ad><down_url>")));
    }

    [Fact]
    public void NativeBridgeSetsTheUuidAndKeepsTheLatestMessagePerCarAndTrack()
    {
        GameObject bridge = ScenePlayer.Add("Bridge NotificationManager");
        bridge.SendMessage("SetUUID", "ios-uuid");
        bridge.SendMessage("ReceiveCharacterId", "2001|2");
        // A second message for the same car replaces the first; the asserts check the values that
        // are kept.
        bridge.SendMessage("ReceiveCharacterId", "2001|3");
        bridge.SendMessage("ReceiveTrackMessage", "1101|0");

        Assert.Equal("ios-uuid", SystemConfig.Instance.UUID);
        Assert.Equal(NotificationManager.MESSAGE_TYPE.MESSAGE_TYPE_Discount, NotificationManager.Instance.CharacterSpecialDic[CarModeType.CAR_MOMO]);
        Assert.Equal(NotificationManager.MESSAGE_TYPE.MESSAGE_TYPE_UPDATE, NotificationManager.Instance.TrackSpecialDic[1101]);
    }
}
