/*
 * Spawns four enemies at the corners (±15, ±15), alternating the first two prefabs, one frame
 * apart. It then waits ten seconds, polls a snapshot of Enemy-tagged objects every 0.1 s, and
 * destroys its own GameObject once none of them is above y = 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence1 : MonoBehaviour
{
    public int[] itsEnemiesIndex = new int[2];

    [NonSerialized]
    public static EnemiesCaster itsEnemiesCaster;

    private GameObject[] itsEnemies;

    private GameObject[] itsGameEnemies;

    public IEnumerator Start()
    {
        // The caster is static, so it is looked up once per class; Unity's bool test repeats the
        // lookup if it was destroyed.
        if (!itsEnemiesCaster)
        {
            itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();
        }
        itsEnemies = new GameObject[itsEnemiesIndex.Length];
        for (int i = 0; i < itsEnemiesIndex.Length; i++)
        {
            itsEnemies[i] = itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
        }
        Instantiate(itsEnemies[0], new Vector3(15, -0.65f, 15), Quaternion.identity);
        // Yielding null waits one frame, so each spawn happens on its own frame.
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(-15, -0.65f, 15), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[0], new Vector3(-15, -0.65f, -15), Quaternion.identity);
        yield return null;
        Instantiate(itsEnemies[1], new Vector3(15, -0.65f, -15), Quaternion.identity);
        yield return new WaitForSeconds(10);
        // The snapshot is taken once, so enemies created after this line are never counted.
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// An enemy counts only while its y is above zero, so one still at the spawn height of -0.65 is
    /// not counted. A null snapshot gives 0.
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
