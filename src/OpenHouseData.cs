/*
 * Holds one house opening's settings (monster prefab, count and ID, two timing values) along with
 * boolean progress flags for monster, dynamite, missile, rush and gold spawning, all of which
 * start false.
 */
using UnityEngine;

public class OpenHouseData {
	public int		OpenHouseNumber;			
	public int		MonsterNumber;				
	public int		CreateMonsterID;			
	public string	MonsterPrefabName;			
	
    public float	OpenDealySec;				
    public float	OpenHoldingSec;				
    public bool		MainDealyImage;				
    
    public bool		bCreatedMonster;			
	
	public bool		bUICreatedDynamite;			
	public bool		bCreatedDynamite;			
	public bool		bStartMessageDynamite;		

	public bool		bUICreatedMissile;			
	public bool		bCreatedMissile;			
	public bool		bStartMessageMissile;		
	
	public bool		bRushHouse;					

	
	public bool		bCreateGoldMob;				
	
	/// <summary>
	/// Sets MonsterNumber to 1 and OpenHoldingSec to -1; unassigned fields such as OpenDealySec,
	/// CreateMonsterID and MonsterPrefabName keep the C# defaults of zero, false or null.
	/// </summary>
	public OpenHouseData() {
		
		OpenHouseNumber = 0;					
		OpenHoldingSec = -1;					
		MonsterNumber = 1;						
		
		bCreatedMonster = false;				
		
		bUICreatedDynamite = false;				
		bCreatedDynamite = false;				
		bUICreatedMissile = false;				
		bCreatedMissile = false;				

		bCreateGoldMob = false;					
		
		bStartMessageDynamite = false;			
		bStartMessageMissile = false;			

		bRushHouse = false;						
	}
}
