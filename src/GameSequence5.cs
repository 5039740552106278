/*
 * Spawns an outer ring of eight enemies at once, waits for the player to move away from the
 * centre, then places more enemies at and around the origin. It destroys itself once the tracked
 * enemies are gone. The player and the EnemiesCaster are cached in static fields shared by all
 * GameSequence5 instances. The end check takes one snapshot of "Enemy"-tagged objects after a
 * 30-second wait and polls until none is above y = 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameSequence5 : MonoBehaviour
{
    /// <summary>
    /// Start reads slots 0 through 3, so this needs at least four entries.
    /// </summary>
    public int[] itsEnemiesIndex = new int[4];
    [NonSerialized]
    public static EnemiesCaster itsEnemiesCaster;
    [NonSerialized]
    public static GameObject itsPlayer;

    private GameObject[] itsEnemies;
    private GameObject[] itsGameEnemies;

    public virtual IEnumerator Start()
    {
        if (!itsEnemiesCaster)
        {
            itsEnemiesCaster = GameObject.Find("MasterCube").GetComponent<EnemiesCaster>();
        }
        itsEnemies = new GameObject[itsEnemiesIndex.Length];
        for (int i = 0; i < itsEnemiesIndex.Length; i++)
        {
            itsEnemies[i] = itsEnemiesCaster.GetEnemy(itsEnemiesIndex[i]);
        }
        // Found by the "Player" tag and cached for later instances.
        if (!itsPlayer)
        {
            itsPlayer = GameObject.FindWithTag("Player");
        }

        // There are no yields here, so all eight outer enemies appear in the same frame. Type 0
        // sits at (±30, ±30), about 42.4 units from the origin, and type 1 at (±35, ±35).
        Instantiate(itsEnemies[0], new Vector3(30, -0.65f, 30), Quaternion.identity);
        Instantiate(itsEnemies[0], new Vector3(30, -0.65f, -30), Quaternion.identity);
        Instantiate(itsEnemies[0], new Vector3(-30, -0.65f, -30), Quaternion.identity);
        Instantiate(itsEnemies[0], new Vector3(-30, -0.65f, 30), Quaternion.identity);
        Instantiate(itsEnemies[1], new Vector3(35, -0.65f, 35), Quaternion.identity);
        Instantiate(itsEnemies[1], new Vector3(35, -0.65f, -35), Quaternion.identity);
        Instantiate(itsEnemies[1], new Vector3(-35, -0.65f, -35), Quaternion.identity);
        Instantiate(itsEnemies[1], new Vector3(-35, -0.65f, 35), Quaternion.identity);

        // Magnitude is the distance from the world origin, including y, and is checked once per
        // second. For example, a player at (20, 0, 15) is exactly 25 units away, which ends the
        // wait.
        while (itsPlayer.transform.position.magnitude < 25)
        {
            yield return new WaitForSeconds(1);
        }

        // The centre spawns happen only after the player has left the 25-unit radius, each group
        // one second after the previous.
        Instantiate(itsEnemies[2], new Vector3(0, -0.65f, 0), Quaternion.identity);
        yield return new WaitForSeconds(1);

        Instantiate(itsEnemies[3], new Vector3(0, -0.65f, 5), Quaternion.identity);
        Instantiate(itsEnemies[3], new Vector3(5, -0.65f, 0), Quaternion.identity);
        Instantiate(itsEnemies[3], new Vector3(0, -0.65f, -5), Quaternion.identity);
        Instantiate(itsEnemies[3], new Vector3(-5, -0.65f, 0), Quaternion.identity);
        yield return new WaitForSeconds(1);

        Instantiate(itsEnemies[3], new Vector3(0, -0.65f, 7.1f), Quaternion.identity);
        Instantiate(itsEnemies[3], new Vector3(6.15f, -0.65f, -2.5f), Quaternion.identity);
        Instantiate(itsEnemies[3], new Vector3(-6.15f, -0.65f, -2.5f), Quaternion.identity);
        yield return new WaitForSeconds(30);

        // Snapshot taken after the 30-second wait; later spawns are not counted.
        itsGameEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        while (0 < CountEnemies())
        {
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Counts snapshot entries above y = 0; a null snapshot gives 0.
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
