/*
 * Drives the menu scenes from a fresh start through sign-up, navigation, the achievements window,
 * the laboratory and the shop, checking printed output, sounds and ad notices. Every test opens
 * with Start.Play, which clears prefs, and follows with Start.Then on the same state; most begin
 * with press Facebook to sign up first.
 */
using UnityEngine;
using Xunit;

public class MenuJobs
{
	[Fact]
	public void StartUpShowsSignUpOrTheOfflineNotice()
	{
		Assert.Contains("Facebook: image", Start.Play("show"));
		// The --offline argument replaces the sign-up with a notice, and Confirm then leads to the
		// Email option.
		Assert.Contains("Notify: \"For full functionality need internet connection.\"", Start.Play("show", "--offline"));
		Assert.Contains("Email: image", Start.Then("press Confirm; show"));
	}

	[Fact]
	public void SignUpByEmailFacebookOrBack()
	{
		// A bad address keeps the form open with an error shown in the field.
		Assert.Contains("EmailField: field \"Invalid e-mail...\"", Start.Play("press Email; type EmailField bad; press Confirm; show"));
		var good = Start.Then("type EmailField a@b.com; press Confirm; show");
		Assert.Contains("Signed up: a@b.com", good);
		Assert.Contains("Settings: image", good);
		Assert.Contains("Signed up: facebook", Start.Play("press Facebook"));
		// Back skips sign-up after showing an interstitial ad.
		var back = Start.Play("press Back; show");
		Assert.Contains("Ad: interstitial shown", back);
		Assert.Contains("Settings: image", back);
	}

	[Fact]
	public void NavigationWithBackEscapeAndQuit()
	{
		var settings = Start.Play("press Facebook; press Settings; show");
		Assert.Contains("Back: image", settings);
		Assert.DoesNotContain("Play:", settings);
		Assert.Contains("Play:", Start.Then("press Back; show"));
		// Escape from the menu opens the quit prompt, and a second Escape returns to the menu.
		Assert.Contains("Quit:", Start.Then("key Escape; show"));
		Assert.Contains("Play:", Start.Then("key Escape; show"));
		Assert.Contains("Application quit", Start.Then("press Back; press Quit"));
		Assert.True(Application.quit);
	}

	[Fact]
	public void PlayGoesThroughTheLaboratoryAndLevelsToTheGame()
	{
		// Slime is owned from the start; the first Play opens the laboratory and the second opens
		// level choice.
		Assert.Contains("SlimeLabel: \"Slime (bought)\"", Start.Play("press Facebook; press Play; show"));
		Assert.Contains("Level6:", Start.Then("press Play; show"));
		var game = Start.Then("press Level2; show");
		Assert.Contains("Scene: Game", game);
		Assert.Contains("LevelText: \"Level 2\"", game);
		Assert.Contains("SlimeLabel", Start.Then("load Menu; show"));
	}

	[Fact]
	public void AchievementsWindowShowsGoldAndProgress()
	{
		var window = Start.Play("press Facebook; press Achievements; show");
		Assert.Contains("ProfileGold: \"Gold: 0\"", window);
		Assert.Contains("Dominator: 0", window);
		Assert.DoesNotContain("ProfileGold", Start.Then("press CloseProfile; show"));
	}

	[Fact]
	public void LaboratorySelectsAndBuysWithFusion()
	{
		var lab = Start.Play("press Facebook; press Shop; press Buy#3; press Buy#3; press Buy#1; press CloseShop; press Play; press LabTitan; press LabBeast; show");
		// LabTitan must play the error sound before LabBeast plays the select sound.
		Assert.Contains("Sound: error\nSound: select", lab);
		Assert.Contains("BuyMonster:", lab);
		var bought = Start.Then("press BuyMonster; show");
		Assert.Contains("Sound: buy", bought);
		Assert.Contains("LabFusionBar: image bar fill 0.2", bought);
		Assert.Contains("Beast (bought)", Start.Then("load Menu; show"));
	}

	[Fact]
	public void ShopSellsForGoldAndAdsWithinLimits()
	{
		var shop = Start.Play("press Facebook; press Shop; show");
		Assert.Contains("Description: \"Titan\"", shop);
		Assert.DoesNotContain("100 gold", shop);
		Assert.Contains("Sound: error", Start.Then("press Buy#1"));
		var ad = Start.Then("press Buy#3; show");
		Assert.Contains("Ad: rewarded video watched to its end\nSound: success", ad);
		Assert.Contains("Gold: \"20\"", ad);
		var titan = Start.Then("press Buy#3; press Buy#3; press Buy#2; show");
		// Splitting on the marker gives one piece more than the marker's count, so two Buy buttons
		// remain.
		Assert.Equal(2, titan.Split("Buy: image").Length - 1);
		Assert.Contains("Gold: \"10\"", titan);
		var fusion = Start.Then("press Buy#2; press Buy#2; press Buy#2; press Buy#1; press Buy#1; show");
		// After the fusion buys, the fusion offer disappears and fusion sits at its cap.
		Assert.DoesNotContain("5 fusion", fusion);
		Assert.Equal(Laboratory.maxFusion, Laboratory.currentFusion);
		Assert.Contains("TitanLabel: \"Titan (bought)\"", Start.Then("load Menu; show"));
	}
}
