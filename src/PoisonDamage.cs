/*
 * Runs a short timer, then passes a stored damage and delay to the PlayerAnimation of each child
 * tagged Player under the object named Player, and removes its own object half a second later.
 */
using UnityEngine;

public class PoisonDamage : MonoBehaviour
{
	
	private int nHitDamage = 0;					
	
	private bool bPoisonDelay = true;			
	private float fPoisonDelaySec = 3;			
	
	private float fPoisonDestroySec = 0.3f;		
	
	public PoisonDamage() 
	{
	}
	
	
	void Start () 
	{
		
	}
	
	
	void Update () 
	{
		if( bPoisonDelay == true ) {
			fPoisonDestroySec -= Time.deltaTime;
			
			// With the 0.3 default, this runs once after about 0.3 seconds; clearing bPoisonDelay
			// stops later frames from applying the damage again.
			if( fPoisonDestroySec <= 0 ) {
				fPoisonDestroySec = 0;
				bPoisonDelay = false;
				
				UpatePoisonDamage();
				
				
				Destroy( gameObject, 0.5f );
				
			}
			
		}
	}
	
	
	public void SetPoisonDamageValue( int nDamage, float fDelaySec ) {
		nHitDamage = nDamage;
		
		bPoisonDelay = true;
		fPoisonDelaySec = fDelaySec;
	}
	
	
	void UpatePoisonDamage() {
		GameObject objPlayer = GameObject.Find("Player");
		
		for( int i = 0; i < objPlayer.transform.childCount; i++ ) {
			Transform childTransform = objPlayer.transform.GetChild(i);
			
			
			if( childTransform.tag == "Player" ) {
				PlayerAnimation compPlayer = childTransform.GetComponent<PlayerAnimation>();
				compPlayer.UpdatePoisonDamage( nHitDamage, fPoisonDelaySec );
			}
		}
	}
}
