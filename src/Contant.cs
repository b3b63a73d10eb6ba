using System;

/// <summary>
/// Server settings. The address is a setting, read from the environment variable
/// BEAR_SERVER_URL when the game starts (MainController.Start calls setURL(null)); without it the
/// game talks to a server on this machine.
/// Requests go to serverUrl + "/" + gameName + "/&lt;path&gt;" (see FHttp).
/// </summary>
public static class Contant
{
    public const string DefaultServerUrl = "http://127.0.0.1:18080";

    public static string serverUrl = ReadServerUrl();

    public static string gameName = "bear";

    /// <summary>
    /// Sets the server address. An empty value falls back to the setting; a trailing '/' is
    /// dropped so paths can be appended with "/".
    /// </summary>
    public static void setURL(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            url = ReadServerUrl();
        }
        serverUrl = url.TrimEnd('/');
    }

    private static string ReadServerUrl()
    {
        string url = Environment.GetEnvironmentVariable("BEAR_SERVER_URL");
        if (string.IsNullOrEmpty(url))
        {
            url = DefaultServerUrl;
        }
        return url.TrimEnd('/');
    }
}
