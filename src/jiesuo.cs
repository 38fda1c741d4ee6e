/*
 * An unlock button. Start shows go1 instead of go when the jiesuo2 PlayerPrefs key is 1. A press
 * calls the SDK's jstj, whose callback swaps the two objects and stores 1 so the unlock persists.
 */
using UnityEngine;
using UnityEngine.UI;

public class jiesuo : ButtonCommand {

    public GameObject go, go1;
    public void Start()
    {
        if (PlayerPrefs.GetInt("jiesuo2") == 1)
        {
            go.SetActive(false);
            go1.SetActive(true);
        }
        else
        {
            go.SetActive(true);
            go1.SetActive(false);
        }
    }
    protected override void HandlePressed(Button button)
    {
        base.HandlePressed(button);
        Singleton<UnityCallSDK>.Instance.jstj(() =>
        {
            go.SetActive(false);
           go1.SetActive(true);
            PlayerPrefs.SetInt("jiesuo2", 1);
        });
    }
}
