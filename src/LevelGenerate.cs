/*
 * Picks one level prefab at random about 1.2 seconds after startup and spawns it at this object's
 * position with no rotation. A 0 to 100 roll chooses the difficulty tier, then that tier's method
 * picks a random prefab from its array.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LevelGenerate : MonoBehaviour
{
    public GameObject[] EasyLevels;
    public GameObject[] MediumLevels;
    public GameObject[] HardLevels;
    int curentLevelIndex;
    float LevelProbability;

    

    System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);
        // Invoke looks the method up by its string name, so renaming SpawnRandomLevel stops the
        // spawn without any compile error.
        Invoke("SpawnRandomLevel", 1.0f);
    }
    void SpawnRandomLevel()
    {
        LevelProbability = Random.Range(0f, 100f);
        // The float roll can be exactly 0 or 100, and each value lands in one tier: easy for 0 to
        // 20 (20%), medium above 20 to 70 (50%), hard above 70 (30%). For example, a roll of 20.0
        // picks easy.
        if (LevelProbability >= 0 && LevelProbability <= 20)
        {
            SpawnEasyLevel();
        }
        if (LevelProbability > 20 && LevelProbability <= 70)
        {
            SpawnMediumLevel();
        }
        if (LevelProbability > 70 && LevelProbability <= 100)
        {
            SpawnHardLevel();
        }
    }
    void SpawnEasyLevel()
    {
        curentLevelIndex = Random.Range(0, EasyLevels.Length);
        // The length test runs first, so an empty array, where the index is 0, is never indexed. A
        // null slot spawns nothing.
        if (EasyLevels.Length != 0 && EasyLevels[curentLevelIndex] != null)
        {
            Instantiate(EasyLevels[curentLevelIndex], transform.position, Quaternion.identity);
        }
    }
    void SpawnMediumLevel()
    {
        curentLevelIndex = Random.Range(0, MediumLevels.Length);
        if(MediumLevels.Length != 0 && MediumLevels[curentLevelIndex] != null)
        {
            Instantiate(MediumLevels[curentLevelIndex], transform.position, Quaternion.identity);
        }
    }
    void SpawnHardLevel()
    {
        curentLevelIndex = Random.Range(0, HardLevels.Length);
        if (HardLevels.Length != 0 && HardLevels[curentLevelIndex] != null)
        {
            Instantiate(HardLevels[curentLevelIndex], transform.position, Quaternion.identity);
        }
    }
}
