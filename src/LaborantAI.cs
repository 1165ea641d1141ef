/*
 * Drives the opponent laborant. It scales difficulty from the current level in Start, then spawns
 * a monster whenever its timer reaches spawnDelay. Each spawn is placed at a random spot inside
 * the spawn area and paid for in DNA.
 */
using UnityEngine;

public class LaborantAI : MonoBehaviour {
    public float spawnDelay = 2;
    float spawnTimer;
    public int awalableMonstersCount;
    Laborant lab;
    int difficulty;
    void Awake()
    {
        lab = GetComponent<Laborant>();
    }
	void Start () {
        spawnTimer = spawnDelay;
        // Level 7 gives 3, which is then capped by the monster count and by awalableMonstersCount.
        difficulty = LevelsInfo.GetCurrentLevel() / 2;
        difficulty = Mathf.Clamp(difficulty,1, MonsterManager.Instance.monsters.Length);
        difficulty = Mathf.Clamp(difficulty,1, awalableMonstersCount);
        // At difficulty 3 the delay drops by 0.075 seconds, from 2 to 1.925.
        spawnDelay -= ((0.1f * difficulty) / 4);
        // This uses integer arithmetic: max 100 at difficulty 3 becomes 100 + 10*3 = 130, and
        // substance is refilled to match.
        lab.maxSubstance += (lab.maxSubstance / 10 * difficulty); lab.currentSubstance = lab.maxSubstance;
    }
	
	void Update () {
        if(GameController.Instance.state != GameController.GameState.Game) return;
        if(spawnTimer < spawnDelay)
        {
            spawnTimer += Time.deltaTime;
        }else
        {
            SpawnMonster();
        }
	}
    void SpawnMonster()
    {
        // The upper bound is exclusive, so only the first difficulty monsters can be chosen.
        int rand = Random.Range(0,difficulty);
        // Walks down from a random index to the first affordable monster, down to index 0.
        for(int i = rand; i >= 0 ; i--)
        {
            lab.currentMonster = MonsterManager.Instance.monsters[i];
            if(lab.currentDNA >= lab.currentMonster.DNACost)
            {
                break;
            }
        }
        // Resetting the timer here restarts the countdown that Update checks.
        spawnTimer = 0;
        Vector3 rnd = new Vector3();
        rnd.x = Random.Range(-lab.spawnRect.x/2,lab.spawnRect.x/2);
        rnd.y = Random.Range(-lab.spawnRect.y/2,lab.spawnRect.y/2);
        
        MonsterManager.Instance.SpawnMonster(lab.currentMonster,lab.spawnArea.transform.position + rnd,lab.opponent, lab.self);
        lab.RemoveDNA(lab.currentMonster.DNACost);
       
    }
}
