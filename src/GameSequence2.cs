/*
 * Spawns three rings of four enemies, each spawn one frame apart and each ring half a second after
 * the last: the first prefab on the axes at distance 12, then at distance 25, then the second
 * prefab on the diagonals at (±30, ±30). After a 40-second wait it snapshots Enemy-tagged objects,
 * polls every 0.1 s until none is above y = 0, and destroys its own GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence2 : MonoBehaviour
{
    public int[] itsEnemiesIndex = new int[2];

    [NonSerialized]
    public static EnemiesCaster itsEnemiesCaster;

    private GameObject[] itsEnemies;

    private GameObject[] itsGameEnemies;

    public IEnumerator Start()
    {
        if (!itsEnemiesCaster)
        {
            // The caster is static, so it is looked up once per class; Unity's bool test repeats
            // the lookup if it was destroyed.
            itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();
        }
        itsEnemies = new GameObject[itsEnemiesIndex.Length];
        for (int i = 0; i < itsEnemiesIndex.Length; i++)
        {
            itsEnemies[i] = itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
        }
        // Each axis ring is spawned in the order +z, +x, -z, -x.
        Instantiate(itsEnemies[0], new Vector3(0, -0.65f, 12), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(12, -0.65f, 0), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(0, -0.65f, -12), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-12, -0.65f, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(itsEnemies[0], new Vector3(0, -0.65f, 25), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(25, -0.65f, 0), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(0, -0.65f, -25), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-25, -0.65f, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(itsEnemies[1], new Vector3(30, -0.65f, 30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(30, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-30, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-30, -0.65f, 30), Quaternion.identity);
        // This wait comes before the snapshot, so the poll loop cannot end sooner than 40 seconds
        // after the last spawn.
        yield return new WaitForSeconds(40);
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// An enemy counts only while its y is above zero, so one still at the spawn height of -0.65 is
    /// not counted. A null snapshot returns 0.
    /// </summary>
    private int CountEnemies()
    {
        int count = 0;
        if (itsGameEnemies != null)
        {
            foreach (GameObject enemy in itsGameEnemies)
            {
                if (0 < enemy.transform.position.y)
                {
                    count++;
                }
            }
        }
        return count;
    }
}
