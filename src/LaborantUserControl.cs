/*
 * Handles the player's clicks. Tapping near pickups collects them. Otherwise, tapping the own
 * spawn area starts the match if it is waiting and spawns the monster chosen in MonsterSelector
 * when DNA allows.
 */
using UnityEngine;

public class LaborantUserControl : MonoBehaviour {
    Laborant lab;
	void Awake () {
        lab = GetComponent<Laborant>();
    }
	
	void Start () {
		
	}
	
	void Update () {
        // The selection is copied every frame, so a spawn always uses the latest selection.
        lab.currentMonster = MonsterSelector.Instance.currentMonster;

        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit2D[] bonuses;
            // A zero direction makes this an overlap test within a 1-unit radius of the tap. Every
            // tagged pickup inside it is collected.
            bonuses = Physics2D.CircleCastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), 1, UnityEngine.Vector2.zero);
            if(bonuses.Length > 0)
            {
                bool collected = false;
                foreach(var bonusHit in bonuses)
                {
                    if(bonusHit.collider.CompareTag("Bonus"))
                    {
                        bonusHit.collider.GetComponent<Bonus>().Collect(lab);
						
                        collected = true;
                    }
                }
                // A tap that collected anything is consumed and cannot also spawn a monster.
                if(collected){
                    return;
                }
            }
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),UnityEngine.Vector2.zero);
            if(hit.collider != null  && hit.collider == lab.spawnArea)
            {
                if(GameController.Instance.state == GameController.GameState.Wait)
                {
                    // Play switches to Game, so the first tap can spawn in the same frame if the
                    // menu is in its normal state.
                    GameController.Instance.Play();
                }
                if(GameController.Instance.state != GameController.GameState.Game || GameMenu.Instance.state != GameMenu.MenuState.Normal)
                {
                    return;
                }
                // Spending down to exactly 0 is allowed. Otherwise an "x" marks the refusal and no
                // DNA is taken.
                if( lab.currentDNA - lab.currentMonster.DNACost >= 0)
                {
                    MonsterManager.Instance.SpawnMonster(lab.currentMonster,Camera.main.ScreenToWorldPoint(Input.mousePosition),lab.opponent, lab.self);
                    lab.RemoveDNA(lab.currentMonster.DNACost);
                    NotifySpawner.Instance.Show(Camera.main.ScreenToWorldPoint(Input.mousePosition),"-" + lab.currentMonster.DNACost.ToString(),Color.red);

                    AchievementsManager.AddProgress("Constructor", 1);
                }else
                {
                    NotifySpawner.Instance.Show(Camera.main.ScreenToWorldPoint(Input.mousePosition),"x",Color.red);
                }

            }
            
        }
	}
}
