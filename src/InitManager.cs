/*
 * Starts the SDK on Awake, shows the jiankang panel and begins Android setup. When setup reports
 * back, StartGame runs after 3 or 6 seconds, or at once if setup failed. Start clears
 * startProtection, and StartGame sets it again when the scene load begins. This makes the loading
 * scene load only once however many calls arrive.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitManager : MonoBehaviour
{
    public GameObject jiankang;

    public GameObject _loading;


    void Awake()
    {
        Debug.Log("开始初始化");
        Singleton<UnityCallSDK>.Instance.Init();
        jiankang.SetActive(true);
        StartAndroidInit();
    }

    void ShowLoading()
    {
        _loading.SetActive(true);
    }


    void Start()
    {
        UnityCallSDK.U3dCallSDKGameProgress("Scene_Stage_JKCS", null, null, null, null);
        Singleton<UnityCallSDK>.Instance.startProtection = false;
    }


    #region 安卓初始化
    private void StartAndroidInit()
    {
        // InitSucced runs only when the SDK invokes this callback.
        Singleton<UnityCallSDK>.Instance.InitAndroid(() => InitSucced());
    }

    private void InitSucced()
    {
        if (Singleton<UnityCallSDK>.Instance.isInitSucced)
        {
            if (!Singleton<UnityCallSDK>.Instance.isAOrB)
            {
                Debug.Log("初始化安卓成功");
                Invoke("StartGame", 3);
            }
            else
            {
                // In this branch ShowLoading is scheduled for the same moment as StartGame.
                Invoke("StartGame", 6);
                Invoke("ShowLoading", 6);
            }
        }
        else
        {
            StartGame();
        }
    }

    void StartGame()
    {
        if (!Singleton<UnityCallSDK>.Instance.startProtection)
        {
            _loading.SetActive(true);
            SceneManager.LoadScene("loading");
            Singleton<UnityCallSDK>.Instance.startProtection = true;
        }
    }
    #endregion

    public void jiankangonggaog()
    {
        jiankang.SetActive(false);
    }
    void Func()
    {
        StartGame();
    }
}
