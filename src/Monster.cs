/*
 * Walks a spawned monster toward its opponent Laborant and fights other sides' monsters on the
 * way, but only while GameController is in the Game state. Each Update it takes the nearest
 * monster with a different self within reach. If there is one, it stays put and hits it every
 * attackDelay seconds. Otherwise it moves on and, once within reach of the opponent, removes
 * damage in substance and destroys itself.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
	public MonsterInfo info;
	public Laborant self;
	public Laborant opponent;
	public int health = 10;
	public int damage = 1;
	public float speed = 1;
	public float reach = 1.5f;
	public float attackDelay = 1;
	float attackTimer;

	void Update () {
		if(GameController.Instance.state != GameController.GameState.Game) return;
		Monster enemy = null;
		float nearest = reach;
		foreach(var m in FindObjectsOfType<Monster>())
		{
			float distance = Vector2.Distance(m.transform.position, transform.position);
			if(m.self != self && distance <= nearest)
			{
				enemy = m;
				nearest = distance;
			}
		}
		if(enemy != null)
		{
			attackTimer += Time.deltaTime;
			if(attackTimer >= attackDelay)
			{
				attackTimer = 0;
				enemy.Hit(damage, this);
			}
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, opponent.transform.position, speed * Time.deltaTime);
		if(Vector2.Distance(transform.position, opponent.transform.position) <= reach)
		{
			opponent.RemoveSubstance(damage);
			Destroy(gameObject);
		}
	}

	public void Hit(int count, Monster killer)
	{
		health -= count;
		if(health > 0) return;
		if(self.team == 0)
		{
			GameController.Instance.lostMonsters++;
		}else
		{
			GameController.Instance.killedMonsters++;
			BonusSpawner.Instance.Spawn(this, killer);
		}
		Destroy(gameObject);
	}
}
