/*
 * When enabled in the scene named menu, sends ADsID.Age_Adaptation through UnityCallSDK, and sends
 * Age_Inadaptation when disabled. The scene is captured at enable time, and both checks use it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AgeAdaptationManager : MonoBehaviour
{
    Scene scene;
    private void OnEnable()
    {
        scene = SceneManager.GetActiveScene();
        if(scene.name == "menu")
        {
            Debug.LogError("执行此处");
            Singleton<UnityCallSDK>.Instance.SendAnAd(ADsID.Age_Adaptation);
        }
    }
    private void OnDisable()
    {
        if (scene.name == "menu")
        {
            UnityCallSDK.U3dCallSDK(ADsID.Age_Inadaptation);
        }
    }
}
