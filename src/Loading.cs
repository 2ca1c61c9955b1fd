/*
 * Acts as a loading scene. Awake removes the objects tagged for the language the device is not
 * using: Chinese keeps the cn-tagged objects, and every other language keeps the en-tagged ones.
 * Start then loads the scene named in Globe.loadName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {
    private AsyncOperation async;

    [SerializeField]
    private UISlider loadS;

    // Use this for initialization
    void Start()
    {

        // Globe.loadName must already be set by the screen that opened this scene.
        Application.LoadLevel(Globe.loadName);
    }

    void Awake()
    {
        Localize();
    }

    void Localize()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("en");
            foreach (GameObject go in objs)
            {
                Destroy(go);
            }
        }
        else
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("cn");
            foreach (GameObject go in objs)
            {
                Destroy(go);
            }
        }
    }

    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(1);
        yield return async;
    }
}
