/*
 * Spawns two alternating enemy types in a fixed grid, waits 60 seconds, then polls every 0.1 s
 * until no tagged enemy stands above ground and destroys its own GameObject. Start runs as a
 * coroutine: it resolves the enemy prefabs through a shared EnemiesCaster, instantiates them, and
 * then the wait loop relies on CountEnemies reading the snapshot stored in itsGameEnemies. Indices
 * 0 and 1 are both used, so itsEnemiesIndex needs at least two entries.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameSequence6 : MonoBehaviour {

	public	int[]	itsEnemiesIndex	= new int[2];

		[System.NonSerialized]
		static public	EnemiesCaster	itsEnemiesCaster;
		
		private	GameObject[]	itsEnemies;
		private	GameObject[]	itsGameEnemies;

//--------------------------------------------------------
	IEnumerator	 Start () {

		if	(!itsEnemiesCaster)	itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();

		itsEnemies	= new GameObject[itsEnemiesIndex.Length];
		for(int i=0; i<itsEnemiesIndex.Length; i++){
			// Each configured index is turned into a prefab here, so itsEnemies[i] matches
			// itsEnemiesIndex[i].
			itsEnemies[i]	= itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
		}

		// Thirty-two enemies in six rows at z 40, 28, 8, -8, -28 and -40, with x stepping by 16
		// from -40 to 40 and prefabs alternating; the z 8 and z -8 rows leave out x ±8.
		Instantiate(itsEnemies[0],new Vector3(-40,-0.65f,40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-24,-0.65f,40),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(-8,-0.65f,40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(8,-0.65f,40),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(24,-0.65f,40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(40,-0.65f,40),Quaternion.identity);

		Instantiate(itsEnemies[0],new Vector3(40,-0.65f,28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(24,-0.65f,28),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(8,-0.65f,28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-8,-0.65f,28),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(-24,-0.65f,28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-40,-0.65f,28),Quaternion.identity);

		Instantiate(itsEnemies[0],new Vector3(-40,-0.65f,8),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-24,-0.65f,8),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(24,-0.65f,8),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(40,-0.65f,8),Quaternion.identity);

		Instantiate(itsEnemies[0],new Vector3(40,-0.65f,-8),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(24,-0.65f,-8),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(-24,-0.65f,-8),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-40,-0.65f,-8),Quaternion.identity);
		
		Instantiate(itsEnemies[0],new Vector3(-40,-0.65f,-28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-24,-0.65f,-28),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(-8,-0.65f,-28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(8,-0.65f,-28),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(24,-0.65f,-28),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(40,-0.65f,-28),Quaternion.identity);

		Instantiate(itsEnemies[0],new Vector3(40,-0.65f,-40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(24,-0.65f,-40),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(8,-0.65f,-40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-8,-0.65f,-40),Quaternion.identity);
		Instantiate(itsEnemies[0],new Vector3(-24,-0.65f,-40),Quaternion.identity);
		Instantiate(itsEnemies[1],new Vector3(-40,-0.65f,-40),Quaternion.identity);

		yield	return new WaitForSeconds(60);

		// This is a single snapshot, so enemies created after this point are never counted.
		itsGameEnemies	= GameObject.FindGameObjectsWithTag("Enemy");
		while(0 < CountEnemies()){
			yield	return new WaitForSeconds(0.1f);
		}
		
		Destroy(gameObject);
	}
	
//---------------------------------------------------
	private int	CountEnemies(){
		int	count;
		
		count	= 0;
		
		if(itsGameEnemies != null){
			foreach(GameObject enemy in itsGameEnemies){
				// Only enemies whose height is above 0 count, so an enemy at or below ground level
				// is treated as finished.
				if(0<enemy.transform.position.y) count++;
			}
		}
		
		return count;
	}
	
}
