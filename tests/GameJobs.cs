/*
 * Plays scripted game sessions and checks both the printed show output and live scene objects.
 * Each test starts with Start.Play, which clears saved prefs and usually reaches a level through
 * the ToLevels script. Start.Then continues from that same state, so its waits add to the earlier
 * ones. GameJobs drives the game only by taps, presses and waits, while MatchRules loads Level1
 * and then calls game methods and statics directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameJobs
{
	/// <summary>
	/// Collects every Monster in the scene whose self.team equals the argument; the tests only use
	/// the count or emptiness of the result.
	/// </summary>
	static Monster[] Team(int team)
	{
		return Object.FindObjectsOfType<Monster>().Where(m => m.self.team == team).ToArray();
	}

	[Fact]
	public void LevelCaptionFadesAndGrowsThenHides()
	{
		// After one second the caption is mid-animation, so the patterns demand alpha and scale
		// above zero but below one, while the notice scale sits just above one.
		var start = Start.Play(Start.ToLevels + "press Level1; wait 1; show");
		Assert.Matches("LevelText: \"Level 1\" alpha 0\\.[1-9]\\d* scale 0\\.[1-9]", start);
		Assert.Matches("Notify: \"Tap your spawn area to start\" scale 1\\.[1-9]", start);
		Assert.DoesNotContain("LevelText", Start.Then("wait 3.1; show"));
	}

	[Fact]
	public void TapOnTheSpawnAreaStartsAndSpawnsForDNA()
	{
		var beast = Start.Play(Start.BuyBeast + "press Play; press Level1; press SelectBeast; click 338 360; show");
		Assert.Equal(GameController.GameState.Game, GameController.Instance.state);
		Assert.Contains("Notice: \"-20\" red", beast);
		Assert.Single(Team(0));
		Assert.Contains("Notice: \"-10\" red", Start.Then("press SelectSlime; " + string.Concat(Enumerable.Repeat("click 338 360; ", 8)) + "show"));
		// With the DNA spent on the beast and the eight slimes, one more tap is refused with the
		// red x notice.
		Assert.Contains("Notice: \"x\" red", Start.Then("click 338 360; show"));
	}

	[Fact]
	public void RivalSpawnsOnItsTimerHarderWithTheLevel()
	{
		Start.Play(Start.ToLevels + "press Level1; click 338 360");
		Assert.Single(Team(1));
		Start.Then("wait 2.1");
		Assert.Equal(80, GameUIRival().currentDNA);
		// Level6 gives a shorter spawn delay than Level1, 1.925 against 1.975, compared to three
		// decimals.
		Assert.Equal(1.975f, Object.FindObjectsOfType<LaborantAI>()[0].spawnDelay, 3);
		Assert.Equal(11, GameUIRival().maxSubstance);
		Start.Play(Start.ToLevels + "press Level6; click 338 360");
		Assert.Equal(1.925f, Object.FindObjectsOfType<LaborantAI>()[0].spawnDelay, 3);
		Assert.Equal(13, GameUIRival().currentSubstance);
	}

	static Laborant GameUIRival()
	{
		return Object.FindObjectsOfType<GameUI>()[0].lab2;
	}

	[Fact]
	public void MonstersFightWalkAndTakeSubstance()
	{
		// Attack taps the same point ten times, 0.3 seconds apart; six more seconds of fighting
		// must kill at least one monster.
		var battle = Start.Play(Start.ToLevels + "press Level1; " + Start.Attack + "wait 6; show");
		Assert.True(GameController.Instance.killedMonsters > 0);
		Assert.Contains("DNA: sprite dna", battle);
		Assert.Contains("RivalHit: image fill 1 red alpha", Start.Then("wait 2; show"));
		Assert.True(GameUIRival().currentSubstance < GameUIRival().maxSubstance);
	}

	[Fact]
	public void TapOnABonusCollectsItAndItFliesToTheLab()
	{
		Start.Play(Start.ToLevels + "press Level1; " + Start.Attack + "wait 6");
		var bonus = Object.FindObjectsOfType<Bonus>().First(b => b.type == Bonus.BonusType.DNA);
		var collect = Start.Then(Start.Tap(bonus) + "; show");
		Assert.Contains("Sound: collect", collect);
		Assert.Matches("Notice: \"\\+\\d+\" green", collect);
		// Caught bonuses are those whose collider is off, and the checks sum over every caught
		// bonus, not only the tapped one.
		var caught = Object.FindObjectsOfType<Bonus>().Where(b => b.type == Bonus.BonusType.DNA && !b.GetComponent<BoxCollider2D>().enabled).ToArray();
		Assert.Contains(bonus, caught);
		Assert.Equal(caught.Sum(b => b.count), GameController.Instance.player.currentDNA);
		Assert.Equal(caught.Length, GameController.Instance.collectedDNA);
		Assert.Equal(caught.Sum(b => b.count), AchievementsManager.GetProgress("DNA Collector"));
		Start.Then("wait 1.1");
		Assert.DoesNotContain(bonus, Object.FindObjectsOfType<Bonus>());
	}

	[Fact]
	public void MatchEndsWithStatsReplayAndMenu()
	{
		// With no attack the player loses within 40 seconds, and the end screen leaves timeScale
		// at 0.
		var lost = Start.Play(Start.ToLevels + "press Level1; click 338 360; wait 40; show");
		Assert.Contains("Title: \"You lost\"", lost);
		Assert.Contains("Lost: \"1\"", lost);
		Assert.Matches("Time: \"00 : \\d\\d\"", lost);
		Assert.Equal(0, Time.timeScale);
		var replay = Start.Then("press Replay; show");
		Assert.Empty(Team(0));
		Assert.Contains("PlayerSubstance: image bar fill 1", replay);
		Assert.Contains("DNABar: image bar fill 1", replay);
		var won = Start.Play(Start.ToLevels + "press Level1; " + Start.Attack + "wait 12; show");
		Assert.Contains("Title: \"You won!\"", won);
		Assert.DoesNotContain("Replay:", won);
		Assert.Equal(GameController.Instance.gameTime, PlayerPrefs.GetFloat("Level_GameTime_1"));
		Assert.Equal(1, AchievementsManager.GetProgress("Dominator"));
		Assert.Contains("SlimeLabel", Start.Then("press Menu; show"));
	}

	[Fact]
	public void BarsFollowSubstanceDNAAndFusion()
	{
		Start.Play(Start.ToLevels + "press Level1; click 338 360; wait 12");
		// The static is set directly, and one 0.05 second step lets the bars redraw, so fusion 5
		// shows as fill 0.5.
		Laboratory.currentFusion = 5;
		var bars = Start.Then("wait 0.05; show");
		Assert.Contains("DNABar: image bar fill 0.9", bars);
		Assert.Contains("FusionBar: image bar fill 0.5", bars);
		// The expected fill is substance over ten, printed with at most two decimals; for example,
		// 7 gives 0.7 and 10 gives 1.
		Assert.Contains($"PlayerSubstance: image bar fill {GameController.Instance.player.currentSubstance / 10f:0.##}", bars);
		Assert.True(GameController.Instance.player.currentSubstance < 10);
	}

	[Fact]
	public void BackgroundCoversTheView()
	{
		Assert.Contains("Background: sprite background 4x3 scale 4.44", Start.Play(Start.ToLevels + "press Level1; show"));
	}

	[Fact]
	public void SphereTurnsAndMoves()
	{
		Assert.Contains("Sphere1: sprite sphere turned -90 at (6", Start.Play("load Testing; wait 1; show"));
		Assert.Contains("Sphere1: sprite sphere turned -90 at (7", Start.Then("wait 0.5; show"));
	}
}

public class MatchRules
{
	[Fact]
	public void BonusSpawnerDropsFusionByTypeAndDNAByCost()
	{
		Start.Play(Start.ToLevels + "press Level1");
		var manager = MonsterManager.Instance;
		Monster Spawn(int type, int cost)
		{
			manager.SpawnMonster(new MonsterInfo { type = type, DNACost = cost, prefab = manager.monsters[0].prefab }, Vector3.zero, null, null);
			return Object.FindObjectsOfType<Monster>().Last();
		}
		int[] Drop(Monster killed, Monster killer)
		{
			foreach (var b in Object.FindObjectsOfType<Bonus>()) Object.Destroy(b.gameObject);
			BonusSpawner.Instance.Spawn(killed, killer);
			// Each bonus becomes its type value times 1000 plus its count, so 1001 is one bonus of
			// type value 1 with count 1, and 40 is type value 0 with count 40.
			return Object.FindObjectsOfType<Bonus>().Select(b => (int)b.type * 1000 + b.count).ToArray();
		}
		Monster cheap = Spawn(-6, 10), dear = Spawn(-6, 20), rare = Spawn(94, 40);
		// A killed monster costing 10 drops 10 and one costing 20 drops 15, while the type 94 one
		// costing 40 also adds a type value 1 bonus.
		Assert.Equal(new[] { 10 }, Drop(cheap, dear));
		Assert.Equal(new[] { 15 }, Drop(dear, cheap));
		Assert.Equal(new[] { 1001, 40 }, Drop(rare, cheap));
	}

	[Fact]
	public void FusionStaysWithinItsCap()
	{
		Start.Play(Start.ToLevels + "press Level1");
		// Adding more than the cap stops at maxFusion, and removing more than is held stops at
		// zero.
		GameController.Instance.AddFusion(20);
		Assert.Equal(Laboratory.maxFusion, Laboratory.currentFusion);
		GameController.Instance.RemoveFusion(20);
		Assert.Equal(0, Laboratory.currentFusion);
	}

	[Fact]
	public void AWinKeepsAFasterBestTime()
	{
		Start.Play(Start.ToLevels + "press Level1");
		// A stored best of one second beats the real win, so it must stay unchanged while the
		// achievement still counts.
		PlayerPrefs.SetFloat("Level_GameTime_1", 1);
		Start.Then(Start.Attack + "wait 12");
		Assert.Equal(1, AchievementsManager.GetProgress("Dominator"));
		Assert.Equal(1, PlayerPrefs.GetFloat("Level_GameTime_1"));
	}
}
