// Stands in for UniWebView's message, which a page sends as "uniwebview://path?key=value&..." and which
// UINotice and UIPokerRocordItem read through rawMessage, path and args.
using System;
using System.Collections.Generic;

public struct UniWebViewMessage
{
    public string rawMessage;
    public string path;
    public Dictionary<string, string> args;

    public UniWebViewMessage(string rawMessage)
    {
        this.rawMessage = rawMessage;
        args = new Dictionary<string, string>();
        string rest = rawMessage ?? string.Empty;
        int iScheme = rest.IndexOf("://", StringComparison.Ordinal);
        rest = iScheme >= 0 ? rest.Substring(iScheme + 3) : rest;
        int iQuery = rest.IndexOf('?');
        path = Uri.UnescapeDataString(iQuery >= 0 ? rest.Substring(0, iQuery) : rest).TrimEnd('/');
        if (iQuery < 0)
        {
            return;
        }
        foreach (string pair in rest.Substring(iQuery + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int iEq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(iEq >= 0 ? pair.Substring(0, iEq) : pair);
            string value = iEq >= 0 ? Uri.UnescapeDataString(pair.Substring(iEq + 1).Replace('+', ' ')) : string.Empty;
            args[key] = value;
        }
    }
}
