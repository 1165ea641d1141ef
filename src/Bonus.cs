/*
 * A collectible that pulses in size until tapped. It then credits DNA to the laborant or fusion to
 * the GameController, flies to the laborant, and bursts its child particles before destroying
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour {
	public enum BonusType {DNA, FUSION};
    public BonusType type;
    public int count;

	private LTDescr tween;

	ParticleSystem ps;
	public AudioClip collectSound;

	private void Start()
	{
		// This loops forever between normal size and 1.5x every half second. OnDestroy cancels it
		// with the object's other tweens.
		tween = LeanTween.scale(gameObject, Vector3.one *1.5f, 0.5f).setEase(LeanTweenType.linear).setLoopPingPong();
		ps = GetComponentInChildren<ParticleSystem>();
	}


    private void Update()
    {
      
    }
	
    public virtual void Collect(Laborant lab)
    {
		
		switch(type)
		{
			case BonusType.DNA:
			lab.AddDNA(count);
			AchievementsManager.AddProgress("DNA Collector",count);
			GameController.Instance.collectedDNA++;
			break;
			case BonusType.FUSION:
			GameController.Instance.AddFusion(count);
			AchievementsManager.AddProgress("Fusion Collector",count);
			GameController.Instance.collectedFusion++;
			break;
		}
		SoundPlayer.Instance.Play(collectSound);
		// The collider is turned off so a second tap during the fly-off tween cannot collect it
		// again.
		GetComponent<BoxCollider2D>().enabled = false;

		LeanTween.move(gameObject, lab.transform.position, 1).setEase(LeanTweenType.easeOutQuart).setOnComplete(()=>{
			ps.Play();
			// The particles are detached so they outlive this object and are destroyed after one
			// particle lifetime.
			ps.transform.SetParent(null);
			Destroy(ps.gameObject,ps.startLifetime);
			Destroy(gameObject);
		});
		// The text appears at the tap position, because the move tween has only just started.
		NotifySpawner.Instance.Show(transform.position,"+" + count.ToString(),Color.green);
    }
	private void OnDestroy()
	{
		LeanTween.cancel(gameObject);
	}
	
}
