using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Tracks which notice URLs have been opened, so the unread count can drive the notice reminder.
/// Keys are trimmed and lower-cased everywhere, so matching ignores case and surrounding spaces.
/// </summary>
public class NoticeManager : Singleton<NoticeManager>
{
	private Hashtable ViewedSet = new Hashtable();

	private Hashtable NoticeSet = new Hashtable();

	private int iNotViewedCount;

	private string strViewedFile = "NoticeViewed.txt";

	/// <summary>
	/// Always reports zero while TagDef.isLimit is set.
	/// </summary>
	public int NotViewedCount => (!TagDef.isLimit) ? iNotViewedCount : 0;

	public override bool Initiate()
	{
		if (Ready)
		{
			return true;
		}
		ViewedSet.Clear();
		NoticeSet.Clear();
		iNotViewedCount = 0;
		Ready = true;
		return true;
	}

	public override bool Shutdown()
	{
		if (!Ready)
		{
			return true;
		}
		ViewedSet.Clear();
		NoticeSet.Clear();
		iNotViewedCount = 0;
		Ready = false;
		return true;
	}

	public void LoadViewedList()
	{
		if (!Ready)
		{
			return;
		}
		string data = AvatarUtility.ReadText(strViewedFile, AvatarFolderType.Root);
		ViewedSet.Clear();
		StringReader stringReader = new StringReader(data);
		string text = string.Empty;
		// One URL per line. Blank lines are skipped.
		while ((text = stringReader.ReadLine()) != null)
		{
			text = text.Trim().ToLower();
			if (text.Length != 0)
			{
				ViewedSet[text] = true;
			}
		}
		stringReader.Close();
		stringReader = null;
		ComputeNotViewed();
	}

	public void LoadNoticeList(string Json)
	{
		if (!Ready || Json == null)
		{
			return;
		}
		NoticeSet.Clear();
		List<object> list = MiniJSON.Json.Deserialize(Json) as List<object>;
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, object> dictionary = list[i] as Dictionary<string, object>;
			// Entries without a "url" are skipped, and duplicate URLs count once.
			if (!dictionary.ContainsKey("url"))
			{
				continue;
			}
			string text = dictionary["url"].ToString().Trim().ToLower();
			NoticeSet[text] = false;
		}
		ComputeNotViewed();
	}

	private void ComputeNotViewed()
	{
		iNotViewedCount = NoticeSet.Count;
		// Keys are copied first because changing Hashtable values while enumerating its keys
		// invalidates the enumerator.
		string[] array = new string[NoticeSet.Count];
		NoticeSet.Keys.CopyTo(array, 0);
		string[] array2 = array;
		foreach (string key in array2)
		{
			NoticeSet[key] = false;
		}
		// Viewed URLs that are not in the current notice list do not affect the count.
		foreach (string key2 in ViewedSet.Keys)
		{
			if (NoticeSet.ContainsKey(key2))
			{
				iNotViewedCount--;
				NoticeSet[key2] = true;
			}
		}
		Singleton<RemindManager>.Instance.Refresh(RemindType.NOTICE);
	}

	public void Viewed(string Url)
	{
		string key = ((Url != null) ? Url.Trim().ToLower() : string.Empty);
		// The Hashtable indexer returns null for unknown keys, so unlisted URLs are ignored. Only
		// the first view decrements the count and rewrites the whole file.
		if (Ready && NoticeSet[key] != null && !(bool)NoticeSet[key])
		{
			ViewedSet[key] = true;
			NoticeSet[key] = true;
			iNotViewedCount--;
			StringWriter stringWriter = new StringWriter();
			foreach (string key2 in ViewedSet.Keys)
			{
				stringWriter.WriteLine(key2);
			}
			AvatarUtility.WriteText(strViewedFile, stringWriter.ToString(), false, AvatarFolderType.Root);
			Singleton<RemindManager>.Instance.Refresh(RemindType.NOTICE);
		}
	}
}
