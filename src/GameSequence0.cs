/*
 * Spawns two enemies one second apart, waits five seconds, then polls every 0.1 s until no enemy
 * in a snapshot of Enemy-tagged objects is above y = 0, and finally destroys its own GameObject.
 * Prefabs come from the shared caster on MasterCube, chosen by itsEnemiesIndex.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence0 : MonoBehaviour
{
    public int[] itsEnemiesIndex = new int[8];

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
        Instantiate(itsEnemies[0], new Vector3(7.5f, -0.65f, 10), Quaternion.identity);
        yield return new WaitForSeconds(1);
        Instantiate(itsEnemies[1], new Vector3(5, -0.65f, 10), Quaternion.identity);
        yield return new WaitForSeconds(5);
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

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
