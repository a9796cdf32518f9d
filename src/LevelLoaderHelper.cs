using UnityEngine;

/// <summary>
/// This is the script to put on the level
/// </summary>
public class LevelLoaderHelper : MonoBehaviour
{
    /// <summary>
    /// Put on a level's root. It strips the children and records the level index, then removes
    /// itself.
    /// </summary>
    Transform[] m_childObjects;
    public float m_delayBeforeDestroy = 2.0f;

    void Awake()
    {
        // leave parent but destroy child
        m_childObjects = GetComponentsInChildren<Transform>();

        foreach (Transform tr in m_childObjects)
        {
            if (tr != this.transform)
            {
                Destroy(tr.gameObject);
            }
        }

        // Scene 2 is not recorded as the current level, so a reload does not jump back to it.
        if (Application.loadedLevel != 2)
        {
            PlayerPrefs.SetInt("CurrentLevel", Application.loadedLevel);
        }
    }

    /// <summary>
    /// This is to make sure the loader is called at the beginning of the game
    /// </summary>
    void Start()
    {
        Invoke("DestroyMe", m_delayBeforeDestroy);
    }

    /// <summary>
    /// Assumes that when canceled it is being deleted so remove the cancel
    /// </summary>
    void OnDisable()
    {
        // Cancels the pending DestroyMe if disabled first, so the call does not fire later.
        CancelInvoke();
    }

    /// <summary>
    /// This resets the first level to the Loading Screen
    /// </summary>
    void Update()
    {
        // L sends the player back to the loading scene, scene 1, with a message naming this level.
        if(Input.GetKeyDown(KeyCode.L))
        {
            string msg = "Loading " + Application.loadedLevelName + ", Level No. " + Application.loadedLevel;
            PlayerPrefs.SetString("LoadingScreenMessage", msg);
            Application.LoadLevel(1);
        }
    }

    /// <summary>
    /// Destroys the level parent object
    /// </summary>
    void DestroyMe()
    {
        Destroy(this.gameObject);
    }
}
