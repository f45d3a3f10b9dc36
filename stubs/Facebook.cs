// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.HttpMethod and the delegates):
// Init and Login succeed at once; the feed dialog and Graph API calls only print and call back.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook {

	public enum HttpMethod {
		GET,
		POST,
		DELETE
	}

	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);
}

/// <summary>
/// The result here is empty, while the SDK's result carries the response text and any error.
/// </summary>
public class FBResult {
}

public static class FB {

	internal static bool initialized, loggedIn;

	public static bool IsInitialized {
		get { return initialized; }
	}

	public static bool IsLoggedIn {
		get { return loggedIn; }
	}

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
	{
		initialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, Facebook.FacebookDelegate callback)
	{
		loggedIn = true;
		if (callback != null)
			callback(new FBResult());
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, Facebook.FacebookDelegate callback)
	{
		Debug.Log("FB.Feed " + link);
		if (callback != null)
			callback(new FBResult());
	}

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm formData)
	{
		string line = "FB.API " + query + " " + method;
		if (formData != null && formData.fieldNames.Count > 0)
			line += " " + string.Join(", ", formData.fieldNames);
		Debug.Log(line);
		if (callback != null)
			callback(new FBResult());
	}
}
