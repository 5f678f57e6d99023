/*
 * Keeps six on-screen direction markers turned toward six monster slots. Start caches the main
 * camera and the first six children of the "Monster" object. It also builds a parallel list from
 * this object's first six children and the UISprite on each one's first child, so slot i always
 * pairs with marker i. Each frame, Update hides the marker of an empty slot and otherwise has
 * TestDir rotate it from the slot's first child position relative to the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMonsterTarget : MonoBehaviour
{
	/// <summary>
	/// Per-marker data; Start fills only tBase and sprite, and TestDir computes the rest.
	/// </summary>
	private struct TargetlistData
	{
		public Transform tBase;
		public UISprite sprite;
		public Vector3 from;
		public Vector3 targetPosition;
		public float dot;
		public float correctPos;
		public float rotationOffset;
	};
	
	private GameObject MonsterBase;
	private Camera ViewCame;
	
	private TargetlistData TargetBuf;
	private Transform MonsterBuf;
	
	private List<Transform> Monsterlist = new List<Transform>();
	private List<TargetlistData> Targetlist = new List<TargetlistData>();
	
	// Use this for initialization
	void Start ()
	{
		ViewCame = GameObject.Find ("MainRoot/Main Camera").camera;
		MonsterBase = GameObject.Find ("Monster");
		
		Monsterlist.Add (MonsterBase.transform.GetChild (0));
		Monsterlist.Add (MonsterBase.transform.GetChild (1));
		Monsterlist.Add (MonsterBase.transform.GetChild (2));
		Monsterlist.Add (MonsterBase.transform.GetChild (3));
		Monsterlist.Add (MonsterBase.transform.GetChild (4));
		Monsterlist.Add (MonsterBase.transform.GetChild (5));
		
		Targetlist.Add (getCreateTarget(0));
		Targetlist.Add (getCreateTarget(1));
		Targetlist.Add (getCreateTarget(2));
		Targetlist.Add (getCreateTarget(3));
		Targetlist.Add (getCreateTarget(4));
		Targetlist.Add (getCreateTarget(5));
	}
	
	private TargetlistData getCreateTarget(int index)
	{
		TargetlistData Buf = new TargetlistData();
		
		Buf.tBase = this.transform.GetChild (index);
		Buf.sprite = this.transform.GetChild (index).GetChild (0).GetComponent<UISprite>();
		
		return Buf;
	}
	
	private void TestDir(int index)
	{
		// TargetBuf is a copy of the struct held in the list, so the computed fields stay on the
		// copy; the visible effect comes only through the Transform and sprite it references.
		TargetBuf = Targetlist[index];
		MonsterBuf = Monsterlist[index].GetChild (0);
		
		// A slot whose first child is tagged MobMan or MobWoman returns before its sprite is
		// touched, so the marker keeps whatever state it already had.
		if(MonsterBuf.tag == "MobMan" || MonsterBuf.tag == "MobWoman")
			return;
		
		Targetlist[index].sprite.enabled = true;
		
		TargetBuf.from = ViewCame.transform.position - Monsterlist[index].GetChild (0).position;
		TargetBuf.from.y = 0;
		TargetBuf.from.Normalize();
		
		TargetBuf.targetPosition = ViewCame.transform.forward;
		TargetBuf.dot = Vector3.Dot(TargetBuf.targetPosition, TargetBuf.from);
		// Both vectors are unit length or zero, so dot lies in -1..1 and correctPos in -51..-49;
		// for dot 0, correctPos is -50 and rotationOffset becomes 51 × 90 = 4590 degrees, with the
		// sign taken from the cross product below.
		TargetBuf.correctPos = TargetBuf.dot - 50.0f;
		if(Vector3.Cross(TargetBuf.targetPosition, TargetBuf.from).y > 0)
		{
            TargetBuf.rotationOffset = (1 - TargetBuf.correctPos) * 90;
		}
		else
		{
            TargetBuf.rotationOffset = (1 - TargetBuf.correctPos) * -90;
		}
		
		TargetBuf.tBase.localEulerAngles = new Vector3(0, 0, -TargetBuf.rotationOffset);
	}
	
	// Update is called once per frame
	void Update ()
	{
		for(int i = 0; i < 6; ++i)
		{
			if(Monsterlist[i].childCount > 0)
				TestDir(i);
			else
				Targetlist[i].sprite.enabled = false;
		}
	}
}
