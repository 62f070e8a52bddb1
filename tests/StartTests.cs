/*
 * Checks a first launch: the entry interstitial's close is logged no later than the banner
 * request, and the menu lists Play as tappable.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void MenuComesUpAfterTheEntryInterstitial() => Fresh.Run(typeof(StartTests), nameof(MenuComesUp));

	static void MenuComesUp()
	{
		Fresh.Start();
		string log = Fresh.log.ToString();
		Assert.InRange(log.IndexOf("interstitial YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID closed"), 0, log.IndexOf("banner YOUR_PHONE_BANNER_AD_UNIT_ID at Center, Bottom requested"));
		Assert.Contains("Play [tap]", Fresh.Do("look"));
	}
}
