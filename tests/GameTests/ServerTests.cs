using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests
{
	const string ServerTime = "2026-12-14 12:00:00";

	static timeManager Clock(LocalHttpServer server)
	{
		World.BootToIntro();
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.MapHost("time.example", server.Port);
		return World.Script<timeManager>("timeManager");
	}

	// J38: with the clock answering, getTime keeps the server date, checkInterval counts the hours since a
	// stamped key, updateObjectDate stamps a key, and checkInterval2 starts or ends the store's promotion.
	[Fact]
	public void ServerClockDatesTheTimers()
	{
		using (LocalHttpServer server = new LocalHttpServer { Body = ServerTime })
		{
			timeManager tm = Clock(server);

			GameObject.Find("timeManager").SendMessage("getTime");
			Assert.True(Host.RunUntil(() => tm.currentDate == ServerTime, 300));
			PlayerPrefs.SetString("dailyGift", "2026-12-14 08:30:00");
			Assert.Equal(3.5f, tm.checkInterval("dailyGift"));

			tm.StartCoroutine(tm.updateObjectDate("memoryDay"));
			Assert.True(Host.RunUntil(() => PlayerPrefs.GetString("memoryDay") == ServerTime, 300));

			IAPmanager store = World.Script<IAPmanager>("IAPmanager");
			tm.StartCoroutine(tm.checkInterval2("2026-12-14 18:00:00"));
			Assert.True(Host.RunUntil(() => store.promoMode, 300));
			PlayerPrefs.SetInt("promoShop", 1);
			tm.StartCoroutine(tm.checkInterval2("2026-12-13 18:00:00"));
			Assert.True(Host.RunUntil(() => !store.promoMode, 300));
			Assert.Equal(0, PlayerPrefs.GetInt("promoShop"));
			Assert.Equal(4, server.Requests);
			Assert.Empty(Host.Exceptions);
		}
	}

	// J38: offline (no network, or the clock failing) the date is "ERROR" and every interval is 0.
	[Theory]
	[InlineData(false, 200)]
	[InlineData(true, 500)]
	public void ServerClockUnavailableGivesNoInterval(bool online, int status)
	{
		using (LocalHttpServer server = new LocalHttpServer { Body = ServerTime, Status = status })
		{
			timeManager tm = Clock(server);
			if (!online)
				Host.Reachability = NetworkReachability.NotReachable;
			tm.currentDate = ServerTime;
			PlayerPrefs.SetString("dailyGift", "2026-12-14 08:30:00");

			GameObject.Find("timeManager").SendMessage("getTime");
			Assert.True(Host.RunUntil(() => tm.currentDate == "ERROR", 300));

			Assert.Equal(0f, tm.checkInterval("dailyGift"));
			Assert.Equal(online ? 1 : 0, server.Requests);
			Assert.Empty(Host.Exceptions);
		}
	}

	// J38: a key stamped "ERROR" (the clock failed when it was saved) counts 0 and gets a fresh stamp; a failing
	// clock stamps "ERROR".
	[Theory]
	[InlineData(200, ServerTime)]
	[InlineData(500, "ERROR")]
	public void ServerClockRestampsAFailedKey(int status, string stamp)
	{
		using (LocalHttpServer server = new LocalHttpServer { Body = ServerTime })
		{
			timeManager tm = Clock(server);
			tm.currentDate = ServerTime;
			PlayerPrefs.SetString("casinoDay", "ERROR");
			server.Status = status;

			Assert.Equal(0f, tm.checkInterval("casinoDay"));
			Assert.True(Host.RunUntil(() => server.Requests == 1, 300));
			Host.Frame(2);

			Assert.Equal(stamp, PlayerPrefs.GetString("casinoDay"));
			Assert.Empty(Host.Exceptions);
		}
	}

	static string MoviePath { get { return Application.persistentDataPath + "/download.mp4"; } }

	static GameObject Downloader(string host)
	{
		World.Fresh();
		GameObject loca = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		loca.name = "localizationManager";
		Assert.True(Host.RunUntil(() => loca.GetComponent<localizationManager>().loaded, 100));
		Boot.Make("musicIntro", null, typeof(AudioSource));
		GameObject go = new GameObject("downloader");
		go.SetActive(false);
		go.AddComponent<GUIText>();
		go.AddComponent<downloaderInitializer>();
		downloader dl = go.AddComponent<downloader>();
		go.AddComponent<killMusicForVideo>();
		dl.host = host;
		dl.texte = go.GetComponent<GUIText>();
		return go;
	}

	// J39: offline the download is skipped: a first-time player goes to the run, others to the map.
	[Theory]
	[InlineData(0, "Game")]
	[InlineData(1, "newMap")]
	public void VideoDownloadOfflineSkipsToTheGame(int playFirstTime, string scene)
	{
		GameObject go = Downloader("unreachable.example");
		PlayerPrefs.SetInt("playFirstTime", playFirstTime);
		go.SetActive(true);
		Host.Frame(3);

		Assert.Equal(new[] { scene }, Host.SceneLoads);
		Assert.False(File.Exists(MoviePath));
		Assert.Empty(Host.Exceptions);
	}

	// J39: a movie already downloaded plays at once, without the network being asked.
	[Fact]
	public void VideoDownloadedBeforePlaysAtOnce()
	{
		GameObject go = Downloader("unreachable.example");
		PlayerPrefs.SetInt("videoDownloaded", 1);
		File.WriteAllBytes(MoviePath, new byte[] { 1, 2, 3 });
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		try
		{
			go.SetActive(true);
			Host.Frame(3);

			Assert.Contains("Demo_FullScreen", Host.SceneLoads);
			Assert.Null(GameObject.Find("musicIntro"));
			Assert.Empty(Host.Exceptions);
		}
		finally { File.Delete(MoviePath); }
	}

	// A server on 127.0.0.1:80 answering one request with head, then the first `sent` bytes of body, then closing.
	static TcpListener MovieServer(string head, byte[] body, int sent, Action<string> request)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 80);
		listener.Start();
		new Thread(() =>
		{
			using (TcpClient c = listener.AcceptTcpClient())
			{
				NetworkStream s = c.GetStream();
				StringBuilder asked = new StringBuilder();
				while (!asked.ToString().EndsWith("\r\n\r\n"))
					asked.Append((char) s.ReadByte());
				request(asked.ToString());
				byte[] header = Encoding.ASCII.GetBytes(head + "\r\nConnection: close\r\n\r\n");
				s.Write(header, 0, header.Length);
				s.Write(body, 0, sent);
				s.Flush();
				Thread.Sleep(200);
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	// J39: online the movie is fetched over HTTP (the downloader's own client, port 80, from a server on
	// 127.0.0.1) with its progress shown, saved, marked as downloaded and played. 97 bytes is a size at which
	// the float percentage of a complete file used to come out at 99.
	[Fact]
	public void VideoDownloadFetchesThenPlaysTheMovie()
	{
		byte[] movie = new byte[97];
		for (int i = 0; i < movie.Length; i++)
			movie[i] = (byte) (i * 7);
		string request = null;
		TcpListener listener = MovieServer("HTTP/1.1 200 OK\r\nContent-Length: " + movie.Length, movie, movie.Length, r => request = r);
		GameObject go = Downloader("127.0.0.1");
		GUIText progress = go.GetComponent<GUIText>();
		string uri = go.GetComponent<downloader>().uri;
		string loadingText = World.Script<localizationManager>("localizationManager").getTextLocalized("localization_453");
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		try
		{
			go.SetActive(true);
			Assert.True(Host.RunUntil(() => Host.SceneLoads.Count > 0, 500));
			Host.Frame(2);

			Assert.StartsWith("GET " + uri + " HTTP/1.1\r\nHost: 127.0.0.1\r\n", request);
			Assert.Equal(loadingText + ": 100 %", progress.text);
			Assert.Equal(movie, File.ReadAllBytes(MoviePath));
			Assert.Equal(1, PlayerPrefs.GetInt("videoDownloaded"));
			Assert.All(Host.SceneLoads, s => Assert.Equal("Demo_FullScreen", s));
			Assert.Null(GameObject.Find("musicIntro"));
			Assert.Empty(Host.Exceptions);
		}
		finally
		{
			listener.Stop();
			File.Delete(MoviePath);
		}
	}

	// J39: a movie the server refuses, sends without its length, or cuts short is not kept as downloaded,
	// and the game goes on to the map.
	[Theory]
	[InlineData("HTTP/1.1 404 Not Found\r\nContent-Length: 97", 97)]
	[InlineData("HTTP/1.1 200 OK", 97)]
	[InlineData("HTTP/1.1 200 OK\r\nContent-Length: 97", 40)]
	public void VideoDownloadFailingGoesOnToTheMap(string head, int sent)
	{
		TcpListener listener = MovieServer(head, new byte[97], sent, r => { });
		GameObject go = Downloader("127.0.0.1");
		PlayerPrefs.SetInt("playFirstTime", 1);
		Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		try
		{
			go.SetActive(true);
			// The server closes 0.2 s (real time) after sending.
			Assert.True(Host.RunUntil(() => { Thread.Sleep(2); return Host.SceneLoads.Count > 0; }, 500));

			Assert.Equal(new[] { "newMap" }, Host.SceneLoads);
			Assert.Equal(0, PlayerPrefs.GetInt("videoDownloaded"));
			Assert.Empty(Host.Exceptions);
		}
		finally
		{
			listener.Stop();
			File.Delete(MoviePath);
		}
	}
}
