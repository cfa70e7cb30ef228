using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Client of the game's server. The server address is the setting GAME_SERVER_ADDRESS (an
/// environment variable): an http(s) base URL or a folder; unset, it is the
/// folder "Server" under Application.persistentDataPath. The server holds "time.txt", the current
/// UTC time (ISO 8601), and "settings.xml", a GameServerSettings written with XmlSerializer.
/// Metrics, logins and purchases are reported to the log.
/// </summary>
public class ServerManager : MonoBehaviour
{
    private const string kAddressSetting = "GAME_SERVER_ADDRESS";
    private const string kTimeFile = "time.txt";
    private const string kSettingsFile = "settings.xml";

    private static HttpClient httpClient;

    /// <summary>
    /// The defaults until a download succeeds, then the server's settings.
    /// </summary>
    [NonSerialized]
    public GameServerSettings Settings;

    private Action<GameServerSettings, bool, DownloadFailureReason> settingsCallback;

    /// <summary>
    /// Folder or base URL of the server's files.
    /// </summary>
    private static string Address
    {
        get
        {
            string address = Environment.GetEnvironmentVariable(kAddressSetting);
            return string.IsNullOrEmpty(address) ? Path.Combine(Application.persistentDataPath, "Server") : address;
        }
    }

    void Awake()
    {
        Settings = new GameServerSettings();
        Game.DungeonSettings = Settings.Dungeon;
    }

    /// <summary>
    /// Starts downloading the time and then the settings; callback gets the settings, whether both
    /// downloads worked and, if not, why. It runs on a later frame, as a download takes.
    /// </summary>
    public void Init(Action<GameServerSettings, bool, DownloadFailureReason> callback)
    {
        settingsCallback = callback;
        StartCoroutine(DownloadCR());
    }

    /// <summary>
    /// Asks the server for the time again (for a login check made before it was known).
    /// </summary>
    public void PingServerForTime()
    {
        StartCoroutine(TimeCR(null));
    }

    /// <summary>
    /// True while the current sale runs.
    /// </summary>
    public bool IsSaleActive()
    {
        // TimeRemaining counts from app start.
        return Settings.ActiveSaleIndex != -1 && Settings.CurrentSale.TimeRemaining.TotalSeconds - Time.realtimeSinceStartup > 0;
    }

    /// <summary>
    /// Checks the server before a purchase: asks for the time, then runs callback whatever the
    /// answer (the store check comes after).
    /// </summary>
    public static void PingTest(Action callback)
    {
        Game.Server.StartCoroutine(Game.Server.TimeCR(callback));
    }

    public static void ReportLogin()
    {
        Debug.Log("[ServerManager] Login: " + SaveDataManager.Settings.guid + " (" + Application.platform + ")");
    }

    /// <summary>
    /// Logged when the server's settings turn metrics on (Misc.ReportMetrics).
    /// </summary>
    public static void ReportMetric(E.MetricType metric, float value)
    {
        if (Game.Server.Settings.Misc.ReportMetrics)
        {
            Debug.Log("[ServerManager] Metric " + metric + ": " + value);
        }
    }

    public static void ReportPurchase(string bundleName, float cost)
    {
        Debug.Log("[ServerManager] Purchase " + bundleName + ": " + cost);
    }

