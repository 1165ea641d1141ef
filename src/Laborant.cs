/*
 * Holds one side's resources: substance as health and DNA as currency for spawning monsters.
 * Monsters are placed inside spawnArea. Substance reaching zero ends the match through
 * GameController. self and opponent are passed to spawned monsters to set their side and target.
 */
using UnityEngine;
using UnityEngine.UI;
public class Laborant : MonoBehaviour {
    public int maxSubstance;
    public int currentSubstance;
    public int maxDNA;
    public int currentDNA;
    public int team;
    public MonsterInfo currentMonster;
    public BoxCollider2D spawnArea;
    public Laborant self;
    public Laborant opponent;
    public Vector3 spawnRect;
    public Image overlayIcon;
	void Start () {
        // spawnRect stores the spawn collider's size. Spawning code picks offsets within half of
        // it around the area's centre.
        spawnRect = new Vector3(spawnArea.GetComponent<BoxCollider2D>().size.x,spawnArea.GetComponent<BoxCollider2D>().size.y,0);
        currentSubstance = maxSubstance;
        // The first monster is selected by default until a controller overwrites the choice.
        currentMonster = MonsterManager.Instance.monsters[0];
        currentDNA = maxDNA;
        overlayIcon.enabled = false;
    }

    // Update is called once per frame
    void Update () {
        if(GameController.Instance.state != GameController.GameState.Game) return;
       
	}
    public void AddSubstance(int count)
    {
        currentSubstance += count;
        currentSubstance = Mathf.Clamp(currentSubstance,0,maxSubstance);
    }

    public void RemoveSubstance(int count)
    {
        // Once substance is zero, further hits skip the deduction, so Defeat fires only on the hit
        // that empties it.
        if(currentSubstance > 0)
        {
            currentSubstance -= count;
            currentSubstance = Mathf.Clamp(currentSubstance,0,maxSubstance);
            if(currentSubstance <= 0)
            {
                Defeat();
            }
        }
        // Every hit flashes the overlay: it grows to 1.5x and fades out over 0.3s, then it is
        // reset to full scale and opaque red and hidden for the next hit.
        overlayIcon.enabled = true;
        LeanTween.scale(overlayIcon.gameObject,Vector3.one*1.5f, 0.3f).setEase(LeanTweenType.linear).setOnComplete(()=>{
            overlayIcon.transform.localScale = Vector3.one;
            
        });
        LeanTween.alpha(overlayIcon.GetComponent<RectTransform>(),0,0.3f).setEase(LeanTweenType.linear).setOnComplete(()=>{
            overlayIcon.color = Color.red;
            overlayIcon.enabled = false;
        });
    }

    public void AddDNA(int count)
    {
        currentDNA += count;
        currentDNA = Mathf.Clamp(currentDNA,0,maxDNA);
    }

    public void RemoveDNA(int count)
    {
        currentDNA -= count;
        currentDNA = Mathf.Clamp(currentDNA,0,maxDNA);
    }

    private void Defeat()
    {
        // The match counts as won when the defeated laborant's team is 1.
        GameController.Instance.End(team == 1);
    }
}
