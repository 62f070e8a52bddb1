/*
 * End-to-end checks of the service layer, read through the log and the recorded scores,
 * achievements and schedules: game-services sign-in and score reporting, audio volumes and fade,
 * the downloaded privacy notice, the rating prompt and the weekly reminders. The network is
 * reached through a local listener that HttpClient.DefaultProxy points at while the app starts.
 * Two-launch scenarios pass the data folder between runs through AppContext.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Prime31;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void SignInIsAskedOnTheFirstLaunchOnlyAndRunsTheStoredAction()
	{
		Fresh.Run(typeof(ServicesTests), nameof(FirstLaunch));
		Fresh.Run(typeof(ServicesTests), nameof(SecondLaunch));
	}

	/// <summary>
	/// Occurrences of text in the log: splitting yields one more piece than there are matches.
	/// </summary>
	static int Count(string text) => Fresh.log.ToString().Split(text).Length - 1;

	static void FirstLaunch()
	{
		Fresh.Start();
		// A first launch opens the sign-in popup.
		Assert.True(Cmd.On("PopupGPS"));
		// Cancelling does not stop Achievements from signing in and showing the achievements once;
		// the player's name is then the OS user name.
		Cmd.Run("tap SignInCancel", "tap Achievements");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Equal(1, Count("Play Games: achievements:"));
		Assert.Equal(Environment.UserName, PlayerData.name);
		// Ranking opens the leaderboards the same way.
		Cmd.Run("tap Ranking");
		Assert.Equal(1, Count("Play Games: leaderboards:"));
		// The stored action ran once: a later sign-in does not repeat it.
		GameServices.AuthenticatePlayer();
		Cmd.Run("wait 2");
		Assert.Equal(1, Count("Play Games: achievements:"));
		AppContext.SetData("gps", Fresh.data);
	}

	static void SecondLaunch()
	{
		Fresh.Start(dataFolder: (string)AppContext.GetData("gps"));
		// A second launch on the same folder does not ask again.
		Assert.False(Cmd.On("PopupGPS"));
	}

	[Fact]
	public void LapTimesGoToTheTrackBoardsAndUnderTheThresholdUnlock() => Fresh.Run(typeof(ServicesTests), nameof(LapTimes));

	static void LapTimes()
	{
		Fresh.Start();
		TrackInfo canyon = new TrackInfo(TrackInfo.Track.Canyon, false, true);
		// Reports made before sign-in are dropped.
		GameServices.ReportTimes(canyon, 60f, 200f);
		Assert.Empty(PlayGameServices.scores);
		Cmd.Run("tap SignIn");
		Assert.False(Cmd.On("PopupGPS"));
		// 70.1 s on Canyon is over the lap threshold, while 69.8 s is under and unlocks its
		// achievement. Scores are posted in milliseconds: 69.8 s becomes 69800 and 209.5 s becomes
		// 209500.
		GameServices.ReportTimes(canyon, 70.1f, 210f);
		Assert.Empty(PlayGameServices.achievements);
		GameServices.ReportTimes(canyon, 69.8f, 209.5f);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_TRACK_2_LAP" }, PlayGameServices.achievements);
		Assert.Equal(69800, PlayGameServices.scores["LEADERBOARD_ID_BESTLAP_CANYON"]);
		Assert.Equal(209500, PlayGameServices.scores["LEADERBOARD_ID_TOTALTIME_CANYON"]);
		// Reversed Monza posts the lap to its own board; with the last argument false, the total
		// time is not posted.
		GameServices.ReportTimes(new TrackInfo(TrackInfo.Track.Monza, true, true), 126.9f, 400f, false);
		Assert.Contains("ACHIEVEMENT_ID_TRACK_3_LAP", PlayGameServices.achievements);
		Assert.Equal(126900, PlayGameServices.scores["LEADERBOARD_ID_BESTLAP_AZNOM"]);
		Assert.False(PlayGameServices.scores.ContainsKey("LEADERBOARD_ID_TOTALTIME_AZNOM"));
		// Reversed Country at 75 s unlocks its lap achievement.
		GameServices.ReportTimes(new TrackInfo(TrackInfo.Track.Country, true, true), 75f, 300f);
		Assert.Contains("ACHIEVEMENT_ID_TRACK_6_LAP", PlayGameServices.achievements);
	}

	[Fact]
	public void VolumesScaleTheSoundsButtonsPlayThemAndMusicFadesOut() => Fresh.Run(typeof(ServicesTests), nameof(Audio));

	static void Audio()
	{
		Fresh.Start();
		AudioControl a = AudioControl.instance;
		// Music plays from the start; a tap plays the button sound and a car swap plays the magic
		// sound.
		Assert.True(a.music.isPlaying);
		Assert.False(a.buttonSound.isPlaying);
		Cmd.Run("tap SignInCancel");
		Assert.True(a.buttonSound.isPlaying);
		Assert.False(a.magicSound.isPlaying);
		Cmd.Run("tap Play", "tap CarRight");
		Assert.True(a.magicSound.isPlaying);
		Options.MusicVolume = 0.5f;
		Options.SoundVolume = 0.25f;
		// Music follows the setting scaled by 0.6, so 0.5 gives 0.3; sounds follow the setting
		// directly.
		Assert.Equal(0.3f, a.music.volume, 3);
		Assert.Equal(0.25f, a.buttonSound.volume, 3);
		// StopMusic fades: part way through, the volume is lower but still playing, and after the
		// rest of the wait the music has stopped.
		a.StopMusic();
		Cmd.Run("wait 4");
		Assert.InRange(a.music.volume, 0.05f, 0.25f);
		Assert.True(a.music.isPlaying);
		Cmd.Run("wait 6");
		Assert.False(a.music.isPlaying);
	}

	/// <summary>
	/// A proxy on 127.0.0.1 answering every GET; the notice's text has seven paragraphs.
	/// </summary>
	static TcpListener Proxy()
	{
		// Port 0 lets the OS choose a free port, which Port reads back.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		// Serves one connection at a time: it reads the request line, skips headers up to the
		// blank line, and answers with a fixed body and Connection: close.
		Task.Run(() =>
		{
			while (true)
			{
				using TcpClient c = server.AcceptTcpClient();
				NetworkStream s = c.GetStream();
				StreamReader r = new StreamReader(s);
				string request = r.ReadLine();
				while (r.ReadLine() is string h && h.Length > 0)
				{
				}
				// Privacy policy requests get paragraphs P1 to P7 separated by blank lines, and
				// anything else gets "ok"; the body is ASCII, so its character count is the
				// Content-Length.
				string body = request.Contains("privacy_policy") ? string.Join("\r\n\r\n", Enumerable.Range(1, 7).Select(i => "P" + i)) : "ok";
				s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
			}
		});
		return server;
	}

	static int Port(TcpListener l) => ((IPEndPoint)l.LocalEndpoint).Port;

	static void ShowPrivacy(int port)
	{
		// The app's requests go through the local listener for the start and the PrivacyStart tap,
		// and the old proxy comes back even if either fails.
		IWebProxy old = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
		try
		{
			Fresh.Start();
			Cmd.Run("tap PrivacyStart");
		}
		finally
		{
			HttpClient.DefaultProxy = old;
		}
	}

	[Fact]
	public void PrivacyNoticeShowsTheDownloadedParagraphs() => Fresh.Run(typeof(ServicesTests), nameof(PrivacyDownload));

	static void PrivacyDownload()
	{
		TcpListener server = Proxy();
		ShowPrivacy(Port(server));
		server.Stop();
		Transform content = Fresh.Find("PrivacyContent").transform;
		// Concatenates, in child order, the text of the paragraph objects that are active.
		string Shown() => string.Concat(Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i)).Where(p => p.gameObject.activeSelf).Select(p => p.GetComponent<UnityEngine.UI.Text>().text));
		// Four paragraphs are live at a time, under a scrollbar that replaces the plain text.
		Assert.Equal("P1P2P3P4", Shown());
		Assert.True(Cmd.On("PrivacyScrollbar") && !Cmd.On("PrivacyText") && !Cmd.On("PrivacyStart"));
		// Each swap stops the drag; the window slides on while the content is past the edge.
		Cmd.Run("scroll PrivacyScroll 1000");
		// From P1–P4, a long drag moves two paragraphs to P3–P6; the next stops at the end, P4–P7,
		// and the back drags return through P2–P5 to P1–P4.
		Assert.Equal("P3P4P5P6", Shown());
		Cmd.Run("scroll PrivacyScroll 1000");
		Assert.Equal("P4P5P6P7", Shown());
		Cmd.Run("scroll PrivacyScroll -1000");
		Assert.Equal("P2P3P4P5", Shown());
		Cmd.Run("scroll PrivacyScroll -1000");
		Assert.Equal("P1P2P3P4", Shown());
	}

	[Fact]
	public void PrivacyNoticeOfflineSaysSoAndOnceClosedNeverShows()
	{
		Fresh.Run(typeof(ServicesTests), nameof(PrivacyOffline));
		Fresh.Run(typeof(ServicesTests), nameof(PrivacyGone));
	}

	static void PrivacyOffline()
	{
		// Started and then stopped, the listener leaves a port that refuses connections, so the
		// download fails.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		closed.Stop();
		ShowPrivacy(Port(closed));
		// The failure shows the error in place of the text.
		Assert.True(Cmd.On("PrivacyError") && !Cmd.On("PrivacyText"));
		Cmd.Run("tap PrivacyClose");
		Assert.False(Cmd.On("PrivacyPolicy"));
		AppContext.SetData("privacy", Fresh.data);
	}

	static void PrivacyGone()
	{
		Fresh.Start(dataFolder: (string)AppContext.GetData("privacy"));
		Assert.False(Cmd.On("PrivacyPolicy"));
	}

	[Fact]
	public void RatingIsAskedOnceASessionAfterAGameWhenTheLaunchesRunDown()
	{
		Fresh.Run(typeof(ServicesTests), nameof(RatingNotYet));
		Fresh.Run(typeof(ServicesTests), nameof(RatingAsked));
	}

	static void RatingNotYet()
	{
		string data = Directory.CreateTempSubdirectory("racing").FullName;
		// The seeded prefs file sets the values this first launch reads.
		File.WriteAllText(Path.Combine(data, "prefs.txt"), "Rate=1\nGameServicesAsked=1");
		Fresh.Start(dataFolder: data);
		RatingManager.hasPlayedAGame = true;
		// Even after a game and a return to Main, this launch opens no rating.
		Cmd.Run("load Main", "quit");
		Assert.Equal(0, Count("Rating: opened"));
		AppContext.SetData("rating", data);
	}

	static void RatingAsked()
	{
		Fresh.Start(dataFolder: (string)AppContext.GetData("rating"));
		Cmd.Run("load Main");
		// On the next launch, a return to Main alone asks nothing; after a game, the two loads
		// open the rating exactly once.
		Assert.Equal(0, Count("Rating: opened"));
		RatingManager.hasPlayedAGame = true;
		Cmd.Run("load Main", "load Main");
		Assert.Equal(1, Count("Rating: opened AND store page"));
	}

	[Fact]
	public void FourWeeklyRemindersAtFivePmAtLeastFourHoursAhead() => Fresh.Run(typeof(ServicesTests), nameof(Reminders));

	static void Reminders()
	{
		// Taken before Start, so every scheduled date is measured from before scheduling.
		DateTime now = DateTime.Now;
		Fresh.Start();
		DayOfWeek[] days = { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Wednesday };
		// Ids 0 to 3 map to Friday, Saturday, Sunday and Wednesday, each at 17:00.
		Assert.Equal(new[] { 0, 1, 2, 3 }, NotificationsAndroid.scheduled.Keys.OrderBy(k => k));
		foreach (var (id, n) in NotificationsAndroid.scheduled)
		{
			Assert.Equal(days[id], n.date.DayOfWeek);
			Assert.Equal(new TimeSpan(17, 0, 0), n.date.TimeOfDay);
			// Each first date lies between 4 h and 7 days 4 h ahead, repeating every 604800000 ms
			// = 7 × 24 × 3600 × 1000, one week.
			Assert.InRange((n.date - now).TotalHours, 4, 7 * 24 + 4);
			Assert.Equal(604800000L, n.periodMs);
		}
	}
}
