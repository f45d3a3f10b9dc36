// Stand-in for the Tapjoy SDK's Unity plug-in (TapjoyUnity.Tapjoy, TJPlacement): a connect answers
// on the next frame, after every script's Start, as the real service answers after a round trip;
// the currency balance is StubSettings.TapjoyBalance; no ad server is reachable, so placements get
// no content unless StubSettings.Ads names "tapjoy"; then content is ready as soon as it is asked
// for, and showing it starts a video that ends on the next frame. Nothing is drawn.
using System;
using UnityEngine;

namespace TapjoyUnity {

	public static class Tapjoy {

		internal static bool connected;

		public static event Action OnConnectSuccess;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action OnVideoStart;
#pragma warning disable 67 // raised by the real SDK only
		public static event Action<string> OnVideoError;
#pragma warning restore 67
		public static event Action OnVideoComplete;

		public static bool IsConnected {
			get { return connected; }
		}

		public static void Connect()
		{
			new GameObject("TapjoyConnect").AddComponent<TapjoyAnswer>().answer = () => {
				connected = true;
				Debug.Log("Tapjoy: connected");
				OnConnectSuccess?.Invoke();
			};
		}

		public static void ShowOffers()
		{
			Debug.Log("Tapjoy: the offer wall opens");
		}

		public static void GetCurrencyBalance()
		{
			Debug.Log("Tapjoy: balance " + StubSettings.TapjoyBalance + " coins");
			OnGetCurrencyBalanceResponse?.Invoke("coins", StubSettings.TapjoyBalance);
		}

		public static void SpendCurrency(int amount)
		{
			StubSettings.TapjoyBalance = Math.Max(0, StubSettings.TapjoyBalance - amount);
		}

		internal static void videoShown()
		{
			OnVideoStart?.Invoke();
			new GameObject("TapjoyVideo").AddComponent<TapjoyAnswer>().answer = () => OnVideoComplete?.Invoke();
		}
	}

	/// <summary>
	/// Answers on the next frame: a connect after every script's Start, and a shown video's end
	/// after ShowContent has returned (MyTapjoyManager marks the video as paid only once ShowContent
	/// returns).
	/// </summary>
	internal class TapjoyAnswer : MonoBehaviour {

		internal Action answer;

		private void Update()
		{
			Destroy(gameObject);
			answer();
		}
	}

	public class TJPlacement {

		public static event Action<TJPlacement> OnContentReady;

		private readonly string name;
		private bool hasContent;

		private TJPlacement(string name)
		{
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string name)
		{
			return new TJPlacement(name);
		}

		public string GetName()
		{
			return name;
		}

		public void RequestContent()
		{
			if (!StubSettings.Ads.Contains("tapjoy"))
				return;
			hasContent = true;
			OnContentReady?.Invoke(this);
		}

		public bool IsContentAvailable()
		{
			if (!hasContent)
				Debug.Log("Tapjoy: no content for " + name);
			return hasContent;
		}

		public bool IsContentReady()
		{
			return hasContent;
		}

		public void ShowContent()
		{
			if (!hasContent)
				return;
			Debug.Log("Tapjoy: shows " + name);
			Tapjoy.videoShown();
		}
	}
}
