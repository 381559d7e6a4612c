using UnityEngine;

public class bgmusicrepeat : MonoBehaviour
{
    /// <summary>
    /// The first copy survives scene loads. A later copy finds more than one instance and destroys
    /// itself.
    /// </summary>
    public void Awake()
    {
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
