using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class ZSDKHttp
{

    /// <summary>
    /// Runs HttpPost to completion on the calling thread, blocking until the reply is in. The final
    /// yielded value is the decoded reply, or null on failure.
    /// </summary>
    public Dictionary<string, object> Post(string url, Dictionary<string, object> data)
    {

        IEnumerator e = HttpPost(url, data);
        while (e.MoveNext())
        {
        }

        if (e.Current == null)
        {
            return null;
        }
        else
        {
            return e.Current as Dictionary<string, object>;

        }

    }

    public IEnumerator HttpPost(string url, Dictionary<string, object> data)
    {
        WWWForm from = new WWWForm();

        DateTime t = System.DateTime.Now;

        long l = t.ToFileTimeUtc();

        // First seven digits of the UTC file time plus one: 1234567890123456789 gives "1234567"
        // and ek 1234568.
        string s = l.ToString().Substring(0, 7);

        int ek = int.Parse(s) + 1;

        from.AddField("c", Encrypt(MiniJSON.Json.Serialize(data), ek));
        from.AddField("ek", ek);
        WWW www = new WWW(url, from);

        yield return www;

        bool isResultError = false;

        try
        {
            while (!www.isDone)
            {

            }

            data = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;


            // The reply's "c" holds the encrypted payload and "ek" its key as a string; Encrypt
            // decodes it because XOR with the same keystream undoes itself.
            data = MiniJSON.Json.Deserialize(Encrypt(data["c"] as string, int.Parse(data["ek"] as string))) as Dictionary<string, object>;

            object rs = null;
            if (data != null && data.ContainsKey("rs"))
            {
                rs = data["rs"];
            }
            Debug.Log("rs:" + rs);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            isResultError = true;
        }

        if (isResultError)
        {
            data = null;
        }

        yield return data;
    }

    /// <summary>
    /// XORs each char's low byte with a byte stepped from ek; applying it twice with the same ek
    /// returns the input.
    /// </summary>
    public string Encrypt(string c, int ek)
    {
        char[] c1 = new char[c.Length];

        if (c != null)
        {
            int a = 5242880;
            int b = 20971520;
            int d = 27262976;
            ek = b * (ek % a) + d;
            int n2 = c.Length;
            for (int i = 0; i < n2; i++)
            {
                ek = b * (ek % a) + d;
                c1[i] = (char)(c[i] ^ (int)(ek >> 20) & 0xff);
            }
        }

        return new string(c1);
    }

}
