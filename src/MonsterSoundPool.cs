/*
 * Shared list of monster sounds; EnemyController plays clip 0 on death and clip 1 or 2 on each
 * hit.
 */
using UnityEngine;

public class MonsterSoundPool : MonoBehaviour
{
    public AudioClip[] monsterClips;
}
