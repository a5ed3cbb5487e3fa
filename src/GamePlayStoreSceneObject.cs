/*
 * While enabled, it hides the gameplay GUI and minimap and sets StoreScene's return scene to the
 * gameplay scene. On disable it restores both and sets timeScale to 1, but only if that return
 * scene is still unchanged.
 */
using UnityEngine;

public class GamePlayStoreSceneObject : MonoBehaviour
{
    public GameObject GUI_2d;
    public GameObject MiniMapObject;

    void OnEnable()
    {
        StoreScene.CallbackLevelName = "GamePlayNew2";
        GUI_2d.SetActive(false);
        MiniMapObject.SetActive(false);
    }
    void OnDisable()
    {
        if (StoreScene.CallbackLevelName == "GamePlayNew2")
        {
            MiniMapObject.SetActive(true);

            Time.timeScale = 1.0f;
            GUI_2d.SetActive(true);
        }
    }

}
