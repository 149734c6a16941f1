/*
 * Keeps the "Objs" object across scene loads, publishes its Res component as Win.g_res, then loads
 * level2D.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelIni : MonoBehaviour
{
    public LevelIni()
    {
    }

    public void Awake()
    {
        GameObject gObjRes = GameObject.Find("Objs");
        Object.DontDestroyOnLoad(gObjRes);
        Win.g_res = gObjRes.GetComponent<Res>();
        SceneManager.LoadScene("level2D");
    }
}