    private IEnumerator DownloadCR()
    {
        bool timeOk = false;
        DownloadFailureReason reason = DownloadFailureReason.None;
        yield return TimeCR(null, (ok, why) => { timeOk = ok; reason = why; });
        if (!timeOk)
        {
            settingsCallback(Settings, false, reason);
            yield break;
        }

        string text = null;
        yield return FetchCR(kSettingsFile, result => text = result);
        if (text == null)
        {
            settingsCallback(Settings, false, DownloadFailureReason.FailedToDownloadSettings);
            yield break;
        }

        GameServerSettings downloaded;
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GameServerSettings));
            using (StringReader reader = new StringReader(text))
            {
                downloaded = (GameServerSettings)serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Debug.Log("[ServerManager] Couldn't read the settings: " + e.Message);
            settingsCallback(Settings, false, DownloadFailureReason.FailedToParseJSON);
            yield break;
        }

        DateTime now = Settings.CurrentTimeUTC;
        Settings = downloaded;
        Settings.CurrentTimeUTC = now;
        Settings.EstablishedValidTime = true;
        Settings.IsDownloadSuccess = true;
        ApplySettings(now);

        settingsCallback(Settings, true, DownloadFailureReason.None);
    }

    /// <summary>
    /// Gets the server time into Settings; then callback and done (with the outcome) run.
    /// </summary>
    private IEnumerator TimeCR(Action callback, Action<bool, DownloadFailureReason> done = null)
    {
        string text = null;
        yield return FetchCR(kTimeFile, result => text = result);

        bool ok = false;
        DownloadFailureReason reason = DownloadFailureReason.FailedToGetTime;
        DateTime time;
        if (text != null)
        {
            reason = DownloadFailureReason.FailedToParseTime;
            if (DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
            {
                Settings.CurrentTimeUTC = time;
                Settings.EstablishedValidTime = true;
                ok = true;
                reason = DownloadFailureReason.None;
            }
        }
        if (!ok)
        {
            Debug.Log("[ServerManager] No server time: " + reason);
        }

        if (callback != null)
        {
            callback();
        }
        if (done != null)
        {
            done(ok, reason);
        }
    }

    /// <summary>
    /// Reads a file of the server; result gets its text, or null when it can't be had.
    /// </summary>
    private IEnumerator FetchCR(string file, Action<string> result)
    {
        // Like a download, the answer comes on a later frame.
        yield return null;

        string address = Address;
        Uri uri;
        Uri.TryCreate(address, UriKind.Absolute, out uri);

        if (uri != null && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
        {
            if (httpClient == null)
            {
                httpClient = new HttpClient();
            }
            Task<string> request = httpClient.GetStringAsync(address.TrimEnd('/') + "/" + file);
            while (!request.IsCompleted)
            {
                yield return null;
            }
            result(request.Status == TaskStatus.RanToCompletion ? request.Result : null);
        }
        else
        {
            string path = Path.Combine(address, file);
            result(File.Exists(path) ? File.ReadAllText(path) : null);
        }
    }

    /// <summary>
    /// Works out from the server time what is on now: this platform's entry, the first active sale
    /// and promo within their start and end times, and today's daily dungeon (settings arrays are
    /// by day of the week). Time remaining counts from app start, as the popups read it.
    /// </summary>
    private void ApplySettings(DateTime now)
    {
        TimeSpan sinceStart = TimeSpan.FromSeconds(Time.realtimeSinceStartup);

        Settings.CurrentPlatformIndex = 0;
        string platformName = Application.platform.ToString().ToLowerInvariant();
        for (int i = 0; i < Settings.Platforms.Length; i++)
        {
            if (Settings.Platforms[i].Name == platformName)
            {
                Settings.CurrentPlatformIndex = i;
            }
        }

        Settings.ActiveSaleIndex = -1;
        for (int i = 0; i < Settings.Sales.Length && Settings.ActiveSaleIndex == -1; i++)
        {
            GameSale sale = Settings.Sales[i];
            DateTime end;
            if (sale.Active && IsWithin(sale.StartTime, sale.EndTime, now, out end))
            {
                Settings.ActiveSaleIndex = i;
                sale.TimeRemaining = end - now + sinceStart;
            }
        }

        Settings.ActivePromoIndex = -1;
        for (int i = 0; i < Settings.Promos.Length && Settings.ActivePromoIndex == -1; i++)
        {
            GamePromo promo = Settings.Promos[i];
            DateTime end;
            if (promo.Active && IsWithin(promo.StartTime, promo.EndTime, now, out end))
            {
                Settings.ActivePromoIndex = i;
                promo.TimeRemaining = end - now + sinceStart;
            }
        }

        DailyDungeonSettings dungeon = Settings.Dungeon;
        int day = (int)now.DayOfWeek;
        DateTime dungeonEnd;
        dungeon.ActiveDayIndex = day;
        dungeon.Active = IsWithin(dungeon.StartTime, dungeon.EndTime, now, out dungeonEnd);
        dungeon.Valid = dungeon.Distances != null && dungeon.Distances.Length > day
                        && dungeon.Dungeons != null && dungeon.Dungeons.Length > day
                        && dungeon.Items != null && dungeon.Items.Length > day;
        if (dungeon.Valid)
        {
            dungeon.ActiveDistance = dungeon.Distances[day];
            dungeon.ActiveDungeonId = dungeon.Dungeons[day];
            dungeon.ActiveItemId = dungeon.Items[day];
        }
        // The next dungeon comes at the next UTC midnight.
        dungeon.TimeRemaining = now.Date.AddDays(1) - now + sinceStart;
        Game.DungeonSettings = dungeon;
    }

    /// <summary>
    /// Whether now lies from start up to end (UTC); false when either doesn't read as a time.
    /// </summary>
    private static bool IsWithin(string start, string end, DateTime now, out DateTime endTime)
    {
        DateTime startTime;
        DateTimeStyles styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
        bool hasStart = DateTime.TryParse(start, CultureInfo.InvariantCulture, styles, out startTime);
        bool hasEnd = DateTime.TryParse(end, CultureInfo.InvariantCulture, styles, out endTime);
        return hasStart && hasEnd && startTime <= now && now < endTime;
    }
}
