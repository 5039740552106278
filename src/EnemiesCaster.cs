using UnityEngine;

[System.Serializable]
public class EnemiesCaster : MonoBehaviour {
    // The imp prefabs that the level sequences spawn, by their itsEnemiesIndex values.
    public GameObject[] itsEnemies;

    public virtual GameObject GetEnemy(int theIndex) {
        return itsEnemies[theIndex];
    }
}
