/*
 * A persistent singleton that uses PlayerPrefs to track whether two minutes of a session have
 * passed. Until the djs key is set, each frame stores Time.realtimeSinceStartup under times.
 * daojishi sets djs to 1 once FloatTime1 reaches 120, and the stored value then stops changing.
 * ShowDialog1 shows a message and hides it one second later through yincang.
 */
using UnityEngine;
using UnityEngine.UI;

public class jishiqi : MonoBehaviour {

    public GameObject dialogPanel1;
    public Text dialogText1;
    public float FloatTime1;

    private static jishiqi s_instance;

    public static jishiqi Instance
    {
        get { return s_instance; }
    }
    public GameObject zhezhao;
    // Use this for initialization
    void Awake()
    {
        // Only the first instance registers and survives scene loads; later instances are not
        // destroyed.
        if (s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(this.gameObject);
         }
     }
  
    void Start () {
        
        if (PlayerPrefs.GetFloat("times") != 0)
        {
            FloatTime1 = PlayerPrefs.GetFloat("times", FloatTime1);
        }
    }

    public void ShowDialog1(string info)
    {
        dialogPanel1.SetActive(true);
        dialogText1.text = info;
        Invoke("yincang", 1);
    }

    // Update is called once per frame
    void Update () {
        
        if (PlayerPrefs.GetInt("djs") == 0)
        {
            
            FloatTime1 = Time.realtimeSinceStartup; 

            PlayerPrefs.SetFloat("times", FloatTime1);
        }
        daojishi();
    }

    public void yincang()
    {
        dialogPanel1.SetActive(false);
    }

    public void daojishi()
    {

        // realtimeSinceStartup counts from launch, so at 119.5 nothing happens, and at 120.02 djs
        // becomes 1 and Update stops overwriting times.
        if (FloatTime1 >= 120)//120 出发点时间
        {
            PlayerPrefs.SetInt("djs", 1);
        }
    }
	
}
