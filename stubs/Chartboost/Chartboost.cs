// Stand-in for the Chartboost interstitial ad service (ChartboostSDK.Chartboost, CBLocation): no
// network and no ads. cacheInterstitial caches a location and, as the network would, raises
// didCacheInterstitial a second later; showInterstitial of a cached location prints a line and
// closes at once, of another fails with NoAdFound. Compiled with the game, since its events use the
// game's CBImpressionError. Written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
			var answer = new GameObject("ChartboostAnswer");
			UnityEngine.Object.DontDestroyOnLoad(answer);
			answer.AddComponent<CacheAnswer>().location = location;
		}

		/// <summary>The ad network's answer to a cache request, a second after it.</summary>
		class CacheAnswer : MonoBehaviour
		{
			internal CBLocation location;

			void Start() { Invoke("Answer", 1f); }

			void Answer()
			{
				didCacheInterstitial?.Invoke(location);
				Destroy(gameObject);
			}
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!cached.Contains(location))
			{
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Console.WriteLine("ad: interstitial shown at " + location);
			didCloseInterstitial?.Invoke(location);
		}
	}
}
