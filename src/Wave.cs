/*
 * Holds a wave's enemy prefabs, makes inactive copies of them in Spawn, and reports the wave dead
 * once none of those copies is active.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Wave
{
    public GameObject[] enemyPrefabs;
    public List<GameObject> enemys;

    /// <summary>
    /// Makes the wave's enemies, inactive until SpawnManager places them.
    /// </summary>
    public void Spawn()
    {
        enemys = new List<GameObject>();
        foreach (GameObject prefab in enemyPrefabs)
        {
            GameObject enemy = Object.Instantiate(prefab);
            enemy.SetActive(false);
            enemys.Add(enemy);
        }
    }

    public bool isDead
    {
        get
        {
            // An empty wave counts as dead at once.
            return !enemys.Exists(enemy => enemy.activeSelf);
        }
    }
}
