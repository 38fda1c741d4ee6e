// A plain stand-in for the channel SDK's bridge: it logs each call and answers from public fields.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityCallSDK : Singleton<UnityCallSDK>
{
	public string companyName;

	public bool isInitSucced;

	public bool isAOrB;

	public bool startProtection;

	public bool InitSucceeds = true;

	public int InitCount;

	public static List<ADsID> SentAds = new List<ADsID>();

	public static Dictionary<string, string> ReturnStrings = new Dictionary<string, string>();

	public static List<string> GameProgress = new List<string>();

	public void Init()
	{
		InitCount++;
		Debug.Log("UnityCallSDK.Init");
	}

	public void InitAndroid(Action done)
	{
		Debug.Log("UnityCallSDK.InitAndroid succeeds " + InitSucceeds);
		isInitSucced = InitSucceeds;
		done();
	}

	public void SendAnAd(ADsID id)
	{
		Debug.Log("UnityCallSDK.SendAnAd " + id);
		SentAds.Add(id);
	}

	public void jstj(Action watched)
	{
		ShowVideo("jstj", watched);
	}

	public void jsgj(Action watched)
	{
		ShowVideo("jsgj", watched);
	}

	private void ShowVideo(string name, Action watched)
	{
		Debug.Log("UnityCallSDK." + name + " video " + PluginManager.VideoOutcome);
		if (PluginManager.VideoOutcome == PluginManager.VideoResult.Watched)
		{
			watched();
		}
	}

	public static void U3dCallSDK(ADsID id)
	{
		Debug.Log("UnityCallSDK.U3dCallSDK " + id);
		SentAds.Add(id);
	}

	public static string[] U3dCallSDKReturnString(string code)
	{
		Debug.Log("UnityCallSDK.U3dCallSDKReturnString " + code);
		string answer;
		if (ReturnStrings.TryGetValue(code, out answer))
		{
			return answer.Split(',');
		}
		return new string[0];
	}

	public static void U3dCallSDKGameProgress(string a, string b, string c, string d, string e)
	{
		Debug.Log("UnityCallSDK.U3dCallSDKGameProgress " + a);
		GameProgress.Add(a);
	}
}
