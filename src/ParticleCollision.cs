using UnityEngine;

/// <summary>
/// On the fireball: once thrown (FireballDestroy), its first contact other than the player takes
/// the hit, and the ball is gone.
/// </summary>
public class ParticleCollision : MonoBehaviour {

	public static bool FireballDestroy;

	void OnTriggerEnter(Collider other)
	{
		if(!FireballDestroy || other.gameObject.tag=="Player")
		{
			return;
		}
		AttackingAI Monster=other.GetComponentInParent<AttackingAI>();
		if(Monster)
		{
			if(other==Monster.HeadCollider)
			{
				Monster.HedDeath();
			}
			else
			{
				Monster.Hit();
			}
		}
		else if(other.gameObject.tag=="Enemy")
		{
			other.GetComponentInParent<EnemyAI>().gotHit();
		}
		else if(other.gameObject.tag=="Tree")
		{
			// A burnt tree counts as a kill.
			Destroy(other.gameObject);
			GameManager.EnemyKillCount++;
		}
		FireballDestroy=false;
		Destroy(gameObject);
	}
}
