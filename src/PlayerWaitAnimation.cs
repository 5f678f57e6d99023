/*
 * Drives a looping idle cycle for a character preview and switches which weapon meshes are shown.
 * Start plays an opening clip; once it ends, Update alternates between a wait clip held for a
 * random 6–12 seconds and one randomly chosen idle clip, starting the wait clip again when that
 * idle clip finishes. SetWeaponObject walks the whole child hierarchy. Every object whose name
 * contains "Weapon_" is shown and re-textured if it matches the main or sub weapon name, and
 * hidden otherwise.
 */
using UnityEngine;

public class PlayerWaitAnimation : MonoBehaviour
{
	public Animation animation;
	
	public AnimationClip OpenningIdleClip;
	public AnimationClip WaitClip;
	public AnimationClip[] WaitIdleClip;
	
	private int nPlayIdleType;
	private int nAniIdleCount;
	private bool bWait = false;

	private float fUpdateSec;
	private string strWeaponTexturePath = "Prefabs/WeaponTexture/";
	// Use this for initialization
	void Start() {
		animation.Play(OpenningIdleClip.name);
		bWait = false;
		// This value is not read while bWait is false. Update replaces it with a 6–12 second value
		// when the wait clip first starts.
		fUpdateSec = Random.Range(4.0f,8.0f);
		nAniIdleCount = WaitIdleClip.Length;
		// Integer Random.Range excludes its upper bound, so with three idle clips the index is 0,
		// 1 or 2.
		nPlayIdleType = Random.Range(0,nAniIdleCount);
	}
	//--------------------------------------------------------
	// Update is called once per frame
	void Update() {
		// The timer only runs while the wait clip is held. On expiry the wait clip is stopped and
		// a random idle clip replaces it, which ends the wait state.
		if(bWait) {
			fUpdateSec -= Time.smoothDeltaTime;
			if(fUpdateSec <= 0.0f) {
				bWait = false;
				animation.Stop();
				
				nPlayIdleType = Random.Range(0,nAniIdleCount);
				animation.Play(WaitIdleClip[nPlayIdleType].name);
			}
		}
			
		// A new wait phase starts only when the opening clip is over, no wait is in progress and
		// none of the idle clips is still playing. This makes each idle clip play to its end
		// before the cycle repeats.
		if(!animation.IsPlaying(OpenningIdleClip.name) && !bWait) {
			bool bIdlePlayCheck = true;
			for(int n = 0; n < WaitIdleClip.Length; n++) {
				if(animation.IsPlaying(WaitIdleClip[n].name)) {
					bIdlePlayCheck = false;
					break;
				}
			}
			
			if(bIdlePlayCheck) {
				bWait = true;
				// The wait clip is held for this time rather than for its own length.
				fUpdateSec = Random.Range(6.0f,12.0f);
				
				animation.clip = WaitClip;
				animation.Play(WaitClip.name);
			}
		}
	}
	//--------------------------------------------------------
	public void SetWeaponObject(CharacterCollectData WeaponData) {	
		// Handles the direct children itself and passes each grandchild to SubChildWeapon, which
		// covers every deeper level.
		int nCount = transform.childCount;
		
		for(int n = 0; n < nCount; n++) {
			Transform t = transform.GetChild(n);
			int nTCount = t.childCount;
			for(int i = 0; i < nTCount; ++i) {
				Transform child = t.transform.GetChild(i);
				SubChildWeapon(child,WeaponData);
			}
			
			//-----------------------------------------------------------
			// Weapon Object Setting
			if( t.name.IndexOf("Weapon_") >= 0) {
				// The main weapon name is checked first, so if both names are the same, the object
				// gets the main weapon texture.
				if(t.name == WeaponData.WeaponObjectName) {
					t.gameObject.SetActive(true);
						
					// If nothing loads at that path, `as Texture` yields null and the material is
					// left with no main texture. Reading renderer.material gives this renderer its
					// own material instance, so other objects sharing the material keep their
					// texture.
					Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.WeaponMaterialTextureName) as Texture;
					Material mTexture_ = t.gameObject.renderer.material;
					mTexture_.mainTexture = texture_;	
				}
				else if(t.name == WeaponData.SubWeaponObjectName) {
					t.gameObject.SetActive(true);
						
					Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.SubWeaponMaterialTextureName) as Texture;
					Material mTexture_ = t.gameObject.renderer.material;
					mTexture_.mainTexture = texture_;	
				}
				else {
					t.gameObject.SetActive(false);
				}
			}			
		}
	}
	//-----------------------------------------------------------
	private void SubChildWeapon(Transform child, CharacterCollectData WeaponData) {
		int nCount = child.childCount;
		// The recursion runs before this level's checks, so the deepest descendants are handled
		// first.
		for(int i = 0; i < nCount; ++i) {
			Transform subchild = child.transform.GetChild(i);
			SubChildWeapon(subchild,WeaponData);
					
			if( subchild.name.IndexOf("Weapon_") >= 0) {
				if(subchild.name == WeaponData.WeaponObjectName) {
					subchild.gameObject.SetActive(true);
							
					Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.WeaponMaterialTextureName) as Texture;
					Material mTexture_ = subchild.gameObject.renderer.material;
					mTexture_.mainTexture = texture_;
				}
				else if(subchild.name == WeaponData.SubWeaponObjectName) {
					subchild.gameObject.SetActive(true);
							
					Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.SubWeaponMaterialTextureName) as Texture;
					Material mTexture_ = subchild.gameObject.renderer.material;
					mTexture_.mainTexture = texture_;
				}
				else {
					subchild.gameObject.SetActive(false);
				}
			}
		}
					
		// Weapon Object
		if( child.name.IndexOf("Weapon_") >= 0) {
			if(child.name == WeaponData.WeaponObjectName) {
				child.gameObject.SetActive(true);
						
				Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.WeaponMaterialTextureName) as Texture;
				Material mTexture_ = child.gameObject.renderer.material;
				mTexture_.mainTexture = texture_;
			}
			else if(child.name == WeaponData.SubWeaponObjectName) {
				child.gameObject.SetActive(true);
						
				Texture texture_ = Resources.Load(strWeaponTexturePath + WeaponData.SubWeaponMaterialTextureName) as Texture;
				Material mTexture_ = child.gameObject.renderer.material;
				mTexture_.mainTexture = texture_;
			}
			else {
				child.gameObject.SetActive(false);
			}
		}
	}	
}
