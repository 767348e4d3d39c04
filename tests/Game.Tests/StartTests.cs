/*
 * Tests start-up: a null scene reaches the main menu, and app events are posted over HTTP. A local
 * HttpListener collects each posted form while the game runs. Until runs frames with short sleeps
 * until a log condition holds. WWW_BASE_URL is set before each Play starts and cleared at the end.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheMainMenu()
    {
        // A null scene reaches mainmenu within three frames.
        using (Play p = new Play(null).Frames(3))
        {
            Assert.Equal("mainmenu", p.Scene);
            Assert.True(p.Shows("Start Playing Jetpack"));
        }
    }

    // Each event is POSTed with its fields to the server that WWW_BASE_URL points at; with
    // nothing listening there the game logs the error and goes on.
    [Fact]
    public void AppEventsReachTheServerOrLogTheError()
    {
        List<NameValueCollection> received = new List<NameValueCollection>();
        using (HttpListener server = new HttpListener())
        {
            // The port must match the WWW_BASE_URL set below.
            server.Prefixes.Add("http://127.0.0.1:5391/");
            server.Start();
            // The background loop parses each request body as a URL-encoded form. It stores the
            // form under a lock, because the test thread reads the list later, and answers OK,
            // which the game logs as "WWW Ok!: OK".
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext c = server.GetContext();
                    lock (received) received.Add(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd()));
                    c.Response.Close(Encoding.UTF8.GetBytes("OK"), false);
                }
            });
            Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:5391");
            using (Play p = new Play(null))
            {
                Until(p, () => p.Log.Contains("WWW Ok!: OK"));
                p.Click("Start Playing Jetpack");
                // The click sends a second event, so the test waits for a second OK.
                Until(p, () => p.Log.Count(l => l == "WWW Ok!: OK") == 2);
            }
            server.Stop();
        }
        // Events must arrive in this order. Each one carries the same game id, platform and build
        // date, plus the user id stored under MyGUID.
        Assert.Equal(new[] { "AppLaunched", "StartJetpack:Jetpack" }, received.Select(f => f["appevent"]));
        Assert.All(received, f => Assert.Equal("jetpack|WindowsEditor(800x600)|20161026-1852|" + PlayerPrefs.GetString("MyGUID"),
            string.Join("|", f["gameid"], f["platform"], f["builddate"], f["userid"])));

        // Points at port 9 on loopback. Starting from zeroscene, the game must log a WWW error and
        // still reach mainmenu.
        Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:9");
        using (Play p = new Play("zeroscene"))
        {
            Until(p, () => p.Log.Any(l => l.StartsWith("WWW Error")));
            Assert.Equal("mainmenu", p.Scene);
        }
        Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
    }

    static void Until(Play p, Func<bool> done)
    {
        // The limit is 15 seconds of wall time. The 20 ms sleep each frame gives the network time
        // to answer, and the final assert fails if the condition never held.
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 15)
        {
            p.Frames(1);
            Thread.Sleep(20);
        }
        Assert.True(done());
    }
}
