/*
 * Spawns a fixed, scripted series of enemy waves, then waits until those enemies are gone and
 * destroys its own GameObject. Start runs as a Unity coroutine. It gets the two prefabs once
 * through the shared EnemiesCaster, then creates eight groups of four enemies that alternate
 * between the two prefabs. Spawns within a group are one frame apart, and groups are separated by
 * short timed pauses. After a final 60-second wait it takes a snapshot of every object tagged
 * "Enemy" and polls CountEnemies until none of them is above y = 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence3 : MonoBehaviour
{
    /// <summary>
    /// Indices passed to EnemiesCaster.GetEnemy. Start reads itsEnemies[0] and itsEnemies[1], so
    /// this needs at least two entries.
    /// </summary>
    public int[] itsEnemiesIndex = new int[2];
    /// <summary>
    /// Static, so every GameSequence3 instance shares one cached lookup.
    /// </summary>
    [NonSerialized]
    public static EnemiesCaster itsEnemiesCaster;

    private GameObject[] itsEnemies;
    /// <summary>
    /// Snapshot of "Enemy"-tagged objects, taken once after the last wave; it stays null until
    /// then.
    /// </summary>
    private GameObject[] itsGameEnemies;

    public virtual IEnumerator Start()
    {
        // Unity's bool conversion treats a destroyed object as false, so the caster is looked up
        // again if it was never set or has been destroyed. An object named MasterCube carrying an
        // EnemiesCaster must exist.
        if (!itsEnemiesCaster)
        {
            itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();
        }
        // Prefabs are resolved in the same order as itsEnemiesIndex, so itsEnemies[k] is the
        // prefab for itsEnemiesIndex[k].
        itsEnemies = new GameObject[itsEnemiesIndex.Length];
        for (int i = 0; i < itsEnemiesIndex.Length; i++)
        {
            itsEnemies[i] = itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
        }

        // Each group places four copies at points mirrored in x and z, all at height -0.65. For
        // example, this group sits at (±7, ±7), about 9.9 units from the origin, and the next at
        // 10 units along the axes.
        Instantiate(itsEnemies[0], new Vector3(7, -0.65f, 7), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(7, -0.65f, -7), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-7, -0.65f, -7), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-7, -0.65f, 7), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[1], new Vector3(0, -0.65f, 10), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(10, -0.65f, 0), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(0, -0.65f, -10), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-10, -0.65f, 0), Quaternion.identity);
        // Pauses alternate between 0.1 s and 0.5 s after each group, so the two prefab types
        // arrive in staggered bursts.
        yield return new WaitForSeconds(0.5f);

        Instantiate(itsEnemies[0], new Vector3(-5, -0.65f, 20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(5, -0.65f, 20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-5, -0.65f, -20), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(5, -0.65f, -20), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[1], new Vector3(-25, -0.65f, 15), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(25, -0.65f, 15), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-25, -0.65f, -15), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(25, -0.65f, -15), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);

        Instantiate(itsEnemies[0], new Vector3(35, -0.65f, 35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(35, -0.65f, -35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-35, -0.65f, -35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-35, -0.65f, 35), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[1], new Vector3(30, -0.65f, 35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(30, -0.65f, -35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-30, -0.65f, -35), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-30, -0.65f, 35), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[0], new Vector3(30, -0.65f, 30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(30, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-30, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-30, -0.65f, 30), Quaternion.identity);
        yield return new WaitForSeconds(0.1f);

        Instantiate(itsEnemies[1], new Vector3(35, -0.65f, 30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(35, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-35, -0.65f, -30), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-35, -0.65f, 30), Quaternion.identity);
        // Scripted delays before counting add up to 0.1 + 0.5 + 0.1 + 0.5 + 0.1 + 0.1 + 0.1 + 60 =
        // 61.5 seconds, plus the single frames between spawns.
        yield return new WaitForSeconds(60);

        // Only enemies that exist at this moment are tracked; anything spawned after this call is
        // never counted.
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Polls ten times a second. When CountEnemies returns 0 the sequence destroys its own
        // object, which also ends this coroutine.
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Counts snapshot entries whose y position is above 0, so an enemy still at its spawn height
    /// of -0.65 is not counted. A null snapshot gives 0.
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
