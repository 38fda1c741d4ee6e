/*
 * Fills an about panel. On start, if the SDK reports a company name, the panel shows that name and
 * maps it through GYManager.GetName. It then downloads two agreement texts over HTTP, one
 * coroutine each, into the yh and ys labels. Each finished download resizes the matching container
 * after the frame ends. Start also requests an ad and shows or hides iphon and more from SDK flag
 * strings. The static isOpen flag is set by OpenBool and cleared by HideBool or FF, and Update
 * checks it every frame to collapse or restore mask.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class About : MonoBehaviour {
    private CompanyName companyName;

    public static bool isOpen = false;

    public Text yh;

    public Text ys;

    public Text company;

    public GameObject iphon;
    public GameObject more;
    public Transform mask;
    
    public RectTransform _ysRect;
    public RectTransform _yhRect;

    // Use this for initialization
    void Start() {
        if (Singleton<UnityCallSDK>.Instance.companyName != null)
        {
            company.text = "公司名称：" + Singleton<UnityCallSDK>.Instance.companyName;
            // GetName returns CompanyName.None when no fragment matches, so the download path then
            // ends in "None".
            companyName = GYManager.GetName(Singleton<UnityCallSDK>.Instance.companyName);
            print("companyName========" + companyName);
            Load("https://downloads.example/apk/raw/", companyName.ToString());
        }
        Singleton<UnityCallSDK>.Instance.SendAnAd(ADsID.MenuXF);
        var iphonFlags = UnityCallSDK.U3dCallSDKReturnString("100");
        // The SDK returns an array, and only an exact "1" in its first element shows iphon; an
        // empty array hides it, and the check for more below works the same way.
        if (iphonFlags.Length > 0 && iphonFlags[0] == "1")
        {
            iphon.SetActive(true);
            Debug.LogError(" hahahah  " + iphon.activeSelf);
        }
        else
        {
            iphon.SetActive(false);
            Debug.LogError(" hahahah  " + iphon.activeSelf);
        }
        var moreFlags = UnityCallSDK.U3dCallSDKReturnString("902");
        if (moreFlags.Length > 0 && moreFlags[0] == "1")
        {
            more.SetActive(true);
        }
        else
        {
            more.SetActive(false);
        }
    }

    public void Load(string path, string companyName) {
        // The company segment is appended with no separator, so path must already end in a slash;
        // GetAgreementText then adds "/", the file name and ".txt".
        var companyPath = path + companyName;
        StartCoroutine(GetAgreementText(companyPath, "yhxy"));
        StartCoroutine(GetAgreementText(companyPath, "yszc"));
    }

    public void OpenBool()
    {
        isOpen = true;
    }

    public void HideBool()
    {
        isOpen = false;
    }

    void Update()
    {
        if (isOpen)
        {
            // A zero scale hides the mask while the panel is open without deactivating its object.
            mask.localScale =Vector3.zero;
        }
        else
        {
            mask.localScale = Vector3.one;
        }
    }
    public void FF()
    {
        isOpen = false;
    }
    IEnumerator ChangeSize()
    {
        // Both downloads start this coroutine, so each run resizes both containers. Each
        // container's height becomes its text's height plus 20, so a 300-unit text gives 320.
        yield return new WaitForEndOfFrame();
        RectTransform ysTextRect = ys.GetComponent<RectTransform>();
        _ysRect.sizeDelta = new Vector2(_ysRect.sizeDelta.x, ysTextRect.sizeDelta.y + 20);
        RectTransform yhTextRect = yh.GetComponent<RectTransform>();
        _yhRect.sizeDelta = new Vector2(_yhRect.sizeDelta.x, yhTextRect.sizeDelta.y + 20);
    }

    public IEnumerator GetAgreementText(string path, string fileName) {
        string info = path + "/" + fileName + ".txt";
        print("info==" + info);
        WWW w = new WWW(info);

        // Yielding the WWW resumes this coroutine only after the download completes.
        yield return w;

        print("w==" + w.text);

        switch (fileName) {
            case "yhxy":
                yh.text = w.text;
                break;

            case "yszc":
                ys.text = w.text;
                break;

            default:
                break;
        }
        StartCoroutine(ChangeSize());
    }
}
