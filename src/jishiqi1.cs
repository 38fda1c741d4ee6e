/*
 * A persistent singleton that runs a two-second countdown on unscaled time while panding is true.
 * Under one second it shows the dialog with the other text, and from one to two seconds it shows
 * "2". At two seconds yincang hides the panel, zeroes the timer and clears panding.
 */
using UnityEngine;
using UnityEngine.UI;

public class jishiqi1 : MonoBehaviour {

    public GameObject dialogPanel1;
    public Text dialogText1;
    public float FloatTime1;

    private static jishiqi1 s_instance;

    public static jishiqi1 Instance
    {
        get { return s_instance; }
    }
    public GameObject zhezhao;
    public bool panding;
    // Use this for initialization
    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(this.gameObject);
         }
     }
  
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {



        Debug.Log(panding);
        // While panding is true, FloatTime1 counts real seconds since panding was set; yincang
        // resets it to 0.
        if (panding)
        {
            FloatTime1 += Time.unscaledDeltaTime;
            daojishi();
        }
        Debug.Log(FloatTime1);
        
    }

    public void yincang()
    {
        dialogPanel1.SetActive(false);
        FloatTime1 = 0 ;
        panding = false;
    }

    public void daojishi()
    {

        if (FloatTime1 >= 2 )
        {
            yincang();
        }
        // When the time reaches 2, yincang has already zeroed it, so at 2.01 neither check below
        // matches and the panel stays hidden.
        if (FloatTime1 < 2 && FloatTime1 >= 1)
        {
            dialogPanel1.SetActive(true);
            dialogText1.text = "2";
        }
        if (FloatTime1 < 1 && FloatTime1 > 0)
        {
            dialogPanel1.SetActive(true);
            dialogText1.text = "请稍后";
        }
        Debug.Log(FloatTime1);
    }
	
}
