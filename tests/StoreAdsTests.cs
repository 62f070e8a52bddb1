/*
 * Store and rewarded-video checks: the store slider's purchase flow across failed, restored,
 * offline and paid attempts, what a premium launch skips, and the video badge handing out the
 * additional cars. The premium data folder passes between runs through AppContext.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreAdsTests
{
	[Fact]
	public void StoreAsksToBuyAndOnlyAPaidPurchaseUnlocksEverything()
	{
		Fresh.Run(typeof(StoreAdsTests), nameof(Store));
		Fresh.Run(typeof(StoreAdsTests), nameof(PremiumLaunch));
	}

	static string Since(int mark) => Fresh.log.ToString().Substring(mark);

	static void Store()
	{
		Fresh.Start();
		Cmd.Run("tap SignInCancel");
		int mark = Fresh.log.ToString().Length;
		// Opening the store drops the banner; sliding to 1.3 tries the purchase, which fails
		// unpaid.
		Cmd.Run("tap Unlock", "drag StoreSlider 1.3");
		Assert.Contains("banner YOUR_PHONE_BANNER_AD_UNIT_ID destroyed", Since(mark));
		Assert.Contains("Unibill: purchase of UnlockEverything failed (not paid)", Since(mark));
		Assert.False(PlayerData.premiumVersion);
		Assert.True(Cmd.On("StorePage"));
		// The handle waits 3 s before it slides home.
		Assert.Equal(1.3f, Cmd.X("StoreSlider"), 2);
		Cmd.Run("wait 150");
		Assert.Equal(-1.3f, Cmd.X("StoreSlider"), 2);
		// A restore is reported but grants nothing; offline, the slider raises the general
		// no-network popup.
		StoreManager.Restore();
		Cmd.Run("wait 2", "offline", "drag StoreSlider 1.3");
		Assert.Contains("onTransactionsRestored - True", Since(mark));
		Assert.False(PlayerData.premiumVersion);
		Assert.True(Cmd.On("PopupNoNetGeneral"));
		Cmd.Run("tap NoNetClose", "online", "wait 150");
		// With payment on, the slide completes: the store and Unlock close, the banner is not
		// requested again, cars 6 to 9 are owned, and Desert can be raced.
		Unibiller.testPays = true;
		mark = Fresh.log.ToString().Length;
		Cmd.Run("drag StoreSlider 1.3");
		Assert.True(PlayerData.premiumVersion);
		Assert.False(Cmd.On("StorePage") || Cmd.On("Unlock"));
		Assert.DoesNotContain("banner YOUR_PHONE_BANNER_AD_UNIT_ID at", Since(mark));
		for (int i = 6; i <= 9; i++)
		{
			Assert.Equal("1", SecurePrefs.GetString("AdditionalCar" + i, "0"));
		}
		Cmd.Run("tap Play", "tap CarContinue", "tap TrackLeft");
		Assert.True(Cmd.On("Race"));
		AppContext.SetData("premium", Fresh.data);
	}

	static void PremiumLaunch()
	{
		Fresh.Start(dataFolder: (string)AppContext.GetData("premium"));
		// A premium launch finishes loading with no ad network lines in the log and shows no
		// Unlock button.
		Assert.True(Loader.loaderDone);
		Assert.DoesNotContain("MoPub", Fresh.log.ToString());
		Assert.False(Cmd.On("Unlock"));
	}

	[Fact]
	public void VideoBadgeRewardsACarPerVideoUntilAllAreOwned() => Fresh.Run(typeof(StoreAdsTests), nameof(VideoBadge));

	static void VideoBadge()
	{
		Fresh.Start();
		// The badge slides within its parent, wherever the parent stands.
		Fresh.Find("VideoAnchor").transform.position = new Vector3(-0.2f, 0.1f, 0);
		Cmd.Run("tap SignInCancel", "wait 60");
		for (int i = 6; i <= 9; i++)
		{
			// Each video unlocks AdditionalCar6 to 9 in turn, with the badge back at its anchor
			// for the next one; once all are owned, the badge stays off its anchor even though a
			// video is ready.
			Assert.Equal(Cmd.X("TargetAnchor"), Cmd.X("VideoBadge"), 2);
			Cmd.Run("tap VideoBadge", "wait 40");
			Assert.Equal("1", SecurePrefs.GetString("AdditionalCar" + i, "0"));
		}
		Assert.True(AdManager.IsVideoReady());
		Assert.NotEqual(Cmd.X("TargetAnchor"), Cmd.X("VideoBadge"), 2);
	}
}
