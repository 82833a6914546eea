// Stand-in for the rest of the Batch plugin (push, ads and the promo-code and entitlement server),
// which can't be had here: no service is reached. Unlock answers like a billing stand-in: it knows
// no code unless a test's own call gives it one; Ads prints and counts the interstitials asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class BatchPlugin : MonoBehaviour
	{
		public PushModule Push { get; } = new PushModule();
		public AdsModule Ads { get; } = new AdsModule();
		public UnlockModule Unlock { get; } = new UnlockModule();

		public void StartPlugin(Config config)
		{
			Console.WriteLine("Batch: started");
		}
	}

	public class Config
	{
		public string AndroidAPIKey;
	}

	public class PushModule
	{
		public string GCMSenderID;
	}

	public class AdsModule
	{
		public bool AutoLoad = true;
		public int interstitialsShown;

		public void Setup()
		{
			Console.WriteLine("Batch: ads set up");
		}

		/// <summary>
		/// No ad content: the call is printed and counted.
		/// </summary>
		public void ShowInterstitial()
		{
			interstitialsShown++;
			Console.WriteLine("Batch: interstitial shown");
		}
	}

	public class UnlockModule
	{
		readonly Dictionary<string, Offer> offers = new Dictionary<string, Offer>();
		readonly List<Feature> unlocked = new List<Feature>();

		public event Action<Offer> RedeemAutomaticOffer;
		public event Action<string, FailReason, CodeErrorInfo> RedeemCodeFailed;
		public event Action<List<Feature>> RestoreSuccess;

		/// <summary>
		/// A restore never fails here.
		/// </summary>
		public event Action<FailReason> RestoreFailed { add { } remove { } }

		/// <summary>
		/// For a test only: makes the code valid for that offer.
		/// </summary>
		public void AddOffer(string code, Offer offer)
		{
			offers[code] = offer;
		}

		public void RedeemCode(string code)
		{
			Console.WriteLine("Batch: redeem " + code);
			Offer offer;
			if (!offers.TryGetValue(code, out offer))
			{
				RedeemCodeFailed?.Invoke(code, FailReason.UnknownCode, new CodeErrorInfo(CodeErrorInfoType.UnknownCode));
				return;
			}
			unlocked.AddRange(offer.Features);
			RedeemAutomaticOffer?.Invoke(offer);
		}

		/// <summary>
		/// Gives back every feature unlocked so far, an empty list when none.
		/// </summary>
		public void Restore()
		{
			Console.WriteLine("Batch: restore");
			RestoreSuccess?.Invoke(new List<Feature>(unlocked));
		}
	}

	public class Offer
	{
		public List<Feature> Features { get; } = new List<Feature>();
		public Dictionary<string, string> AdditionalParameters { get; } = new Dictionary<string, string>();
	}

	public enum FailReason
	{
		UnknownCode
	}

	public enum CodeErrorInfoType
	{
		UnknownCode
	}

	/// <summary>
	/// An application that a code needs.
	/// </summary>
	public class Application
	{
	}
}
