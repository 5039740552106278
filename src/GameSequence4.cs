/*
 * Runs a scripted wave sequence with five prefab slots, then destroys itself once its tracked
 * enemies are gone. The Start coroutine gets the prefabs through the shared EnemiesCaster and
 * spawns groups of four. These are a cross and a diagonal square near the origin, two mid-range
 * groups, and four far corner enemies. It then waits 30 seconds, takes a snapshot of
 * "Enemy"-tagged objects and polls CountEnemies until none is above y = 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence4 : MonoBehaviour
{
    /// <summary>
    /// Start reads slots 0 through 4, so this needs at least five entries.
    /// </summary>
    public int[] itsEnemiesIndex = new int[5];
    [NonSerialized]
    public static EnemiesCaster itsEnemiesCaster;

    private GameObject[] itsEnemies;
    private GameObject[] itsGameEnemies;

    public virtual IEnumerator Start()
    {
        // Re-resolved if the cached caster was never set or has been destroyed.
        if (!itsEnemiesCaster)
        {
            itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();
        }
        itsEnemies = new GameObject[itsEnemiesIndex.Length];
        for (int i = 0; i < itsEnemiesIndex.Length; i++)
        {
            itsEnemies[i] = itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
        }

        // The first two groups ring the origin at about 5 units. This one is a cross on the axes;
        // the next sits on the diagonals at (±3.5, ±3.5), about 4.95 units out.
        Instantiate(itsEnemies[4], new Vector3(0, -0.65f, 5), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[4], new Vector3(5, -0.65f, 0), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[4], new Vector3(0, -0.65f, -5), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[4], new Vector3(-5, -0.65f, 0), Quaternion.identity);
        yield return null;

        Instantiate(itsEnemies[2], new Vector3(3.5f, -0.65f, 3.5f), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[2], new Vector3(3.5f, -0.65f, -3.5f), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[2], new Vector3(-3.5f, -0.65f, -3.5f), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[2], new Vector3(-3.5f, -0.65f, 3.5f), Quaternion.identity);
        yield return new WaitForSeconds(1);

        Instantiate(itsEnemies[0], new Vector3(-10, -0.65f, 20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(10, -0.65f, 20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-10, -0.65f, -20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(10, -0.65f, -20), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[1], new Vector3(-20, -0.65f, 10), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(20, -0.65f, 10), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-20, -0.65f, -10), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(20, -0.65f, -10), Quaternion.identity);
        yield return new WaitForSeconds(2);

        // The far group sits at (±40, ±40), about 56.6 units from the origin, and is spawned after
        // the longest in-wave pause of 2 seconds.
        Instantiate(itsEnemies[3], new Vector3(40, -0.65f, 40), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[3], new Vector3(40, -0.65f, -40), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[3], new Vector3(-40, -0.65f, -40), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[3], new Vector3(-40, -0.65f, 40), Quaternion.identity);
        // Scripted delays add up to 1 + 0.1 + 2 + 30 = 33.1 seconds, plus the single frames
        // between spawns.
        yield return new WaitForSeconds(30);

        // Snapshot taken once; enemies created after this point are ignored by CountEnemies.
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Checked every 0.1 s. The object destroys itself only after no tracked enemy is above y =
        // 0.
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Counts snapshot entries above y = 0, so enemies still at spawn height -0.65 are not counted.
    /// Returns 0 while the snapshot is null.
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

    public virtual void Main()
    {
    }
}
