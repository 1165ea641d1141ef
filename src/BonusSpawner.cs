/*
 * Drops a loot pickup where a monster dies, using a global instance set in Awake. The drop is
 * usually DNA, with a type-dependent chance of fusion, which also brings a DNA pickup along.
 */
using UnityEngine;

public class BonusSpawner : MonoBehaviour {
    public static BonusSpawner Instance;
    public Bonus dna;
    public Bonus fusion;
    public float autoCollectTime = 5;
	private void Awake()
	{
		Instance = this;
	}
    public void Spawn(Monster m, Monster killer)
    {
       int chance = Random.Range(0,100);
       // chance runs from 0 to 99. A monster type of 2 gives fusion when chance is 0 through 7,
       // which is 8 in 100.
       Bonus bonus = m.info.type + 5 >= chance  ? fusion : dna;
       Bonus b = Instantiate(bonus,m.transform.position, m.transform.rotation);
       if(b.type == Bonus.BonusType.DNA)
       {
           // killer must be non-null here.
           if(killer.info.DNACost > m.info.DNACost)
           {
                b.count = m.info.DNACost;
           }
           else
           {
                // This uses integer division: killer 3 and victim 7 give 5. A killer that costs
                // more, say 10 against 4, yields only the victim's 4.
                b.count = (m.info.DNACost + killer.info.DNACost) / 2;
           }
       }
       if(b.type == Bonus.BonusType.FUSION)
       {
           b.count = 1;
           // A fusion drop also spawns a separate DNA pickup worth the victim's cost.
           Bonus b2 = Instantiate(dna,m.transform.position, m.transform.rotation);
           b2.count = m.info.DNACost;
       }
    }
}
