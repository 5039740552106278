/*
 * Spawns one enemy at the origin, waits a second, then keeps this sequence alive until the
 * Runner-tagged object is gone, after which it destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameSequenceR : MonoBehaviour {

	public	GameObject[]	itsEnemies	= new GameObject[1];
	
		private	GameObject	itsRunner;

//--------------------------------------------------------
	IEnumerator Start () {

		Instantiate(itsEnemies[0],new Vector3(0,0.75f,0),Quaternion.identity);

		yield	return new WaitForSeconds(1);
		
		itsRunner	= GameObject.FindWithTag("Runner");
		
		// Unity's object truth test turns false once the runner is destroyed, and it is false at
		// once if none was found.
		while(itsRunner){
			yield	return new WaitForSeconds(0.1f);
		}
			
		Destroy(gameObject);
	}

}
